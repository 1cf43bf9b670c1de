/*
 * Base pipe message; its MessageType field tags the message kind.
 */
namespace UpdaterServiceUtility.Models
{
    public class NamedPipeMessage
    {
        public MessageType MessageType;
    }
}
