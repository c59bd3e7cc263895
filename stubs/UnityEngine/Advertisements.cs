// Stand-in for the Unity engine's ad service, which is not rebuilt: an ad is always ready and
// shows no video; its result is Finished unless the host set another one first.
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
        internal static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = NextResult;
            NextResult = ShowResult.Finished;
            showOptions.resultCallback(result);
        }
    }
}
