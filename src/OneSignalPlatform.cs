/*
 * Contract a platform's OneSignal backend implements: log levels, push registration, sending,
 * fetching and deleting tags, pause handling, id availability, and raising the
 * notification-received event from a JSON string.
 */
using System;
using System.Collections.Generic;

public interface OneSignalPlatform
{
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications();
    void SendTag(string tagName, string tagValue);
    void SendTags (IDictionary<string, string> tags);
    void GetTags ();
    void DeleteTag (string key);
    void DeleteTags (IList<string> keys);
    void OnApplicationPause (bool paused);
    void IdsAvailable();
    void FireNotificationReceivedEvent(String jsonString, OneSignal.NotificationReceived notificationReceived);
}
