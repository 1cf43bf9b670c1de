/*
 * Supplies the host's side of the library: a window that records and prints which grid was brought
 * to the front, a store account whose store URL also serves as its service record id, and
 * migration settings looked up by that id. The caller fills the settings dictionaries before the
 * controller reads them, and an id with no entry gets an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CWAConfigManager;
using Dazzle;
using Dazzle.Model;

namespace Example
{
    /// <summary>
    /// The host's main window: prints which grid comes to the front.
    /// </summary>
    public class HostWindow : IHostIndexControls
    {
        /// <summary>
        /// Set only by BringGridToFront, so it holds the last grid the controller brought forward,
        /// which is what tests read.
        /// </summary>
        public Grids Front { get; private set; }

        public void InitialiseViewProperties(object element, Visibility visibility)
        {
        }

        public void AddElementToGrid(object element, Grids grid)
        {
        }

        public void BringGridToFront(Grids grid)
        {
            Front = grid;
            Console.WriteLine($"Grid in front: {grid}");
        }
    }

    /// <summary>
    /// A store account of the host's account list.
    /// </summary>
    public class Account : IProvider
    {
        private readonly bool isCloudAccount;

        /// <summary>
        /// The URL must be absolute, since GetStoreURL parses it anew on every call and new Uri
        /// throws UriFormatException for a relative one.
        /// </summary>
        public Account(string storeUrl, bool isCloudAccount = false)
        {
            ConfigURL = storeUrl;
            this.isCloudAccount = isCloudAccount;
        }

        public Uri GetStoreURL() => new Uri(ConfigURL);
        public bool IsCloudAccount() => isCloudAccount;
        public string ServiceRecordId => ConfigURL;
        public string ConfigURL { get; }
        public WSMigrationState WSMigrationStatus { get; set; }
        public int MigrationSkipCount { get; set; }
        public string WSMigrationUrl { get; set; }
    }

    /// <summary>
    /// The host's migration settings, per service record.
    /// </summary>
    public class MigrationSettings : ICtxAccountMigrationSetting
    {
        public Dictionary<string, string> MigrationUrls { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> ValidToDates { get; } = new Dictionary<string, string>();

        public string GetWSMigrationURL(string serviceRecordId) => MigrationUrls.TryGetValue(serviceRecordId, out var url) ? url : string.Empty;
        public string GetSFValidToDate(string serviceRecordId) => ValidToDates.TryGetValue(serviceRecordId, out var date) ? date : string.Empty;
    }
}
