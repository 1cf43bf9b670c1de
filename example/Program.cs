using System;
using UpdaterServiceUtility;

namespace Example
{
    /// <summary>
    /// Does the host's part for each piece of the library and prints what each call returned.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IRegistryValues registryValues = new RegistryValues();
            Console.WriteLine($"SetUpdateInstallCompleteStatus(true): {registryValues.SetUpdateInstallCompleteStatus(true)}");
            Console.WriteLine($"IsUpdateInstallComplete: {registryValues.IsUpdateInstallComplete()}");
            Console.WriteLine($"DeleteUpdateInstallCompleteStatus: {registryValues.DeleteUpdateInstallCompleteStatus()}");
            Console.WriteLine($"GetIcaClientInstallationPath: '{registryValues.GetIcaClientInstallationPath()}'");
            Console.WriteLine($"GetLastUsedDirectory: '{registryValues.GetLastUsedDirectory()}'");
            Console.WriteLine($"GetUpdateBinariesFolderPath: '{registryValues.GetUpdateBinariesFolderPath()}'");
        }
    }
}
