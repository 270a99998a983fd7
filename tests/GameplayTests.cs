using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Blobs;
using GameStateManagement;
using Helper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Blobs.Tests.GameDriver;

namespace Blobs.Tests
{
    /// <summary>
    /// The four game modes as GameplayScreen hosts them: started from the menus, played by keys and
    /// flicks, paused, ended and recorded. Boards are laid out with the game's own AddGem.
    /// </summary>
    public class GameplayTests : IDisposable
    {
        const int Bottom = 17; // the cursor's row, the board's last

        /// <summary>A test that failed inside a game does not leave it to the next: the menus are loaded as a quit does.</summary>
        public void Dispose()
        {
            if (!Screens.Any(s => s is GameplayScreen)) return;
            Do(() => LoadingScreen.Load(Manager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen()));
            WaitFor<TouchMainMenuScreen>();
        }

        /// <summary>Main menu > Game > mode row > difficulty row, by taps: the game the GameplayScreen hosts.</summary>
        static Gameplay Start(int modeRow, int difficultyRow)
        {
            MenuTests.MainMenu();
            TapRow(0);
            WaitFor<TouchGameMenuScreen>();
            TapRow(modeRow);
            WaitFor<TouchDiffcultyMenuScreen>();
            TapRow(difficultyRow);
            Gameplay game = Hosted(WaitFor<GameplayScreen>());
            Set(game, "startCountDown", 0f); // the countdown is ArcadeByKeys's subject
            return game;
        }

        static Gameplay Hosted(GameplayScreen screen)
        {
            Until(() => Field(screen, "gameplay") != null);
            return Do(() => (Gameplay)Field(screen, "gameplay"));
        }

        static T Get<T>(object owner, string field) { return Do(() => (T)Field(owner, field)); }

        static void Set(object owner, string field, object value)
        {
            Do(() =>
            {
                Type type = owner.GetType();
                while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
                type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
            });
        }

        /// <summary>An empty board with these blobs; the drop clock starts again, so no row falls meanwhile.</summary>
        static void Board(Gameplay game, params (GemType type, int x, int y)[] blobs)
        {
            Do(() => { game.Reset(); foreach (var b in blobs) Assert.True(game.AddGem(b.type, b.x, b.y)); });
            Set(game, "dropTimer", TimeSpan.Zero);
        }

        static (int, int)[] Cells(Gameplay game)
        {
            return Do(() => Enumerable.Range(0, 11).SelectMany(x => Enumerable.Range(0, 18).Select(y => (x, y)))
                .Where(c => game.BoardArray[c.x, c.y] != null).ToArray());
        }

        static bool Ready(Gameplay game) { return !(bool)Field(game, "zapping") && (int)Field(game, "cursorY") == Bottom; }

        /// <summary>Enter (the A button) shoots the cursor up its column; waits until it is back at the bottom.</summary>
        static void Zap(Gameplay game)
        {
            Until(() => Ready(game));
            Press(Keys.Enter);
            Until(() => Ready(game));
        }

        /// <summary>A quick stroke: a vertical one in the middle, a horizontal one left of the board.</summary>
        static Vector2[] Flick(int dx, int dy)
        {
            var start = dx != 0 ? new Vector2(100, 300) : new Vector2(480, 420);
            return Enumerable.Range(0, 4).Select(i => start + new Vector2(dx, dy) * 60 * i).ToArray();
        }

        static Vector2 PauseButton(Gameplay game) { return Get<Rectangle>(game, "pauseBtnRect").Center.ToVector2(); }

        /// <summary>The pause button, Quit, and Quit again on the question: back at the touch main menu.</summary>
        static void QuitThroughPauseMenu(Gameplay game)
        {
            Touch(PauseButton(game));
            WaitFor<TouchPauseMenuScreen>();
            TapRow(2);
            var alert = WaitFor<AlertScreen>();
            Press(Keys.Left); // from Cancel to Quit
            Assert.True(alert.YesSelected);
            Press(Keys.Enter);
            WaitFor<TouchMainMenuScreen>();
        }

