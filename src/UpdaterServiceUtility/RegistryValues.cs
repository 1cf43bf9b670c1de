/*
 * Reads and writes the updater's registry settings and builds its binaries folder path. Per-user
 * data comes from HKEY_CURRENT_USER and install state from HKEY_LOCAL_MACHINE. Each method opens
 * its own key, so calls share no state and need no set order. Every method catches all exceptions
 * and reports failure as an empty string or false, so callers cannot tell a missing value from an
 * access error.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using static UpdaterServiceUtility.Models.Constants;

namespace UpdaterServiceUtility
{
    public class RegistryValues : IRegistryValues
    {
        private const string IcaClientInstallRegistryPath = "SOFTWARE\\Obrotro\\Install\\ICA Client";
        private const string InstallFolderKey = "InstallFolder";
        private const string AutoUpdateRegistryPath = "Software\\Obrotro\\ICA Client\\AutoUpdate";
        private const string LastUsedDirectoryKey = "LastUsedDirectory";
        private const string UpdateInstallCompleteValue = "UpdateInstallComplete";

        private const string UpdateBinariesFolderName = "Obrotro\\UpdaterBinaries";

        public string GetLastUsedDirectory()
        {
            // Stays empty when the key or value is absent, blank or unreadable.
            var lastUsedDirectory = string.Empty;

            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(AutoUpdateRegistryPath);
                var lastUsedDirectoryValue = key?.GetValue(LastUsedDirectoryKey);

                // Whitespace-only values count as missing, so callers get either a non-blank path
                // or an empty string.
                if (lastUsedDirectoryValue != null && !string.IsNullOrWhiteSpace(lastUsedDirectoryValue.ToString()))
                {
                    lastUsedDirectory = lastUsedDirectoryValue.ToString()!;
                }
                key?.Close();
            }
            catch (Exception)
            {
                // Ignore
            }

            return lastUsedDirectory;
        }

        /// <summary>
        /// A missing key, a missing value or any error all count as not complete.
        /// </summary>
        public bool IsUpdateInstallComplete()
        {
            try
            {
                // CreateSubKey with write access creates the key if it is absent, so even this
                // read needs write rights under HKEY_LOCAL_MACHINE; a denial falls to the catch
                // and gives false.
                using var key = Registry.LocalMachine.CreateSubKey(IcaClientInstallRegistryPath, true);

                if (key != null)
                {
                    var updateInstallCompleteValue = key.GetValue(UpdateInstallCompleteValue);

                    key.Close();

                    // A stored DWORD of 0 gives false and a nonzero value gives true; a string
                    // "True" also converts, while other strings throw and end as false.
                    return updateInstallCompleteValue != null && Convert.ToBoolean(updateInstallCompleteValue);
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return false;
        }

        public bool SetUpdateInstallCompleteStatus(bool isUpdateInstallComplete)
        {
            try
            {
                using var key = Registry.LocalMachine.CreateSubKey(IcaClientInstallRegistryPath, true);
                if (key != null)
                {
                    // Setting a bool as DWord stores 1 or 0, which IsUpdateInstallComplete reads
                    // back through Convert.ToBoolean.
                    key.SetValue(UpdateInstallCompleteValue, isUpdateInstallComplete, RegistryValueKind.DWord);
                    key.Close();
                    // True means the value was written; false covers a null key or any exception.
                    return true;
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return false;
        }

        public bool DeleteUpdateInstallCompleteStatus()
        {
            try
            {
                using var key = Registry.LocalMachine.CreateSubKey(IcaClientInstallRegistryPath, true);
                // Checking the name first makes a missing value return false instead of throwing,
                // so true means a value was actually removed.
                if (key != null && key.GetValueNames().Contains(UpdateInstallCompleteValue))
                {
                    key.DeleteValue(UpdateInstallCompleteValue);
                    key.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return false;
        }

        public string GetIcaClientInstallationPath()
        {
            var icaClientInstallationLocation = string.Empty;

            // Retrieve entry from registry
            try
            {
                // Opened read-only, unlike the status methods, so a missing key gives null and an
                // empty result rather than creating the key.
                using var key = Registry.LocalMachine.OpenSubKey(IcaClientInstallRegistryPath);
                var installationFolderValue = key?.GetValue(InstallFolderKey);

                // The stored folder is returned only if that directory exists; a stale path gives
                // an empty string.
                if (installationFolderValue != null && Directory.Exists(installationFolderValue.ToString()))
                {
                    icaClientInstallationLocation = installationFolderValue.ToString()!;
                }
                key?.Close();
            }
            catch (Exception)
            {
                // Ignore
            }

            return icaClientInstallationLocation;
        }

        public string GetUpdateBinariesFolderPath()
        {
            // On a 64-bit OS, any "system32" in the joined path, matched case-insensitively,
            // becomes SysWOW64; this changes the result only when the profile lives under the
            // system folder, such as C:\Windows\System32\config\systemprofile.
            try
            {
                // %USERPROFILE%\Citrix\UpdaterBinaries
                var updaterBinariesFolderPath = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.UserProfile), UpdateBinariesFolderName);

                // If OS is 64-bit, replace System32 part of the path with SysWoW64
                return Environment.Is64BitOperatingSystem ? 
                    Regex.Replace(updaterBinariesFolderPath, "system32", "SysWOW64", RegexOptions.IgnoreCase) : 
                    updaterBinariesFolderPath;
            }
            catch (Exception)
            {
                // Ignore
            }

            // Reached only when building the path throws.
            return string.Empty;
        }
    }
}
