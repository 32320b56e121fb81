// Stand-in for Unity Ads (an ad service, UnityEngine.Advertisements) and the NavMeshAgent of
// UnityEngine.AI (a Behaviour with its speed). Ads: supported; Initialize marks it
// initialized; a zone is ready once it is initialized; Show prints the zone and reports
// ShowResult.Finished to the callback, or the result that a test sets (a skipped video).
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
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;
        public static bool IsReady(string zoneId) => isInitialized;
        public static void Show(string zoneId, ShowOptions options)
        {
            Engine.Print("Unity Ads: showing " + zoneId);
            options?.resultCallback?.Invoke(result);
        }
        public static ShowResult result = ShowResult.Finished;
        internal static void Reset() { isInitialized = false; result = ShowResult.Finished; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}
