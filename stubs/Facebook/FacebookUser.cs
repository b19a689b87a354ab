// Stand-in plumbing for the Facebook SDK: the local user and friends of stubs/Facebook/user.json,
// and the Graph answers built from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Facebook.Unity
{
    internal static class FacebookUser
    {
        const string GraphUrl = "https://graph.facebook.com/v2.10";
        const string FriendFields = "first_name,id,last_name,picture.width(100).height(100),name";

        static JsonElement data;
        static bool loaded;

        static JsonElement Data
        {
            get
            {
                if (!loaded)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Facebook", "user.json");
                    using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        data = document.RootElement.Clone();
                    }
                    loaded = true;
                }
                return data;
            }
        }

        internal static string Id
        {
            get { return Data.GetProperty("id").GetString(); }
        }

        internal static string Token
        {
            get { return Data.GetProperty("access_token").GetString(); }
        }

        // Answers a Graph GET: the invitable friends of /me (first page) or a paging URL.
        internal static Result Graph(string query)
        {
            string path = query;
            string queryString = "";
            int mark = query.IndexOf('?');
            if (mark >= 0)
            {
                path = query.Substring(0, mark);
                queryString = query.Substring(mark + 1);
            }
            if (path.StartsWith(GraphUrl))
            {
                path = path.Substring(GraphUrl.Length);
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (string pair in queryString.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? "" : Uri.UnescapeDataString(pair.Substring(equals + 1));
                parameters[key] = value;
            }

            string me = "/" + Id;
            string fields;
            if ((path == "/me" || path == me) && parameters.TryGetValue("fields", out fields) && fields.StartsWith("invitable_friends"))
            {
                Match limit = Regex.Match(fields, @"^invitable_friends\.limit\((\d+)\)");
                Dictionary<string, object> answer = new Dictionary<string, object>();
                answer["invitable_friends"] = Page(limit.Success ? int.Parse(limit.Groups[1].Value) : 25, 0);
                answer["id"] = Id;
                return new Result(JsonSerializer.Serialize(answer), null);
            }
            if (path == "/me/invitable_friends" || path == me + "/invitable_friends")
            {
                string text;
                int limit = parameters.TryGetValue("limit", out text) ? int.Parse(text) : 25;
                int start = 0;
                // Paging cursors here are plain friend indexes: after=25 starts at index 25, and
                // before=25 with limit 25 starts at 0, clamped so that before=10 also gives 0; the
                // Graph API's cursors are opaque strings instead.
                if (parameters.TryGetValue("after", out text))
                {
                    start = int.Parse(text);
                }
                else if (parameters.TryGetValue("before", out text))
                {
                    start = Math.Max(0, int.Parse(text) - limit);
                }
                return new Result(JsonSerializer.Serialize(Page(limit, start)), null);
            }
            // Every other GET gets this error, where the Graph API would answer it.
            return Error("Unsupported get request: " + query, "GraphMethodException", 100);
        }

        internal static Result Error(string message, string type, int code)
        {
            Dictionary<string, object> error = new Dictionary<string, object>();
            error["message"] = message;
            error["type"] = type;
            error["code"] = code;
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["error"] = error;
            return Result.Failure(message, JsonSerializer.Serialize(answer));
        }

        // One page of invitable friends from index start, with paging links where more remain.
        static Dictionary<string, object> Page(int limit, int start)
        {
            List<JsonElement> friends = new List<JsonElement>(Data.GetProperty("invitable_friends").EnumerateArray());
            start = Math.Min(start, friends.Count);
            int end = Math.Min(start + limit, friends.Count);
            string url = GraphUrl + "/" + Id + "/invitable_friends?fields=" + Uri.EscapeDataString(FriendFields) + "&limit=" + limit;
            // Only previous and next links are given; the Graph API's paging also carries a
            // cursors object.
            Dictionary<string, object> paging = new Dictionary<string, object>();
            if (start > 0)
            {
                paging["previous"] = url + "&before=" + start;
            }
            if (end < friends.Count)
            {
                paging["next"] = url + "&after=" + end;
            }
            Dictionary<string, object> page = new Dictionary<string, object>();
            page["data"] = friends.GetRange(start, end - start);
            page["paging"] = paging;
            return page;
        }
    }
}
