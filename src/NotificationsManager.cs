using System;

public static class NotificationsManager {

	const int GIFT_NOTIFICATION_ID = 1;

	// One pending "gift ready" notification: scheduling again replaces it.
	public static void ScheduleGiftNotification(DateTime when, TimeSpan span) {
		LocalNotifications.Schedule(GIFT_NOTIFICATION_ID, when, "Gift ready", "Your free gift is waiting for you!");
	}
}
