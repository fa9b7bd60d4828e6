// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialised an ad is always ready and plays to its end; the result comes on the engine's frame loop.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return Application.platform == RuntimePlatform.Android; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) { isInitialized = !string.IsNullOrEmpty(gameId); }

        public static bool IsReady() { return isInitialized; }

        public static void Show(ShowOptions showOptions)
        {
            ShowResult resultado = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            if (showOptions == null || showOptions.resultCallback == null) return;
            EngineLoop.Post(delegate { showOptions.resultCallback(resultado); });
        }
    }
}
