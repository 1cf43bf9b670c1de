namespace Dazzle.BaseClassLibrary.AppReceiverWrapper
{
    /// <summary>
    /// The client's calls into the receiver engine.
    /// </summary>
    public interface IAppReceiverWrapper
    {
        /// <summary>
        /// Configures the store at the URL as an account, with the engine's flags.
        /// </summary>
        void ConfigureCR(string url, int flags);
    }

    public class AppReceiverWrapper : IAppReceiverWrapper
    {
        public void ConfigureCR(string url, int flags)
        {
            ReceiverEngine.ConfigureCR(url, flags);
        }
    }
}
