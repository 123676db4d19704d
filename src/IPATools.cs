using UnityEngine;

/// <summary>
/// Platform calls made from the game's UI.
/// </summary>
public class IPATools
{
    static IPATools instance;

    public static IPATools Instance
    {
        get
        {
            if (instance == null)
                instance = new IPATools();
            return instance;
        }
    }

    public void joinQQGroup(string url)
    {
        Application.OpenURL(url);
    }
}
