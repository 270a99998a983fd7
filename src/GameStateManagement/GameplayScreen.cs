#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Blobs;
using Helper;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// This screen hosts the game itself: one Gameplay of the chosen mode and difficulty.
    /// It pauses the game under the pause menus and records the score when the game is left.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        Diffuclty diffuclty;
        GameMode mode;
        Gameplay gameplay;

        float pauseAlpha;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(Diffuclty diffuclty, GameMode mode)
        {
            this.diffuclty = diffuclty;
            this.mode = mode;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            EnabledGestures = GestureType.Tap | GestureType.Flick;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            Game game = ScreenManager.Game;

            switch (mode)
            {
                case GameMode.Survival: gameplay = new SurvivalMode(game, diffuclty); break;
                case GameMode.Blitz: gameplay = new BlitzMode(game, diffuclty); break;
                case GameMode.SurvivalBlitz: gameplay = new SurvivalBlitzMode(game, diffuclty); break;
                default: gameplay = new Gameplay(game, diffuclty); break;
            }

            gameplay.ScreenManager = ScreenManager;
            gameplay.PlayerName = Global.UserName;

            // The game keeps its textures in static fields for the next game, so they come from
            // the game's own content manager, which is never unloaded.
            gameplay.LoadContent(game.Content);

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            game.ResetElapsedTime();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            if (!IsActive)
            {
                gameplay.Paused = true;
                return;
            }

            if (gameplay.Paused)
            {
                gameplay.Paused = false;
                gameplay.WasPaused();
            }

            gameplay.Update(gameTime);

            if (gameplay.Quit)
            {
                Global.AddNewScore(gameplay.Score, gameplay.GameModeID, gameplay.PlayerName);
                Global.SaveHighScores();

                if (Global.SignedIn())
                    Scoreoid.Scoreid.SendNewScore(gameplay.PlayerName, gameplay.Score, gameplay.GameModeID, null, null);

                LoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Without a pad, the keyboard stands in for the d-pad and buttons: Enter or Space
            // zaps, and Down also swaps, as a flick down does.
            if (!gamePadState.IsConnected)
            {
                Keys[] keys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Enter, Keys.Space, Keys.Down };
                Buttons[] pads = { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.A, Buttons.B };
                Buttons buttons = 0;

                for (int i = 0; i < keys.Length; i++)
                    if (keyboardState.IsKeyDown(keys[i]))
                        buttons |= pads[i];

                gamePadState = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            }

            if (input.IsPauseGame(ControllingPlayer))
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                gameplay.HandleInput(gamePadState, input);

                // The on-screen pause button.
                if (gameplay.BecomePaused)
                {
                    gameplay.BecomePaused = false;
                    ScreenManager.AddScreen(new TouchPauseMenuScreen(), ControllingPlayer);
                }
            }
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            gameplay.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


        #endregion
    }
}
