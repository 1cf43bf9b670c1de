/*
 * Runs the host's steps against the library in order and prints each result. It registers toast
 * handling, works the update registry values, then shows the inactivity toast and presses its Sign
 * out button, and finally starts account migration for one account and presses Continue on the
 * migration page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AccountMigration;
using Dazzle.BaseClassLibrary.AppReceiverWrapper;
using Dazzle.Browsers;
using Dazzle.Model;
using PushNotificationController;
using UpdaterServiceUtility;
using Windows.UI.Notifications;

namespace Example
{
    /// <summary>
    /// Does the host's part for each piece of the library and prints what each call returned.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Runs before any toast is pressed, since ToastActivation.PressButton throws from its
            // dictionary lookup when no activator is registered under the app id.
            CWARegisterPushNotificationOnDazzleStartup.Register();

            IRegistryValues registryValues = new RegistryValues();
            Console.WriteLine($"SetUpdateInstallCompleteStatus(true): {registryValues.SetUpdateInstallCompleteStatus(true)}");
            Console.WriteLine($"IsUpdateInstallComplete: {registryValues.IsUpdateInstallComplete()}");
            Console.WriteLine($"DeleteUpdateInstallCompleteStatus: {registryValues.DeleteUpdateInstallCompleteStatus()}");
            Console.WriteLine($"GetIcaClientInstallationPath: '{registryValues.GetIcaClientInstallationPath()}'");
            Console.WriteLine($"GetLastUsedDirectory: '{registryValues.GetLastUsedDirectory()}'");
            Console.WriteLine($"GetUpdateBinariesFolderPath: '{registryValues.GetUpdateBinariesFolderPath()}'");

            // Set before the press, because the press reaches it through the activator's
            // InvokeHandler call.
            InactivityToastHandler.Instance.OnInactivityHandler = (storeUrl, staySignedIn) =>
                Console.WriteLine($"Inactivity handler: storeUrl={storeUrl}, staySignedIn={staySignedIn}");
            // Run on another task so this thread is free to find the toast and press it; the task
            // is waited on only after the press.
            Task shown = Task.Run(() => InactivityToastHandler.Instance.ShowInactivityTimerToast("Sample store", "https://store.example.com/Store"));
            ToastNotification toast = WaitForToast(shown);
            Console.WriteLine("Toast shown: " + toast.Content.GetXml());
            ToastActivation.PressButton(InactivityToastHandler.amuid, toast, "Sign out");
            shown.Wait();
            Console.WriteLine($"Toasts left after the press: {ToastNotificationManager.History.GetHistory(InactivityToastHandler.amuid).Count}");

            var account = new Account("https://sf.example.com/Store");
            var settings = new MigrationSettings();
            // Keyed by ServiceRecordId, which is the store URL here; a non-empty value marks the
            // account for migration to that workspace.
            settings.MigrationUrls[account.ServiceRecordId] = "https://ws.example.com";
            var controller = AccountMigrationController.GetInstance(new HostWindow(), settings);
            controller.StartAccountMigrationWorkFlow(new List<IProvider> { account }, account);
            var browser = (EmbeddedBrowser)controller.AccountMigrationWindowView;
            Console.WriteLine($"Migration page: {browser.Url}");
            browser.PressButton("Continue");
            Console.WriteLine($"Receiver's accounts: {string.Join(", ", ReceiverEngine.ConfiguredStores)}");
            Console.WriteLine($"Account: {account.WSMigrationStatus}, new workspace {account.WSMigrationUrl}");
        }

        /// <summary>
        /// Waits, as a user looking at the screen would, for the toast that the task shows; null when
        /// the task ends without one.
        /// </summary>
        public static ToastNotification WaitForToast(Task shown)
        {
            ToastNotification toast;
            // Reads the history before each wait of up to 10 ms; the loop ends on the first toast
            // found under the app id or once the task has finished, and then toast is null if none
            // was seen.
            do
            {
                toast = ToastNotificationManager.History.GetHistory(InactivityToastHandler.amuid).FirstOrDefault();
            }
            while (toast == null && !shown.Wait(10));
            return toast;
        }
    }
}
