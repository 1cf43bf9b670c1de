/*
 * Declares the migration controller's contract: finding a provider's new workspace URL or expired
 * store, walking providers until one starts migration or deletion, and acting on the user's
 * continue or skip choice.
 */
using CWAConfigManager;
using Dazzle.Model;
using System.Collections.Generic;

namespace AccountMigration
{
    public interface IAccountMigrationController
    {
        void ShowAccountMigrationWindow();
        bool IsWSMigrationRequired(IProvider p, string url);
        string CheckAndReturnNewWorkspaceUrl(IProvider p);
        /// <summary>
        /// The implementation sets noOfDaysValid to the days left before the configured valid-to
        /// date and returns false once it reaches zero or below.
        /// </summary>
        bool IsStoreValid(IProvider p, ref double noOfDaysValid);
        IProvider GetProviderToSwitch(IList<IProvider> providers, string newWSUrl);
        bool CheckValidityAndDeleteOldStore(IList<IProvider> providerList, IProvider currentProvider, IProvider providerToDelete);
        bool StartSFToWSMigration(IProvider p);
        /// <summary>
        /// The implementation stops at the first provider that opens the migration page or raises
        /// expiry deletion.
        /// </summary>
        void StartAccountMigrationWorkFlow(IList<IProvider> providers, IProvider currentProvider);
        void AddNewWSAccount();
        void SkipWSMigration();
        void SetAccountMigrationSetting(CWAConfigManager.ICtxAccountMigrationSetting ctxAccountMigrationSetting);
    }
}
