// Stand-in for ToastContent.GetXml(), which only the toolkit's Windows builds have: it loads the
// netstandard build's GetContent() into the stand-in XmlDocument.
using Windows.Data.Xml.Dom;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public static class ToastContentExtensions
    {
        public static XmlDocument GetXml(this ToastContent content)
        {
            var document = new XmlDocument();
            document.LoadXml(content.GetContent());
            return document;
        }
    }
}
