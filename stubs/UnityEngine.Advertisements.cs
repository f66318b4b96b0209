// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is ever shown here; Show
// answers at once with a result, Finished unless a test sets another. Not Unity Ads.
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

    public static class Advertisement
    {
        /// <summary>Stand-in only: what the next ad reports.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
