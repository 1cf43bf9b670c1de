// Stand-in for Windows' toast platform (Windows.UI.Notifications, Windows.Data.Xml.Dom) and for the
// COM activation through which Windows hands a pressed toast button to the app. Toasts are kept in
// memory per app id; PressButton does what a user's click on a toast button does.
using System.Collections.Generic;
using System.Linq;

namespace Windows.Data.Xml.Dom
{
    public class XmlDocument : System.Xml.XmlDocument
    {
        public string GetXml()
        {
            return OuterXml;
        }
    }
}

namespace Windows.UI.Notifications
{
    using Windows.Data.Xml.Dom;

    public enum NotificationUpdateResult
    {
        Succeeded,
        NotificationNotFound
    }

    public class NotificationData
    {
        public IDictionary<string, string> Values { get; } = new Dictionary<string, string>();
        public uint SequenceNumber { get; set; }
    }

    public class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; }
        public string Tag { get; set; }
        public string Group { get; set; }
        public NotificationData Data { get; set; }
    }

    public class ToastNotifier
    {
        private readonly List<ToastNotification> shown;

        internal ToastNotifier(List<ToastNotification> shown)
        {
            this.shown = shown;
        }

        public void Show(ToastNotification notification)
        {
            lock (shown)
            {
                shown.Add(notification);
            }
        }

        public NotificationUpdateResult Update(NotificationData data, string tag, string group)
        {
            lock (shown)
            {
                var notification = shown.FirstOrDefault(toast => toast.Tag == tag && toast.Group == group);
                if (notification == null)
                {
                    return NotificationUpdateResult.NotificationNotFound;
                }
                foreach (var value in data.Values)
                {
                    notification.Data.Values[value.Key] = value.Value;
                }
                return NotificationUpdateResult.Succeeded;
            }
        }
    }

    public class ToastNotificationHistory
    {
        public void Remove(string tag, string group, string applicationId)
        {
            var shown = ToastNotificationManager.Shown(applicationId);
            lock (shown)
            {
                shown.RemoveAll(toast => toast.Tag == tag && toast.Group == group);
            }
        }

        public IReadOnlyList<ToastNotification> GetHistory(string applicationId)
        {
            var shown = ToastNotificationManager.Shown(applicationId);
            lock (shown)
            {
                return shown.ToList();
            }
        }
    }

    public static class ToastNotificationManager
    {
        private static readonly Dictionary<string, List<ToastNotification>> shownByApp = new Dictionary<string, List<ToastNotification>>();

        public static ToastNotificationHistory History { get; } = new ToastNotificationHistory();

        public static ToastNotifier CreateToastNotifier(string applicationId)
        {
            return new ToastNotifier(Shown(applicationId));
        }

        internal static List<ToastNotification> Shown(string applicationId)
        {
            lock (shownByApp)
            {
                if (!shownByApp.TryGetValue(applicationId, out var shown))
                {
                    shownByApp[applicationId] = shown = new List<ToastNotification>();
                }
                return shown;
            }
        }
    }

    /// <summary>
    /// What Windows calls, through COM, with the arguments of a pressed toast button.
    /// </summary>
    public interface INotificationActivationCallback
    {
        void Activate(string appUserModelId, string invokedArgs);
    }

    /// <summary>
    /// The platform's side of toast activation: the activator registered per app id, and a user's
    /// press of a toast's button.
    /// </summary>
    public static class ToastActivation
    {
        private static readonly Dictionary<string, INotificationActivationCallback> activators = new Dictionary<string, INotificationActivationCallback>();

        public static void Register(string applicationId, INotificationActivationCallback activator)
        {
            lock (activators)
            {
                activators[applicationId] = activator;
            }
        }

        /// <summary>
        /// The toast leaves the history and the arguments of its button with that text go to the
        /// activator registered for the app id.
        /// </summary>
        public static void PressButton(string applicationId, ToastNotification toast, string buttonText)
        {
            string arguments = toast.Content.GetElementsByTagName("action").Cast<System.Xml.XmlElement>()
                .Single(action => action.GetAttribute("content") == buttonText).GetAttribute("arguments");
            ToastNotificationManager.History.Remove(toast.Tag, toast.Group, applicationId);
            INotificationActivationCallback activator;
            lock (activators)
            {
                activator = activators[applicationId];
            }
            activator.Activate(applicationId, arguments);
        }
    }
}
