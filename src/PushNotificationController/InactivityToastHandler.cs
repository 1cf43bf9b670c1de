/*
 * Builds and shows a countdown toast asking the user to stay signed in to a store or sign out,
 * runs its countdown, and passes the chosen button back to registered callbacks.
 * ShowInactivityTimerToast localizes the text, builds the toast XML with two buttons whose
 * arguments carry the action and store URL, shows it, and then runs UpdateTimer in the same call.
 * UpdateTimer addresses the toast through the static tag and group, so it reaches the toast shown
 * last. InvokeHandler turns activation arguments into a callback with the store URL and a
 * stay-signed-in flag.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Notifications;
using Microsoft.QueryStringDotNET;
using Microsoft.Toolkit.Uwp.Notifications;
using ToastNotificationLibrary;
using ToastNotificationLibrary.Resources;
using Dazzle.Logger;
using Dazzle.BaseClassLibrary.Registry;
using G11nSDK;

namespace PushNotificationController
{
    /// <summary>
    /// Singleton class to handle the toast activation for inactivity signout notification
    /// </summary>
    public class InactivityToastHandler
    {

        /// <summary>
        /// Created once when the type initializes; the private constructor prevents any other
        /// instance.
        /// </summary>
        public static InactivityToastHandler Instance { get; } = new InactivityToastHandler();

        /// <summary>
        /// Multicast callback that receives the store URL and whether the user chose to stay signed
        /// in; while it is null, activations are ignored.
        /// </summary>
        public Action<string, bool> OnInactivityHandler;
        public const string tag = "timer-countdown";
        public const string amuid = "Obrotro.Workspace";
        public const string storeNameLabel = "Store Name:";
        /// <summary>
        /// Static and overwritten with the store host on each show, so UpdateTimer and the history
        /// removal address the most recent toast.
        /// </summary>
        public static string group = "timer";
        public static ToastNotification toast;
        private string ToastMessageTitle { get; set; } = string.Empty;
        private string ToastMessageContentTitle { get; set; } = string.Empty;
        private string ToastMessageContent { get; set; } = string.Empty;
        private string ToastMessageSubContent { get; set; } = string.Empty;
        private string ToastMessageStoreName { get; set; } = string.Empty;
        private string ToastMessageStoreUrl { get; set; } = string.Empty;
        private string ToastMessageDomain { get; set; } = string.Empty;

        private InactivityToastHandler()
        {

        }

        /// <summary>
        /// Appends to the existing callback list, so adding the same handler twice makes it run
        /// twice per activation.
        /// </summary>
        public void SetTestPremise(Action<string, bool> oninactivityHandlerTest)
        {
            OnInactivityHandler += oninactivityHandlerTest;
        }

        /// <summary>
        /// Creates toast buttons
        /// </summary>
        /// <param name="btnName">Button name</param>
        /// <param name="args">Encoded arguments</param>
        /// <returns>Toast button</returns>
        public static ToastButton CreateButton(string btnName, string args)
        {
            return new ToastButton(btnName, args)
            {
                ActivationType = ToastActivationType.Foreground
            };
        }

        private void SetGlobalizationToastNotificationString(DataObject messageReceived, IRegistry registry = null)
        {
            // Uses the live registry when no registry is passed.
            IRegistry reg = registry ?? LiveRegistry.Static;
            try
            {
                Tracer.IWS.Trace("Message Received is {messageReceived}");
                if (messageReceived != null)
                {
                    G11nUserPreferences g11nUserPreferences = ToastHelper.GetUserPreference(reg);
                    ToastMessageContentTitle = ToastHelper.GetG11nFormatterString(messageReceived.data.ToastMessageContentTitle, g11nUserPreferences);
                    ToastMessageTitle = ToastHelper.GetG11nFormatterString(messageReceived.data.ToastMessageTitle, g11nUserPreferences);
                    ToastMessageContent = ToastHelper.GetG11nFormatterString(messageReceived.data.ToastMessageContent, g11nUserPreferences);
                    ToastMessageSubContent = ToastHelper.GetG11nFormatterString(messageReceived.data.ToastMessageSubContent, g11nUserPreferences);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed. Properties assigned before the failure keep
                // their new values; the rest keep values from an earlier call, or stay empty on
                // the first call.
                Tracer.DServices.Trace($"Exception occur while setting the messge {ex.ToString()}");
            }
        }

        /// <summary>
        /// Method to generate toast notification
        /// </summary>
        public async Task ShowInactivityTimerToast(string storeName, string storeUrl, IRegistry registry = null)
        {
            ToastMessageStoreName = storeName;
            ToastMessageStoreUrl = storeUrl;
            // Throws for a null, relative or malformed URL before anything is shown; Host keeps
            // only the host name, without scheme, port or path.
            Uri storeUri = new Uri(storeUrl);
            ToastMessageDomain = storeUri.Host;
            group = ToastMessageDomain;
            var id = "{413D5FAE-CAF9-44CB-BD70-D2F8FF219772}";
            var messageReceived = new DataObject
            {
                data = new InactivityToastDataObject
                {
                    ToastMessageContentTitle = NotificationResource.ToastMessageContentTitle,
                    ToastMessageContent = NotificationResource.ToastMessageContent,
                    ToastMessageSubContent = NotificationResource.ToastMessageSubContent,
                    ToastMessageTitle = NotificationResource.ToastMessageTitle
                }
            };
            SetGlobalizationToastNotificationString(messageReceived, registry);
            // Without a title or content title, no toast is shown and the timer never starts; on a
            // first call this happens when formatting yields empty text or throws.
            if (string.IsNullOrEmpty(ToastMessageTitle) || string.IsNullOrEmpty(ToastMessageContentTitle))
            {
                return;
            }

            // The first line binds to the timerProgress data value, so data updates can change the
            // countdown text without rebuilding the XML.
            var toastBuilder = new ToastContentBuilder()
            .AddVisualChild(new AdaptiveText()
            {
                Text = new BindableString("timerProgress"),
                HintStyle = AdaptiveTextStyle.Default
            }).AddAttributionText(ToastMessageContent);
            AdaptiveSubgroup subGroup = new AdaptiveSubgroup();
            subGroup.Children.Add(new AdaptiveText()
            {
                Text = "Store name: " + ToastMessageStoreName,
                HintStyle = AdaptiveTextStyle.Body
            });
            subGroup.Children.Add(new AdaptiveText()
            {
                Text = "Store URL: " + ToastMessageDomain,
                HintStyle = AdaptiveTextStyle.BodySubtle
            });
            subGroup.Children.Add(new AdaptiveText()
            {
                Text = ToastMessageSubContent,
                HintStyle = AdaptiveTextStyle.Caption
            });

            toastBuilder.AddVisualChild(new AdaptiveGroup()
            {
                Children =
                {
                    subGroup
                }
            });
            // Both buttons carry the same ID and store URL and differ only in action;
            // InvokeHandler reads action and storeUrl back from such arguments.
            var staySignedInArgs = new QueryString();
            staySignedInArgs.Add("action", "staysignedin");
            staySignedInArgs.Add("ID", id);
            staySignedInArgs.Add("storeUrl", ToastMessageStoreUrl);
            var signOutArgs = new QueryString();
            signOutArgs.Add("action", "signout");
            signOutArgs.Add("ID", id);
            signOutArgs.Add("storeUrl", ToastMessageStoreUrl);
            var Message = toastBuilder.AddButton(new ToastButton(NotificationResource.StaySignedIn, staySignedInArgs.ToString()))
                .AddButton(new ToastButton(NotificationResource.SignOut, signOutArgs.ToString()))
                .GetToastContent().GetXml();
            toast = new ToastNotification(Message)
            {
                Tag = tag,
                Group = group,
                Data = new NotificationData()
            };
            // Initial countdown text, shown until UpdateTimer sends its first value; sequence
            // number 0 lets any later update replace it.
            toast.Data.Values["timerProgress"] = NotificationResource.TimerProgressTitle + " (2:59)";
            toast.Data.SequenceNumber = 0;

            var toastNotifier = CWANotificationManager.CreateToastNotifier();
            toastNotifier.Show(toast);
            // Runs synchronously for about three minutes, because this method contains no await,
            // so the caller waits until the loop ends.
            UpdateTimer();
            // Runs after the countdown stops and removes the toast with this tag and group from
            // the history of the app ID above.
            ToastNotificationManager.History.Remove(tag, toast.Group, amuid);
        }
        public static void UpdateTimer()
        {
            int minutes = 3;
            DateTime start = DateTime.UtcNow;
            DateTime end = start.AddMinutes(minutes);
            // Create NotificationData and make sure the sequence number is set
            // to 0 (fields are default initialized to 0)
            var Data = new NotificationData
            {
                SequenceNumber = 0
            };
            NotificationUpdateResult result;
            TimeSpan diff;

            do
            {
                // Recomputed on each pass: 70 seconds after start, diff is 1:50, and the text
                // becomes the title followed by (1:50).
                diff = end - DateTime.UtcNow;
                Data.Values["timerProgress"] = $"{NotificationResource.TimerProgressTitle} ({diff.ToString(@"m\:ss")})";
                // The loop ends when an update fails, for example when no toast with this tag and
                // group is found, or once the formatted text contains 0:00.
                result = CWANotificationManager.CreateToastNotifier().Update(Data, tag, group);
            } while (result.Equals(NotificationUpdateResult.Succeeded) && !Data.Values["timerProgress"].Contains("0:00"));
        }
        public void InvokeHandler(QueryString toastArguments)
        {
            // Any action other than staysignedin, including signout, is reported as false.
            var isStaySignedIn = toastArguments["action"] == "staysignedin";
            OnInactivityHandler?.Invoke(toastArguments["storeUrl"], isStaySignedIn);
        }
    }
}
