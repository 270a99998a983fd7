/*
 * Signs the player in to Twitter through the OAuth PIN flow and posts tweets, keeping tokens in an
 * XML file between runs. The constructor publishes itself in the static Controller, creates the
 * static TwitterService and loads the model from disk. RunAuthorization moves through three
 * stages: use a stored access token, exchange a stored request token for an access token using a
 * typed PIN, or fetch a new request token and open the browser. Each stage that succeeds calls
 * RunAuthorization again to reach the next. Network calls run on BackgroundWorkers, and their
 * results are passed through the game Dispatcher so that screens and the model change on the
 * update thread.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using System.IO;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Action = System.Action;
using System.ComponentModel;
using GameStateManagement;
using TweetSharp;

namespace Twitter
{
    /// <summary>
    /// XmlSerializer writes and reads this to TwitterFileName, so both tokens must stay public
    /// read-write properties.
    /// </summary>
    public class TwitterModel
    {
        public OAuthRequestToken RequestToken {get;set;}
        public OAuthAccessToken AccessToken {get;set;}
    }


    public class TwitterController
    {
        /// <summary>
        /// The constructor sets this, so the most recently constructed controller is the one
        /// published.
        /// </summary>
        public static TwitterController Controller {get;private set;}
        public static TwitterModel TwitterModel;
        public static TwitterService TwitterService;
        public static readonly string TwitterFileName = "/Documents/twitter.xml";
        public static readonly string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
        public static readonly string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

        ScreenManager screenManager;


        public TwitterController (ScreenManager screenManager)
        {
            Controller = this;
            this.screenManager = screenManager;
            TwitterService = new TwitterService (TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
            Load ();
        }

        /// <summary>
        /// Does not authenticate on its own. The service only has credentials if an earlier
        /// IsLoggedIn found a stored access token.
        /// </summary>
        public void SendTweet (string message)
        {
            BackgroundWorker bw = new BackgroundWorker ();
            bw.DoWork += (bw_sender, bw_e) =>
            {
                var tweet = new SendTweetOptions()
                {
                    Status = message
                };
                bw_e.Result = TwitterService.SendTweet(tweet);
            };
            bw.RunWorkerCompleted += (bw_sender, bw_e) =>
            {
                // The completion is routed through the Dispatcher, so AddNotification runs later
                // inside DoEvents rather than on the worker's completion thread.
                GameStateManagementGame.Game.Dispatcher.BeginInvoke(() =>
                {
                    // An exception or a null result is reported as a failure.
                    if (bw_e.Error == null && bw_e.Result != null)
                        screenManager.AddNotification(new Notification("Tweet Sent"));
                    else
                        screenManager.AddNotification(new Notification("Failed to send Tweet"));
                    // Logs the exception if there is one, otherwise the returned result.
                    Console.WriteLine(bw_e.Error ?? bw_e.Result);
                });
            };
            bw.RunWorkerAsync ();
        }

        /// <summary>
        /// Besides answering, this has a side effect: a non-null token with non-blank Token and
        /// TokenSecret is passed to AuthenticateWith. When the answer is false, nothing is cleared.
        /// </summary>
        public bool IsLoggedIn ()
        {
            var token = TwitterModel.AccessToken;
            var auth = token != null && !String.IsNullOrWhiteSpace (token.Token) && !String.IsNullOrWhiteSpace (token.TokenSecret);
            if (auth)
            {
                TwitterService.AuthenticateWith (token.Token, token.TokenSecret);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The caller owns the returned alert and must call ExitScreen on it when the background
        /// work finishes.
        /// </summary>
        private AlertScreen ShowWaitAlert ()
        {
            var waitAlert = new AlertScreen ("Please Wait");
            waitAlert.ActivityAlert = true;
            waitAlert.AcceptText = "OK";
            waitAlert.SingleButton = true;
            screenManager.AddScreen (waitAlert, null);
            return waitAlert;
        }

        /// <summary>
        /// The flags enable stages, which are checked in order. With (true, true, true): if logged
        /// in, return; else if a request token is stored, show the PIN screen; else fetch a new
        /// request token. After opening the browser the call is (true, true, false), so a newly
        /// stored request token leads to the PIN prompt.
        /// </summary>
        public void RunAuthorization (bool isRunAuthWithAccessToken, bool isRunAuthWithRequestToken, bool isRunAuthWithNothing)
        {
            if (isRunAuthWithAccessToken)
            {
                if (IsLoggedIn ())
                    return;
            }

            if (isRunAuthWithRequestToken)
            {
                OAuthRequestToken requestToken = TwitterModel.RequestToken;
                bool auth = requestToken != null && !String.IsNullOrWhiteSpace (requestToken.Token) && !String.IsNullOrWhiteSpace (requestToken.TokenSecret);
                if (auth)
                {
                    var pinInput = new ArcadeTextInput ("Please enter the pin:", 8, true);
                    // The handler is routed through the Dispatcher so that screen changes happen
                    // on the update thread.
                    pinInput.Accepted += (text) =>
                    {
                        // Ensure update on updating thread.
                        GameStateManagementGame.Game.Dispatcher.BeginInvoke(() =>
                        {
                            pinInput.ExitScreen ();

                            var waitAlert = ShowWaitAlert ();
                            BackgroundWorker bw = new BackgroundWorker ();
                            bw.DoWork += (bw_sender, bw_e) =>
                            {
                                // Exchanges the stored request token and the typed PIN for an
                                // access token.
                                bw_e.Result = TwitterService.GetAccessToken(requestToken, text);
                            };
                            bw.RunWorkerCompleted += (bw_sender, bw_e) =>
                            {
                                GameStateManagementGame.Game.Dispatcher.BeginInvoke(() =>
                                {
                                    waitAlert.ExitScreen ();

                                    // On any failure, the file and both tokens are cleared, so the
                                    // next full run starts over with a new request token.
                                    if (bw_e.Error != null || bw_e.Cancelled || !(bw_e.Result is OAuthAccessToken))
                                    {
                                        Delete();
                                        TwitterModel.AccessToken = null;
                                        TwitterModel.RequestToken = null;
                                    }
                                    else
                                    {
                                        var accessToken = bw_e.Result as OAuthAccessToken;
                                        // A returned token whose UserId is zero or below is also
                                        // treated as a failed exchange.
                                        if (accessToken.UserId <= 0)
                                        {
                                            Delete();
                                            TwitterModel.AccessToken = null;
                                            TwitterModel.RequestToken = null;
                                        }
                                        else
                                        {
                                            TwitterModel.AccessToken = accessToken;
                                            Save();

                                            // Only the access-token stage runs here. IsLoggedIn
                                            // then authenticates the service with the new token.
                                            RunAuthorization(true, false, false);
                                        }
                                    }
                                });
                            };
                            bw.RunWorkerAsync ();
                        });
                    };
                    // Cancelling drops the request token and saves, so the next full run fetches a
                    // fresh one instead of prompting again.
                    pinInput.Cancelled += () =>
                    {
                        GameStateManagementGame.Game.Dispatcher.BeginInvoke(() =>
                        {
                            TwitterModel.RequestToken = null;
                            Save();
                        });
                    };
                    screenManager.AddScreen (pinInput, null);
                    // Returns so the fetch-new-token stage doesn't also start while the PIN screen
                    // is open.
                    return;
                }
            }


            if (isRunAuthWithNothing)
            {
                var waitAlert = ShowWaitAlert ();
                BackgroundWorker bw = new BackgroundWorker ();
                bw.DoWork += (bw_sender, bw_e) =>
                {
                    bw_e.Result = TwitterService.GetRequestToken ();
                };
                bw.RunWorkerCompleted += (bw_sender, bw_e) =>
                {
                    GameStateManagementGame.Game.Dispatcher.BeginInvoke(() =>
                    {
                        waitAlert.ExitScreen ();

                        // On failure, the alert simply closes. Nothing is saved, so the player can
                        // retry.
                        if (bw_e.Error != null || bw_e.Cancelled || !(bw_e.Result is OAuthRequestToken))
                        {
                        }
                        else
                        {
                            OAuthRequestToken requestToken = bw_e.Result as OAuthRequestToken;
                            TwitterModel.RequestToken = requestToken;
                            // The request token is saved before the browser opens, so it survives
                            // if the app is closed. A later run then goes straight to the PIN
                            // prompt.
                            Save ();

                            // Open Browser with URL
                            Uri _uri = TwitterService.GetAuthorizationUri (requestToken);
                            var action = Sce.PlayStation.Core.Environment.Shell.Action.BrowserAction (_uri.ToString ());
                            Sce.PlayStation.Core.Environment.Shell.Execute (ref action);
                            RunAuthorization (true, true, false);
                        }
                    });
                };
                bw.RunWorkerAsync ();
            }
        }

        /// <summary>
        /// A missing file gives an empty model. A malformed file makes Deserialize throw, which
        /// propagates out of Load and the constructor.
        /// </summary>
        public void Load ()
        {
            if (!File.Exists(TwitterFileName))
                TwitterModel = new TwitterModel();
            else
            {
                var serializer = new XmlSerializer(typeof(TwitterModel));
                using (var stream = File.OpenRead(TwitterFileName))
                {
                    TwitterModel = serializer.Deserialize(stream) as TwitterModel;
                }
            }
        }

        /// <summary>
        /// Clears both tokens in memory and removes the file. It does not write a new file.
        /// </summary>
        public void Delete ()
        {
            TwitterModel.AccessToken = null;
            TwitterModel.RequestToken = null;
            FileInfo _fileInfo = new FileInfo (TwitterFileName);
            if (_fileInfo.Exists)
            {
                _fileInfo.Delete ();
            }
        }

        /// <summary>
        /// File.Create overwrites any existing file, so the whole model is written each time, null
        /// tokens included.
        /// </summary>
        public void Save ()
        {
            var serializer = new XmlSerializer(typeof(TwitterModel));
            using (var stream = System.IO.File.Create(TwitterFileName))
            {
                serializer.Serialize(stream, TwitterModel);
            }
        }
    }
}
