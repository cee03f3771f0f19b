/*
 * Checks the reminders the launch schedules through the notification stub, the preference marking
 * each one, and that a relaunch adds none.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

public class NotificationsTest : GameTest
{
	[Fact]
	public void TheLaunchSchedulesSixRemindersOnceAndMarksEach ()
	{
		string seen = Play ("wait 2");
		LocalNotification [] scheduled = NotificationServices.scheduledLocalNotifications;
		// Fire dates are rounded to whole days from now, giving 1, 3, 5, 7, 15 and 30.
		Assert.Equal (new [] { 1, 3, 5, 7, 15, 30 }, scheduled.Select (n => (int)Math.Round ((n.fireDate - DateTime.Now).TotalDays)));
		Assert.Equal ("Let's see how is your Princess looking today!", scheduled [0].alertBody);
		Assert.Equal ("Your princess need new clothes, new jewelry!", scheduled [5].alertBody);
		Assert.Contains (": Please take care of your Princess.", seen);
		for (int id = 1; id <= 6; id++)
			Assert.Equal (1, PlayerPrefs.GetInt ("NOTIFICATIONS_PREFS" + id));

		// The relaunch reuses the preferences file, and six reminders remain scheduled, not
		// twelve.
		Engine.Reset ();
		Host.Launch (prefs);
		Play ("wait 2");
		Assert.Equal (6, NotificationServices.scheduledLocalNotifications.Length);
	}
}
