// A plain stand-in for the Scoreoid online leaderboard web service, for running the game on this
// machine. It listens on 127.0.0.1 (port from the command line, default 8765), keeps players and
// scores in memory, and answers the form-encoded POSTs of src/Scoreoid/Scoreid.cs in the XML that
// LeaderBoardScreen and TouchAccountMenuScreen read. Other fields (api_key, game_id, response,
// order_by, order) are accepted and ignored: scores always come highest first.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace ScoreoidStandIn
{
    class Player
    {
        public string username;
        public string email;
    }

    class Score
    {
        public string username;
        public int score;
        public string platform;
        public string difficulty;
        public DateTime created;
    }

    static class ScoreoidServer
    {
        static List<Player> players = new List<Player>();
        static List<Score> scores = new List<Score>();

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Scoreoid stand-in listening on http://127.0.0.1:" + port + "/");

            // One request at a time, so the lists need no locking.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply;
                try
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    reply = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body));
                }
                catch (Exception e)
                {
                    reply = Error(e.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Answer(string path, NameValueCollection form)
        {
            string username = form["username"] ?? "";
            string email = form["email"] ?? "";
            switch (path)
            {
                case "/api/createPlayer":
                    if (username == "")
                        return Error("A username is required");
                    if (players.Any(p => Same(p.username, username)))
                        return Error("Username already exists");
                    players.Add(new Player { username = username, email = email });
                    return new XElement("success", "The player has been created").ToString();

                case "/api/getPlayer":
                    // By username when one is given, else by e-mail; an empty e-mail matches no one.
                    Player found = username != ""
                        ? players.FirstOrDefault(p => Same(p.username, username))
                        : players.FirstOrDefault(p => email != "" && Same(p.email, email));
                    if (found == null)
                        return Error("Player not found");
                    return new XElement("players",
                        new XElement("player", new XAttribute("username", found.username), new XAttribute("email", found.email))).ToString();

                case "/api/createScore":
                    int score;
                    if (username == "" || !int.TryParse(form["score"], out score))
                        return Error("A username and a whole-number score are required");
                    scores.Add(new Score { username = username, score = score, platform = form["platform"] ?? "",
                        difficulty = form["difficulty"] ?? "", created = DateTime.UtcNow });
                    return new XElement("success", "The score has been saved").ToString();

                case "/api/getScores":
                    // Top "limit" scores of one platform and one difficulty (the game's mode id),
                    // highest first; equal scores keep the order they were posted in.
                    int limit;
                    if (!int.TryParse(form["limit"], out limit))
                        limit = int.MaxValue;
                    IEnumerable<Score> top = scores
                        .Where(s => s.platform == (form["platform"] ?? "") && s.difficulty == (form["difficulty"] ?? ""))
                        .OrderByDescending(s => s.score)
                        .Take(limit);
                    return new XElement("scores", top.Select(s =>
                        new XElement("player", new XAttribute("username", s.username),
                            new XElement("score", new XAttribute("score", s.score), new XAttribute("difficulty", s.difficulty),
                                new XAttribute("created", s.created.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)))))).ToString();
            }
            return Error("Unknown API method " + path);
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static string Error(string text)
        {
            return new XElement("error", text).ToString();
        }
    }
}
