/*
 * Sets the sibling UILabel's text from LanguageSystem using KeyString. SetKey changes the key and
 * destroys the component GetComponent returns if that is not this one.
 */
using UnityEngine;

/// <summary>
/// 多语言表的加载
/// </summary>
public class LocalizatioLanguage:MonoBehaviour
{
    [NonEdit]
    public string KeyString;//为SCLuaEnvCC.txt表的为第一列

    public void OnLocalize()
    {
        UILabel la = GetComponent<UILabel>();
        la.text = LanguageSystem.Get(KeyString);
    }

    public void SetKey(string str)
    {
        KeyString = str;
        LocalizatioLanguage local = GetComponent<LocalizatioLanguage>();
        if (local && local != this)
            Destroy(local);
    }
}
