// Stand-in for the Muneris SDK (Animoca's ads, app events and Facebook sign-in), not the SDK
// itself: written from its callers in src/. App events go to the log, callbacks are kept, and
// Facebook is never logged in (sign-in is not rebuilt): a login request only goes to the log.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Muneris
{
    public static class Muneris
    {
        /// <summary>The callbacks the game has handed in, with the events each listens to.</summary>
        public static readonly List<KeyValuePair<object, string[]>> callbacks = new List<KeyValuePair<object, string[]>>();

        public static void AddCallback(object callback, string[] events)
        {
            callbacks.Add(new KeyValuePair<object, string[]>(callback, events));
        }
    }
}

namespace Muneris.AppEvent
{
    public static class AppEvents
    {
        public static void Report(string eventName) { Debug.Log("Muneris app event: " + eventName); }
    }
}

namespace Muneris.Facebook
{
    public enum HttpMethod { GET, POST, DELETE }

    public static class Facebook
    {
        public static bool IsLoggedIn() { return false; }

        public static void LoginForRead() { Debug.Log("Muneris Facebook: login is not available"); }

        public static void ExecuteApi(string path, Hashtable parameters, List<string> permissions, HttpMethod method, Hashtable cargo)
        {
            Debug.Log("Muneris Facebook: not logged in, " + path + " not executed");
        }
    }
}
