// Stand-in for Unity Analytics (a service that is not rebuilt): each event is printed with its fields.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string name, IDictionary<string, object> data = null)
        {
            Engine.Log("[analytics] " + name + (data == null ? "" : " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}"));
            return AnalyticsResult.Ok;
        }
        public static AnalyticsResult IAPTransaction(string context, float price, string itemId, string itemType, string level, string transactionId, IDictionary<string, object> data = null)
        {
            Engine.Log("[analytics] IAPTransaction {context: " + context + ", price: " + price.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", item: " + itemId + "}");
            return AnalyticsResult.Ok;
        }
    }
}
