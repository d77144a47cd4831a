// Stands in for Simple Android Notifications (Assets.SimpleAndroidNotifications NotificationManager and
// NotificationIcon): the device's scheduled notifications, kept in a list and printed.
// NotificationParams itself is the game's own file (src/), which this library cannot see, so SendCustom reads
// its fields by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Event }

	public static class NotificationManager
	{
		public class Scheduled
		{
			public int Id;
			public DateTime When;
			public string Title, Message;
		}

		public static readonly List<Scheduled> Pending = new List<Scheduled>();

		// A notification sent with the id of a pending one replaces it, as on the device.
		public static int SendCustom(dynamic notificationParams)
		{
			var n = new Scheduled { Id = notificationParams.Id, When = DateTime.Now + notificationParams.Delay, Title = notificationParams.Title, Message = notificationParams.Message };
			Pending.RemoveAll(p => p.Id == n.Id);
			Pending.Add(n);
			Debug.Log("Notification " + n.Id + " scheduled for " + n.When.ToString("yyyy-MM-dd HH:mm") + ": " + n.Title + " - " + n.Message);
			return n.Id;
		}

		public static void Cancel(int id)
		{
			if (Pending.RemoveAll(p => p.Id == id) > 0)
			{
				Debug.Log("Notification " + id + " cancelled");
			}
		}

		public static void CancelAll()
		{
			Pending.Clear();
			Debug.Log("All notifications cancelled");
		}
	}
}
