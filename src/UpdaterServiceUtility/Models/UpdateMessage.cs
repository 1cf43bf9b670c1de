/*
 * Pipe message naming an update file and its trigger mode.
 */
namespace UpdaterServiceUtility.Models
{
    public class UpdateMessage : NamedPipeMessage
    {
        public string UpdateFilePath;
        public InstallationTriggerBehavior InstallationTriggerBehavior;
    }
}
