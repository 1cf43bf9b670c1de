namespace CWAConfigManager
{
    /// <summary>
    /// The administrator's account migration settings, per service record.
    /// </summary>
    public interface ICtxAccountMigrationSetting
    {
        /// <summary>
        /// The new workspace URL, or empty when the account is not to be migrated.
        /// </summary>
        string GetWSMigrationURL(string serviceRecordId);

        /// <summary>
        /// The last date the old store may be used, as text.
        /// </summary>
        string GetSFValidToDate(string serviceRecordId);
    }
}
