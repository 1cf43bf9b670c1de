using System.Globalization;

namespace G11nSDK
{
    /// <summary>
    /// The culture the user prefers texts to be formatted for.
    /// </summary>
    public class G11nUserPreferences
    {
        public G11nUserPreferences(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
