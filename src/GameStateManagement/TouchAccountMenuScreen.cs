/*
 * Menu screen for the player account, with one button per entry list: log in or out, create a
 * player, and back. Creating a player chains two text-input screens for a name and an email, then
 * shows a waiting alert and passes both to Scoreid.CreateNewPlayer. Logging in asks for an email
 * and looks the player up through Scoreid.GetPlayerFromEmail. The XML replies arrive in callbacks
 * that close the waiting alert. On success they store the user name through Helper.Global, swap
 * the login button's texture and raise SignedIn; otherwise they show an error alert. Back raises
 * Cancelled after the base cancel handling.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using Scoreoid;

namespace GameStateManagement
{
    /// <summary>
    /// The player details menu screen lets the player log in, log out or create a new player.
    /// </summary>
    internal class TouchAccountMenuScreen : TouchMenuScreen
    {
        #region Events

        /// <summary>
        /// Raised with this screen as its argument after a player is created or found by email;
        /// logging out does not raise it.
        /// </summary>
        public event Action<TouchAccountMenuScreen> SignedIn;
        public event Action Cancelled;
        #endregion

        /// <summary>
        /// Last name and email typed in the create flow; they pre-fill the input screens, so a
        /// retry starts from the previous entries.
        /// </summary>
        string newName = "";
        string newEmail = "";
        ContentManager content;

        /// <summary>
        /// The alert currently on screen; the server callbacks close it, so it must be the waiting
        /// alert set up just before each request.
        /// </summary>
        AlertScreen activityAlert;
        /// <summary>
        /// Kept as a field so its texture can be switched between login and logout after the
        /// sign-in state changes.
        /// </summary>
        TouchMenuEntry loginOutGameMenuEntry;

        /// <summary>
        /// Static, so the button textures are loaded once through the first instance's content
        /// manager and reused by later instances.
        /// </summary>
        static Texture2D loginTexture = null;
        static Texture2D logoutTexture = null;
        static Texture2D createTexture = null;
        static Texture2D backTexture = null;

        #region Initialization

        public TouchAccountMenuScreen()
            : base("Player Details")
        {
            // Vertical position of the menu used when none is given.
            yLocation = 210;
        }
        public TouchAccountMenuScreen(int yPos)
            : base("Player Details")
        {
            yLocation = yPos;
        }
        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if (loginTexture == null)
                loginTexture = content.Load<Texture2D>("UI/MenuBtns/Login_Menu_Btn");
            if (logoutTexture == null)
                logoutTexture = content.Load<Texture2D>("UI/MenuBtns/Logout_Menu_Btn");
            if (backTexture == null)
                backTexture = content.Load<Texture2D>("UI/MenuBtns/Back_Menu_Btn");
            if (createTexture == null)
                createTexture = content.Load<Texture2D>("UI/MenuBtns/NewPlayer_Menu_Btn");

                
            loginOutGameMenuEntry = new TouchMenuEntry("");
            loginOutGameMenuEntry.Selected += LoginOutEntrySelected;
            // The button shows the action it will perform: logout when someone is already signed
            // in, login otherwise.
            if (Helper.Global.SignedIn())
            {
                loginOutGameMenuEntry.Texture = logoutTexture;
            }
            else
            {
                loginOutGameMenuEntry.Texture = loginTexture;
            }

            TouchMenuEntry createPlayerGameMenuEntry = new TouchMenuEntry("");
            createPlayerGameMenuEntry.Texture = createTexture;
            createPlayerGameMenuEntry.Selected += CreatePlayerEntrySelected;

            TouchMenuEntry backGameMenuEntry = new TouchMenuEntry("");
            backGameMenuEntry.Texture = backTexture;
            backGameMenuEntry.Selected += OnCancel;

            // MenuEntries holds a list of lists; each button gets a list of its own.
            List<TouchMenuEntry> firstMenuEntries = new List<TouchMenuEntry>();
            List<TouchMenuEntry> secondMenuEntries = new List<TouchMenuEntry>();
            List<TouchMenuEntry> thridMenuEntries = new List<TouchMenuEntry>();

            firstMenuEntries.Add(loginOutGameMenuEntry);
            secondMenuEntries.Add(createPlayerGameMenuEntry);
            thridMenuEntries.Add(backGameMenuEntry);
                        
            MenuEntries.Add(firstMenuEntries);
            MenuEntries.Add(secondMenuEntries);
            MenuEntries.Add(thridMenuEntries);
        }
        /// <summary>
        /// Event handler for when the Create Player menu entry is selected.
        /// </summary>
        void CreatePlayerEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // First step of creating a player: the length limit comes from
            // Helper.Global.nameSizeLimit, and the previously typed name is offered again.
            ArcadeTextInput textInput = new ArcadeTextInput("Please enter your name:",Helper.Global.nameSizeLimit,true);
            textInput.newText = newName;
            textInput.Accepted += NewNameEntered; ;

            ScreenManager.AddScreen(textInput, null);
        }
        void NewNameEntered(string name)
        {
            // Names and emails are stored lower-cased, so mixed-case input is sent in lower case.
            newName = name.ToLower();
            ArcadeTextInput textInput = new ArcadeTextInput("Please enter your email:", 100, false);
            textInput.newText = newEmail;
            textInput.Accepted += NewEmailEntered;

            ScreenManager.AddScreen(textInput, null);
        }
        void NewEmailEntered(string email)
        {
            newEmail = email.ToLower();
            
            // The waiting alert stays up until one of the two callbacks closes it.
            activityAlert = new AlertScreen("Please Wait");
            activityAlert.ActivityAlert = true;
            activityAlert.AcceptText = "OK";
            activityAlert.SingleButton = true;

            ScreenManager.AddScreen(activityAlert, null);

            // CreatePlayerSuccessful handles any reply from the server, and NetwordFailed handles
            // a failed request.
            Scoreid.CreateNewPlayer(newName, newEmail, CreatePlayerSuccessful,NetwordFailed);
        }
        /// <summary>
        /// Called when the server has answered the request to create a new player.
        /// </summary>
        void CreatePlayerSuccessful(object sender, PostEventArgs e)
        {
            activityAlert.ExitScreen();
            string result = e.result;
            Console.WriteLine(result);

            XDocument xmlDoc = XDocument.Parse(result);

            // XDocument.Element looks only at the root element, so the reply must be rooted in
            // error or success; any other root falls through to the Network Error alert.
            XElement error = xmlDoc.Element("error");
            XElement complete = xmlDoc.Element("success");

            if(error!=null)
            {
                // The error element's text is shown to the player as it is.
                activityAlert = new AlertScreen(error.Value);
                activityAlert.AcceptText = "OK";
                activityAlert.SingleButton = true;

                ScreenManager.AddScreen(activityAlert, null);
            }
            else if (complete != null)
            {
                // On success the typed name becomes the signed-in user and is saved before the
                // welcome alert is shown.
                Helper.Global.UserName = newName;
                Helper.Global.SaveData();

                activityAlert = new AlertScreen("Welcome " + newName);
                activityAlert.AcceptText = "OK";
                activityAlert.SingleButton = true;
                ScreenManager.AddScreen(activityAlert, null);

                // The texture follows what Helper.Global.SignedIn reports after the name is saved.
                if (Helper.Global.SignedIn())
                {
                    loginOutGameMenuEntry.Texture = logoutTexture;
                }
                if (SignedIn != null)
                    SignedIn(this);
            }
            else
            {
                activityAlert = new AlertScreen("Network Error");
                activityAlert.AcceptText = "OK";
                activityAlert.SingleButton = true;
                ScreenManager.AddScreen(activityAlert, null);
            }

        }
        /// <summary>
        /// Event handler for when the login/out menu entry is selected.
        /// </summary>
        void LoginOutEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Selecting the button while signed in logs out at once by clearing and saving the
            // user name; no request is sent.
            if (Helper.Global.SignedIn())
            {
                Helper.Global.UserName = "";
                Helper.Global.SaveData();

                loginOutGameMenuEntry.Texture = loginTexture;
            }
            else
            {
                // Otherwise, login starts with an email prompt of up to 100 characters, and
                // EmailEntered sends the lookup.
                ArcadeTextInput textInput = new ArcadeTextInput("Please enter your eamil:", 100, false);
                textInput.Accepted += EmailEntered;

                ScreenManager.AddScreen(textInput, null);
            }            
        }
        void EmailEntered(string email)
        {
            activityAlert = new AlertScreen("Please Wait");
            activityAlert.ActivityAlert = true;
            activityAlert.AcceptText = "OK";
            activityAlert.SingleButton = true;
            
            ScreenManager.AddScreen(activityAlert, null);

            // GetPlayerSuccessful handles the reply and NetwordFailed handles a failed request, as
            // in the create flow.
            Scoreid.GetPlayerFromEmail(email, GetPlayerSuccessful,NetwordFailed);
        }
       
        
        void ConfirmSignedInBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (SignedIn != null)
                SignedIn(this);              
        }
        void GetPlayerSuccessful(object sender, PostEventArgs e)
        {
            // The waiting alert is closed first, whatever the reply holds.
            activityAlert.ExitScreen();

            string result = e.result;
            string username = "";

            XDocument xmlDoc = XDocument.Parse(result);

            // Only the first player element is used; a players element with no children finds no
            // user.
            XElement list = xmlDoc.Element("players");

            if (list != null && list.Element("player") != null)
            {
                foreach (XElement user in list.Elements("player"))
                {
                    username = user.Attribute("username").Value;
                    break;
                }
                // The welcome alert, saved name, button texture and SignedIn event follow the same
                // order as a successful create.
                activityAlert = new AlertScreen("Welcome " + username);
                activityAlert.AcceptText = "OK";
                activityAlert.SingleButton = true;
                ScreenManager.AddScreen(activityAlert, null);

                Helper.Global.UserName = username;
                Helper.Global.SaveData();

                if (Helper.Global.SignedIn())
                {
                    loginOutGameMenuEntry.Texture = logoutTexture;
                }
                if (SignedIn != null)
                    SignedIn(this);       
            }
            else
            {
                // Any other root element also ends here, so it is reported as no user found rather
                // than as a network error.
                activityAlert = new AlertScreen("No user found!");
                activityAlert.AcceptText = "OK";
                activityAlert.SingleButton = true;
                ScreenManager.AddScreen(activityAlert, null);
            }

            Console.WriteLine("USERNAME = " + username);

        }
        void NetwordFailed(object sender, PostEventArgs e)
        {
            // The waiting alert is closed before the field is replaced with the error alert, so
            // the field again refers to the alert on screen.
            activityAlert.ExitScreen();
            activityAlert = new AlertScreen("Network Error");
            activityAlert.AcceptText = "OK";
            activityAlert.SingleButton = true;
            ScreenManager.AddScreen(activityAlert, null);
        }
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Base cancel handling runs before listeners hear of the cancel.
            base.OnCancel(playerIndex);

            if (Cancelled != null)
                Cancelled();
        }


        /// <summary>
        /// Draws the menu and then the name of the signed-in player
        /// at the bottom of the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            ScreenManager.SpriteBatch.Begin();

            if (Helper.Global.SignedIn())
            {
                // The welcome line sits at x = 5, one font line above the bottom of the viewport,
                // and fades with the screen's transition.
                ScreenManager.Font.DrawString(ScreenManager.SpriteBatch, "Welcome: " + Helper.Global.UserName, new Vector2(5, this.ScreenManager.GraphicsDevice.Viewport.Height - ScreenManager.Font.LineSpacing), 1.0f, Color.White * TransitionAlpha);
            }
            else
            { 
                ScreenManager.Font.DrawString(ScreenManager.SpriteBatch, "Welcome: ", new Vector2(5, this.ScreenManager.GraphicsDevice.Viewport.Height - ScreenManager.Font.LineSpacing), 1.0f, Color.White * TransitionAlpha);
            }

            ScreenManager.SpriteBatch.End();
        }
        #endregion


    }
}
