/*
 * Shows a multiplayer lobby panel with invite, exit and start buttons and a column of clickable
 * player names taken from the lobby roster. Initialize registers OnLobbyChanged as the chat-update
 * callback and builds the roster once, and each later callback rebuilds friendButtons and the
 * owner name. UpdateInput forwards input to both button arrays, and Draw shifts the panel, text
 * and buttons by one transition-driven offset so they slide in together. Starting a game removes
 * every screen and pushes a CityScape built over a one-territory campaign.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    class LobbyScreen : Screen
    {
        private const int SCREENWIDTH = 960;
        private const int SCREENHEIGHT = 600;
        /// <summary>
        /// The fixed buttons are created once in the constructor, while friendButtons is replaced
        /// on every roster rebuild.
        /// </summary>
        private MenuButton[] buttons;
        private MenuButton[] friendButtons;

        private ulong lobbyID;
        public ulong LobbyID
        {
            get { return lobbyID; }
            set { lobbyID = value; }
        }

        /// <summary>
        /// Starts empty, so Draw shows a blank owner until a roster rebuild finds a nonzero owner
        /// id.
        /// </summary>
        private string lobbyOwnerName = string.Empty;


        public LobbyScreen()
        {
            transitionOnTime = 0.4f;

            
            int yOffset = -100;
            // Screen-centred layout with integer division: at 1280x720 the invite button sits at
            // (350, 260) and exit at (350, 340).
            MenuButton inviteButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 290, Constants.optionsData.VideoHeight / 2 + yOffset, 250, 50, this.OnInvite);
            inviteButton.name = "INVITE FRIENDS";

            yOffset += 80;
            MenuButton exitButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 290, Constants.optionsData.VideoHeight / 2 + yOffset, 250, 50, this.OnExit);
            exitButton.name = "EXIT LOBBY";

            MenuButton startButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 200, Constants.optionsData.VideoHeight / 2 + 240, 500, 50, this.OnStartGame);
            startButton.name = "START GAME";

            

            this.buttons = new MenuButton[] { inviteButton, exitButton, startButton };
        }

        public override void Initialize()
        {
            // The callback must be registered before the first roster build so changes after this
            // point also trigger a rebuild.
            Steam.SetLobbyChatupdate(this.OnLobbyChanged);
            this.UpdateRoster();
            base.Initialize();
        }

        private void OnLobbyChanged(int response)
        {
            Console.WriteLine("updated roster.");
            this.UpdateRoster();
            
        }

        private void UpdateRoster()
        {
            // The roster is rebuilt from scratch each time, so members who left simply drop out of
            // the new array.
            int plCount = Steam.GetLobbyCount(lobbyID);
            List<MenuButton> buttons = new List<MenuButton>();

            // At a 720-pixel height the first name sits at Y 210, then 245, 280 and so on.
            int Y = Constants.optionsData.VideoHeight / 2 - 150;
            
            for (int p = 0; p < plCount; p++)
            {
                
                ulong id = Steam.GetLobbyMemberIDByIndex(lobbyID, p);
                // Members with a zero id or an empty name are skipped without advancing Y, so the
                // visible list has no gaps.
                if (id > 0)
                {
                    string name = Steam.GetPlayerName(id);
                    if (!string.IsNullOrEmpty(name))
                    {
                        // player name
                        MenuButton pButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 300, Y, 300, 30, this.OnClickPlayer);
                        pButton.name = name;
                        pButton.parameterUInt64_1 = id;
                        pButton.playClickSound = true;
                        buttons.Add(pButton);
                        Y += 35;
                    }
                }
            }

            this.friendButtons = buttons.ToArray();
            ulong ownerID = Steam.GetLobbyowner(lobbyID);
            // With a zero owner id the previous owner name is kept rather than cleared.
            if (ownerID > 0)
            {
                this.lobbyOwnerName = Steam.GetPlayerName(ownerID);
            }
        }

        private void OnClickPlayer(object sender, EventArgs e)
        {
            ulong steamID = ((MenuButton)sender).parameterUInt64_1;
            // On an unsigned id this only matches zero; both that case and a false result from
            // ShowUserpage show the same popup.
            if (steamID <= 0)
            {
                Assets.screenManager.AddScreen(new Popup("PROFILE ERROR", "There was a problem accessing the player profile."));
                return;
            }
            
            if (!Steam.ShowUserpage(steamID))
            {
                Assets.screenManager.AddScreen(new Popup("PROFILE ERROR", "There was a problem accessing the player profile."));
                return;
            }
        }

        private void OnInvite(object sender, EventArgs e)
        {
            Steam.ShowLobbyInvitePage();
        }

        private void OnStartGame(object sender, EventArgs e)
        {
            // Fixed arguments: outbreak level 3, rescue threshold 120 and seed 7, so every start
            // builds the same city.
            this.OnNewCity(3, 120, 7);
            
        }

        private void OnNewCity(int outbreakLevel, int rescueThreshold, int randomSeed)
        {
            
            int defaultPopulation = 500; //we need to know the city population in case we need to rescue them

            // Clearing all screens first also removes this lobby, leaving the new CityScape as the
            // only screen added.
            this.ScreenManager.KillAllScreens();
            
            CampaignData campaignData = new CampaignData();

            // Of the 16 character flags only index 0 is set.
            bool[] charData = new bool[16];
            charData[0] = true;

            campaignData.player = new Player(charData);
            campaignData.player.SetMissionAttempt(-1);
            campaignData.player.AddInfantry();
            campaignData.player.AddMaxDynamite(1, "The Wish Meats");
            campaignData.player.AddNectarBomb("Nectar Moguls");
            campaignData.player.AddMaxBombs(1, "Nilsson's Noodles");
            campaignData.player.SetActiveCard(new Card());

            campaignData.regions = new int[16, 16];
            // A single territory at index 0 is created with its zombie level raised by
            // outbreakLevel and 500 population.
            campaignData.territories = new Territory[1];
            for (int i = 0; i < campaignData.territories.Length; i++)
            {
                campaignData.territories[i] = new Territory(new Point(0, 0), i);
                campaignData.territories[i].IncreaseZombieLevel(outbreakLevel);
                campaignData.territories[i].SetPopulation(defaultPopulation);
                
            }

            // The GeoScape is never added as a screen here; it is only handed to the CityScape.
            GeoScape gcScreen = new GeoScape(campaignData, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]);

            CityScape mcScreen = new CityScape(gcScreen, 0, MissionType.rescue, randomSeed, rescueThreshold);

            this.ScreenManager.AddScreen(mcScreen);
        }

        private void OnExit(object sender, EventArgs e)
        {
            // Leaves the lobby before closing the screen, using the id set through LobbyID.
            Steam.Leavelobby(this.lobbyID);
            ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].UpdateInput(elapsedTime, inputManager);
                
            }

            // Relies on Initialize having run, since friendButtons is only assigned in
            // UpdateRoster.
            for (int i = 0; i < friendButtons.Length; i++)
            {
                friendButtons[i].UpdateInput(elapsedTime, inputManager);

            }

            base.UpdateInput(elapsedTime, inputManager);
        }

        

        public override void Draw(float elapsedTime)
        {
            
            // Centres the 960x600 panel: at 1280x720 its top-left is (160, 60) before the slide
            // offset.
            float x = Constants.optionsData.VideoWidth / 2 - SCREENWIDTH / 2;
            float y = Constants.optionsData.VideoHeight / 2 - SCREENHEIGHT / 2;
            
            // The offset depends only on Transition and is added to every Y coordinate below, so
            // everything moves as one block.
            float offset = Helpers.PopLerp(800, -50, 0, this.Transition);
            y += offset;
            
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), this.Transition));
            Assets.screenManager.drawmanager.DrawPaper(x, y, SCREENWIDTH, SCREENHEIGHT, Constants.PAPERCOLOR);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette036, "Lobby", new SFML.Graphics.Vector2(x + 40, y + 30), new Color(0, 0, 0, 64), 0, TextAlign.leftTop, 1.8f);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, string.Format("Lobby owner: {0}", this.lobbyOwnerName), new Vector2(x + 40, y + 90), new Color(0, 0, 0, 192), 0, TextAlign.leftTop, 0.6f);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "Note: does not work yet", new Vector2(x + 400, y + 450), new Color(0, 0, 0, 192), 0, TextAlign.leftTop, 1.2f);

            int length = 0;
            if (this.friendButtons != null)
            {
                length = this.friendButtons.Length;
            }
            // Unlike the panel text, this line is positioned from the screen centre, so it adds
            // offset directly.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, string.Format("Players in lobby: {0}", length), new Vector2(Constants.optionsData.VideoWidth / 2 + 150, Constants.optionsData.VideoHeight / 2 - 200 + offset), new Color(0, 0, 0, 64), 0, TextAlign.leftTop, 0.9f);

            if (this.friendButtons != null)
            {
                for (int i = 0; i < friendButtons.Length; i++)
                {
                    // Names are drawn as text at the button's top-left, taken as its position
                    // minus half its size, then nudged up 9 pixels.
                    var pos = new Vector2(friendButtons[i].PositionX - friendButtons[i].Width / 2, friendButtons[i].PositionY-friendButtons[i].Height/2+offset);
                    pos.Y -= 9;
                    // Hovered names turn orange; the rest use translucent black.
                    var col = friendButtons[i].IsHovering ? new Color(255, 120, 0, 255) : new Color(0, 0, 0, 192);
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, friendButtons[i].name, pos, col, 0, TextAlign.leftTop, 1.2f);
                }
            }
            

            for (int i = 0; i < buttons.Length; i++)
            {
                // Fixed buttons draw themselves, receiving the slide offset as a vertical shift.
                buttons[i].Draw(new Vector2(0,offset), 1);
            }
            base.Draw(elapsedTime);
        }
    }
}
