// Stand-in for Area730's NotificationBuilder (outside code): fluent setters; build() takes a snapshot, so the builder can be reused; icons, colour, ticker and auto-cancel are only kept.
using System;

namespace Area730.Notifications
{
    public class NotificationBuilder
    {
        private int id;
        private readonly string title;
        private readonly string body;
        private TimeSpan delay;
        private string largeIcon;
        private string smallIcon;
        private string color;
        private string ticker;
        private bool autoCancel;

        public NotificationBuilder(int id, string title, string body)
        {
            this.id = id;
            this.title = title;
            this.body = body;
        }

        public NotificationBuilder setId(int id)
        {
            this.id = id;
            return this;
        }

        public NotificationBuilder setDelay(TimeSpan delay)
        {
            this.delay = delay;
            return this;
        }

        public NotificationBuilder setLargeIcon(string icon)
        {
            largeIcon = icon;
            return this;
        }

        public NotificationBuilder setSmallIcon(string icon)
        {
            smallIcon = icon;
            return this;
        }

        public NotificationBuilder setColor(string color)
        {
            this.color = color;
            return this;
        }

        public NotificationBuilder setTicker(string ticker)
        {
            this.ticker = ticker;
            return this;
        }

        public NotificationBuilder setAutoCancel(bool autoCancel)
        {
            this.autoCancel = autoCancel;
            return this;
        }

        public Notification build()
        {
            return new Notification(id, title, body, delay);
        }
    }
}
