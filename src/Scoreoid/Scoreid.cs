/*
 * Builds query-style parameter strings for the online score service and hands each one to a new
 * PostRequest, whose success and failure events go to the caller's handlers with a PostEventArgs.
 * Every call carries the same API key and game key and asks for an XML response. Each method
 * creates its own PostRequest and attaches both handlers before sending. The mode values passed as
 * difficulty are the game IDs from Global.
 */
using System;
using Sce.PlayStation.HighLevel.JsonHelper;

namespace Scoreoid
{
    /// <summary>
    /// Pairs a response string with an exception; the constructor stores both exactly as given.
    /// </summary>
    public class PostEventArgs : EventArgs
    {
        public string result;
        public Exception error;
        public PostEventArgs(string r, Exception e)
        {
            result = r;
            error = e;
        }

    }

    class Scoreid
    {
        private static string apiKey = "YOUR_API_KEY";
        private static string gameKey = "YOUR_GAME_ID";
        /// <summary>
        /// Read once when the class is first used. It takes SCOREOID_URL when set and the built-in
        /// host otherwise; trailing slashes are trimmed and one slash is added back, so a value
        /// with or without a final slash gives a single slash before api/.
        /// </summary>
        private static string baseUrl = (Environment.GetEnvironmentVariable("SCOREOID_URL") ?? "http://www.scoreoid.com").TrimEnd('/') + "/";
        private static string platform = "Playstaion";

        /// <summary>
        /// The mode is sent as "difficulty", so the online boards are split by the same 1 to 12
        /// game IDs used locally. The username is lowercased, as CreateNewPlayer stores it, and escaped.
        /// </summary>
        public static void SendNewScore(string username, int score, int mode, EventHandler<PostEventArgs> Success, EventHandler<PostEventArgs> Fail)
        {
            // apiKey, gameKey and platform are added without escaping, so they must hold only
            // characters that are allowed in a query string.
            string parameters = "api_key=" + apiKey + "&game_id=" + gameKey + "&response=XML&username=" + Uri.EscapeDataString(username.ToLower()) + "&score=" + score + "&platform=" + platform + "&difficulty=" + mode;
            string url = baseUrl + "api/createScore";

            PostRequest post = new PostRequest();
            post.RequestFailed += Fail;
            post.RequestSucceeded += Success;
            post.SendRequest(url, parameters);
        }

        public static void GetPlayer(string username, EventHandler<PostEventArgs> Success, EventHandler<PostEventArgs> Fail)
        {
            string parameters = "api_key=" + apiKey + "&game_id=" + gameKey + "&response=XML&username=" + Uri.EscapeDataString(username.ToLower());
            string url = baseUrl + "api/getPlayer";

            PostRequest post = new PostRequest();
            post.RequestFailed += Fail;
            post.RequestSucceeded += Success;
            post.SendRequest(url, parameters);
        }

        public static void GetPlayerFromEmail(string email, EventHandler<PostEventArgs> Success, EventHandler<PostEventArgs> Fail)
        {
            // Uses the same endpoint as GetPlayer but looks the player up by email, which is
            // lowercased and escaped.
            string parameters = "api_key=" + apiKey + "&game_id=" + gameKey + "&response=XML&email=" + Uri.EscapeDataString(email.ToLower());
            string url = baseUrl + "api/getPlayer";

            PostRequest post = new PostRequest();
            post.RequestFailed += Fail;
            post.RequestSucceeded += Success;
            post.SendRequest(url, parameters);
        }

        public static void GetScores(int mode, EventHandler<PostEventArgs> Success, EventHandler<PostEventArgs> Fail)
        {
            // Asks for the ten highest scores for one game ID on this platform in descending
            // order, which matches the ten rows per list kept locally.
            string parameters = "api_key=" + apiKey + "&game_id=" + gameKey + "&response=XML&limit=10&platform=" + platform + "&difficulty=" + mode + "&order=desc&order_by=score";
            string url = baseUrl + "api/getScores";

            PostRequest post = new PostRequest();
            post.RequestFailed += Fail;
            post.RequestSucceeded += Success;
            post.SendRequest(url, parameters);
        }

        public static void CreateNewPlayer(string username, string email, EventHandler<PostEventArgs> Success, EventHandler<PostEventArgs> Fail)
        {
            // The username is lowercased here as in SendNewScore and GetPlayer, so later calls
            // with capital letters send the same string. A null username throws.
            string parameters = "api_key=" + apiKey + "&game_id=" + gameKey + "&response=XML&username=" + Uri.EscapeDataString(username.ToLower());
            // A null email leaves the email parameter out entirely instead of sending it empty.
            if (email != null)
            {
                parameters += "&email=" + Uri.EscapeDataString(email.ToLower());
            }
            string url = baseUrl + "api/createPlayer";
            PostRequest post = new PostRequest();
            post.RequestFailed += Fail;
            post.RequestSucceeded += Success;
            post.SendRequest(url, parameters);
        }
    }
}
