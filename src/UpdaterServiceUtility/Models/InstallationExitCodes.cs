/*
 * Exit codes an installation reports; Failure is int.MaxValue.
 */
namespace UpdaterServiceUtility.Models
{
    public enum InstallationExitCodes
    {
        Success = 0,
        RebootRequired = 3010,
        InstallAlreadyRunning = 1618,
        Failure = int.MaxValue
    }
}
