// Stand-in for the client's receiver engine behind AppReceiverWrapper: it keeps the stores it was
// asked to configure, with their flags, for the host to read.
using System.Collections.Generic;

namespace Dazzle.BaseClassLibrary.AppReceiverWrapper
{
    public static class ReceiverEngine
    {
        public static IList<KeyValuePair<string, int>> ConfiguredStores { get; } = new List<KeyValuePair<string, int>>();

        public static void ConfigureCR(string url, int flags)
        {
            ConfiguredStores.Add(new KeyValuePair<string, int>(url, flags));
        }
    }
}