        /// <summary>Game over (score above 0): Down to "Return to menu", select it.</summary>
        static void ReturnToMenu(Gameplay game)
        {
            Until(() => game.GameOver && (float)Field(game, "gameOverCoolDownTimer") <= 0);
            Press(Keys.Down);
            Press(Keys.Enter);
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void ArcadeByKeysCountsDownThenFlicksMoveZapAndSwap()
        {
            var menu = MenuTests.MainMenu();
            while (Get<int>(menu, "selectedRow") > 0) Press(Keys.Up); // a tap leaves the selection on its entry
            Press(Keys.Enter); // Game
            WaitFor<TouchGameMenuScreen>();
            Press(Keys.Enter); // Arcade
            WaitFor<TouchDiffcultyMenuScreen>();
            Press(Keys.Down);
            Press(Keys.Enter); // Medium
            var game = Hosted(WaitFor<GameplayScreen>());
            Assert.Equal(typeof(Gameplay), game.GetType());
            Assert.Equal((int)GameModeID.Arcade_Medium, Do(() => game.GameModeID));

            int x = Get<int>(game, "cursorX");
            Assert.InRange(Get<float>(game, "startCountDown"), 1, 4000);
            Touch(Flick(1, 0)); // ignored while counting down
            Until(() => (float)Field(game, "startCountDown") <= 0, 300);
            Assert.Equal(x, Get<int>(game, "cursorX"));

            Touch(Flick(1, 0)); // right, beside the board: the cursor moves
            Until(() => (int)Field(game, "cursorX") == x + 1, 30);
            Board(game, (GemType.Red, x + 1, 0));
            Touch(Flick(0, -1)); // up: the zap takes the column's lowest blob
            Until(() => Field(game, "playerGem") != null);
            Assert.Equal(GemType.Red, Get<Gem>(game, "playerGem").GemType);
            Assert.Empty(Cells(game));
            Until(() => Ready(game));
            Touch(Flick(0, 1)); // down: swap with the spare
            Until(() => Field(game, "playerSpareGem") != null);
            Assert.Null(Get<Gem>(game, "playerGem"));
            QuitThroughPauseMenu(game);
        }

        [Fact]
        public void FullColumnEndsTheGameAndReturnToMenuRecordsTheScore()
        {
            string name = "gp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int score = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1700000000); // grows run by run: stays in the saved ten
            MenuTests.MainMenu();
            Do(() => Global.UserName = name); // a stored player name
            try
            {
                var game = Start(0, 2); // Arcade, Hard: a row drops every 3 s
                int x = Get<int>(game, "cursorX");
                Board(game, Enumerable.Range(0, Bottom).Select(y => (y % 2 == 0 ? GemType.Red : GemType.Blue, x, y)).ToArray());
                Do(() => game.Score = score);
                Assert.False(Do(() => game.GameOver));
                Until(() => game.GameOver, 400); // the next drop pushes the column onto the cursor
                ReturnToMenu(game);

                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(TitleScreen), typeof(TouchMainMenuScreen) }, Screens.Select(s => s.GetType()));
                // The main menu has loaded the tables again from Scores.bin: the score went in once, and was saved first.
                Assert.Equal(new[] { (name, 3) }, Do(() => Global.arcadeHardScores.Where(s => s.score == score).Select(s => (s.name, s.mode)).ToArray()));
                Assert.Single(XDocument.Load("/Documents/Scores.bin").Descendants("Score"),
                    e => (int)e.Attribute("score") == score && (int)e.Attribute("mode") == 3 && (string)e.Attribute("name") == name);
            }
            finally { Do(() => { Global.UserName = ""; Global.SaveUser(); }); }
        }

        [Fact]
        public void SurvivalAndBothTimeAttacksStartTheirOwnModeAtTheChosenDifficulty()
        {
            var modes = new[] { (1, 0, typeof(SurvivalMode), GameModeID.Survival_Easy),
                                (2, 1, typeof(BlitzMode), GameModeID.Blitz_Medium),
                                (3, 2, typeof(SurvivalBlitzMode), GameModeID.Blitz_Survival_Hard) };
            foreach (var (modeRow, difficultyRow, type, id) in modes)
            {
                var game = Start(modeRow, difficultyRow);
                Assert.Equal(type, game.GetType());
                Assert.Equal((int)id, Do(() => game.GameModeID));
                QuitThroughPauseMenu(game);
            }
        }

        [Fact]
        public void PauseButtonAndEscapeOpenTheirPauseMenusWhichStopTheClockUntilResume()
        {
            var game = Start(3, 0); // Survival Time Attack: a clock to watch
            Until(() => (float)Field(game, "timeLeft") < 30000);
            foreach (bool button in new[] { true, false })
            {
                if (button) Touch(PauseButton(game)); else Press(Keys.Escape);
                GameScreen menu = button ? WaitFor<TouchPauseMenuScreen>() : WaitFor<PauseMenuScreen>();
                Until(() => game.Paused);
                float time = Get<float>(game, "timeLeft");
                Until(() => menu.ScreenState == ScreenState.Active);
                Frames(10);
                Assert.Equal(time, Get<float>(game, "timeLeft"));

                if (button) TapRow(0); else Press(Keys.Enter); // Resume
                WaitFor<GameplayScreen>();
                Until(() => !game.Paused && (float)Field(game, "timeLeft") < time);
            }
            QuitThroughPauseMenu(game);
        }

