// Stand-in for Area730's Notification (outside code): a snapshot of a NotificationBuilder's id, title, text and delay.
using System;

namespace Area730.Notifications
{
    public class Notification
    {
        internal Notification(int id, string title, string body, TimeSpan delay)
        {
            Id = id;
            Title = title;
            Body = body;
            Delay = delay;
        }

        public int Id { get; }
        public string Title { get; }
        public string Body { get; }
        public TimeSpan Delay { get; }
    }
}
