namespace Dazzle.Browsers
{
    /// <summary>
    /// A browser embedded in the client's window.
    /// </summary>
    public interface ICtxWebBrowser
    {
        /// <summary>
        /// The element that shows the browser in the host's window.
        /// </summary>
        object GetUIElement { get; }
        void LoadURL(string url);

        /// <summary>
        /// Makes the object's methods callable from the page's script under the name.
        /// </summary>
        void SetJavaScriptObjectRepository(object obj, string name);
    }

    public class CTXBrowserFactory
    {
        public ICtxWebBrowser GetBrowser()
        {
            return new EmbeddedBrowser();
        }
    }
}
