/*
 * Drives one shared migration controller through the host classes and the embedded browser: Prompt
 * stores a workspace URL under the account's service record id and starts the workflow, and
 * pressing a page button calls back into the controller. The host, settings, browser and receiver
 * list are static and outlive each test. So every test uses its own store URLs and undoes the flag
 * and event handlers it sets in finally blocks.
 */
using System;
using System.Collections.Generic;
using AccountMigration;
using Dazzle;
using Dazzle.BaseClassLibrary.AppReceiverWrapper;
using Dazzle.Browsers;
using Dazzle.Model;
using Example;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The bridge is bound to the first controller built, so every test uses the same one.
    /// </summary>
    public class AccountMigrationControllerTests
    {
        private static readonly HostWindow host = new HostWindow();
        private static readonly MigrationSettings settings = new MigrationSettings();
        private static readonly AccountMigrationController controller = AccountMigrationController.GetInstance(host, settings);
        /// <summary>
        /// The cast relies on the controller's view being an EmbeddedBrowser, whose Url and
        /// PressButton the tests need.
        /// </summary>
        private static readonly EmbeddedBrowser browser = (EmbeddedBrowser)controller.AccountMigrationWindowView;

        private static Account Prompt(string storeUrl, string newWorkspaceUrl)
        {
            var account = new Account(storeUrl);
            settings.MigrationUrls[account.ServiceRecordId] = newWorkspaceUrl;
            controller.StartAccountMigrationWorkFlow(new List<IProvider> { account }, account);
            return account;
        }

        [Fact]
        public void WorkflowPromptsOnlyAnOnPremisesAccountNotYetMigrated()
        {
            var cloud = new Account("https://cloud.example.com/Store", true);
            var started = new Account("https://started.example.com/Store") { WSMigrationStatus = WSMigrationState.Started };
            settings.MigrationUrls[cloud.ServiceRecordId] = "https://ws1.example.com";
            settings.MigrationUrls[started.ServiceRecordId] = "https://ws1.example.com";
            // Clears the URL left by earlier tests, so the Null check below shows that neither the
            // cloud account nor the Started one was prompted.
            browser.LoadURL(null);
            controller.StartAccountMigrationWorkFlow(new List<IProvider> { cloud, started }, cloud);
            Assert.Null(browser.Url);

            Prompt("https://onprem.example.com/Store", "https://ws1.example.com");
            // A new account, with MigrationSkipCount 0, is prompted with skipCount=3 appended to
            // the page URL.
            Assert.Equal(Config.NewWSExperienceURL + "?skipCount=3", browser.Url);
            Assert.Equal(Grids.AccountMigrationGrid, host.Front);
        }

        [Fact]
        public void ContinueAddsTheNewAccountThroughTheReceiverOrTheAccountConfig()
        {
            Account account = Prompt("https://continue.example.com/Store", "https://ws2.example.com");
            browser.PressButton("Continue");
            // With ConfigAccountFromSelfService false, Continue hands the new workspace URL to the
            // receiver with flags 8194, marks the account Started and records its new URL.
            Assert.Contains(new KeyValuePair<string, int>("https://ws2.example.com", 8194), ReceiverEngine.ConfiguredStores);
            Assert.Equal(Grids.ObrotroViewAppsGrid, host.Front);
            Assert.Equal(WSMigrationState.Started, account.WSMigrationStatus);
            Assert.Equal("https://ws2.example.com", account.WSMigrationUrl);

            string configUrl = null;
            EventHandler added = (sender, e) => configUrl = ((ConfigUrlInfo)e).configUrl;
            AccountMigrationController.onAddAccountUsingAccountConfig += added;
            // With the flag set, the new URL goes to the onAddAccountUsingAccountConfig event
            // instead, and the receiver list must not gain it.
            Config.ConfigAccountFromSelfService = true;
            try
            {
                Prompt("https://selfservice.example.com/Store", "https://ws3.example.com");
                browser.PressButton("Continue");
            }
            finally
            {
                // Reset even when a press throws, since the flag and the event are static and
                // would change later tests.
                Config.ConfigAccountFromSelfService = false;
                AccountMigrationController.onAddAccountUsingAccountConfig -= added;
            }
            Assert.Equal("https://ws3.example.com", configUrl);
            Assert.DoesNotContain(ReceiverEngine.ConfiguredStores, store => store.Key == "https://ws3.example.com");
        }

        [Fact]
        public void SkipLowersTheNextPromptsSkipCount()
        {
            Account account = Prompt("https://skip.example.com/Store", "https://ws4.example.com");
            browser.PressButton("Skip");
            // Skip raises the count from 0 to 1, and the next prompt's skipCount falls from 3 to
            // 2.
            Assert.Equal(1, account.MigrationSkipCount);
            Assert.Equal(Grids.ObrotroViewAppsGrid, host.Front);

            controller.StartAccountMigrationWorkFlow(new List<IProvider> { account }, account);
            Assert.EndsWith("?skipCount=2", browser.Url);
        }

        [Fact]
        public void ExpiredCurrentStoreIsDeletedAndSwitchedToTheNewWorkspace()
        {
            var old = new Account("https://expiring.example.com/Store") { WSMigrationStatus = WSMigrationState.Started };
            var added = new Account("https://ws5.example.com/Store");
            var providers = new List<IProvider> { old, added };
            settings.MigrationUrls[old.ServiceRecordId] = "https://ws5.example.com";
            AccountDeleteEventArgs expired = null;
            EventHandler onExpired = (sender, e) => expired = (AccountDeleteEventArgs)e;
            AccountMigrationController.onSFValidityExpired += onExpired;
            try
            {
                // Dates are formatted with the current culture's short date pattern; a date two
                // days ahead and text that is no date must both leave the old store in place.
                foreach (string kept in new[] { DateTime.Today.AddDays(2).ToString("d"), "not a date" })
                {
                    settings.ValidToDates[old.ServiceRecordId] = kept;
                    controller.StartAccountMigrationWorkFlow(providers, old);
                    Assert.Null(expired);
                }

                // Yesterday's date expires the current store, so the event names it for deletion
                // and the other provider as the one to switch to.
                settings.ValidToDates[old.ServiceRecordId] = DateTime.Today.AddDays(-1).ToString("d");
                controller.StartAccountMigrationWorkFlow(providers, old);
            }
            finally
            {
                AccountMigrationController.onSFValidityExpired -= onExpired;
            }
            Assert.Same(old, expired.providerToDelete);
            Assert.Same(added, expired.providerToSwitch);
        }
    }
}
