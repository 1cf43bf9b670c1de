namespace Dazzle.BaseClassLibrary.Registry
{
    /// <summary>
    /// Read access to the registry, so callers can be handed another source than the live one.
    /// </summary>
    public interface IRegistry
    {
        /// <summary>
        /// Returns the value under the current user's key, or null when the key or value is missing.
        /// </summary>
        object GetCurrentUserValue(string keyPath, string valueName);
    }
}
