/*
 * Tests the online leaderboard and the player account screens against a local HTTP server on
 * ServerPort, driving the running game through the GameDriver helpers. Post writes scores and
 * players straight to that server. OnlineTables walks the menus to a leaderboard and reads its
 * private ScoreTable fields by reflection once loading ends. Dispose signs the player out and
 * returns home after every test, so each test starts from the main menu with no stored name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Blobs;
using GameStateManagement;
using Helper;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Blobs.Tests.GameDriver;

namespace Blobs.Tests
{
    /// <summary>
    /// The online leaderboard through the Scoreoid stand-in: the Scores screen's online tables, the
    /// score posted at the end of a game, and the player account screen's requests.
    /// </summary>
    public class LeaderboardTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the class instance after each test. Clearing the name inside Do keeps a
        /// signed-in player from one test out of the next.
        /// </summary>
        public void Dispose() { Do(() => Global.UserName = ""); Home(); }

        static readonly HttpClient http = new HttpClient();

        /// <summary>Posts a form to the stand-in directly, as another player's console would.</summary>
        static string Post(string api, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // The fields come in name and value pairs, so an odd count throws on fields[i + 1]. A
            // repeated name keeps its last value.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            // Blocks on .Result, then returns the server's reply body as text.
            return http.PostAsync("http://127.0.0.1:" + ServerPort + "/api/" + api, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// "p" plus ten hex digits of a new GUID gives an eleven-character name that earlier runs
        /// on the same server are unlikely to have used.
        /// </summary>
        static string NewName() { return "p" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>Main menu > Scores > the mode's row: the online tables of easy, medium and hard once all three have answered.</summary>
        static ScoreTable[] OnlineTables(int modeRow)
        {
            MenuTests.MainMenu();
            TapRow(1);
            WaitFor<TouchScoresMenuScreen>();
            TapRow(modeRow);
            var board = WaitFor<LeaderBoardScreen>();
            // Fields are read by name in easy, medium, hard order, so index 1 is always the medium
            // table.
            var tables = new[] { "tableEasy", "tableMedium", "tableHard" }.Select(f => (ScoreTable)Field(board, f)).ToArray();
            // The tables fill asynchronously, so this waits until none is still loading.
            Until(() => tables.All(t => !t.loading));
            return tables;
        }

        /// <summary>
        /// Each row is formatted as name, space, score, for example "bob 900".
        /// </summary>
        static string[] Rows(ScoreTable table) { return table.scores.Select(s => s.name + " " + s.score).ToArray(); }

        [Fact]
        public void ScoresScreenShowsTheServersScoresOfThatModeAndDifficulty()
        {
            MenuTests.MainMenu();
            // Restarting the server empties it, so only the three posts below exist.
            StopServer(); StartServer(); // empty
            Post("createScore", "username", "ann", "score", "300", "platform", "Playstaion", "difficulty", "4");
            Post("createScore", "username", "bob", "score", "900", "platform", "Playstaion", "difficulty", "4");
            Post("createScore", "username", "cat", "score", "500", "platform", "Playstaion", "difficulty", "1");

            ScoreTable[] survival = OnlineTables(1);
            // The easy table lists the higher score first: 900 above 300.
            Assert.Equal(new[] { "bob 900", "ann 300" }, Rows(survival[0]));
            Assert.Empty(survival[1].scores);
            // A table with no rows shows this error text instead.
            Assert.Equal("No scores found!", survival[1].error);
        }

        [Fact]
        public void ServerDownShowsNoScoresFound()
        {
            MenuTests.MainMenu();
            // The finally block restarts the server even if an assertion fails, because later
            // tests need it.
            StopServer();
            try
            {
                foreach (ScoreTable table in OnlineTables(0))
                {
                    Assert.Empty(Rows(table));
                    Assert.Equal("No scores found!", table.error);
                }
            }
            finally { StartServer(); }
        }

        [Fact]
        public void GameFinishedWithAStoredPlayerNameAppearsInItsTable()
        {
            string name = NewName();
            MenuTests.MainMenu();
            Do(() => Global.UserName = name);
            TwitterTests.PlayToGameOver(1, 4321); // Arcade, Medium
            Press(Keys.Down); Press(Keys.Enter); // Return to menu
            // Row 0 is Arcade, and index 1 is its medium table.
            Assert.Contains(name + " 4321", Rows(OnlineTables(0)[1]));
        }

        /// <summary>Opens the player account screen (no menu leads to it) with no player signed in.</summary>
        static TouchAccountMenuScreen AccountScreen()
        {
            MenuTests.MainMenu();
            // AddScreen runs inside Do on the game thread. The name is cleared first so the screen
            // opens signed out.
            Do(() => { Global.UserName = ""; Manager.AddScreen(new TouchAccountMenuScreen(), null); });
            return WaitFor<TouchAccountMenuScreen>();
        }

        /// <summary>The message of the alert that answers the request, dismissed with Enter.</summary>
        static string Answer()
        {
            // Waits past the busy alert until the top screen is an alert that carries the server's
            // answer.
            Until(() => Manager.GetScreens().Last() is AlertScreen alert && !alert.ActivityAlert);
            // Reads the message before Enter dismisses the alert.
            string message = (string)Field(Top, "message");
            Press(Keys.Enter);
            WaitFor<TouchAccountMenuScreen>();
            return message;
        }

        [Fact]
        public void AccountScreenCreatesAPlayerThenLogsInByEmail()
        {
            // Deriving the email from the unique name keeps both the create and the login free of
            // clashes.
            string name = NewName(), email = name + "@example.org";
            AccountScreen();
            TapRow(1); // create player
            // Creating a player asks for two keyboard dialogs: the name first, then the email.
            TwitterTests.TypeOnKeyboardDialog(name);
            TwitterTests.TypeOnKeyboardDialog(email);
            Assert.Equal("Welcome " + name, Answer());
            Assert.Equal(name, Do(() => Global.UserName));

            // While signed in, row 0 logs out. After that, the same row logs in.
            TapRow(0); // log out
            Assert.False(Do(() => Global.SignedIn()));
            TapRow(0); // log in
            TwitterTests.TypeOnKeyboardDialog(email);
            Assert.Equal("Welcome " + name, Answer());
            Assert.Equal(name, Do(() => Global.UserName));
        }

        [Fact]
        public void CreatingATakenNameShowsTheServersError()
        {
            string name = NewName();
            AccountScreen();
            // Registers the name on the server first, so the game's own create request finds it
            // taken.
            Post("createPlayer", "username", name);
            TapRow(1);
            TwitterTests.TypeOnKeyboardDialog(name);
            TwitterTests.TypeOnKeyboardDialog(name + "@example.org");
            Assert.Equal("Username already exists", Answer());
            Assert.False(Do(() => Global.SignedIn()));
        }

        [Fact]
        public void LoggingInWithAnUnknownEmailShowsNoUserFound()
        {
            AccountScreen();
            TapRow(0);
            TwitterTests.TypeOnKeyboardDialog(NewName() + "@example.org");
            Assert.Equal("No user found!", Answer());
            Assert.False(Do(() => Global.SignedIn()));
        }
    }
}
