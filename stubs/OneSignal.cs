// Stand-in for the push notification service OneSignal: the two types that OneSignalPlatform
// names; nothing calls them.
public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        ERROR,
        INFO,
        DEBUG
    }

    public delegate void NotificationReceived(string jsonString);
}
