using System.Collections.Generic;
using System.Diagnostics;

// Mide y muestra en el log el tiempo entre Begin(nombre) y End(nombre)
public static class MAUTimer
{
    private static Dictionary<string, Stopwatch> timers = new Dictionary<string, Stopwatch>();

    public static void Begin(string name)
    {
        timers[name] = Stopwatch.StartNew();
    }

    public static void End(string name)
    {
        Stopwatch timer;
        if (timers.TryGetValue(name, out timer))
        {
            timers.Remove(name);
            UnityEngine.Debug.Log("[MAUTimer] " + name + ": " + timer.ElapsedMilliseconds + " ms");
        }
    }
}
