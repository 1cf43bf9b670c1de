// Stand-in for the Microsoft.QueryStringDotNET package, which is not served: the members the
// toast code calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.QueryStringDotNET
{
    /// <summary>
    /// Name and value pairs written as URL-encoded name=value joined by &amp;.
    /// </summary>
    public class QueryString
    {
        private readonly List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

        public string this[string name] => pairs.First(pair => pair.Key == name).Value;

        public void Add(string name, string value)
        {
            pairs.Add(new KeyValuePair<string, string>(name, value));
        }

        public static QueryString Parse(string queryString)
        {
            var result = new QueryString();
            foreach (string pair in queryString.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                result.Add(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : null);
            }
            return result;
        }

        public override string ToString()
        {
            return string.Join("&", pairs.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value)));
        }
    }
}
