// Stands in for the Facebook SDK for Unity (Facebook.Unity: FB, IResult, AccessToken). The SDK
// initialises, but no one is ever signed in: log-in and share answer with an error result and
// there is no access token.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public string UserId { get; private set; }
    }

    public static class FB
    {
        const string NotSignedIn = "Facebook is not available: no user is signed in";

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Init finishes right away inside the call and never invokes onHideUnity. The SDK instead
        /// finishes initialising asynchronously and can call onHideUnity when its own views pause
        /// the game.
        /// </summary>
        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogOut() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback)
        {
            callback?.Invoke(new Result(NotSignedIn));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IResult> callback)
        {
            callback?.Invoke(new Result(NotSignedIn));
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
            string mediaSource, Action<IResult> callback)
        {
            callback?.Invoke(new Result(NotSignedIn));
        }

        sealed class Result : IResult
        {
            public Result(string error) { Error = error; }
            public string Error { get; private set; }
            public bool Cancelled { get { return false; } }
            public string RawResult { get { return null; } }
            public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        }
    }
}
