// Stands in for UnityEngine.iOS's NotificationServices: the device's notification centre, keeping what is scheduled.
using System;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
	public class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
	}

	public static class NotificationServices
	{
		static readonly List<LocalNotification> scheduled = new List<LocalNotification> ();

		public static LocalNotification [] scheduledLocalNotifications { get { return scheduled.ToArray (); } }

		public static void ScheduleLocalNotification (LocalNotification notification)
		{
			scheduled.Add (notification);
			// Unlike Unity, which prints nothing, this stub writes each scheduled notification to
			// standard output.
			Console.WriteLine ("notification at " + notification.fireDate.ToString ("yyyy-MM-dd HH:mm") + ": " + notification.alertBody);
		}

		public static void CancelAllLocalNotifications ()
		{
			scheduled.Clear ();
		}
	}
}
