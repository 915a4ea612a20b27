// Stand-in for OneSignal (the 1.x Unity plugin, global class): no push service. Init keeps the notification handler,
// SendTag records the tags, and the host delivers a notification to the handler with DeliverNotification.
using System.Collections.Generic;

public static class OneSignal {
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived notificationDelegate;
	public static bool InAppAlertNotification;
	public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate) {
		notificationDelegate = inNotificationDelegate;
	}

	public static void EnableInAppAlertNotification(bool enable) {
		InAppAlertNotification = enable;
	}

	public static void SendTag(string tagName, string tagValue) {
		Tags[tagName] = tagValue;
	}

	/// <summary>Host hook: a notification arrives (isActive: the app is in focus).</summary>
	public static void DeliverNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
		if (notificationDelegate != null) notificationDelegate(message, additionalData, isActive);
	}
}
