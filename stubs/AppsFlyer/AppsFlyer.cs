// Stand-in for the AppsFlyer attribution SDK (as the program's wrapper namespace holds it): events and
// the customer id are taken and sent nowhere.
using System.Collections.Generic;

namespace solnerex.core.appsflyer
{
    public static class AppsFlyer
    {
        public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
        {
        }

        public static void setCustomerUserID(string id)
        {
        }
    }
}
