/*
 * Schedules six iOS local reminder notifications at fixed delays and records in PlayerPrefs which
 * numbered reminders are pending. Start first clears all local notifications and then schedules
 * them again, so each launch restarts the countdown.
 */
using UnityEngine;
using UnityEngine.iOS;

public class NotificationsController : MonoBehaviour
{

    /// <summary>
    /// Seconds in a day (86400), so the reminders fire after 1, 3, 5, 7, 15 and 30 days.
    /// </summary>
    private const int day = 60 * 60 * 24;

    private const string PREFS_NOTIFICATION = "NOTIFICATIONS_PREFS";

    int not1Time = day;
    int not2Time = day * 3;
    int not3Time = day * 5;
    int not4Time = day * 7;
    int not5Time = day * 15;
    int not6Time = day * 30;

    string msg1 = "Let's see how is your Princess looking today!";
    string msg2 = "Please take care of your Princess.";
    string msg3 = "Make over your Princess, she is missing you!";
    string msg4 = "Your Princess need make over and look pretty!";
    string msg5 = "Try new amazing dresses on your princess!";
    string msg6 = "Your princess need new clothes, new jewelry!";

    void Awake ()
    {

    }

    void Start ()
    {
        ScheduleNotifications ();
    }

    void ScheduleNotifications ()
    {
        // Cancels every local notification of the app and sets flags 1 to 6 to 0 before the six
        // new ones are added.
        RemoveLocalNotifications ();

        AddNotification (not1Time, msg1, 1);
        AddNotification (not2Time, msg2, 2);
        AddNotification (not3Time, msg3, 3);
        AddNotification (not4Time, msg4, 4);
        AddNotification (not5Time, msg5, 5);
        AddNotification (not6Time, msg6, 6);
    }

    void RemoveLocalNotifications ()
    {
        NotificationServices.CancelAllLocalNotifications ();
        for (int id = 1; id <= 6; id++)
            NotificationScheduled (id, false);
    }

    void NotificationScheduled (int id, bool val)
    {
        // Each key is the prefix plus the id; for example, "NOTIFICATIONS_PREFS3" for reminder 3.
        PlayerPrefs.SetInt (PREFS_NOTIFICATION + id, val ? 1 : 0);
    }

    bool IsNotificationScheduled (int id)
    {
        return PlayerPrefs.GetInt (PREFS_NOTIFICATION + id, 0) == 1 ? true : false;
    }

    void AddNotification (int time, string message, int id)
    {
        LocalNotification notification = new LocalNotification ();
        // The fire date is the local time now plus the delay in seconds.
        notification.fireDate = System.DateTime.Now.AddSeconds (time);
        notification.alertBody = message;
        NotificationServices.ScheduleLocalNotification (notification);
        NotificationScheduled (id, true);
    }
}
