// Stand-in for Unity Ads (UnityEngine.Advertisements); there is no ad network here. IsReady answers from a flag, ready
// unless a test sets it or the example runs with NO_AD_READY=1. Show prints that an ad showed, and Show with options
// hands resultCallback the stand-in's result: Finished unless a test sets another.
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
        public static bool ready = Environment.GetEnvironmentVariable("NO_AD_READY") != "1";
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId = null) => ready;

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            Debug.Log("[Ads] an ad showed" + (placementId == null ? "" : ": " + placementId));
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
