/*
 * Pipe message that adds an installer exit code as uint.
 */
namespace UpdaterServiceUtility.Models
{
    public class InstallationMessage : NamedPipeMessage
    {
        public uint ExitCode;
    }
}
