namespace UpdaterServiceUtility
{
    /// <summary>
    /// Returns the ICA Client installation path, updater binaries folder path and last used directory from the registry.
    /// </summary>
    public interface IRegistryValues
    {
        /// <summary>
        /// Returns whether the update installation is recorded as complete in the registry.
        /// </summary>
        /// <returns>True - Yes the update is installed.
        ///          False - No the update is not installed.
        /// </returns>
        bool IsUpdateInstallComplete();

        /// <summary>
        /// Writes the completion flag to the machine hive. Returns false if it could not be
        /// written.
        /// </summary>
        bool SetUpdateInstallCompleteStatus(bool isUpdateInstallComplete);

        /// <summary>
        /// Removes the completion flag. Returns false if it was absent or could not be removed.
        /// </summary>
        bool DeleteUpdateInstallCompleteStatus();

        string GetLastUsedDirectory();

        /// <summary>
        /// Returns empty unless the registered install folder exists on disk.
        /// </summary>
        string GetIcaClientInstallationPath();

        /// <summary>
        /// Returns empty if the profile path cannot be resolved.
        /// </summary>
        string GetUpdateBinariesFolderPath();
    }
}
