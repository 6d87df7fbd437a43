// Stand-ins of the ad service (Unity Ads) and of the billing service (Unity IAP): neither network is here.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // An ad is ready and reports the result held here: Finished unless a test sets another
    public static class Advertisement
    {
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string zoneId) { return Ready; }

        public static void Show(string zoneId, ShowOptions options)
        {
            options.resultCallback(Result);
        }
    }
}

namespace UnityEngine.Purchasing
{
    // No store is here: every purchase answers unpaid, with the store's reason. Only a test's own call may make it pay.
    public static class Store
    {
        public const string Unavailable = "PurchasingUnavailable";
        private static bool _paying;

        public static void AnswerPaidForTest(bool paying) { _paying = paying; }

        public static void Purchase(string productId, Action<string> paid, Action<string, string> failed)
        {
            if (_paying) { paid(productId); }
            else { failed(productId, Unavailable); }
        }
    }
}
