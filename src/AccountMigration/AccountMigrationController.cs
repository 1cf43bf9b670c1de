using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dazzle;
using Dazzle.Model;
using Dazzle.Browsers;
using CWAConfigManager;
using Dazzle.BaseClassLibrary;
using Dazzle.Logger;
using Dazzle.BaseClassLibrary.AppReceiverWrapper;

namespace AccountMigration
{
    public class AccountDeleteEventArgs : EventArgs
    {
        public IProvider providerToDelete;
        public IProvider providerToSwitch;
    }

    public class ConfigUrlInfo : EventArgs
    {
        public string configUrl;
    }

    public class AccountMigrationController : IAccountMigrationController
    {
        public ICtxWebBrowser AccountMigrationWindowView { get; set; }

        private IHostIndexControls hostIndexControl;
        private CWAConfigManager.ICtxAccountMigrationSetting _ctxAccountMigrationSetting = null;
        static IAppReceiverWrapper receiver = null;
        private static AccountMigrationBridge bridge = null;
        private static AccountMigrationController _instance = null;

        public static EventHandler onContinueAddAccount;
        public static EventHandler onSFValidityExpired;
        public static EventHandler onAddAccountUsingAccountConfig;

        private string newWSUrl;
        private IProvider sfAccount;

        public AccountMigrationController(IHostIndexControls wpfRoot, ICtxWebBrowser mainView, ICallsToJavascript mainView_comms, 
            ICtxAccountMigrationSetting ctxAccountMigrationSettingStub, IAppReceiverWrapper receiverShim)
        {
            this.hostIndexControl = wpfRoot;
            this.AccountMigrationWindowView = mainView;
            _ctxAccountMigrationSetting = ctxAccountMigrationSettingStub;
            receiver = receiverShim;

            // The bridge is static and created only once, so it keeps calling the first controller
            // that was built, even if a later constructor call supplies another view or script
            // channel.
            bridge = bridge ?? new AccountMigrationBridge(this, mainView_comms);
            // The page script reaches on_migration_continue and on_migration_skip through the name
            // "external", so renaming either the object or those methods breaks the page's
            // buttons.
            this.AccountMigrationWindowView.SetJavaScriptObjectRepository(bridge, "external");

            this.hostIndexControl.InitialiseViewProperties(this.AccountMigrationWindowView.GetUIElement, Visibility.Visible);
            this.hostIndexControl.AddElementToGrid(this.AccountMigrationWindowView.GetUIElement, Grids.AccountMigrationGrid);
            // GetInstance relies on this assignment, because it returns the new controller without
            // storing it itself.
            _instance = this;
        }

        /// <summary>
        /// To fetch the single instance of the class
        /// </summary>
        public static AccountMigrationController GetInstance(IHostIndexControls wpfRoot, ICtxAccountMigrationSetting ctxAccountMigrationSettingStub)
        {
            if (_instance == null)
            {
                CTXBrowserFactory factory = new CTXBrowserFactory();
                ICtxWebBrowser _AccountMigrationBrowser = factory.GetBrowser();

                ICallsToJavascript callsToJavascript = new CallsToJavascript(_AccountMigrationBrowser);
                // The receiver is static, so each new controller replaces the one every other
                // instance uses for ConfigureCR.
                receiver = new AppReceiverWrapper();
                return new AccountMigrationController(wpfRoot, _AccountMigrationBrowser, callsToJavascript, ctxAccountMigrationSettingStub, receiver);
            }
            return _instance;
        }

        public void ShowAccountMigrationWindow()
        {
            // sfAccount must already be set by StartSFToWSMigration. With a skip count of 0 the
            // page gets skipCount=3, and with a count of 2 it gets skipCount=1.
            Tracer.AccountMigration.Trace("Showing the New Workspace experience oage");

            //To fetch the skip count such that user starts to see windows after 3 login.Values 0,1,2  needs to be skipped
            string reqUrl = Config.NewWSExperienceURL + "?" + "skipCount=" + (3-sfAccount.MigrationSkipCount).ToString();
            AccountMigrationWindowView.LoadURL(reqUrl);
            hostIndexControl.BringGridToFront(Grids.AccountMigrationGrid);
        }

