// Stand-in for the Android local-notification plugin: no device; the schedule (id, delay and the
// two texts of each notification) is kept in Scheduled until ClearNotifications.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public class Action { }

    public class Notification
    {
        public int Id;
        public long DelayMs;
        public string Title, Message;
    }

    public static readonly List<Notification> Scheduled = new List<Notification>();

    public static void SendNotification(int id, long delayMs, string title, string message, Color32 color, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        Scheduled.RemoveAll(n => n.Id == id);
        Scheduled.Add(new Notification { Id = id, DelayMs = delayMs, Title = title, Message = message });
    }

    public static void ClearNotifications() => Scheduled.Clear();
}
