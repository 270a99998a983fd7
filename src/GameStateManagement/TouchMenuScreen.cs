#region Using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using NordeRix;

#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class TouchMenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Menu entries
        /// </summary>
        protected IList<List<TouchMenuEntry>> MenuEntries
        {
            // Each inner list is one row, and its items are that row's columns. Rows may hold
            // different numbers of entries.
            get { return menuEntries; }
        }

        /// <summary>
        /// Current selected row
        /// </summary>
        private int selectedRow = 0;

        /// <summary>
        /// Current selected entry
        /// </summary>
        private int selectedColumn = 0;

        /// <summary>
        /// How much padding between entries
        /// </summary>
        protected float yPadding = 32;

        /// <summary>
        /// Current location to draw each entry
        /// </summary>
        protected float yLocation = 0;

        /// <summary>
        /// Current location to draw each entry X direction
        /// </summary>
        protected float xLocation = 0;

        /// <summary>
        /// How much padding between each row
        /// </summary>
        protected float xPadding = 32;

        /// <summary>
        /// Holds all the menu items
        /// </summary>
        List<List<TouchMenuEntry>> menuEntries = new List<List<TouchMenuEntry>>();

        /// <summary>
        /// Holds the index for the entry we were in before a row change
        /// </summary>
        List<int> perviousColumn = new List<int>();

        /// <summary>
        /// The title shown on this menu
        /// </summary>
        protected string title = string.Empty;
        
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public TouchMenuScreen(string title)
        {
            // yLocation is where the title is drawn. The entries start one font line plus yPadding
            // below it.
            this.title = title;
            yLocation = 10;

            // Enable tap gestures for selecting entries.
            EnabledGestures = GestureType.Tap;

            // Start the screen sliding on.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            // Both slides take 0.5 s. UpdateMenuEntryLocations turns the transition position into
            // a horizontal offset.
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load the content
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Values need to be affirmed after selection
        /// </summary>
        private void CheckIndexValues()
        {
            // A row change can leave selectedColumn past the end of a shorter row, so it falls
            // back to the first column. This assumes selectedRow points at an existing row.
            if (selectedColumn >= menuEntries[selectedRow].Count)
            {
                selectedColumn = 0; // set the approiate index
            }
        }

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuLeft(ControllingPlayer))
            {
                // Left and right wrap within the current row only. The row never changes here.
                selectedColumn--;
                if (selectedColumn < 0)
                    selectedColumn = menuEntries[selectedRow].Count - 1;
            }
            // Move to the next menu entry?
            else if (input.IsMenuRight(ControllingPlayer))
            {
                selectedColumn++;
                if (selectedColumn >= menuEntries[selectedRow].Count)
                    selectedColumn = 0;
            }
            // Move to the previous row?
            else if (input.IsMenuUp(ControllingPlayer))
            {
                Helper.SoundPlayer.PlayMenuClickSound();

                // Moving up takes the last saved column, if there is one, and removes it from the
                // list.
                selectedRow--;

                // if we have a perfious index then reset to this index
                if (perviousColumn.Count > 0)
                {
                    selectedColumn = perviousColumn[perviousColumn.Count - 1];
                    perviousColumn.RemoveAt(perviousColumn.Count - 1);
                }

                // Moving up from the first row wraps to the last row.
                if (selectedRow < 0)
                {
                    selectedRow = menuEntries.Count - 1;
                }
            }
            // next row
            else if (input.IsMenuDown(ControllingPlayer))
            {
                // Moving down saves the current column for the way back up and keeps it.
                // CheckIndexValues below pulls it back to 0 if the new row is shorter.
                Helper.SoundPlayer.PlayMenuClickSound();
                perviousColumn.Add(selectedColumn);
                selectedRow++;
                // Moving down from the last row wraps to the first row.
                if (selectedRow >= menuEntries.Count)
                {
                    selectedRow = 0;
                }
            }

            /// make sure we dont have a bad index
            CheckIndexValues();

            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                Helper.SoundPlayer.PlayMenuClickSound();
                // Selection uses the row and column left by any movement earlier in this call.
                OnSelectEntry(menuEntries[selectedRow][selectedColumn], playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                Helper.SoundPlayer.PlayMenuClickSound();
                OnCancel(playerIndex);
            }

            // handle touch input
            foreach (GestureSample gesture in input.Gestures)
            {
                // If it is a tap and touches an entry then select it
                if (gesture.GestureType == GestureType.Tap)
                {
                    // Gesture coordinates are truncated to whole pixels for Rectangle.Contains.
                    Point p = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
                    for (int i = 0; i < menuEntries.Count; i++)
                    {
                        List<TouchMenuEntry> rows = menuEntries[i];

                        for (int j = 0; j < rows.Count; j++)
                        {
                            TouchMenuEntry tme = rows[j];
                            // The hit box comes from the Position set in the last Draw, so a tap
                            // matches where the entry was drawn, including any transition offset.
                            Rectangle r = new Rectangle((int)tme.Position.X, (int)tme.Position.Y, tme.GetWidth(), tme.GetHeight());
                            if (r.Contains(p))
                            {
                                Helper.SoundPlayer.PlayMenuClickSound();
                                // A tap also moves the keyboard selection to the tapped entry.
                                selectedRow = i;
                                selectedColumn = j;
                                // Taps carry no player, so 0 converts to PlayerIndex.One. The
                                // loops do not stop after a hit, so every entry under the tap
                                // fires.
                                OnSelectEntry(tme, 0);
                            }
                        }
                    }
                }
            }
            
        }
        
        #endregion

        #region Update and Draw


        /// <summary>
        /// Update the menu entry locations
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // The first row sits one line plus yPadding below the title. For example, with a line
            // spacing of 40 it starts at 10 + 40 + 32 = 82.
            Vector2 position = new Vector2(xLocation, yLocation + ScreenManager.Font.LineSpacing + yPadding);

            int maxHeight = 0;

            // set the selected entry position
            for (int i = 0; i < menuEntries.Count; i++)
            {
                List<TouchMenuEntry> rows = menuEntries[i];

                position.X = xLocation;
                for (int j = 0; j < rows.Count; j++)
                {
                    TouchMenuEntry tme = rows[j];

                    if (rows.Count <= 1)
                    {
                        // A lone entry is centred on the screen.
                        position.X = (ScreenManager.GraphicsDevice.Viewport.Width - tme.GetWidth()) / 2;
                    }
                        
                    else // if row has more than one entry
                    {

                        // The whole row, its entries xPadding apart, is centred. On an 800 px
                        // screen with two 200 px entries, j=0 gives 184 and j=1 gives 184 + 232 = 416.
                        position.X = (ScreenManager.GraphicsDevice.Viewport.Width - (rows.Sum(e => e.GetWidth()) + (rows.Count - 1) * xPadding)) / 2;

                        position.X += rows.Take(j).Sum(e => e.GetWidth() + xPadding);


                    }

                    // The squared transition position eases the slide. Entries come in from up to
                    // 256 px to the right and leave by up to 512 px to the left. A position of 0.5
                    // gives an offset of 0.25, so 64 px when sliding on.
                    if(ScreenState == ScreenState.TransitionOn)
                    position.X += transitionOffset * 256;
                    else
                        position.X -= transitionOffset * 512;

                    // set the position
                    tme.Position = position;

                    // log the biggest height
                    if (tme.GetHeight() > maxHeight)
                    {
                        // The tallest entry in a row sets that row's height.
                        maxHeight = tme.GetHeight();
                    }
                }

                
            
                // The next row starts below the tallest entry plus yPadding. maxHeight is reset so
                // each row is measured on its own.
                position.Y += maxHeight + yPadding;
                maxHeight = 0;

            }

          
        }


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                List<TouchMenuEntry> rows = menuEntries[i];
                for (int j = 0; j < rows.Count; j++)
                {
                    // Nothing is highlighted while the screen is inactive, for example when it is
                    // covered or transitioning.
                    bool isSelected = IsActive && (i == selectedRow && j == selectedColumn);
                    rows[j].Update(this, isSelected, gameTime);
                }
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // update the items before drawing
            UpdateMenuEntryLocations();

            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            BitmapFont font = ScreenManager.Font;

            // The title and all entries draw within this one Begin/End pair.
            spriteBatch.Begin();

            // Draw the title centered at the top.
            Vector2 titlePos = font.MeasureString(title);
            // The title is centred horizontally. An 800 px screen with a 300 px title gives x =
            // 250, at y = yLocation.
            Vector2 pos = new Vector2(
                (ScreenManager.GraphicsDevice.Viewport.Width - titlePos.X) / 2, yLocation);

            // The title fades with the screen transition, just as the entries do.
            font.DrawString(spriteBatch, title, pos, 1f, Color.White * TransitionAlpha);

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {

                List<TouchMenuEntry> rows = menuEntries[i];
                for (int j = 0; j < rows.Count; j++)
                {
                    bool isSelected = IsActive && (i == selectedRow && j == selectedColumn);
                    rows[j].Draw(this, isSelected, gameTime);
                }

            }
            
            spriteBatch.End();


        }


        /// <summary>
        /// Selects the menu type
        /// </summary>
        protected virtual void OnSelectEntry(TouchMenuEntry entry, PlayerIndex playerIndex)
        {
            // The entry raises its own Selected event, so the handlers attached to it run.
            entry.OnSelectEntry(playerIndex);
        }


        /// <summary>
        /// Notifies us that the menu has been cancelled
        /// </summary>
        /// <param name="playerIndex">The player we are playing that cancelled</param>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // By default, cancelling just closes the screen. Subclasses override this to add a
            // confirmation or a save first.
            ExitScreen();
        }


        /// <summary>
        /// overload that uses player index event args instead of just the player index
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // This lets OnCancel be attached directly to a Selected event. The virtual call still
            // reaches any override.
            OnCancel(e.PlayerIndex);
        }


        #endregion
    }
}
