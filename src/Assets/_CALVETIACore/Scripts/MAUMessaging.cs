/*
 * Keeps a list of callbacks for each GameEvent, sorted by Priority with Highest first, and
 * dispatches events through it. AddListener places each callback after every listener of equal or
 * higher priority, so callbacks with equal priority run in the order they were registered. Send
 * walks a snapshot of that list until one callback returns true.
 */
using System.Collections.Generic;

// Mensajería entre módulos: los listeners se llaman por prioridad y el primero que devuelve true consume el evento
public static class MAUMessaging
{
    public enum Priority
    {
        Highest,
        High,
        Medium,
        Low,
        Lowest
    }

    public delegate bool Callback(GameEvent gameEvent, object[] param);

    private class Listener
    {
        public Callback callback;
        public Priority priority;
        public bool once;
    }

    private static Dictionary<GameEvent, List<Listener>> listeners = new Dictionary<GameEvent, List<Listener>>();

    public static void AddListener(GameEvent gameEvent, Callback callback)
    {
        AddListener(gameEvent, callback, Priority.Medium, false);
    }

    public static void AddListener(GameEvent gameEvent, Callback callback, bool once)
    {
        AddListener(gameEvent, callback, Priority.Medium, once);
    }

    public static void AddListener(GameEvent gameEvent, Callback callback, Priority priority)
    {
        AddListener(gameEvent, callback, priority, false);
    }

    // once: se quita solo tras su primera llamada
    public static void AddListener(GameEvent gameEvent, Callback callback, Priority priority, bool once)
    {
        List<Listener> list;
        if (!listeners.TryGetValue(gameEvent, out list))
        {
            list = new List<Listener>();
            listeners.Add(gameEvent, list);
        }

        // A callback that is already registered is ignored, even if a different priority or once
        // flag is passed; to change either, remove the callback first.
        if (list.Exists(l => l.callback == callback))
        {
            return;
        }

        Listener listener = new Listener { callback = callback, priority = priority, once = once };
        // This finds the first listener with a strictly lower priority (a larger enum value). With
        // the list [High, Low], a Medium listener goes in at index 1, and a second High listener
        // also goes in at index 1, after the existing High.
        int index = list.FindIndex(l => l.priority > priority);
        if (index < 0)
        {
            list.Add(listener);
        }
        else
        {
            list.Insert(index, listener);
        }
    }

    public static void RemoveListener(GameEvent gameEvent, Callback callback)
    {
        List<Listener> list;
        if (listeners.TryGetValue(gameEvent, out list))
        {
            list.RemoveAll(l => l.callback == callback);
        }
    }

    // Devuelve true si algún listener ha consumido el evento.
    // Los añadidos durante el envío esperan al siguiente; los quitados durante el envío ya no se llaman.
    public static bool Send(GameEvent gameEvent, params object[] param)
    {
        List<Listener> list;
        if (!listeners.TryGetValue(gameEvent, out list))
        {
            return false;
        }

        foreach (Listener listener in list.ToArray())
        {
            if (!list.Contains(listener))
            {
                continue;
            }

            // A once listener is removed before its callback runs, so it is gone even if it
            // returns false, and it stays registered if it adds itself again inside the callback.
            if (listener.once)
            {
                list.Remove(listener);
            }

            // Returning true stops all later listeners; MAUCameraControl listens to Click at
            // Lowest, so any earlier listener that consumes the click keeps it from
            // MAUCameraControl.
            if (listener.callback(gameEvent, param))
            {
                return true;
            }
        }

        return false;
    }
}
