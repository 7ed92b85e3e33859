/*
 * Runs the multiplayer menu, which offers finding a lobby, creating a lobby or leaving, plus a
 * column of buttons for friends whose current game ID is 55040. Each click starts an asynchronous
 * Steam request and shows a popup while it runs; the callback removes that same popup and then
 * either opens a LobbyScreen or shows an error Popup. Joining from a search result or from a
 * friend button both go through OnJoinGame, whose answer arrives in OnJoinLobbyResponse. Friend
 * buttons are rebuilt in Initialize, and Draw slides the panel, labels and buttons by one shared
 * transition offset.
 */
using System;
using System.Collections.Generic;
using SFML;
using SFML.Graphics;

namespace TalnoNo
{
    class MultiplayerMenu : Screen
    {
        /// <summary>
        /// Size of the paper panel drawn in Draw, which is centred on the current video resolution.
        /// </summary>
        const int SCREENWIDTH = 960;
        const int SCREENHEIGHT = 600;

        /// <summary>
        /// The find, create and exit buttons, built once in the constructor and then updated and
        /// drawn every frame.
        /// </summary>
        MenuButton[] buttons;
        /// <summary>
        /// Stays null when no friend qualifies, so every use checks for null first.
        /// </summary>
        MenuButton[] friendButtons;

        /// <summary>
        /// The popups are kept in fields so each callback can remove the exact instance that was
        /// added.
        /// </summary>
        Screen createLobbyPopup;
        MP_Popup searchPopup;
        MP_Popup joingameScreen;

        /// <summary>
        /// Buttons are 400 wide and centred horizontally; with a 1280-wide video, each left edge is
        /// 640 - 200 = 440.
        /// </summary>
        public MultiplayerMenu()
        {
            // buttons
            MenuButton findGameButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 200, Constants.optionsData.VideoHeight / 2 - 120,
                400, 50, OnFindLobby);
            findGameButton.name = "FIND A GAME";

            // This sits 55 px below the first button, which is its 50 px height plus a 5 px gap.
            MenuButton createLobbyButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 200, Constants.optionsData.VideoHeight / 2 - 65,
                400, 50, OnStartLobby);
            createLobbyButton.name = "CREATE LOBBY";

