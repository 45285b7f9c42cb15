// Stand-in for Unity Analytics (a service that is not rebuilt): each event is printed with its fields.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string name, IDictionary<string, object> data = null)
        {
            Engine.Log("[analytics] " + name + (data == null ? "" : " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}"));
        }
        public static void IAPTransaction(string context, float price, string itemId, string itemType, string level, string transactionId, IDictionary<string, object> data = null)
        {
            Engine.Log("[analytics] IAPTransaction {context: " + context + ", price: " + price.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", item: " + itemId + "}");
        }
    }
}
