/*
 * Two trigger modes: FireAndForget (0) and WaitForCompletion (1).
 */
namespace UpdaterServiceUtility.Models
{
    public enum InstallationTriggerBehavior
    {
        FireAndForget = 0,
        WaitForCompletion = 1
    }
}
