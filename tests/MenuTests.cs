/*
 * Tests start the program through its Main and drive its menus, tutorial, credits, options and
 * leaderboards with keys, touches and real X11 mouse clicks, reading private state by reflection.
 * MainMenu is the shared way back to the touch main menu, and other test classes call it too.
 * Every test starts from it and returns there, because one running game carries its state from
 * test to test. The helpers at the end build touch strokes, read private static fields, check that
 * static textures are still alive, and inject pointer events through XTest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Blobs;
using GameStateManagement;
using Helper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Blobs.Tests.GameDriver;

namespace Blobs.Tests
{
    /// <summary>
    /// The program started through its own Main and driven by keys and touches.
    /// </summary>
    public class MenuTests
    {
        /// <summary>From the press-start screen by Enter, or from wherever a test left the game, to the touch main menu.</summary>
        internal static TouchMainMenuScreen MainMenu()
        {
            // The press-start screen is only on the stack the first time through. Later calls go
            // straight to Home.
            if (Screens.Any(s => s is PressStartScreen))
            {
                WaitFor<PressStartScreen>();
                Frames(60);
                Press(Keys.Enter);
            }
            Home();
            // The cast throws if Home ended on any other screen.
            return (TouchMainMenuScreen)Top;
        }

        [Fact]
        public void StartShowsTitleThenEnterOpensTheMainMenu()
        {
            Assert.NotNull(GameDriver.Game);
            MainMenu();
            // Checks the whole screen stack from bottom to top, not just the top screen.
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(TitleScreen), typeof(TouchMainMenuScreen) },
                Screens.Select(s => s.GetType()).ToArray());
        }

        [Fact]
        public void GameLeadsThroughEachModeToItsDifficultyMenuAndBackReturns()
        {
            MainMenu();
            TapRow(0);
            WaitFor<TouchGameMenuScreen>();
            // These are the game menu's rows in order; GameMode.Aracde is spelled as the enum
            // declares it.
            var modes = new[] { GameMode.Aracde, GameMode.Survival, GameMode.Blitz, GameMode.SurvivalBlitz };
            for (int row = 0; row < modes.Length; row++)
            {
                TapRow(row);
                Assert.Equal(modes[row], ((GameMode)Field(WaitFor<TouchDiffcultyMenuScreen>(), "mode")));
                // Back is row 3 on a difficulty menu and row 4 on the game menu.
                TapRow(3); // Back
                WaitFor<TouchGameMenuScreen>();
            }
            TapRow(4); // Back
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void ScoresLeadToTheModesLeaderboardWhoseOfflineTablesAreTheLocalScores()
        {
            MainMenu();
            Do(() => Global.AddNewScore(4242, Global.SurvivalMediumGameID, "menu-test")); // in memory only
            TapRow(1);
            WaitFor<TouchScoresMenuScreen>();
            TapRow(1); // Survival
            var board = WaitFor<LeaderBoardScreen>();
            Assert.Equal(GameType.Survival, ((GameType)Field(board, "type")));
            // Takes the tables at even indices (0, 2 and 4) and expects them to be the offline
            // easy, medium and hard tables.
            var offline = Do(() => ((List<ScoreTable>)Field(board, "tables")).Where((t, i) => i % 2 == 0).Select(t => t.scores.ToList()).ToArray());
            // Assert.Equal compares each list element by element against the global score lists.
            Assert.Equal(new[] { Global.survivalEasyScores, Global.survivalMediumScores, Global.survivalHardScores }, offline);
            Assert.Contains(offline[1], s => s.score == 4242 && s.name == "menu-test");

            // Starting from table 0, Right moves to 1 and the left flick moves to 2, which is what
            // the assertion below expects.
            Press(Keys.Right);
            Frames(20);
            Touch(Flick(-1)); // flick left: the next table
            Frames(20);
            Assert.Equal(2, ((int)Field(board, "tableIndex")));
            // The back icon sits near the top-left corner, at (32, 32).
            Touch(new Vector2(32, 32)); // back icon
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void OptionsVolumeStepsWrapAreSavedOnLeavingAndRestoredByTheNextLoad()
        {
            MainMenu();
            TapRow(2);
            var options = WaitFor<TouchOptionsMenuScreen>();
            // Each array holds one slider texture per volume step, indexed 0 to 10.
            var sfxTextures = Static<Texture2D[]>(typeof(TouchOptionsMenuScreen), "sfxTextures");
            var musicTextures = Static<Texture2D[]>(typeof(TouchOptionsMenuScreen), "musicTextures");
            float before;
            // Each tap adds 0.1 until the volume reaches 1, and the next tap wraps it to 0. The
            // loop stops after that wrap, so the tap below sets 0.1. The texture index is
            // Math.Round(volume * 10), for example 0.7 gives 7.
            do // a tenth a step up to the top step, then round to 0; the slider shows the step
            {
                before = Do(() => SoundPlayer.GetSFXVolume());
                TapRow(0);
                float after = Do(() => SoundPlayer.GetSFXVolume());
                Assert.Equal(before >= 1 ? 0 : Math.Min(before + 0.1f, 1), after, 3);
                Assert.Same(sfxTextures[(int)Math.Round(after * 10)], ((TouchMenuEntry)Field(options, "sfxVolume")).Texture);
            } while (before < 1);
            TapRow(0);
            // Steps music once. Its value is not known beforehand, so only its texture is checked.
            TapRow(1);
            float sfx = Do(() => SoundPlayer.GetSFXVolume()), music = Do(() => SoundPlayer.GetMusicVolume());
            Assert.Equal(0.1f, sfx, 3);
            Assert.Same(musicTextures[(int)Math.Round(music * 10)], ((TouchMenuEntry)Field(options, "musicVolume")).Texture);

            // Deleting the file first means its existence afterwards proves that leaving the
            // screen saved it.
            File.Delete("/Documents/Settings.bin");
            Press(Keys.Escape);
            WaitFor<TouchMainMenuScreen>();
            Assert.True(File.Exists("/Documents/Settings.bin"));
            // 0.55 is not a slider step, so matching values afterwards can only come from LoadData
            // reading the saved file.
            Do(() => { SoundPlayer.SetSFXVolume(0.55f); SoundPlayer.SetMusicVolume(0.55f); Global.LoadData(); });
            Assert.Equal(sfx, Do(() => SoundPlayer.GetSFXVolume()), 3);
            Assert.Equal(music, Do(() => SoundPlayer.GetMusicVolume()), 3);
        }

        [Fact]
        public void TutorialTurnsItsSixPagesByKeysAndFlicksAndBackReturns()
        {
            MainMenu();
            TapRow(3);
            var tutorial = WaitFor<TutorialScreen>();
            var pages = new List<int>();
            // Left on page 0 stays at 0, the six Rights reach 5 and stay there, and Left gives 4.
            // A left flick returns to 5, and two right flicks give 3.
            foreach (var key in new[] { Keys.Left, Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Left })
            {
                Press(key);
                pages.Add(((int)Field(tutorial, "sliderIndex")));
            }
            Touch(Flick(-1)); // flick left: the next page
            pages.Add(((int)Field(tutorial, "sliderIndex")));
            Touch(Flick(1));
            Touch(Flick(1));
            pages.Add(((int)Field(tutorial, "sliderIndex")));
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 5, 4, 5, 3 }, pages);
            Touch(new Vector2(32, 32)); // back icon
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void CreditsOpenOverTheMainMenuAndCloseByTapOrBack()
        {
            MainMenu();
            // The first pass closes credits with the back icon, the second with Escape.
            foreach (bool tap in new[] { true, false })
            {
                TapRow(4);
                WaitFor<CreditsScreen>();
                // Credits open as a popup, so the main menu stays just beneath them.
                Assert.IsType<TouchMainMenuScreen>(Screens[Screens.Length - 2]);
                if (tap) Touch(new Vector2(32, 32)); else Press(Keys.Escape);
                WaitFor<TouchMainMenuScreen>();
            }
        }

        [Fact]
        public void TextMenusWorkByKeyboardAndExitAsksFirst()
        {
            var menu = MainMenu();
            // The touch menus by keyboard into a game, whose text pause menu's Quit opens the text main menu.
            while (((int)Field(menu, "selectedRow")) > 0) Press(Keys.Up); // a tap leaves the selection on its entry
            PressAll(Keys.Enter);
            WaitFor<TouchGameMenuScreen>();
            PressAll(Keys.Enter);
            WaitFor<TouchDiffcultyMenuScreen>();
            PressAll(Keys.Enter);
            WaitFor<GameplayScreen>();
            PressAll(Keys.Escape);
            WaitFor<PauseMenuScreen>();
            // The third pause entry is Quit, and Enter on its alert goes on to the text main menu.
            PressAll(Keys.Down, Keys.Down, Keys.Enter);
            WaitFor<AlertScreen>();
            PressAll(Keys.Enter);
            WaitFor<MainMenuScreen>();

            PressAll(Keys.Enter);
            WaitFor<GameMenuScreen>();
            PressAll(Keys.Enter);
            WaitFor<ArcadeMenuScreen>();
            PressAll(Keys.Escape);
            WaitFor<GameMenuScreen>();
            PressAll(Keys.Up, Keys.Enter); // Back
            WaitFor<MainMenuScreen>();

            // The row counts assume the text main menu keeps its selection when a submenu closes:
            // Options is two below row 0, Exit one below Options, and Scores two above Exit.
            PressAll(Keys.Down, Keys.Down, Keys.Enter);
            var options = WaitFor<OptionsMenuScreen>();
            // Records the SFX entry's text so the assertion below can show that Enter changed it.
            string sfx = Do(() => ((List<MenuEntry>)Field(options, "menuEntries"))[0].Text);
            PressAll(Keys.Enter);
            Assert.NotEqual(sfx, Do(() => ((List<MenuEntry>)Field(options, "menuEntries"))[0].Text));
            PressAll(Keys.Escape);
            WaitFor<MainMenuScreen>();

            PressAll(Keys.Down, Keys.Enter); // Exit
            var alert = WaitFor<AlertScreen>();
            PressAll(Keys.Right);
            Assert.False(alert.YesSelected); // never confirm: that ends the program
            PressAll(Keys.Enter);
            WaitFor<MainMenuScreen>();

            PressAll(Keys.Up, Keys.Up, Keys.Enter);
            WaitFor<ScoreMenuScreen>();
            PressAll(Keys.Enter);
            Assert.Equal(GameType.Arcade, ((GameType)Field(WaitFor<LeaderBoardScreen>(), "type")));
            // Escape from this leaderboard lands on the touch main menu, not the text one.
            PressAll(Keys.Escape);
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void ScreensKeepTheirSharedTexturesWhenLeftAndOpenedAgain()
        {
            MainMenu();
            // A second visit catches textures that were disposed when a screen closed and not
            // loaded again when it reopened.
            for (int visit = 0; visit < 2; visit++)
            {
                TapRow(3);
                WaitFor<TutorialScreen>();
                // Lets the screen load and draw before its textures are checked.
                Frames(2);
                AssertTexturesLive(typeof(TutorialScreen), typeof(TitleScreen));
                Press(Keys.Escape);
                WaitFor<TouchMainMenuScreen>();
                TapRow(1);
                WaitFor<TouchScoresMenuScreen>();
                TapRow(0);
                WaitFor<LeaderBoardScreen>();
                Frames(2);
                AssertTexturesLive(typeof(LeaderBoardScreen), typeof(TitleScreen));
                Press(Keys.Escape);
                WaitFor<TouchMainMenuScreen>();
                Frames(2);
                AssertTexturesLive(typeof(TitleScreen), typeof(TouchMainMenuScreen));
            }
        }

        [Fact]
        public void ScreensAndNotificationsAddedFromAWorkerThreadArriveOnTheGameThread()
        {
            MainMenu();
            var probe = new Probe();
            var note = new Notification("menu-test");
            // Looked up on the game thread, then used from the worker below.
            ScreenManager manager = Do(() => GameDriver.Game.Components.OfType<ScreenManager>().First());
            int gameThread = Do(() =>
            {
                var worker = new Thread(() => { manager.AddScreen(probe, null); manager.AddNotification(note); });
                worker.Start();
                Assert.True(worker.Join(5000));
                // The game thread is still inside Do here, so the screen and notification must not
                // have arrived yet. A null ScreenManager shows the notification is not attached.
                Assert.DoesNotContain(probe, manager.GetScreens());
                Assert.Null(note.ScreenManager);
                return Environment.CurrentManagedThreadId;
            });
            Frames(2);
            Assert.Same(probe, Top);
            // LoadContent ran on the game thread, not on the worker that added the screen.
            Assert.Equal(gameThread, probe.LoadedOn);
            Assert.Contains(note, Do(() => ((List<Notification>)Field(manager, "notifications")).ToList()));
            Do(() => manager.RemoveScreen(probe));
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void ABusyAlertTakesNoSelectOrTapUntilItsOwnerClosesIt()
        {
            MainMenu();
            // Shows the controller's busy alert by calling its private ShowWaitAlert through
            // reflection.
            var wait = Do(() => (AlertScreen)typeof(Twitter.TwitterController).GetMethod("ShowWaitAlert", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Twitter.TwitterController.Controller, null));
            Until(() => wait.ScreenState == ScreenState.Active);
            Press(Keys.Enter);
            // Taps the centre of the alert's yes button. The alert stays Active, so neither Enter
            // nor the tap closed it.
            Touch(Do(() => ((Rectangle)Field(wait, "yesRect")).Center.ToVector2()));
            Assert.Equal(ScreenState.Active, Do(() => wait.ScreenState));
            // Only the owner's ExitScreen closes it.
            Do(() => wait.ExitScreen());
            WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void MouseClicksReachTheScreensAsTaps()
        {
            MainMenu();
            Click(EntryCentre(4)); // Credits
            WaitFor<CreditsScreen>(60);
            Click(new Vector2(32, 32)); // back icon
            WaitFor<TouchMainMenuScreen>(60);
        }

        /// <summary>
        /// A popup screen that records which thread ran its LoadContent.
        /// </summary>
        class Probe : GameScreen
        {
            public int LoadedOn;
            public Probe() { IsPopup = true; }
            public override void LoadContent() { LoadedOn = Environment.CurrentManagedThreadId; }
        }

        static void PressAll(params Keys[] keys)
        {
            foreach (Keys key in keys) Press(key);
        }

        /// <summary>A quick horizontal stroke across the middle, to the right for direction 1.</summary>
        static Vector2[] Flick(int direction)
        {
            // Four points at y 300 starting from x 480, 60 apart. Direction -1 gives 480, 420,
            // 360, 300.
            return Enumerable.Range(0, 4).Select(i => new Vector2(480 + direction * 60 * i, 300)).ToArray();
        }

        static T Static<T>(Type type, string field)
        {
            // Finds only non-public static fields. A missing name makes GetField return null, and
            // GetValue then throws.
            return (T)type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static void AssertTexturesLive(params Type[] screens)
        {
            // Checks only fields typed exactly Texture2D, so texture arrays are skipped.
            foreach (Type type in screens)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Texture2D)))
                {
                    var texture = (Texture2D)field.GetValue(null);
                    Assert.True(texture != null && !texture.IsDisposed, type.Name + "." + field.Name + " is missing or disposed");
                }
        }

        /// <summary>
        /// Native Xlib and XTest calls, which need a running X server on Linux.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XSync(IntPtr display, int discard);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, int press, ulong delay);

        /// <summary>Moves the X server's pointer onto that point of the window, then presses and lets go of the left button.</summary>
        static void Click(Vector2 point)
        {
            // The window's client position is added to the point to turn window coordinates into
            // screen coordinates.
            Rectangle window = Do(() => GameDriver.Game.Window.ClientBounds);
            // A null name opens the display named by the DISPLAY environment variable.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            Assert.NotEqual(IntPtr.Zero, display);
            // Screen -1 tells XTest to use the current screen.
            XTestFakeMotionEvent(display, -1, window.X + (int)point.X, window.Y + (int)point.Y, 0);
            // XSync sends the event to the server before frames run, so the game sees the pointer
            // moved.
            XSync(display, 0);
            Frames(2);
            // press 1 then 0 gives a button down and then up, with frames between so the game sees
            // both states as one tap.
            for (int press = 1; press >= 0; press--)
            {
                XTestFakeButtonEvent(display, 1, press, 0);
                XSync(display, 0);
                Frames(3);
            }
            XCloseDisplay(display);
        }
    }
}
