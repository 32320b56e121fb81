// Stand-in for Firebase Analytics (Firebase.Analytics): prints each screen and event.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetCurrentScreen(string screenName, string screenClass) =>
            Engine.Print("Analytics: screen " + screenName);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Engine.Print("Analytics: event " + name + " " + parameterName + "=" + parameterValue);
    }
}
