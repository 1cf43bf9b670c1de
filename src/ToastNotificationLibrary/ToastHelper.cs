using System.Globalization;
using Dazzle.BaseClassLibrary.Registry;
using G11nSDK;

namespace ToastNotificationLibrary
{
    /// <summary>
    /// Formats toast texts for the language the user chose.
    /// </summary>
    public static class ToastHelper
    {
        private const string PreferenceKeyPath = "Software\\Obrotro";
        private const string PreferredLanguageValue = "PreferredLanguage";

        /// <summary>
        /// Reads the preferred culture name from the current user's hive; without one the current UI
        /// culture is used. Throws CultureNotFoundException when the name is no culture.
        /// </summary>
        public static G11nUserPreferences GetUserPreference(IRegistry registry)
        {
            var language = registry.GetCurrentUserValue(PreferenceKeyPath, PreferredLanguageValue) as string;
            return new G11nUserPreferences(string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(language));
        }

        public static string GetG11nFormatterString(string text, G11nUserPreferences preferences)
        {
            return string.Format(preferences.Culture, text);
        }
    }
}