            MenuButton exitButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 200, Constants.optionsData.VideoHeight / 2 + 200,
                400, 50, OnExitScreen);
            exitButton.name = "EXIT";

            buttons = new MenuButton[] { findGameButton, createLobbyButton, exitButton};
        }

        /// <summary>
        /// A false result from Findlobbies means the search did not start, so only the error popup
        /// is shown and no searching popup is added.
        /// </summary>
        private void OnFindLobby(object sender, EventArgs e)
        {
            if (Steam.Findlobbies(OnLobbySearchDone) == false)
            {
                Assets.screenManager.AddScreen(new Popup("LOBBY ERROR", "There was a problem searching for lobbies."));
                return;
            }

            searchPopup = new MP_Popup("SEARCHING...", string.Empty, 400);
            Assets.screenManager.AddScreen(searchPopup);
        }

        /// <summary>
        /// Called when the search finishes; the searching popup is removed before any result popup
        /// is added.
        /// </summary>
        private void OnLobbySearchDone(UInt64 lobbyID)
        {
            this.ScreenManager.RemoveScreen(searchPopup);

            // no lobbies found
            if (lobbyID <= 0)
            {
                // lobbyID is unsigned, so the test above only matches zero, which this code treats
                // as no lobby found.
                Assets.screenManager.AddScreen(new Popup("NO GAMES FOUND", "Please tell your friends to help the zombie smashing initiative."));
                return;
            }

            // A lobby found by search is joined the same way as one picked from the friend list.
            OnJoinGame(lobbyID);
        }

        private void OnExitScreen(object sender, EventArgs e)
        {
            ExitScreen();
        }

        /// <summary>
        /// If Createlobby returns true, the request is running and its result comes back later in
        /// OnCreateLobby.
        /// </summary>
        private void OnStartLobby(object sender, EventArgs e)
        {
            if (Steam.Createlobby(OnCreateLobby) == true)
            {
                createLobbyPopup = new MP_Popup("CREATING LOBBY...", string.Empty, 400);
                Assets.screenManager.AddScreen(createLobbyPopup);
                return;
            }

            Assets.screenManager.AddScreen(new Popup("LOBBY ERROR", "Failed to create Lobby."));
        }

        /// <summary>
        /// The creating popup is removed first, whatever the outcome; an ID of zero counts as a
        /// failure.
        /// </summary>
        private void OnCreateLobby(ulong lobbyID)
        {
            Assets.screenManager.RemoveScreen(createLobbyPopup);

            if (lobbyID <= 0)
            {
                Assets.screenManager.AddScreen(new Popup("LOBBY ERROR", "Failed to create Lobby."));
                return;
            }

            // succesful
            ExitScreen();

            // This menu's ExitScreen is called first, and then a new LobbyScreen is given the
            // created ID.
            LobbyScreen newLobby = new LobbyScreen();
            newLobby.LobbyID = lobbyID;
            this.ScreenManager.AddScreen(newLobby);
        }

        /// <summary>
        /// The friend list is rebuilt each time the screen is initialized, before base.Initialize
        /// runs.
        /// </summary>
        public override void Initialize()
        {
            GenerateFriendButtons();
            base.Initialize();
        }

        /// <summary>
        /// Starts from null each time, so a refresh that finds no qualifying friends clears any
        /// earlier buttons.
        /// </summary>
        private void GenerateFriendButtons()
        {
            friendButtons = null;

            int friendcount = Steam.GetFriendcount;
            // friend buttons
            int xpos = Constants.optionsData.VideoWidth / 2 + 270;
            int ypos = Constants.optionsData.VideoHeight / 2 - 100;

            List<MenuButton> tempfriends = new List<MenuButton>();

            for (int c = 0; c < friendcount; c++)
            {
                ulong fId = Steam.GetFriendIDbyIndex(c);
                // Friends whose ID comes back as zero are skipped.
                if (fId > 0)
                {
                    int currentAppId = Steam.GetPlayerCurrentGame(fId);
                    // Only friends whose current game ID equals 55040 get a button.
                    if (currentAppId == 55040)
                    {
                        MenuButton fb = new MenuButton(xpos, ypos, 300, 28, OnClickFriend);
                        fb.name = Steam.GetPlayerName(fId);
                        fb.playClickSound = true;
                        fb.SetTooltip(new string[] { "Join this game" });
                        // Holds the friend's lobby ID, where zero means there is nothing to join;
                        // both OnClickFriend and Draw read it.
                        fb.parameterUInt64_1 = Steam.GetPlayerlobby(fId);
                        tempfriends.Add(fb);
                        // Rows are 28 high and step 29, leaving a 1 px gap; for example, offsets
                        // from the centre go -100, -71, -42.
                        ypos += 29;
                    }
                }
            }

            if (tempfriends.Count > 0)
            {
                friendButtons = tempfriends.ToArray();
            }
        }

        private void OnClickFriend(object sender, EventArgs args)
        {
            // The sender is always one of the friend buttons, because only they are wired to this
            // handler.
            MenuButton b = (MenuButton)sender;
            ulong lId = b.parameterUInt64_1;
            // A friend who is not in a lobby only gets a small click sound, and no join is tried.
            if (lId <= 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clicktiny");
                return;
            }

            OnJoinGame(lId);
        }

        /// <summary>
        /// Every screen is cleared, including this menu, and a TitleScreen is placed underneath
        /// before the join request and the connecting popup are added.
        /// </summary>
        private void OnJoinGame(ulong lobbyID)
        {
            Assets.screenManager.KillAllScreens();
            Assets.screenManager.AddScreen(new TitleScreen());

            Steam.joinlobby(lobbyID, OnJoinLobbyResponse);
            joingameScreen = new MP_Popup("CONNECTING...", string.Empty, 400);
            // The popup carries the lobby ID so that OnJoinLobbyResponse can read it back.
            joingameScreen.lobbyID = lobbyID;
            Assets.screenManager.AddScreen(joingameScreen);
        }

        private void OnJoinLobbyResponse(int response)
        {
            // The ID is read before the popup is removed, and then the response code picks the
            // next screen.
            ulong lobbyID = joingameScreen.lobbyID;
            Assets.screenManager.RemoveScreen(joingameScreen);
            switch(response)
            {
                // A code of 1 means the join worked and opens the lobby.
                case 1:
                    LobbyScreen ls = new LobbyScreen();
                    ls.LobbyID = lobbyID;
                    Assets.screenManager.AddScreen(ls);
                    break;

                // lobby full response
                case 2:
                    Assets.screenManager.AddScreen(new Popup("GAME IS FULL", "There are no available slots in this game."));
                    break;

                // something else
                default:
                    Assets.screenManager.AddScreen(new Popup("CONNECTION PROBLEM", "There was a problem connecting to the game."));
                    break;
            }
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Exiting does not return early, so the buttons still take input on this same frame.
            if (inputManager.PressSpacebar == true || inputManager.PressEsc == true)
            {
                ExitScreen();
            }

            for (int c = 0; c < buttons.Length; c++)
            {
                buttons[c].UpdateInput(elapsedTime, inputManager);
            }
            if (friendButtons != null && friendButtons.Length > 0)
            {
                for (int cz = 0; cz < friendButtons.Length; cz++)
                {
                    friendButtons[cz].UpdateInput(elapsedTime, inputManager);
                }
            }

            base.UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            // For example, a 1280x720 video gives offsets of 160 and 60, which centre the 960x600
            // panel.
            float xoffset = Constants.optionsData.VideoWidth / 2 - (SCREENWIDTH / 2);
            float yoffset = Constants.optionsData.VideoHeight / 2 - (SCREENHEIGHT / 2);

            // Only the vertical position is animated; the same offset is used again for the friend
            // text and the buttons.
            float screenLerp = Helpers.PopLerp(600f, -40f, 0f, this.Transition);
            yoffset += screenLerp;

            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), this.Transition));

            Assets.screenManager.drawmanager.DrawPaper(xoffset, yoffset, SCREENWIDTH, SCREENHEIGHT, Constants.PAPERCOLOR);

            // Title
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette036, "Atom Zombie Multiplayer (beta)", new Vector2(xoffset + SCREENWIDTH / 2, yoffset + 30),
                    new Color(0, 0, 0, 64), 0, TextAlign.CenterTop, 1.2f);

            int friendcount = 0;
            if (friendButtons != null)
            {
                friendcount = friendButtons.Length;
            }
            // The label is dimmer when there are no friends to list.
            Color friendcolor = friendcount > 0 ? new Color(0, 0, 0, 96) : new Color(0, 0, 0, 48);
            // friends count
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, string.Format("Friends Playing: {0}", friendcount), new Vector2(xoffset + 600, yoffset + 150),
                friendcolor, 0, TextAlign.leftTop, 0.9f);


            // friends playing
            if (friendButtons != null && friendButtons.Length > 0)
            {
                for (int c = 0; c < friendButtons.Length; c++)
                {
                    Vector2 pos = new Vector2(friendButtons[c].PositionX, friendButtons[c].PositionY);
                    pos.X -= friendButtons[c].Width / 2;
                    pos.Y -= friendButtons[c].Height / 2;
                    // The text is placed up and left of the button position, 5 px higher, and then
                    // shifted by the slide offset.
                    pos.Y -= 5;

                    pos.Y += screenLerp;

                    Color clr = friendButtons[c].IsHovering ? new Color(255, 130, 0, 255) : new Color(0, 0, 0, 160);

                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, friendButtons[c].name,
                        pos, clr, 0, TextAlign.leftTop, 0.9f);

                    string lmsg = string.Empty;
                    // The label is shown only for friends with a lobby ID that is not zero.
                    if (friendButtons[c].parameterUInt64_1 > 0)
                    {
                        lmsg = "Joinable!";
                    }
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, lmsg, 
                        pos + new Vector2(200, 0), clr, 0, TextAlign.leftTop, 0.9f);
                    
                }

                // Tooltips are drawn in their own pass after all the rows, so they are painted
                // over the text.
                for (int c = 0; c < friendButtons.Length; c++)
                {
                    friendButtons[c].DrawTooltip();
                }
            }

            for (int c = 0; c < buttons.Length; c++)
            {
                // The main buttons receive the slide offset directly, so they move together with
                // the panel.
                buttons[c].Draw(new Vector2(0, screenLerp), 1.0f);
            }

            base.Draw(elapsedTime);
        }
    }
}
