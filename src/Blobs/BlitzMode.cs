/*
 * Runs a timed version of the Gameplay loop in which a millisecond countdown, reset to staringTime
 * at setup, drains every frame while play is not frozen and ends the game through SetGameOver when
 * it reaches zero. Removing three or more gems adds time, and each LevelUp restarts the clock with
 * a smaller budget that never falls below maxTime. At ten seconds or less the timer flashes and a
 * danger sound repeats at a quickening rate. FadeOutBox shows each time bonus as a label that
 * fades out over its lifetime.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Blobs
{
    public class BlitzMode : Gameplay
    {
        public BlitzMode(Game game, Diffuclty diffuclty)
            : base(game, diffuclty)
        {
            
        }

        /// <summary>
        /// LoadUI places this box directly under nextLevelTextbox, so base.LoadUI must run first to
        /// create that box.
        /// </summary>
        protected Textbox timeTextBox;

        /// <summary>
        /// Milliseconds left on the clock; UpdateTimeUI shows it in whole seconds.
        /// </summary>
        protected float timeLeft = 30000;
        /// <summary>
        /// The budget each game starts with and the upper end of the per-level reduction in
        /// LevelUp.
        /// </summary>
        protected float staringTime=30000;
        /// <summary>
        /// The smallest budget LevelUp will start a level with.
        /// </summary>
        protected float maxTime=15000;
        protected int timeBonus = 0;

        protected override void LoadUI(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            base.LoadUI(content);
            // The first text comes from timeLeft in seconds, so 30000 ms shows as "Timer: 30".
            this.timeTextBox = new Textbox(textboxTexture, "Timer: " + (timeLeft / 1000).ToString("#"), new Rectangle(nextLevelTextbox.Rect.X, nextLevelTextbox.Rect.Bottom + 10, nextLevelTextbox.Rect.Width, nextLevelTextbox.Rect.Height), Color.White, font);
        }

        protected override void GameModeSetup()
        {
            base.GameModeSetup();
            // The clock is reset on every setup, so a restarted game does not inherit time from
            // the last one.
            timeLeft = staringTime;
            // A difficulty outside these three leaves gameModeID as it was.
            if (diffuclty == Diffuclty.Easy)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Easy;
            }
            else if (diffuclty == Diffuclty.Medium)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Medium;
            }
            else if (diffuclty == Diffuclty.Hard)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Hard;
            }
        }

        protected void UpdateTimeUI()
        {
            // A clock that has run past zero shows 0, never a negative count.
            if (timeLeft <= 0)
            {
                this.timeTextBox.Text = "Timer: 0";
            }
            else
            {
                // The "0" format rounds to whole seconds, so 9600 ms shows as "10".
                this.timeTextBox.Text = "Timer: " + (timeLeft / 1000).ToString("0");
            }
        }

        /// <summary>
        /// While panic is set, panicTimer counts milliseconds since the last danger sound and
        /// panicInterval is the gap before the next one.
        /// </summary>
        protected bool panic = false;
        protected float panicTimer = 0;
        protected float panicInterval = 1000;
        /// <summary>
        /// UpdateTimeUI runs on every call, even when CanUpdate returns false, so the label stays
        /// current while play is paused.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (CanUpdate(gameTime))
            {
                // panic is set by the time check further down, so the sound loop starts one frame
                // after the clock reaches ten seconds.
                if (panic)
                {                    
                    panicTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    // Each sound shortens the gap by 50 ms, down to a floor of 150 ms: 1000, 950,
                    // and so on, reaching 150 after 17 sounds.
                    if (panicTimer >= panicInterval)
                    {
                        panicTimer = 0;
                        Helper.SoundPlayer.PlayDangerSound();
                        panicInterval -= 50;
                        if (panicInterval < 150)
                        {
                            panicInterval = 150;
                        }
                    }
                }
                if (!frozen)
                {
                    timeLeft -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    // These defaults are set every frame and overridden below, so leaving the
                    // frozen state brings back the red flash.
                    timeTextBox.FlashColour = Color.Red;
                    timeTextBox.Flash = false;
                    // Going back above ten seconds, for example after a bonus, clears panic and
                    // resets the cadence to 1000 ms.
                    if (timeLeft <= 10000)
                    {

                        timeTextBox.Flash = true;
                        panic = true;
                    }
                    else
                    {
                        timeTextBox.Flash = false;
                        panicTimer = 0;
                        panicInterval = 1000;
                        panic = false;
                    }
                    // TimeUp runs before the clamp to zero, so the game is over before the label
                    // shows "Timer: 0".
                    if (timeLeft <= 0)
                    {


                        TimeUp();
                        timeLeft = 0;
                    }
                }
                else
                {
                    // When frozen the clock stops and the sounds stop, but panicTimer and
                    // panicInterval are kept, so the cadence picks up where it left off.
                    panic = false;
                    timeTextBox.Flash = true;
                    timeTextBox.FlashColour = Color.DarkGray;
                }
            }

            UpdateTimeUI();
        }

        private void TimeUp()
        {
            SetGameOver();
        }

        protected override bool RemoveSelectedGems()
        {
            bool matched = base.RemoveSelectedGems();
            // The bonus depends on totalSelected after the base call, not on the returned matched
            // flag.
            if (totalSelected >=3)
            {
                //do number of gems bonus            
                int amount = 0;
                // The bonus is (totalSelected - 2) seconds: 3 gems give 1000 ms and 5 gems give
                // 3000 ms.
                amount = ((totalSelected-3+1) * 1000);                

                timeLeft += amount;

                // The label shows whole seconds (3000 ms shows as "+3"), sits 32 px above the
                // cursor and fades over 1500 ms.
                fadeOutTextBoxes.Add(new FadeOutBox(null, "+" + (amount / 1000).ToString("#"), new Rectangle((int)cursorPos.X, (int)cursorPos.Y-32, 32, 64), Color.Green, font, 1500f));

                UpdateTimeUI();
            }
            return matched;
        }

        protected override void LevelUp()
        {
            base.LevelUp();
            timeTextBox.Flash = false;
            // Unused time is thrown away, because the clock restarts from staringTime before the
            // reduction.
            timeLeft = staringTime;
            panicTimer = 0;
            panicInterval = 1000;
            panic = false;

            float speedRange = staringTime - maxTime;
            // The budget falls linearly with level: with the defaults the range is 15000 ms, so
            // with a maxLevel of 10, level 4 starts at 30000 - 6000 = 24000 ms.
            timeLeft -= level * (speedRange / maxLevel);
            // The clamp keeps any level beyond maxLevel at 15000 ms.
            if (timeLeft < maxTime) { timeLeft = maxTime; }
            UpdateTimeUI();
        }

        protected override void DrawUI(GameTime gametime, SpriteBatch spritebatch)
        {
            base.DrawUI(gametime, spritebatch);
            // The timer is drawn after the base UI, so it appears on top of it.
            timeTextBox.Draw(gametime, spritebatch);                        
        }

        protected override void SaveData()
        {
            if (diffuclty == Diffuclty.Easy)
            {
                
            }
            else if (diffuclty == Diffuclty.Medium)
            {

            }
            else if (diffuclty == Diffuclty.Hard)
            {

            }          
        }
    }

    /// <summary>
    /// A Textbox that counts down its own lifetime inside Draw, fading alpha from 1 to 0, then
    /// stops drawing and reports IsHidden so a holder can tell when it is done.
    /// </summary>
    public class FadeOutBox : Textbox
    {
        public bool IsHidden
        {
            get
            {
                return hidden;
            }
        }


        /// <summary>
        /// time is the total lifetime in milliseconds and elpasedTime is the time remaining; both
        /// start equal.
        /// </summary>
        float time = 0;
        float elpasedTime = 0;
        bool hidden = false;
        public FadeOutBox(Texture2D background, string text, Rectangle rect, Color textColour, NordeRix.BitmapFont font, float time)
            : base(background, text, rect, textColour, font)
        {
            this.time = time;
            this.elpasedTime = time;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {          
 	        // The countdown moves only when Draw is called, so a box that is not drawn does not
 	        // fade.
 	        elpasedTime-=(float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // With time 1500, after 750 ms elpasedTime is 750 and alpha is 0.5.
            this.alpha = (elpasedTime - 0) / (this.time - 0);//map the number down from 1 to 0 over the specified time

            if (elpasedTime <= 0)
            {
                // Nothing clears hidden again, so once a box has hidden it stays hidden.
                hidden = true;
            }

            if (!hidden)
            {
                base.Draw(gameTime, spriteBatch);
            }

        }
    }
}
