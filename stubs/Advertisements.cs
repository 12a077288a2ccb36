// Stand-in for the Unity Ads package (UnityEngine.Advertisements), an ad service: no ad is ever
// ready unless a test's own call says so; showing when not ready answers Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool ready;
        private static ShowResult outcome;

        /// <summary>For tests only: makes an ad ready, and says how watching it ends.</summary>
        public static void SetReadyForTest(bool isReady, ShowResult result = ShowResult.Finished)
        {
            ready = isReady;
            outcome = result;
        }

        public static bool IsReady() { return ready; }

        public static void Show(ShowOptions options)
        {
            ShowResult result = ready ? outcome : ShowResult.Failed;
            Console.WriteLine("[Advertisement] show: " + result);
            if (options.resultCallback != null) options.resultCallback(result);
        }
    }
}
