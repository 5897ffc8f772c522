// Stand-in for the Umeng analytics SDK: each lifecycle report is kept in Reports and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Reports = new List<string>();

        static void Report(string name)
        {
            Reports.Add(name);
            Debug.Log("Umeng " + name);
        }

        public static void onPause() => Report(nameof(onPause));
        public static void onResume() => Report(nameof(onResume));
        public static void onKillProcess() => Report(nameof(onKillProcess));
    }
}
