// A stand-in for the Unity ad service: no ads are fetched or shown; a video "plays" at once and
// reports its outcome.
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
        static bool initialized;
        // What the next video reports: Finished unless a test sets another.
        public static ShowResult outcome = ShowResult.Finished;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(outcome);
    }
}
