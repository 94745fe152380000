// Stand-in for NGUI's EventDelegate: a callback kept in a component's event list (a button's
// onClick, a toggle's onChange, a tweener's onFinished); Execute runs a list.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public void Execute()
    {
        _callback();
    }

    /// <summary>Adds the callback to the list unless the list already holds it; returns its entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate existing in list)
        {
            if (existing._callback == callback)
                return existing;
        }
        var entry = new EventDelegate(callback);
        list.Add(entry);
        return entry;
    }

    /// <summary>Runs every callback of the list, in order; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate entry in list.ToArray())
            entry.Execute();
    }
}
