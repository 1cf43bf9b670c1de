using System;

namespace Dazzle.Model
{
    /// <summary>
    /// How far an account has come in moving to the new workspace; later states compare greater.
    /// </summary>
    public enum WSMigrationState
    {
        NotMigrated,
        Started
    }

    /// <summary>
    /// A store account configured in the client.
    /// </summary>
    public interface IProvider
    {
        Uri GetStoreURL();
        bool IsCloudAccount();
        string ServiceRecordId { get; }
        string ConfigURL { get; }
        WSMigrationState WSMigrationStatus { get; set; }
        int MigrationSkipCount { get; set; }
        string WSMigrationUrl { get; set; }
    }
}
