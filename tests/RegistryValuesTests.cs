/*
 * Exercises RegistryValues against the live Windows registry and file system. Each test writes or
 * removes values under HKCU or HKLM keys, then checks that the reader methods return the stored
 * text, or an empty string when the value is blank, missing or names a folder that no longer
 * exists. Tests that create values remove them in finally blocks so later runs start without them.
 * Creating the HKLM key needs write rights to that hive.
 */
using System;
using System.IO;
using Microsoft.Win32;
using UpdaterServiceUtility;
using Xunit;

namespace Backend.Tests
{
    public class RegistryValuesTests
    {
        private const string InstallKey = "SOFTWARE\\Obrotro\\Install\\ICA Client";
        private const string AutoUpdateKey = "Software\\Obrotro\\ICA Client\\AutoUpdate";
        private readonly RegistryValues registryValues = new RegistryValues();

        [Fact]
        public void UpdateInstallCompleteFlagIsSetReadAndDeleted()
        {
            Assert.True(registryValues.SetUpdateInstallCompleteStatus(true));
            Assert.True(registryValues.IsUpdateInstallComplete());
            Assert.True(registryValues.SetUpdateInstallCompleteStatus(false));
            Assert.False(registryValues.IsUpdateInstallComplete());
            // The first delete removes the flag and reports true; the repeated delete finds
            // nothing and reports false.
            Assert.True(registryValues.DeleteUpdateInstallCompleteStatus());
            Assert.False(registryValues.DeleteUpdateInstallCompleteStatus());
            // With the flag gone, the completion check reports false rather than throwing.
            Assert.False(registryValues.IsUpdateInstallComplete());
        }

        [Fact]
        public void InstallFolderIsReturnedOnlyWhileItExists()
        {
            // A GUID folder name avoids clashing with existing folders or parallel runs.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            using var key = Registry.LocalMachine.CreateSubKey(InstallKey);
            try
            {
                key.SetValue("InstallFolder", folder);
                Assert.Equal(folder, registryValues.GetIcaClientInstallationPath());
                Directory.Delete(folder);
                // The registry value still names the folder, so the empty result comes from the
                // folder being gone.
                Assert.Equal(string.Empty, registryValues.GetIcaClientInstallationPath());
            }
            finally
            {
                // Passing false stops DeleteValue from throwing when the value is already absent.
                key.DeleteValue("InstallFolder", false);
            }
        }

        [Fact]
        public void LastUsedDirectoryIsEmptyWhenBlank()
        {
            using var key = Registry.CurrentUser.CreateSubKey(AutoUpdateKey);
            try
            {
                key.SetValue("LastUsedDirectory", "/tmp/updates");
                Assert.Equal("/tmp/updates", registryValues.GetLastUsedDirectory());
                key.SetValue("LastUsedDirectory", "  ");
                // A value of only spaces is treated the same as no value.
                Assert.Equal(string.Empty, registryValues.GetLastUsedDirectory());
            }
            finally
            {
                key.DeleteValue("LastUsedDirectory", false);
            }
            // With the value deleted, the reader again yields an empty string.
            Assert.Equal(string.Empty, registryValues.GetLastUsedDirectory());
        }

        [Fact]
        public void BinariesFolderIsUnderTheUserProfile()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // The expected path comes from the user profile, not from any registry value.
            Assert.Equal(Path.Combine(profile, "Obrotro\\UpdaterBinaries"), registryValues.GetUpdateBinariesFolderPath());
        }
    }
}
