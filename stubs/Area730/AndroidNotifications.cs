// Stand-in for Area730's AndroidNotifications (outside code): the device's list of scheduled notifications; every call is printed.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
    public static class AndroidNotifications
    {
        private static readonly List<Notification> scheduled = new List<Notification>();

        public static IReadOnlyList<Notification> Scheduled
        {
            get { return scheduled; }
        }

        public static void scheduleNotification(Notification notification)
        {
            scheduled.RemoveAll(n => n.Id == notification.Id);
            scheduled.Add(notification);
            Console.WriteLine("notification scheduled: id=" + notification.Id + " delay=" + notification.Delay.ToString("c") + " title=" + notification.Title + " text=" + notification.Body);
        }

        public static void cancelAll()
        {
            scheduled.Clear();
            Console.WriteLine("notifications cancelled");
        }

        public static void clearAll()
        {
            Console.WriteLine("notifications cleared");
        }
    }
}
