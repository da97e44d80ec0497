// Stand-in for the Appodeal ads plug-in: show prints and records the ad; nothing is loaded unless a test says so.
using System.Collections.Generic;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        // The ad types shown, in order.
        public static readonly List<int> shown = new List<int>();
        // The ad types a test has marked as loaded.
        public static readonly HashSet<int> loaded = new HashSet<int>();

        public static void show(int type)
        {
            Debug.Log("Appodeal: show " + type);
            shown.Add(type);
        }

        public static bool isLoaded(int type)
        {
            return loaded.Contains(type);
        }

        public static void Reset()
        {
            shown.Clear();
            loaded.Clear();
        }
    }
}
