using System;
using System.IO;

namespace Dazzle
{
    /// <summary>
    /// Settings of the client that the host can change.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The page that offers the move to the new workspace; by default the one beside the program.
        /// </summary>
        public static string NewWSExperienceURL { get; set; } = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AccountMigration.html")).AbsoluteUri;

        /// <summary>
        /// True when the new account is added from its configuration URL rather than by the receiver.
        /// </summary>
        public static bool ConfigAccountFromSelfService { get; set; }
    }
}
