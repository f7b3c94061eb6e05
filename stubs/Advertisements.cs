// Stand-in for the Unity Ads service (old API): ready after Initialize with a game id; a shown video
// prints "ad: Unity Ads video" on standard output.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool ready;

        static Advertisement()
        {
            Host.Resetting += () => ready = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            if (!string.IsNullOrEmpty(gameId))
            {
                ready = true;
            }
        }

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show(ShowOptions options)
        {
            if (!ready)
            {
                return;
            }
            ready = false;
            Console.WriteLine("ad: Unity Ads video");
            Action<ShowResult> callback = options != null ? options.resultCallback : null;
            if (callback != null)
            {
                Host.NextFrame(() => callback(ShowResult.Finished));
            }
        }
    }
}