        [Fact]
        public void ZappedGroupScoresNTimesNMinusOneAndABombTakesItsColourEverywhere()
        {
            var game = Start(0, 0);
            int x = Get<int>(game, "cursorX"); // 5, the middle column
            // Three reds joined to the column's lowest blob, a red apart, a green beside; a red below to pick up.
            Board(game, (GemType.Red, x, 0), (GemType.Red, x, 1), (GemType.Red, x + 1, 0), (GemType.Green, x + 2, 0),
                (GemType.Red, x + 4, 0), (GemType.Red, x, 2));
            Zap(game);
            Assert.Equal(GemType.Red, Get<Gem>(game, "playerGem").GemType);
            Zap(game); // the held red and the three: n = 4
            Assert.Equal(4 * 3, Do(() => game.Score));
            Assert.Equal(new[] { (x + 2, 0), (x + 4, 0) }, Cells(game));
            Assert.Null(Get<Gem>(game, "playerGem"));

            // Five blues, joined or not, and a yellow; a bomb below to pick up: n * (n / 2 - 1) = 5.
            Board(game, (GemType.Blue, x - 5, 0), (GemType.Blue, x - 3, 0), (GemType.Blue, x, 0), (GemType.Yellow, x + 1, 0),
                (GemType.Blue, x + 3, 0), (GemType.Blue, x + 5, 0), (GemType.Bomb, x, 1));
            Zap(game);
            Zap(game);
            Assert.Equal(12 + 5, Do(() => game.Score));
            Assert.Equal(new[] { (x + 1, 0) }, Cells(game));
            Assert.Null(Get<Gem>(game, "playerGem"));
            QuitThroughPauseMenu(game);
        }

        [Fact]
        public void ReachingTheTargetLevelsUpArcadeClearsTheBoardSurvivalKeepsIt()
        {
            foreach (var (modeRow, keeps) in new[] { (0, false), (1, true) })
            {
                var game = Start(modeRow, 0); // Easy: drops from 6000 ms down to 700 ms over 15 levels
                int x = Get<int>(game, "cursorX");
                Board(game, (GemType.Red, x, 0), (GemType.Blue, x + 3, 0), (GemType.Red, x, 1));
                Do(() => game.Score = 199);
                Zap(game);
                Zap(game); // a pair: 199 + 2 reaches the first target, 200
                Assert.Equal(201 + 100, Do(() => game.Score)); // bonus: level 1 * 100
                Assert.Equal(2, Get<int>(game, "level"));
                Assert.Equal(301 + 2 * 200, Get<int>(game, "nextLevel"));
                Assert.Equal(6000 - 2 * 5300 / 15f, Get<float>(game, "dropTime"), 1);
                Assert.Equal(keeps ? new[] { (x + 3, 0) } : new (int, int)[0], Cells(game));
                if (keeps)
                {
                    // The pause lasts its time in play, not half of it: the screen drawing it does not count it down.
                    float pause = Get<float>(game, "levelupTimer");
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    Until(() => (float)Field(game, "levelupTimer") <= 0);
                    Assert.InRange(clock.ElapsedMilliseconds, pause * 0.85, double.MaxValue);
                }
                else
                {
                    // The pause ends while the blown-up blobs still fall: the new board (level 2: two rows) comes once they are gone.
                    Assert.NotEmpty(Get<System.Collections.IList>(game, "particleList"));
                    Set(game, "levelupTimer", 1f);
                    Until(() => game.BoardArray.Cast<Gem>().Count(gem => gem != null) == 2 * 11, 200);
                }
                QuitThroughPauseMenu(game);
            }
        }

        [Fact]
        public void TimeAttackChainAddsTimeAndTheClockRunningOutEndsTheGame()
        {
            var game = Start(2, 0); // Arcade Time Attack, Easy
            Until(() => (float)Field(game, "timeLeft") < 30000);
            int x = Get<int>(game, "cursorX");
            Board(game, (GemType.Red, x, 0), (GemType.Red, x, 1), (GemType.Red, x + 1, 0), (GemType.Red, x, 2));
            Zap(game);
            float before = Get<float>(game, "timeLeft");
            Press(Keys.Enter); // n = 4: + (4 - 2) s
            Until(() => game.Score == 12);
            Assert.InRange(Get<float>(game, "timeLeft") - before, 1001, 2000); // less the frames of the shot

            // The clock loses the whole frame time, also of a frame over a second long.
            Assert.Equal(1500, Do(() => { float left = (float)Field(game, "timeLeft"); game.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(1500))); return left - (float)Field(game, "timeLeft"); }), 1);

            Set(game, "timeLeft", 500f);
            Until(() => game.GameOver, 120);
            Assert.Equal(0, Get<float>(game, "timeLeft"));
            ReturnToMenu(game);
        }
    }
}
