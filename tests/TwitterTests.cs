/*
 * Drives the running game through the GameDriver helpers to check Twitter sign-in, sign-out and
 * score tweeting end to end. Each test starts at the main menu, usually clears any saved account,
 * then taps rows or presses keys and waits for screens or conditions. OpenPinEntry and
 * TypeOnKeyboardDialog carry the PIN flow: they capture the PIN from console output and feed it
 * back through Console input. PlayToGameOver calls the game's private game-over step through
 * reflection. TwitterController's model, service and file are shared state, so Dispose deletes the
 * account after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Blobs;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Twitter;
using TweetSharp;
using Xunit;
using static Blobs.Tests.GameDriver;

namespace Blobs.Tests
{
    /// <summary>
    /// Twitter sign-in from the options menu (address printed, PIN typed on the terminal keyboard
    /// dialog), sign-out, and the score tweet at game over, through the TweetSharp stand-in.
    /// </summary>
    public class TwitterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test and disposes it afterwards, so every test ends
        /// signed out and back at the home screen.
        /// </summary>
        public void Dispose() { Do(() => TwitterController.Controller.Delete()); Home(); }

        /// <summary>
        /// Read afresh on each access because tests replace TwitterController.TwitterModel, either
        /// by nulling and reloading it or by assigning a new one.
        /// </summary>
        static TwitterModel Model { get { return TwitterController.TwitterModel; } }

        /// <summary>Main menu > Options > Twitter sign-in: returns the PIN of the printed address, with the PIN entry screen open.</summary>
        static string OpenPinEntry()
        {
            TapRow(2);
            WaitFor<TouchOptionsMenuScreen>();
            // Only the second tap, the options row that starts sign-in, is captured. The regex
            // keeps the digits after "pin=" in the address that follows the prompt.
            string printed = Printed(() => { TapRow(2); WaitFor<ArcadeTextInput>(); });
            return Regex.Match(printed, @"Open this address in a browser: \S*pin=(\d+)").Groups[1].Value;
        }

        /// <summary>On the PIN entry screen: Next opens the keyboard dialog, which reads the line; Next again accepts it.</summary>
        internal static void TypeOnKeyboardDialog(string text)
        {
            var input = WaitFor<ArcadeTextInput>();
            // The dialog reads a line from Console.In, so the text and a newline are queued before
            // any key is pressed.
            Console.SetIn(new StringReader(text + "\n"));
            // Enter is repeated until the dialog's newText holds the line, because one press may
            // land before the dialog is ready. The following Enter accepts it.
            PressUntil(Keys.Enter, () => input.newText == text);
            Press(Keys.Enter);
        }

        static string TwitterButton(TouchOptionsMenuScreen options)
        {
            return Do(() => ((TouchMenuEntry)Field(options, "twitterGameMenuEntry")).Texture.Name);
        }

        [Fact]
        public void SignInWithThePrintedPinKeepsTheAccessTokenAndSignOutDeletesIt()
        {
            MenuTests.MainMenu();
            Do(() => TwitterController.Controller.Delete());
            string pin = OpenPinEntry();
            Assert.Matches(@"^\d{7}$", pin);

            TypeOnKeyboardDialog(pin);
            Until(() => TwitterController.Controller.IsLoggedIn());
            var options = WaitFor<TouchOptionsMenuScreen>();
            // Two frames let the menu refresh its button texture before it is read.
            Frames(2);
            Assert.Equal("UI/MenuBtns/Twitter_Sign_Out_Btn", TwitterButton(options));
            string token = Do(() => Model.AccessToken.Token);
            // The access token must be persisted in the account file for the reload below to
            // restore it.
            Assert.Contains(token, File.ReadAllText(TwitterController.TwitterFileName));

            // A restart loads the file again.
            Do(() => { TwitterController.TwitterModel = null; TwitterController.Controller.Load(); });
            Assert.True(Do(() => TwitterController.Controller.IsLoggedIn()));
            Assert.Equal(token, Do(() => Model.AccessToken.Token));

            // Row 2 is now the sign-out entry. The file is gone at once, but the texture only
            // changes after a couple of frames.
            TapRow(2); // sign out
            Assert.False(File.Exists(TwitterController.TwitterFileName));
            Frames(2);
            Assert.Equal("UI/MenuBtns/Twitter_Sign_In_Btn", TwitterButton(options));
        }

        [Fact]
        public void WrongPinLeavesSignedOutWithBothTokensCleared()
        {
            MenuTests.MainMenu();
            Do(() => TwitterController.Controller.Delete());
            string pin = OpenPinEntry();
            Assert.NotNull(Do(() => Model.RequestToken));

            // Keeps six digits and replaces the last one, so the PIN always differs: 1234560
            // becomes 1234561, and 1234567 becomes 1234560.
            TypeOnKeyboardDialog(pin.Substring(0, 6) + (pin.EndsWith("0") ? "1" : "0"));
            // A cleared request token shows the failed exchange has finished.
            Until(() => Model.RequestToken == null);
            var options = WaitFor<TouchOptionsMenuScreen>();
            Assert.Null(Do(() => Model.AccessToken));
            Assert.False(Do(() => TwitterController.Controller.IsLoggedIn()));
            Assert.False(File.Exists(TwitterController.TwitterFileName));
            Frames(2);
            Assert.Equal("UI/MenuBtns/Twitter_Sign_In_Btn", TwitterButton(options));
        }

        /// <summary>Main menu > Game > Arcade > the difficulty (row), then the board fills with the score given.</summary>
        internal static Gameplay PlayToGameOver(int difficultyRow, int score)
        {
            TapRow(0);
            WaitFor<TouchGameMenuScreen>();
            TapRow(0);
            WaitFor<TouchDiffcultyMenuScreen>();
            TapRow(difficultyRow);
            var gameplay = (Gameplay)Field(WaitFor<GameplayScreen>(), "gameplay");
            // Filling the board takes minutes of play; the game's own game-over step stands for it.
            Do(() => { gameplay.Score = score; typeof(Gameplay).GetMethod("SetGameOver", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(gameplay, null); });
            // Waits out the game-over cooldown so the next key press reaches the game-over menu.
            Until(() => (float)Field(gameplay, "gameOverCoolDownTimer") <= 0);
            return gameplay;
        }

        [Fact]
        public void GameOverTweetScoreYesPostsTheScoreAndShowsTweetSent()
        {
            MenuTests.MainMenu();
            Do(() =>
            {
                OAuthRequestToken request = TwitterController.TwitterService.GetRequestToken();
                // Signs in without the UI by taking the PIN from the authorization address's query
                // and exchanging it directly.
                string pin = Regex.Match(TwitterController.TwitterService.GetAuthorizationUri(request).Query, @"pin=(\d+)").Groups[1].Value;
                TwitterController.TwitterModel = new TwitterModel { RequestToken = request, AccessToken = TwitterController.TwitterService.GetAccessToken(request, pin) };
            });
            // Row 0 is the difficulty that appears as "Arcade (Easy)" in the tweet.
            PlayToGameOver(0, 1234);

            Press(Keys.Enter); // Tweet score
            var question = WaitFor<AlertScreen>();
            Assert.Equal("Tweet score?", Field(question, "message"));
            string printed = Printed(() =>
            {
                Press(Keys.Enter); // Yes
                // The manager's notifications list is private, so it is read by reflection until a
                // "Tweet Sent" entry appears.
                Until(() => ((System.Collections.IList)Field(Manager, "notifications")).Cast<Notification>()
                    .Any(n => (string)Field(n, "message") == "Tweet Sent"));
            });
            Assert.Contains("Tweet: I got a score of 1234 in", printed);
            Assert.Contains("Arcade (Easy)", printed);

            // A tweet that fails with an exception (here: no service to send it) is reported too.
            TwitterService service = TwitterController.TwitterService;
            // The finally block restores the service so later tests can still tweet, even if the
            // wait fails.
            try
            {
                Do(() => { TwitterController.TwitterService = null; TwitterController.Controller.SendTweet("lost"); });
                Until(() => ((System.Collections.IList)Field(Manager, "notifications")).Cast<Notification>()
                    .Any(n => (string)Field(n, "message") == "Failed to send Tweet"));
            }
            finally { TwitterController.TwitterService = service; }
        }

        [Fact]
        public void GameOverTweetWhenSignedOutStartsTheSignIn()
        {
            MenuTests.MainMenu();
            Do(() => TwitterController.Controller.Delete());
            PlayToGameOver(0, 50);

            Press(Keys.Enter); // Tweet score
            WaitFor<AlertScreen>();
            ArcadeTextInput pinInput = null;
            // When signed out, answering Yes starts sign-in: it prints the address and opens PIN
            // entry instead of tweeting.
            string printed = Printed(() => { Press(Keys.Enter); pinInput = WaitFor<ArcadeTextInput>(); });
            Assert.Contains("Open this address in a browser:", printed);
            Assert.DoesNotContain("Tweet:", printed);

            // Cancel the PIN entry once it has dropped in.
            PressUntil(Keys.Escape, () => pinInput.ScreenState == ScreenState.TransitionOff || !Manager.GetScreens().Contains(pinInput));
            WaitFor<GameplayScreen>();
            // Cancelling the PIN entry drops the pending request token.
            Assert.Null(Do(() => Model.RequestToken));
        }
    }
}
