// Stand-in for the Facebook SDK's Facebook.Unity.FB: a sign-in stand-in. Init succeeds; logging in
// signs in the user of stubs/Facebook/user.json; Graph GETs answer that user's invitable friends;
// app requests succeed unless FacebookStandIn has the player cancel them. Callbacks come on the
// next frame, on the main thread.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static int requestCount;

        static FB()
        {
            EngineHost.Resetting += () =>
            {
                IsInitialized = false;
                AccessToken.CurrentAccessToken = null;
                requestCount = 0;
            };
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            EngineHost.Post(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            EngineHost.Post(() =>
            {
                // No dialog opens: the user.json user is signed in at once with all the asked
                // permissions, so, unlike with the SDK's dialog, the player can neither cancel nor
                // decline.
                AccessToken token = new AccessToken(FacebookUser.Token, FacebookUser.Id);
                AccessToken.CurrentAccessToken = token;
                Dictionary<string, object> answer = new Dictionary<string, object>();
                answer["user_id"] = token.UserId;
                answer["access_token"] = token.TokenString;
                answer["granted_permissions"] = new List<string>(permissions ?? new string[0]);
                if (callback != null)
                {
                    callback(new Result(JsonSerializer.Serialize(answer), token));
                }
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            EngineHost.Post(() =>
            {
                // method and formData are ignored, and no request goes to the Graph API as it
                // would in the SDK.
                Result result = IsLoggedIn
                    ? FacebookUser.Graph(query)
                    : FacebookUser.Error("An active access token must be used to query information about the current user.", "OAuthException", 2500);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // No dialog opens, so the player picks no recipients; only to and callback are used.
            Request(to, callback);
        }

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Request(null, callback);
        }

        // A sent request: its id and the recipients the game named (none when the game names none);
        // a dialog the player cancels answers only that.
        static void Request(IEnumerable<string> to, FacebookDelegate<IAppRequestResult> callback)
        {
            requestCount++;
            Dictionary<string, object> answer = new Dictionary<string, object>();
            if (FacebookStandIn.CancelDialogs)
            {
                answer["cancelled"] = true;
            }
            else
            {
                answer["request"] = (1000000000000000L + requestCount).ToString();
                answer["to"] = new List<string>(to ?? new string[0]);
            }
            string raw = JsonSerializer.Serialize(answer);
            EngineHost.Post(() =>
            {
                if (callback != null)
                {
                    callback(new Result(raw, null));
                }
            });
        }
    }
}