        /// <summary>
        /// To identify if the account is account URL based account and if WS migration is required
        /// </summary>
        public bool IsWSMigrationRequired(IProvider p, string url)
        {
            // The host comparison ignores case. Any status other than NotMigrated, including
            // Started, means no prompt.
            if (string.Compare(p.GetStoreURL().Host,url,true) == 0 && p.WSMigrationStatus == WSMigrationState.NotMigrated)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to check whether WS migration is required and returns the new WS URL
        /// </summary>
        public string CheckAndReturnNewWorkspaceUrl(IProvider p)
        {
            if (p.IsCloudAccount() == false)
            {
                string currentStoreHost = p.GetStoreURL().Host;

                // The provider's own host is passed in, so the host test always matches and only
                // the migration status decides.
                if (IsWSMigrationRequired(p,currentStoreHost))
                {
                    // This local hides the field, so finding a URL here does not change what
                    // AddNewWSAccount will add.
                    string newWSUrl = _ctxAccountMigrationSetting.GetWSMigrationURL(p.ServiceRecordId);
                    // Account Migration Settings will be present if all the conditions are fulfilled in the Service record xml 
                    if (!string.IsNullOrWhiteSpace(newWSUrl))
                    {
                        Tracer.AccountMigration.Trace("Account Migration setting is found store "+ currentStoreHost);
                        return newWSUrl;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Method to check whether the Provider needs to be deleted
        /// </summary>
        public bool IsStoreValid(IProvider p, ref double noOfDaysValid)
        {
            // A missing or unparsable date leaves the store valid, with zero days reported.
            noOfDaysValid = 0;
            DateTime sfValidTo;
            if ( DateTime.TryParse(_ctxAccountMigrationSetting.GetSFValidToDate(p.ServiceRecordId), out sfValidTo))
            {
                //Difference in number of days between today and valid period set by admin
                noOfDaysValid = (sfValidTo - DateTime.Today).TotalDays;

                if (noOfDaysValid <= 0)
                {
                    Tracer.AccountMigration.Trace("SF Account has expired");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Method will find the Provider object from list of Accounts configured
        /// </summary>
        public IProvider GetProviderToSwitch(IList<IProvider> providers, string newWSUrl)
        {
            // The Uri constructor throws on a relative or malformed URL. When no configured
            // account matches the host, the result is null.
            Uri uri = new Uri(newWSUrl);
            string hostName = uri.Host;
            return providers.FirstOrDefault(p => p.GetStoreURL().Host.Equals(hostName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// This method checks whether the store needs to be deleted after migration else it returns false
        /// </summary>
        public bool CheckValidityAndDeleteOldStore(IList<IProvider> providerList,IProvider currentProvider, IProvider providerToDelete)
        {
            double noOfDaysValid = -1;
            // Check whether the store needs to be deleted only if migration has been started
            if (providerToDelete.WSMigrationStatus >= WSMigrationState.Started)
            {
                if (!IsStoreValid(providerToDelete, ref noOfDaysValid))
                {
                    IProvider providerToSwitch = null;
                    // This overwrites the field that AddNewWSAccount would later use.
                    newWSUrl = _ctxAccountMigrationSetting.GetWSMigrationURL(providerToDelete.ServiceRecordId);
                    Tracer.AccountMigration.Trace("The store needs to be deleted as per admin settings");
                    // A switch target is looked up only when the expired store is the active one.
                    // An inactive store, or a missing URL, sends a null providerToSwitch.
                    if ( providerToDelete.ConfigURL == currentProvider?.ConfigURL && !string.IsNullOrWhiteSpace(newWSUrl) )
                    {
                        Tracer.AccountMigration.Trace("The store that needs to be deleted is current active store. Switching store needs to be done");
                        // This can still be null if the new workspace account was never added.
                        providerToSwitch = GetProviderToSwitch(providerList, newWSUrl);                        
                    }
                    onSFValidityExpired(this, new AccountDeleteEventArgs() { providerToDelete = providerToDelete, providerToSwitch = providerToSwitch });
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This will validate the entried in the Provider and decides whether migration from SF to WS needs to be continued
        /// Returns if workflow is terminated
        /// </summary>
        public bool StartSFToWSMigration(IProvider p)
        {
            string newWorkspaceUrl = CheckAndReturnNewWorkspaceUrl(p);
            if (!string.IsNullOrWhiteSpace(newWorkspaceUrl))
            {
                Tracer.AccountMigration.Trace("Found a migration WS URL - " + newWorkspaceUrl);
                this.newWSUrl = newWorkspaceUrl;
                this.sfAccount = p;
                this.ShowAccountMigrationWindow();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the whole Account Migration workflow based on administrator settings
        /// </summary>
        public void StartAccountMigrationWorkFlow(IList<IProvider> providers, IProvider currentProvider)
        {
            // The loop stops at the first account that either opens the prompt or is flagged for
            // removal, so each run acts on at most one account.
            foreach (IProvider p in providers)
            {
                // Each account entry is validated and if the migration workflow needs to be continue based on user settings
                // User can migrate or skip migration or account has expired. This function returns false in such cases
                if (StartSFToWSMigration(p))
                {
                    break;
                }
                // If account is not deleted , it will return false and workflow can be continued further
                if(CheckValidityAndDeleteOldStore(providers, currentProvider, p))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// To add the new WS account with the newWSUrl URL
        /// </summary>
        public void AddNewWSAccount()
        {
            Tracer.AccountMigration.Trace("Adding the account - {0}",this.newWSUrl);
            if (Config.ConfigAccountFromSelfService)
            {
                // With self-service account configuration, subscribers add the account from the
                // URL, and this controller neither changes grids nor calls the receiver.
                onAddAccountUsingAccountConfig?.Invoke(this, new ConfigUrlInfo() { configUrl = this.newWSUrl });
            }
            else
            {
                onContinueAddAccount?.Invoke(this, new EventArgs());
                //this will change the grid to Workspaces page                
                hostIndexControl.BringGridToFront(Grids.ObrotroViewAppsGrid);
                receiver.ConfigureCR(this.newWSUrl, 8194);
            }
          
            // The status is set even though adding the account may not have finished yet. From now
            // on, the expiry check applies to this account and the prompt is no longer shown.
            sfAccount.WSMigrationStatus = WSMigrationState.Started;
            sfAccount.WSMigrationUrl = this.newWSUrl;
        }

        /// <summary>
        /// To Skip the WS Migration as per the user selection
        /// </summary>
        public void SkipWSMigration()
        {
            Tracer.AccountMigration.Trace("Skipping the WS Migration as per user selection");
            // Each skip lowers the skipCount sent to the page by one the next time the prompt
            // appears.
            sfAccount.MigrationSkipCount++;
            hostIndexControl.BringGridToFront(Grids.ObrotroViewAppsGrid);
        }

        /// <summary>
        /// Setter of ICtxAccountMigrationSetting required for TEST drivers only
        /// </summary>
        public void SetAccountMigrationSetting(ICtxAccountMigrationSetting ctxAccountMigrationSetting)
        {
            this._ctxAccountMigrationSetting = ctxAccountMigrationSetting;
        }
    }

    /// <summary>
    /// Script on the page calls these methods, so their names must match what it calls.
    /// </summary>
    internal class AccountMigrationBridge
    {
        protected ICallsToJavascript callsToJs;
        AccountMigrationController parent;

        public AccountMigrationBridge(AccountMigrationController parent,ICallsToJavascript callsToJavascript)
        {
            this.callsToJs = callsToJavascript;
            this.parent = parent;
        }
        /// <summary>
        /// This is called when the user chooses to add the new account.
        /// </summary>
        public void on_migration_continue()
        {
            Tracer.AccountMigration.Trace("on_migration_continue called");
            parent.AddNewWSAccount();
        }
        /// <summary>
        /// This is called when the user chooses to skip.
        /// </summary>
        public void on_migration_skip()
        {
            Tracer.AccountMigration.Trace("on_migration_skip called");
            parent.SkipWSMigration();
        }
    }
}
