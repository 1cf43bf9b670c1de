/*
 * Tests the inactivity toast through the shared handler and toast history: a culture that cannot
 * be found shows nothing, a Sign out press reaches the handler with false, a stay-signed-in
 * argument reports true, and a relative store URL throws. xUnit makes a new instance for each
 * test, so the constructor points the shared handler's delegate at this instance's fields.
 */
using System;
using System.Threading.Tasks;
using Example;
using Microsoft.QueryStringDotNET;
using Microsoft.Win32;
using PushNotificationController;
using Windows.UI.Notifications;
using Xunit;

namespace Backend.Tests
{
    public class InactivityToastTests
    {
        private const string StoreUrl = "https://store.example.com/Store";
        private string handledUrl;
        private bool? handledStaySignedIn;

        public InactivityToastTests()
        {
            CWARegisterPushNotificationOnDazzleStartup.Register();
            InactivityToastHandler.Instance.OnInactivityHandler = (storeUrl, staySignedIn) =>
            {
                handledUrl = storeUrl;
                handledStaySignedIn = staySignedIn;
            };
        }

        [Fact]
        public void ToastNeedsACultureAndSignOutPressedOnItReachesTheHandler()
        {
            // The handler keeps the strings of an earlier call, so the refused preference comes first.
            using (var key = Registry.CurrentUser.CreateSubKey("Software\\Obrotro"))
            {
                // ToastHelper throws CultureNotFoundException for this name, and the test expects
                // the call to finish within a second without showing a toast.
                key.SetValue("PreferredLanguage", "no-such-culture");
                try
                {
                    Assert.True(InactivityToastHandler.Instance.ShowInactivityTimerToast("Sample store", StoreUrl).Wait(1000));
                }
                finally
                {
                    // Removed even on failure, so later toasts fall back to the current UI
                    // culture.
                    key.DeleteValue("PreferredLanguage");
                }
            }
            Assert.Empty(ToastNotificationManager.History.GetHistory(InactivityToastHandler.amuid));

            Task shown = Task.Run(() => InactivityToastHandler.Instance.ShowInactivityTimerToast("Sample store", StoreUrl));
            ToastNotification toast = Program.WaitForToast(shown);
            ToastActivation.PressButton(InactivityToastHandler.amuid, toast, "Sign out");

            // The show task is expected to finish once the press has reached the handler.
            Assert.True(shown.Wait(5000));
            Assert.Equal(StoreUrl, handledUrl);
            Assert.False(handledStaySignedIn);
            Assert.Empty(ToastNotificationManager.History.GetHistory(InactivityToastHandler.amuid));
            string content = toast.Content.GetXml();
            Assert.Contains("Store name: Sample store", content);
            Assert.Contains("Store URL: store.example.com", content);
            // The button's arguments carry the store URL escaped, as QueryString.ToString writes
            // it.
            Assert.Contains("storeUrl=" + Uri.EscapeDataString(StoreUrl), content);
        }

        [Fact]
        public void StaySignedInActionReportsTrue()
        {
            var arguments = new QueryString();
            arguments.Add("action", "staysignedin");
            arguments.Add("storeUrl", StoreUrl);
            // Calls the handler directly with the arguments a stay-signed-in button would carry,
            // bypassing the toast and the activator.
            InactivityToastHandler.Instance.InvokeHandler(arguments);
            Assert.Equal(StoreUrl, handledUrl);
            Assert.True(handledStaySignedIn);
        }

        [Fact]
        public async Task RelativeStoreUrlThrowsAndShowsNothing()
        {
            await Assert.ThrowsAsync<UriFormatException>(() => InactivityToastHandler.Instance.ShowInactivityTimerToast("Sample store", "Store/Inactive"));
            Assert.Empty(ToastNotificationManager.History.GetHistory(InactivityToastHandler.amuid));
        }
    }
}
