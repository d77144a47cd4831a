/*
 * On Start, turns on Firebase Analytics collection and logs a login event. It then schedules
 * reminder notifications, but only if title is set and the time saved under "Nnofi" has passed.
 * When it runs, it cancels Android notifications by id, schedules four of them, and calls the iOS
 * method. It then saves the next allowed time, so by default scheduling runs at most once a day.
 */
using System;
using UnityEngine;
using Firebase.Analytics;


public class NNofi : MonoBehaviour
{
    public string title = string.Empty, msg = string.Empty;
    public int nextMin = 24 * 60;
    /// <summary>
    /// Each of these minute counts also serves as a notification id, which is how the Cancel calls
    /// below find the earlier ones.
    /// </summary>
    private int nextWeek = 7 * 24 * 60;
    private int nextTwoWeek = 14 * 24 * 60;
    private int nextMonth = 30 * 24 * 60;

    void Start()
    {

        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
        // The default "0" gives tick 0, so the first launch with a title always schedules.
        if (DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Nnofi", "0"))).Ticks < DateTime.Now.Ticks && title != string.Empty)
        {
            print("Set Nofi");
            #region Cancel Nati
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(nextWeek);
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(nextTwoWeek);
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(nextMonth);


            #endregion

            #region Created Nati
            ScheduleCustom(this.title, this.msg, this.nextMin);
            ScheduleCustom(this.title, this.msg, this.nextWeek);
            ScheduleCustom(this.title, this.msg, this.nextTwoWeek);
            ScheduleCustom(this.title, this.msg, this.nextMonth);
            // nextMin defaults to 1440 minutes, so these fire after 1 day, 7 days, 14 days and 30
            // days.
            ScheduleNotificationForiOSWithMessage(this.title, this.msg, DateTime.Now.AddMinutes(nextMin));

            #endregion

            PlayerPrefs.SetString("Nnofi", DateTime.Now.AddMinutes(nextMin).ToBinary().ToString());
        }
    }



    public static void ScheduleCustom(string title, string msg, int nextMin)
    {
        print("Set ScheduleCustom");
        // Id equals the delay in minutes, so a notification scheduled for 10080 minutes gets id
        // 10080.
        Assets.SimpleAndroidNotifications.NotificationParams notificationParams = new Assets.SimpleAndroidNotifications.NotificationParams
        {
            Id = nextMin,
            Delay = TimeSpan.FromMinutes(nextMin),
            Title = title,
            Message = msg,
            Ticker = "Ticker", // optional
            Sound = false,
            Vibrate = false,
            Light = true,
            SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Event,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon"
        };

        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
    }

    public static void ScheduleNotificationForiOSWithMessage(string text, string msg, DateTime fireDate)
    {
    }

}
