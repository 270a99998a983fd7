using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Blobs.Tests
{
    /// <summary>
    /// Starts the program once, through its own Main on a thread of its own, and drives it as a
    /// player would: keys held for a frame and touches fed to the touch panel. Every call runs on
    /// the game thread through the game's Dispatcher.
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
                        MethodInfo main = typeof(GameStateManagementGame).Assembly.EntryPoint;
                        new Thread(() => main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] })) { IsBackground = true }.Start();
                        SpinWait.SpinUntil(() => GameStateManagementGame.Game != null, 30000);
                    }
                    return GameStateManagementGame.Game;
                }
            }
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

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Do(() => { });
        }

        public static GameScreen[] Screens { get { return Do(() => Game.Components.OfType<ScreenManager>().First().GetScreens()); } }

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
            }
            Vector2 last = points[points.Length - 1];
            Do(() => addTouch.Invoke(null, new object[] { 1, TouchLocationState.Released, last, true }));
            Frames(2);
        }
    }
}
