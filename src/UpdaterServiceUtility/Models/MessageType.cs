/*
 * Kinds a NamedPipeMessage declares in MessageType, numbered 0 to 3.
 */
namespace UpdaterServiceUtility.Models
{
    public enum MessageType
    {
        Error = 0,
        InstallUpdate = 1,
        InstallationStatus = 2,
        Disconnect = 3
    }
}
