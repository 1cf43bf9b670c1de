// Stand-in for the browser embedded in the client's window: it keeps the loaded URL and the objects
// handed to page script; PressButton does what the page's script does when a user clicks a button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Dazzle.Browsers
{
    public class EmbeddedBrowser : ICtxWebBrowser
    {
        private readonly Dictionary<string, object> scriptObjects = new Dictionary<string, object>();

        public object GetUIElement => this;

        public string Url { get; private set; }

        public void LoadURL(string url)
        {
            Url = url;
        }

        public void SetJavaScriptObjectRepository(object obj, string name)
        {
            scriptObjects[name] = obj;
        }

        /// <summary>
        /// Reads the loaded page and invokes the onclick call name.method() of the button with that
        /// text on the object kept under that name.
        /// </summary>
        public void PressButton(string buttonText)
        {
            string page = File.ReadAllText(new Uri(Url).LocalPath);
            Match call = Regex.Match(page, "<button[^>]*onclick=\"(\\w+)\\.(\\w+)\\(\\)\"[^>]*>\\s*" + Regex.Escape(buttonText) + "\\s*</button>");
            object target = scriptObjects[call.Groups[1].Value];
            target.GetType().GetMethod(call.Groups[2].Value).Invoke(target, null);
        }
    }
}
