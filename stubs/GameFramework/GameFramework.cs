// Stand-in for Game Framework (GameFramework, GameFramework.Event, UnityGameFramework.Runtime):
// components register themselves on Awake so GameEntry.GetComponent finds them, and the event
// component hands each fired event to the handlers subscribed to its id.
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework.Event;
using UnityEngine;

namespace GameFramework
{
}

namespace GameFramework.Resource
{
}

namespace GameFramework.Event
{
    public abstract class GameEventArgs : EventArgs
    {
        public abstract int Id { get; }
        public abstract void Clear();
    }
}

namespace UnityGameFramework.Runtime
{
    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake() => GameEntry.Register(this);
    }

    public static class GameEntry
    {
        static readonly List<GameFrameworkComponent> components = new List<GameFrameworkComponent>();

        static GameEntry() => Engine.ResetHandlers += components.Clear;

        internal static void Register(GameFrameworkComponent component)
        {
            components.RemoveAll(c => c == null || c.GetType() == component.GetType());
            components.Add(component);
        }

        public static T GetComponent<T>() where T : GameFrameworkComponent => components.OfType<T>().FirstOrDefault();
    }

    public sealed class EventComponent : GameFrameworkComponent
    {
        readonly Dictionary<int, List<EventHandler<GameEventArgs>>> handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (!handlers.TryGetValue(id, out var list)) handlers[id] = list = new List<EventHandler<GameEventArgs>>();
            list.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handlers.TryGetValue(id, out var list)) list.Remove(handler);
        }

        /// <summary>Hands the event to its subscribers at once.</summary>
        public void Fire(object sender, GameEventArgs e)
        {
            // Handlers run inside Fire here. In Game Framework, Fire queues the event and handlers
            // run on a later update, while FireNow runs them at once; the framework then clears
            // the args and returns them to its reference pool.
            if (handlers.TryGetValue(e.Id, out var list))
                foreach (var handler in list.ToArray()) handler(sender, e);
        }
    }
}
