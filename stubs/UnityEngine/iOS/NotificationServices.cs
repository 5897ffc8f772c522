// Stand-in for Unity's iOS local notifications: scheduling keeps the notification in a list.
using System;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
    public enum CalendarUnit { None = 0, Day = 16 }

    public class LocalNotification
    {
        public DateTime fireDate { get; set; }
        public string alertBody { get; set; }
        public CalendarUnit repeatInterval { get; set; }
    }

    public static class NotificationServices
    {
        internal static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
        public static LocalNotification[] scheduledLocalNotifications => scheduled.ToArray();
        /// <summary>
        /// Nothing here fires the notification at fireDate, as iOS would.
        /// </summary>
        public static void ScheduleLocalNotification(LocalNotification notification) => scheduled.Add(notification);
    }
}
