/*
 * Shared constants for the updater and its service: pipe names on the local machine ("."), the
 * pipe buffer size, timeout periods, product names, and the command-line arguments given to
 * installers, including msiexec's /quiet. These are compile-time constants, so callers embed their
 * values when built.
 */
namespace UpdaterServiceUtility.Models
{
    public class Constants
    {
        public const string NamedPipeServerName = ".";
        public const string UpdaterServicePipeName = "UpdaterServicePipe-800fad42-1d0f-4f66-8e18-8a0938cdc721";
        public const string UpdateInstallationStatusPipeName = "UpdateInstallationStatusPipe-d7a6c73b-9136-4ff3-9d8e-4012fe74c310";
        public const int FileHashSize = 65;
        public const int NamedPipeBufferSize = 1024;
        public const int UpdaterToServiceTimeoutPeriod = 5000;
        public const int UpdaterToTrolleyTimeoutPeriod = 60000;
        public const string ObrotroWorkspace = "ObrotroWorkspace";
        public const string ObrotroRTME = "ObrotroRTME";
        public const string CmdLineArgsForCWAUpdateInstall = "silent UpdaterTriggered SendExitCodeToUpdater";
        public const string CmdLineArgsForRTMEUpdateInstall = "/quiet";
        public const string MsiExec = "msiexec.exe";
        public const uint InfiniteTimeout = uint.MaxValue;
    }
}
