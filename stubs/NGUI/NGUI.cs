// Stand-in for the NGUI UI kit: a button that runs its onClick list when it gets the OnClick
// message, as NGUI's camera sends it on a tap.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    /// <summary>
    /// The list then holds this one callback.
    /// </summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate eventDelegate = new EventDelegate(callback);
        list.Clear();
        list.Add(eventDelegate);
        return eventDelegate;
    }

    public void Execute()
    {
        callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate eventDelegate in onClick.ToArray())
        {
            eventDelegate.Execute();
        }
    }
}
