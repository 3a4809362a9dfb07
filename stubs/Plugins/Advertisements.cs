// Stand-in for the Unity Ads plugin (the ad service is not rebuilt): initialised after Initialize,
// ready when initialised, Show answers the result callback as a finished test ad, and the banner
// shows and hides.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = !string.IsNullOrEmpty(gameId);
            Advertisement.testMode = testMode;
        }

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log($"[ads] {(testMode ? "test " : "")}ad shown: {placementId ?? "default"}");
            showOptions?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }

        public static class Banner
        {
            public static void Show(string placementId) => Debug.Log("[ads] banner shown: " + placementId);
            public static void Hide() => Debug.Log("[ads] banner hidden");
        }
    }
}
