// Stand-in for the ad service: shows nothing, prints one line per ad and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Only a test's own call may set another result.
        public static ShowResult result = ShowResult.Finished;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("Ad " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }

        public static class Banner
        {
            public static void Load(string placementId) { }
            public static void Show(string placementId) { Console.WriteLine("Ad " + placementId); }
        }
    }
}
