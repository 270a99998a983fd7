/*
 * Turns keyboard polling into one character per call. Update compares this frame's keyboard state
 * with the previous one and returns a key only on the frame it goes down. Only letters and digits
 * count. If several such keys go down together, the last one in the pressed-key array wins, and an
 * empty string means none.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace NordeRix
{
    public class TextInput
    {
        /// <summary>
        /// Previous and current snapshots. Update must be called once per frame for the comparison
        /// to detect new presses.
        /// </summary>
        KeyboardState oldKeyboardState = new KeyboardState();
        KeyboardState currentKeyboardState = new KeyboardState();

        /// <summary>
        /// Reset to the empty string on every Update.
        /// </summary>
        public string textString = "";

        static bool IsKeyAChar(Keys key)
        {
            // Relies on Keys.A through Keys.Z being consecutive enum values.
            return key >= Keys.A && key <= Keys.Z;
        }

        static bool IsKeyADigit(Keys key)
        {
            return (key >= Keys.D0 && key <= Keys.D9 || key >= Keys.NumPad0 && key <= Keys.NumPad9);
        }

        /// <summary>
        /// Maps the top-row and numpad digit keys to their digit; any other key yields 0.
        /// </summary>
        static int ConvertKeyDigitToInt(Keys key)
        {
            if (Keys.D0 == key || Keys.NumPad0 == key)
            {
                return 0;
            }
            else if (Keys.D1 == key || Keys.NumPad1 == key)
            {
                return 1;
            }
            else if (Keys.D2 == key || Keys.NumPad2 == key)
            {
                return 2;
            }
            else if (Keys.D3 == key || Keys.NumPad3 == key)
            {
                return 3;
            }
            else if (Keys.D4 == key || Keys.NumPad4 == key)
            {
                return 4;
            }
            else if (Keys.D5 == key || Keys.NumPad5 == key)
            {
                return 5;
            }
            else if (Keys.D6 == key || Keys.NumPad6 == key)
            {
                return 6;
            }
            else if (Keys.D7 == key || Keys.NumPad7 == key)
            {
                return 7;
            }
            else if (Keys.D8 == key || Keys.NumPad8 == key)
            {
                return 8;
            }
            else if (Keys.D9 == key || Keys.NumPad9 == key)
            {
                return 9;
            }
            else
                return 0;
        }

        public string Update()
        {
            textString = "";

            // Gets the current state of the keyboard.
            oldKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();

            // Gets the keys currently being pressed.
            Keys[] pressedKeys = currentKeyboardState.GetPressedKeys();

            foreach (Keys key in pressedKeys)
            {
                // Checks if the key was pressed during this update.
                if (oldKeyboardState.IsKeyUp(key))
                {
                    // Letters come out as the enum name, so the A key gives "A".
                    if (IsKeyAChar(key))
                    {
                        textString = key.ToString();
                    }
                    else if (IsKeyADigit(key))
                    {
                        // Digits come out as the number, so NumPad7 gives "7".
                        textString = ConvertKeyDigitToInt(key).ToString();
                    }
                    
                }
            }

            return textString;
        }
    }
}
