// Stand-in for the Simple Android Notifications plug-in: it logs what it is asked.
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static void CancelAll()
        {
            Debug.Log("[notifications] all scheduled notifications cancelled");
        }
    }
}
