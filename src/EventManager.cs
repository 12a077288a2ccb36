/*
 * Keeps one combined delegate per event type in a lazily created shared instance. Handlers are
 * added and removed per type, and the entry is dropped once it is empty. Raise looks up exactly
 * the compile-time T, so handlers registered for GameEvent itself do not hear a derived event
 * raised under its own type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Hands each raised event to the listeners of its type. A handler is added once however often
/// it is added.
/// </summary>
public class EventManager
{
    private static EventManager instanceInternal;

    public static EventManager instance
    {
        get
        {
            if (instanceInternal == null)
                instanceInternal = new EventManager();
            return instanceInternal;
        }
    }

    public delegate void EventDelegate<T>(T e) where T : GameEvent;

    private readonly Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

    public void AddListener<T>(EventDelegate<T> del) where T : GameEvent
    {
        Delegate existing;
        if (delegates.TryGetValue(typeof(T), out existing))
        {
            // Delegate equality compares target and method, so a handler already in the invocation
            // list is skipped rather than combined a second time.
            if (Array.IndexOf(existing.GetInvocationList(), del) < 0)
                delegates[typeof(T)] = Delegate.Combine(existing, del);
        }
        else
        {
            delegates[typeof(T)] = del;
        }
    }

    public void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent
    {
        Delegate existing;
        if (delegates.TryGetValue(typeof(T), out existing))
        {
            Delegate rest = Delegate.Remove(existing, del);
            // Delegate.Remove returns null once the last handler is gone; removing the key then
            // lets Raise find nothing instead of invoking null.
            if (rest == null)
                delegates.Remove(typeof(T));
            else
                delegates[typeof(T)] = rest;
        }
    }

    public void Raise<T>(T e) where T : GameEvent
    {
        Delegate del;
        if (delegates.TryGetValue(typeof(T), out del))
            ((EventDelegate<T>)del)(e);
    }
}
