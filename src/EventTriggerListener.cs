using UnityEngine;

/// <summary>
/// The click listener on a UI object. Get gives the object's listener, adding one where it has none.
/// </summary>
public class EventTriggerListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
            listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    // The UI calls this when the object is clicked.
    public void OnPointerClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }
}
