/*
 * Full-screen tutorial that pages through six images one at a time, using flicks, menu left and
 * right, and a back button. HandleInput turns input into a change of sliderIndex and clamps it to
 * the page range. Draw picks the page texture for that index and centres it, with the title, back
 * button and swipe hints drawn on top. Leaving, by tapping the back button or cancelling, hands
 * over to LoadingScreen with slow loading and a background, title and main menu screen.
 * UnloadContent releases every texture and clears the static pages.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    public class TutorialScreen : GameScreen
    {
        /// <summary>
        /// The six pages are static but cleared in UnloadContent, so they live only while a
        /// tutorial screen has its content loaded.
        /// </summary>
        static Texture2D one;
        static Texture2D two;
        static Texture2D three;
        static Texture2D four;
        static Texture2D five;
        static Texture2D six;

        Texture2D backgroundTexture;
        Texture2D backTexture;
        Texture2D titleTexture;
        Texture2D vitaImageTexture;
        Texture2D swipeLeft;
        Texture2D swipeRight;
        Texture2D gameImageOneTexture;

        /// <summary>
        /// Top-left 64x64 area, used both to draw the back texture and to hit-test taps.
        /// </summary>
        Rectangle backRect = new Rectangle(0, 0, 64, 64);

        /// <summary>
        /// Index of the page shown, from 0 to max - 1; max matches the six cases in Draw.
        /// </summary>
        int sliderIndex = 0;
        ContentManager content;

        int max = 6;

        public TutorialScreen(): base()
        {
            // Only flicks and taps reach HandleInput's gesture list.
            EnabledGestures = GestureType.Flick | GestureType.Tap;
        }

        public override void LoadContent()
        {
            Console.WriteLine("MM = " + GC.GetTotalMemory(false));

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // These textures are loaded on every LoadContent; only the pages are guarded by a null
            // check.
            backgroundTexture = content.Load<Texture2D>("background");
            backTexture = content.Load<Texture2D>("UI/back");
            titleTexture = content.Load<Texture2D>("UI/MenuBtns/Tutorial_Menu_Btn");
            swipeLeft = content.Load<Texture2D>("UI/Swipe_Left");
            swipeRight = content.Load<Texture2D>("UI/Swipe_Right");

            //game one
            if (one == null)
                one = content.Load<Texture2D>("Tutorial/Tutorial_01");
            if (two == null)
                two = content.Load<Texture2D>("Tutorial/Tutorial_02");
            if (three == null)
                three = content.Load<Texture2D>("Tutorial/Tutorial_03");
            if (four == null)
                four = content.Load<Texture2D>("Tutorial/Tutorial_04");
            if (five == null)
                five = content.Load<Texture2D>("Tutorial/Tutorial_05");
            if (six == null)
                six = content.Load<Texture2D>("Tutorial/Tutorial_06");

            Console.WriteLine("MM = " + GC.GetTotalMemory(false));
        }

        /// <summary>
        /// Has Loaded
        /// </summary>
        public override void HasLoaded()
        {
            base.HasLoaded();

        }

        public override void UnloadContent()
        {
            Console.WriteLine("MM = " + GC.GetTotalMemory(false));
                       
            // Unloading this manager disposes the textures it loaded, so the static pages are
            // cleared and the next visit loads them again.
            base.UnloadContent();
            content.Unload();
            one = two = three = four = five = six = null;

            Console.WriteLine("MM = " + GC.GetTotalMemory(false));
            // The memory figure is printed before and after a forced collection, so the log shows
            // what the collection reclaimed.
            GC.Collect();
            Console.WriteLine("MM = " + GC.GetTotalMemory(false));
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so in the base update a screen on top never
            // counts as covering this one.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        void ExitScreen()
        {
            // Passing true for slow loading makes LoadingScreen show its animated Loading message
            // while the background, title and main menu screens are added.
            LoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
        }
        public override void HandleInput(InputState input)
        {
            bool dragRight = false;
            bool dragLeft = false;
            if (input == null)
                throw new ArgumentNullException("input");

            // Flick direction is read from Delta.X: a rightward flick (positive) goes back a page
            // and a leftward one goes forward, as if the finger dragged the page across.
            foreach (GestureSample gs in input.Gestures)
            {
                if (gs.GestureType == GestureType.Flick)
                {
                    if (gs.Delta.X > 0)
                    {
                        dragRight = true;
                    }
                    else if (gs.Delta.X < 0)
                    {
                        dragLeft = true;
                    }
                }
                if (gs.GestureType == GestureType.Tap)
                {
                    if (backRect.Contains((int)gs.Position.X, (int)gs.Position.Y))
                    {
                        ExitScreen();
                    }
                }
            }

            // Forward wins if both directions occur in one frame, and each frame moves at most one
            // page however many flicks arrived.
            if (input.IsMenuRight(ControllingPlayer) || dragLeft == true)
            {
                sliderIndex++;
            }
            else if (input.IsMenuLeft(ControllingPlayer) || dragRight == true)
            {
                sliderIndex--;
            }

            PlayerIndex playerIndex;
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }

            // Clamping keeps the index in range: on page 5 another forward step leaves it at 5,
            // and on page 0 a back step leaves it at 0.
            if (sliderIndex >= max)
            {
                sliderIndex = max - 1;
            }
            else if (sliderIndex < 0)
            {
                sliderIndex = 0;
            }
        }

        public override void Draw(GameTime gameTime)
        {

            Viewport vp = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewportRect = new Rectangle(0, 0, vp.Width, vp.Height);
            // Only the colour target is cleared to black before drawing.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            Texture2D tempTex = null;
            // An index outside 0 to 5 leaves tempTex null, and then only the title, back button
            // and hints are drawn.
            switch (sliderIndex)
            {
                case 0:
                    tempTex = one;
                    break;
                case 1:
                    tempTex = two;
                    break;
                case 2:
                    tempTex = three;
                    break;
                case 3:
                    tempTex = four;
                    break;
                case 4:
                    tempTex = five;
                    break;
                case 5:
                    tempTex = six;
                    break;

            }

            Vector2 tempPosition = Vector2.Zero;

            if (tempTex != null)
            {
                // Pages are centred: an 800x480 viewport and a 600x400 page give a position of
                // (100, 40).
                tempPosition = (new Vector2(viewportRect.Width, viewportRect.Height) - new Vector2(tempTex.Width, tempTex.Height)) / 2;
                spriteBatch.Draw(tempTex, tempPosition, Color.White);

            }
            // The title is centred horizontally only; its Y is replaced by a fixed 2 pixels from
            // the top.
            tempPosition = (new Vector2(viewportRect.Width, viewportRect.Height) - new Vector2(titleTexture.Width, titleTexture.Height)) / 2;
            tempPosition.Y = 2;
            spriteBatch.Draw(titleTexture, tempPosition, Color.White);
            spriteBatch.Draw(backTexture, backRect, Color.White);

            // Swipe hints appear at 40% opacity only where there is a page to move to: the
            // swipe-left image at the bottom right while pages remain ahead, and the swipe-right
            // image at the bottom left after the first page.
            if (sliderIndex < max - 1)
            {
                spriteBatch.Draw(swipeLeft, new Rectangle(viewportRect.Right - 64, viewportRect.Bottom - 64, 64, 64), new Color(Color.White, 0.4f));
            }
            if (sliderIndex > 0)
            {
                spriteBatch.Draw(swipeRight, new Rectangle(0, viewportRect.Bottom - 64, 64, 64), new Color(Color.White, 0.4f));
            }



            spriteBatch.End();
        }
    }
}
