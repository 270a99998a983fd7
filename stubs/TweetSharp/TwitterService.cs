// Plain stand-in for the TweetSharp Twitter client: a PIN sign-in that this process checks itself,
// and tweets printed to the terminal. Nothing is sent anywhere.
using System;
using System.Collections.Generic;

namespace TweetSharp
{
    public class OAuthRequestToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }

    public class OAuthAccessToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public long UserId { get; set; }
        public string ScreenName { get; set; }
    }

    public class SendTweetOptions
    {
        public string Status { get; set; }
    }

    public class TwitterStatus
    {
        public long Id { get; set; }
        public string Text { get; set; }
        public override string ToString() { return "Tweet " + Id + ": " + Text; }
    }

    public class TwitterService
    {
        static readonly Random random = new Random();
        readonly Dictionary<string, string> pins = new Dictionary<string, string>();
        string accessToken;
        long nextStatusId = 1;

        public TwitterService(string consumerKey, string consumerSecret) { }

        public OAuthRequestToken GetRequestToken()
        {
            var token = new OAuthRequestToken { Token = NewKey(), TokenSecret = NewKey() };
            lock (pins) pins[token.Token] = random.Next(1000000, 10000000).ToString();
            return token;
        }

        public Uri GetAuthorizationUri(OAuthRequestToken requestToken)
        {
            string pin;
            lock (pins) pins.TryGetValue(requestToken.Token, out pin);
            return new Uri("http://127.0.0.1/oauth/authorize?oauth_token=" + requestToken.Token + "&pin=" + pin);
        }

        /// <summary>An access token only for the PIN chosen for this request token, else null.</summary>
        public OAuthAccessToken GetAccessToken(OAuthRequestToken requestToken, string pin)
        {
            string expected;
            lock (pins)
                if (requestToken == null || !pins.TryGetValue(requestToken.Token, out expected) || expected != (pin ?? "").Trim())
                    return null;
            return new OAuthAccessToken { Token = NewKey(), TokenSecret = NewKey(), UserId = random.Next(1, int.MaxValue), ScreenName = "player" };
        }

        public void AuthenticateWith(string token, string tokenSecret) { accessToken = token; }

        public TwitterStatus SendTweet(SendTweetOptions options)
        {
            if (string.IsNullOrEmpty(accessToken)) return null;
            Console.WriteLine("Tweet: " + options.Status);
            return new TwitterStatus { Id = nextStatusId++, Text = options.Status };
        }

        static string NewKey() { return Guid.NewGuid().ToString("N"); }
    }
}
