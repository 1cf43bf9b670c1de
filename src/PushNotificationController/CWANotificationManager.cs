using Windows.UI.Notifications;

namespace PushNotificationController
{
    /// <summary>
    /// Keeps the app identity that toasts are shown under and hands the activator to the platform.
    /// </summary>
    public static class CWANotificationManager
    {
        private static string aumid;

        /// <summary>
        /// Keeps the app id that toasts are shown, updated and activated under.
        /// </summary>
        public static void RegisterAumidAndComServer<T>(string aumid) where T : INotificationActivationCallback
        {
            CWANotificationManager.aumid = aumid;
        }

        /// <summary>
        /// Hands a new T to the platform, which calls it when a toast button of the app is pressed.
        /// </summary>
        public static void RegisterActivator<T>() where T : INotificationActivationCallback, new()
        {
            ToastActivation.Register(aumid, new T());
        }

        public static ToastNotifier CreateToastNotifier()
        {
            return ToastNotificationManager.CreateToastNotifier(aumid);
        }
    }
}
