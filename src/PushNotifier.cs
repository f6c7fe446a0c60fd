/*
 * Schedules local Android reminder notifications through the Area730 plugin in one of two modes,
 * chosen by how many entries SettingsTheme's release-day collection holds. With fewer than two
 * entries, ScheduleNotificationFinishColoringPage cancels existing notifications and queues one
 * reminder after a day and another after a week. With more than one entry,
 * ScheduleNewColoringPagesAvailable cancels and then queues one notice per release day. Start
 * clears notifications when the component starts.
 */
using UnityEngine;
using System;
using Area730.Notifications;

public class PushNotifier : MonoBehaviour {
	static bool NotificationFinishPageScheduled = false;

	void Start() {

		AndroidNotifications.clearAll ();

	}

	public static void ScheduleNotificationFinishColoringPage() {
		// The Count below 2 test is the exact complement of the Count above 1 test in
		// ScheduleNewColoringPagesAvailable, so only one of the two modes can schedule for a given
		// collection.
		if (!NotificationFinishPageScheduled && Application.platform == RuntimePlatform.Android && SettingsTheme.DaysBeforeReleaseBatchOffColoringPages.Count<2) { //if daysbeforereleasebatch > 0, then daily notifications for new coloringpages are scheduled.
		

			AndroidNotifications.cancelAll();
				
			TimeSpan oneDay = new TimeSpan (24, 0, 0);
			TimeSpan oneWeek = new TimeSpan (168, 0, 0);

			NotificationBuilder builder = new NotificationBuilder (
				                              0, 
				                              SettingsTheme.AppName, 
				                              SettingsLocale.PushText1 );

			builder.setDelay (oneDay)
				.setLargeIcon ("app_icon")
				.setSmallIcon ("ic_stat_action_favorite_outline")
				.setColor ("#191AB5FF")
				.setTicker (SettingsLocale.PushText1)
				.setAutoCancel (true);

			AndroidNotifications.scheduleNotification (builder.build());
				
			// The builder keeps its text, icons and auto-cancel, so the second build changes only
			// the id and the delay, giving it an id distinct from the first notification's 0.
			builder.setId(2);
			builder.setDelay (oneWeek);

			AndroidNotifications.scheduleNotification (builder.build());
		
		} 
	}

	public void cancelAllNotifications() {
		Debug.Log ("Unitytest: cancel all notifications");
		AndroidNotifications.cancelAll ();
	}


	public static void ScheduleNewColoringPagesAvailable() {
	
		if (SettingsTheme.DaysBeforeReleaseBatchOffColoringPages.Count>1) { //if the differenct colortheme have more than 1 to-be-released item
			

			AndroidNotifications.cancelAll();

			NotificationBuilder builder = new NotificationBuilder (
				                              0, 
				                              SettingsTheme.AppName, 
				                              SettingsLocale.PushTextNew );

			builder.setLargeIcon ("app_icon")
				.setSmallIcon ("ic_stat_action_favorite_outline")
				        .setColor ("#191AB5FF")
				.setTicker (SettingsLocale.PushTextNew)
				.setAutoCancel (true);

			foreach (int daysBeforeRelease in SettingsTheme.DaysBeforeReleaseBatchOffColoringPages.Values) {
				TimeSpan period = new TimeSpan (daysBeforeRelease, 0, 0, 0);
				builder.setDelay (period);
				// The id equals the day count, so for a value of 3 the notification is due in 3
				// days with id 3, and equal values share an id.
				builder.setId (daysBeforeRelease);
				AndroidNotifications.scheduleNotification (builder.build ());
			}

		} 
	}

}
