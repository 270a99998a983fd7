using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Blobs.Tests
{
    /// <summary>
    /// Starts the program once, through its own Main on a thread of its own, and drives it as a
    /// player would: keys held for a frame and touches fed to the touch panel. Every call runs on
    /// the game thread through the game's Dispatcher. The leaderboard stand-in (stubs/Scoreoid) runs
    /// beside it as a child process on a free port, which SCOREOID_URL names.
    /// </summary>
    public static class GameDriver
    {
        static readonly object startLock = new object();

        public static GameStateManagementGame Game
        {
            get
            {
                lock (startLock)
                {
                    if (GameStateManagementGame.Game == null)
                    {
                        System.IO.Directory.CreateDirectory("/Documents");
                        if (server == null) StartServer();
                        AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
                        Environment.SetEnvironmentVariable("SCOREOID_URL", "http://127.0.0.1:" + ServerPort + "/");
                        MethodInfo main = typeof(GameStateManagementGame).Assembly.EntryPoint;
                        new Thread(() => main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] })) { IsBackground = true }.Start();
                        SpinWait.SpinUntil(() => GameStateManagementGame.Game?.Dispatcher != null, 30000);
                        var game = GameStateManagementGame.Game;
                        game.Dispatcher.BeginInvoke(() => game.Components.Add(new FrameCounter(game)));
                    }
                    return GameStateManagementGame.Game;
                }
            }
        }

        static Process server;
        public static readonly int ServerPort = FreePort();

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts the leaderboard stand-in, empty, and waits until it listens.</summary>
        public static void StartServer()
        {
            server = Process.Start(new ProcessStartInfo("dotnet", "ScoreoidServer.dll " + ServerPort)
                { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
        }

        public static void StopServer()
        {
            if (server != null && !server.HasExited) { server.Kill(); server.WaitForExit(); }
        }

        /// <summary>Runs the function on the game thread at the start of the next update.</summary>
        public static T Do<T>(Func<T> function)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Game.Dispatcher.BeginInvoke(() =>
                {
                    try { result = function(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                if (!done.Wait(30000)) throw new TimeoutException("The game thread did not answer.");
            }
            if (error != null) throw new Exception("On the game thread", error);
            return result;
        }

        public static void Do(Action action) { Do(() => { action(); return 0; }); }

        /// <summary>Counts the game's updates, after the screens have read their input.</summary>
        class FrameCounter : GameComponent
        {
            public static int Count;
            public FrameCounter(Microsoft.Xna.Framework.Game game) : base(game) { }
            public override void Update(GameTime gameTime) { Interlocked.Increment(ref Count); }
        }

        /// <summary>Lets that many updates of the game pass. Calls queued one after another can run in one update.</summary>
        public static void Frames(int count)
        {
            Do(() => { });
            int until = Volatile.Read(ref FrameCounter.Count) + count;
            if (!SpinWait.SpinUntil(() => Volatile.Read(ref FrameCounter.Count) >= until, 30000))
                throw new TimeoutException("The game did not update.");
        }

        public static ScreenManager Manager { get { return Game.Components.OfType<ScreenManager>().First(); } }

        public static GameScreen[] Screens { get { return Do(() => Manager.GetScreens()); } }

        public static GameScreen Top { get { return Screens.Last(); } }

        /// <summary>Waits, a frame at a time, until the screen on top is of type T.</summary>
        public static T WaitFor<T>(int frames = 600) where T : GameScreen
        {
            for (int i = 0; i < frames; i++)
            {
                if (Top is T) return (T)Top;
                Frames(1);
            }
            throw new Exception("Waited for " + typeof(T).Name + ", the top screen is " + Top.GetType().Name);
        }

        /// <summary>Waits, a frame at a time, until the condition (read on the game thread) holds.</summary>
        public static void Until(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames; i++)
            {
                if (Do(condition)) return;
                Frames(1);
            }
            throw new TimeoutException("The condition did not come true in " + frames + " frames.");
        }

        /// <summary>Presses the key again and again (a player waiting on a screen) until the condition holds.</summary>
        public static void PressUntil(Keys key, Func<bool> condition, int times = 100)
        {
            for (int i = 0; i < times && !Do(condition); i++) Press(key);
            Assert.True(Do(condition), "Pressing " + key + " did not lead on.");
        }

        /// <summary>After a test: back to the touch main menu the way the game's own quit goes, unless it is there already.</summary>
        public static void Home()
        {
            if (!(Top is TouchMainMenuScreen) || Screens.Length != 3)
                Do(() => LoadingScreen.Load(Manager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen()));
            WaitFor<TouchMainMenuScreen>();
        }

        /// <summary>The centre of the first entry of that row of the touch menu on top, once it has slid in.</summary>
        public static Vector2 EntryCentre(int row)
        {
            var menu = (TouchMenuScreen)Top;
            Until(() => menu.ScreenState == ScreenState.Active);
            return Do(() =>
            {
                var entry = ((List<List<TouchMenuEntry>>)Field(menu, "menuEntries"))[row][0];
                return entry.Position + new Vector2(entry.GetWidth(), entry.GetHeight()) / 2;
            });
        }

        /// <summary>Taps the first entry of that row of the touch menu on top.</summary>
        public static void TapRow(int row) { Touch(EntryCentre(row)); }

        /// <summary>What the program prints on standard output while the action runs.</summary>
        public static string Printed(Action action)
        {
            TextWriter old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(output));
            try { action(); } finally { Console.SetOut(old); }
            return output.ToString();
        }

        /// <summary>A field of the game's own objects (private or inherited ones too), for checking what a screen shows.</summary>
        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        static List<Keys> PressedKeys { get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

        /// <summary>Holds the key down for two frames, then lets go and lets two frames pass.</summary>
        public static void Press(Keys key)
        {
            Do(() => PressedKeys.Add(key));
            Frames(2);
            Do(() => PressedKeys.Remove(key));
            Frames(2);
        }

        static readonly MethodInfo addTouch = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        /// <summary>Touches at the points given, one a frame, then lets go: one point taps, several flick.</summary>
        public static void Touch(params Vector2[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                var state = i == 0 ? TouchLocationState.Pressed : TouchLocationState.Moved;
                Vector2 point = points[i];
                Do(() => addTouch.Invoke(null, new object[] { 1, state, point, true }));
                Frames(1);
            }
            Vector2 last = points[points.Length - 1];
            Do(() => addTouch.Invoke(null, new object[] { 1, TouchLocationState.Released, last, true }));
            Frames(2);
        }
    }
}
