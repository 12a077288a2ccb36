// Stand-in for the local notification plug-in (a device service): records and prints each
// scheduled notification.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly List<(int id, long delaySeconds, string title, string message)> scheduled = new List<(int, long, string, string)>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        scheduled.Add((id, delay, title, message));
        Console.WriteLine("[LocalNotification] in " + delay + " s: " + message);
    }
}
