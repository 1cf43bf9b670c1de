namespace Dazzle.Browsers
{
    /// <summary>
    /// The channel for calls into the script of the page a browser shows.
    /// </summary>
    public interface ICallsToJavascript
    {
    }

    public class CallsToJavascript : ICallsToJavascript
    {
        private readonly ICtxWebBrowser browser;

        public CallsToJavascript(ICtxWebBrowser browser)
        {
            this.browser = browser;
        }
    }
}
