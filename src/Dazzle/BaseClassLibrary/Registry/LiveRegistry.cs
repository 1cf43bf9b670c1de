/*
 * Reads current-user values from the machine's registry; Static is one shared instance.
 */
namespace Dazzle.BaseClassLibrary.Registry
{
    /// <summary>
    /// The machine's own registry.
    /// </summary>
    public class LiveRegistry : IRegistry
    {
        public static LiveRegistry Static { get; } = new LiveRegistry();

        public object GetCurrentUserValue(string keyPath, string valueName)
        {
            // OpenSubKey returns null for a missing key, so the result is null then too.
            using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath);
            return key?.GetValue(valueName);
        }
    }
}
