/*
 * Keeps a list of listeners for each core event id, created with the first listener. A dispatch
 * makes one CoreEvent that every listener of that id receives, in the order they were added. An id
 * with no listeners makes no event, and nothing happens. A listener added twice is called twice,
 * and each remove takes out one copy.
 */
using System;
using System.Collections.Generic;

public enum CoreEventId
{
    BaseUpgrade,
    BaseUpgradeComplete,
    TechnologyLevelUp,
    SoundBroadcast
}

/// <summary>
/// An event of the game's core with its arguments.
/// </summary>
public class CoreEvent
{
    public CoreEventId Id { get; private set; }

    public object[] Args { get; private set; }

    public CoreEvent(CoreEventId id, object[] args)
    {
        Id = id;
        Args = args;
    }
}

/// <summary>
/// Hands each core event to the listeners of its id at once.
/// </summary>
public class EventMgr : Singleton<EventMgr>
{
    public static EventMgr Ins
    {
        get { return Instance; }
    }

    private readonly Dictionary<CoreEventId, List<Action<CoreEvent>>> listeners = new Dictionary<CoreEventId, List<Action<CoreEvent>>>();

    public void AddEventListener(CoreEventId id, Action<CoreEvent> listener)
    {
        if (!listeners.ContainsKey(id))
        {
            listeners[id] = new List<Action<CoreEvent>>();
        }
        listeners[id].Add(listener);
    }

    public void RemoveEventListener(CoreEventId id, Action<CoreEvent> listener)
    {
        if (listeners.ContainsKey(id))
        {
            listeners[id].Remove(listener);
        }
    }

    public void DispatchCoreEvent(CoreEventId id, object[] args)
    {
        if (listeners.ContainsKey(id))
        {
            CoreEvent coreEvent = new CoreEvent(id, args);
            // Iterating a copy lets a listener add or remove listeners during the dispatch; those
            // changes take effect from the next dispatch.
            foreach (Action<CoreEvent> listener in listeners[id].ToArray())
            {
                listener(coreEvent);
            }
        }
    }
}
