using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Settings for one scheduled notification.
    /// </summary>
    public class NotificationParams
    {
        /// <summary>
        /// Unique notification ID.
        /// </summary>
        public int Id;
        /// <summary>
        /// Notification will be shown after specified time.
        /// </summary>
        public TimeSpan Delay;
        /// <summary>
        /// Notification title.
        /// </summary>
        public string Title;
        /// <summary>
        /// Notification Message.
        /// </summary>
        public string Message;
        public string Ticker;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        /// <summary>
        /// Sound, vibration and light stay on unless turned off.
        /// </summary>
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}
