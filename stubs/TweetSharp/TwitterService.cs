// Plain stand-in for the TweetSharp Twitter client: a PIN sign-in that it checks itself,
// and tweets printed to the terminal. Nothing is sent anywhere.
using System;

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
        string accessToken;
        long nextStatusId = 1;

        public TwitterService(string consumerKey, string consumerSecret) { }

        public OAuthRequestToken GetRequestToken()
        {
            return new OAuthRequestToken { Token = NewKey(), TokenSecret = NewKey() };
        }

        /// <summary>The sign-in page's address, carrying the PIN chosen for this request token.</summary>
        public Uri GetAuthorizationUri(OAuthRequestToken requestToken)
        {
            return new Uri("http://127.0.0.1/oauth/authorize?oauth_token=" + requestToken.Token + "&pin=" + PinFor(requestToken));
        }

        /// <summary>An access token only for the PIN chosen for this request token, else null.</summary>
        public OAuthAccessToken GetAccessToken(OAuthRequestToken requestToken, string pin)
        {
            if (requestToken == null || PinFor(requestToken) != (pin ?? "").Trim())
                return null;
            return new OAuthAccessToken { Token = NewKey(), TokenSecret = NewKey(), UserId = random.Next(1, int.MaxValue) };
        }

        /// <summary>The PIN follows from the token's random secret, so a saved request token still signs in after a restart.</summary>
        static string PinFor(OAuthRequestToken requestToken)
        {
            return (Convert.ToInt64(requestToken.TokenSecret.Substring(0, 8), 16) % 10000000).ToString("D7");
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
