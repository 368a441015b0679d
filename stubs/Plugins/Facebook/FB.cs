// Stand-in for the Facebook SDK's entry point (Facebook.FB): a local player who always signs in,
// and feed posts kept in memory.
using System;
using System.Collections.Generic;

namespace Facebook
{
    /// <summary>
    /// The Facebook service for one local player. Init and Login succeed at once; a feed post is
    /// kept and answered with its new id. Every answer comes back through the caller's callback
    /// before the call returns.
    /// </summary>
    public static class FB
    {
        private const string LocalUserId = "local_user";

        private static bool initialized;
        private static bool loggedIn;
        private static string grantedScope;
        private static readonly List<string> feedPostLinks = new List<string>();

        public static bool IsLoggedIn
        {
            get { return loggedIn; }
        }

        /// <summary>
        /// Starts the SDK and calls onInitComplete. onHideUnity would be told when a Facebook
        /// screen covers the game; none is ever shown here.
        /// </summary>
        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            initialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Signs the local user in with the given permission scope; needs Init first.
        /// </summary>
        public static void Login(string scope, Action<FBResult> callback)
        {
            FBResult result;
            if (!initialized)
            {
                result = new FBResult(string.Empty, "FB.Init must be called before FB.Login.");
            }
            else
            {
                loggedIn = true;
                grantedScope = scope;
                result = new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + LocalUserId
                                      + "\",\"granted_scopes\":\"" + grantedScope + "\"}", null);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Posts a story to the signed-in user's feed (or toId's, when given). The post is kept and
        /// the answer carries its id.
        /// </summary>
        public static void Feed(string toId = "", string link = "", string linkName = "",
                                string linkCaption = "", string linkDescription = "", string picture = "",
                                string mediaSource = "", string actionName = "", string actionLink = "",
                                string reference = "", Dictionary<string, string[]> properties = null,
                                Action<FBResult> callback = null)
        {
            FBResult result;
            if (!loggedIn)
            {
                result = new FBResult(string.Empty, "The user is not logged in.");
            }
            else
            {
                feedPostLinks.Add(link);
                string owner = string.IsNullOrEmpty(toId) ? LocalUserId : toId;
                string postId = owner + "_" + feedPostLinks.Count;
                result = new FBResult("{\"id\":\"" + postId + "\"}", null);
            }
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}
