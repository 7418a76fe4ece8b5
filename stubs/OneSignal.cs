// Stand-in for OneSignal: Init keeps the handler; no notification arrives here.
using System.Collections.Generic;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static NotificationReceived notificationDelegate { get; private set; }

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		notificationDelegate = inNotificationDelegate;
	}
}
