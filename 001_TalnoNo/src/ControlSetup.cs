/*
 * Shows a modal paper window for setting the player count and each joystick's command buttons, and
 * edits Constants.optionsData directly. Each mapping button carries its joystick and command
 * index. A click passes these through GetMapping and SetMapping, which map each joystick/command
 * pair to its own optionsData field, and so moves the stored button number forward one step,
 * wrapping at JOYBUTTONS. UpdateInput turns each mapping button on or off from the current player
 * count and refreshes its label before it takes input. Done and Esc both save the options and
 * close the screen.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Players and their controls: player 1 plays with the mouse, players 2 and 3 with joysticks
    /// 1 and 2. Add/remove players (OptionsData.playerCount, 1 to MAXPLAYERS) and, for each
    /// joystick player, the button that does each command (p1_/p2_ select, action, deselect,
    /// prev, next; a click steps to the next button number). Saved when the screen closes.
    /// </summary>
    class ControlSetup : MenuScreen
    {
        /// <summary>
        /// The window size is used only when drawing. The buttons are placed from the screen centre
        /// on their own.
        /// </summary>
        const int WINDOWWIDTH = 640;
        const int WINDOWHEIGHT = 520;
        /// <summary>
        /// Stored button numbers run from 0 to JOYBUTTONS - 1; a click on 11 wraps back to 0.
        /// </summary>
        const int JOYBUTTONS = 12;
        /// <summary>
        /// The position in this array is the command index that GetMapping and SetMapping use: 0
        /// select, 1 action, 2 deselect, 3 previous, 4 next.
        /// </summary>
        static readonly string[] commandNames = { "Select", "Action", "Deselect", "Previous", "Next" };

        /// <summary>
        /// Indexed [joystick, command]. These buttons stay outside menuButtons, so this screen's
        /// own UpdateInput and Draw handle their input and labels.
        /// </summary>
        private MenuButton[,] mapButtons = new MenuButton[2, 5];

        public ControlSetup()
        {
            transitionOffTime = 0.1f;
            MenuButton addButton = new MenuButton(0, 0, 240, 44, OnClickAddPlayer);
            addButton.name = "Add player";
            addButton.SetTooltip("Add a joystick player.");
            MenuButton removeButton = new MenuButton(0, 0, 240, 44, OnClickRemovePlayer);
            removeButton.name = "Remove player";
            removeButton.SetTooltip("Remove the last player.");
            MenuButton doneButton = new MenuButton(0, 0, 240, 44, OnClickDone);
            doneButton.name = "Done";
            doneButton.SetTooltip("[Esc]");
            // PositionMenuItems places these by position in this array (add, remove, done), so the
            // order matters.
            menuButtons = new MenuButton[] { addButton, removeButton, doneButton };
            for (int joystick = 0; joystick < 2; joystick++)
                for (int command = 0; command < commandNames.Length; command++)
                {
                    MenuButton b = new MenuButton(0, 0, 240, 30, OnClickMapping);
                    // OnClickMapping reads back which joystick and which command this button edits
                    // from these two parameters.
                    b.parameter1 = joystick;
                    b.parameter2 = command;
                    b.SetTooltip("Click for the next", "joystick button.");
                    mapButtons[joystick, command] = b;
                }
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            PositionMenuItems();
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            for (int joystick = 0; joystick < 2; joystick++)
                for (int command = 0; command < commandNames.Length; command++)
                    mapButtons[joystick, command].SetPosition((int)center.X - 150 + joystick * 300, (int)center.Y - 110 + command * 36);
            menuButtons[0].SetPosition((int)center.X - 150, (int)center.Y + 130);
            menuButtons[1].SetPosition((int)center.X + 150, (int)center.Y + 130);
            menuButtons[2].SetPosition((int)center.X, (int)center.Y + 195);
        }

        /// <summary>
        /// The button number mapped to a command of a joystick (0 = player 2, 1 = player 3).
        /// </summary>
        public static int GetMapping(OptionsData options, int joystick, int command)
        {
            // Joystick 0 reads the p1_ fields and joystick 1 the p2_ fields, which belong to
            // players 2 and 3.
            int[] values = joystick == 0
                ? new int[] { options.p1_select, options.p1_action, options.p1_deselect, options.p1_prev, options.p1_next }
                : new int[] { options.p2_select, options.p2_action, options.p2_deselect, options.p2_prev, options.p2_next };
            return values[command];
        }

        public static void SetMapping(OptionsData options, int joystick, int command, int button)
        {
            // The pair is flattened to joystick * 5 + command. For example, joystick 1 with
            // command 3 gives 8, which is p2_prev. An index outside 0 to 9 changes nothing.
            switch (joystick * 5 + command)
            {
                case 0: options.p1_select = button; break;
                case 1: options.p1_action = button; break;
                case 2: options.p1_deselect = button; break;
                case 3: options.p1_prev = button; break;
                case 4: options.p1_next = button; break;
                case 5: options.p2_select = button; break;
                case 6: options.p2_action = button; break;
                case 7: options.p2_deselect = button; break;
                case 8: options.p2_prev = button; break;
                case 9: options.p2_next = button; break;
            }
        }

        void OnClickMapping(object sender, EventArgs e)
        {
            MenuButton b = (MenuButton)sender;
            // Steps one button forward and wraps: a stored 11 becomes (11 + 1) % 12 = 0.
            int next = (GetMapping(Constants.optionsData, b.parameter1, b.parameter2) + 1) % JOYBUTTONS;
            SetMapping(Constants.optionsData, b.parameter1, b.parameter2, next);
            ScreenManager.audiomanager.PlaySound("clicktiny");
        }

        void OnClickAddPlayer(object sender, EventArgs e)
        {
            // The count can rise no further than MAXPLAYERS; a click at the limit only plays the
            // error sound.
            if (Constants.optionsData.playerCount >= Constants.MAXPLAYERS)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            Constants.optionsData.playerCount++;
            ScreenManager.audiomanager.PlaySound("chime");
        }

        void OnClickRemovePlayer(object sender, EventArgs e)
        {
            // At least one player (player 1, on the mouse) always remains.
            if (Constants.optionsData.playerCount <= 1)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            Constants.optionsData.playerCount--;
            ScreenManager.audiomanager.PlaySound("minedelete");
        }

        void OnClickDone(object sender, EventArgs e)
        {
            ScreenManager.audiomanager.PlaySound("whoosh");
            // The options are written out only here. Player-count and mapping changes made on this
            // screen live only in memory until Done or Esc.
            StorageManager.SaveOptions(Constants.optionsData);
            ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (inputManager.PressEsc)
            {
                // Esc takes the same path as Done, so it also saves and exits.
                OnClickDone(null, null);
                return;
            }
            for (int joystick = 0; joystick < 2; joystick++)
                for (int command = 0; command < commandNames.Length; command++)
                {
                    MenuButton b = mapButtons[joystick, command];
                    // Only the joysticks of players that take part can be set up.
                    b.active = joystick + 2 <= Constants.optionsData.playerCount;
                    // Labels show the stored number plus one, so a stored 0 reads as "button 1".
                    // They are rebuilt every frame, so a click shows at once.
                    b.name = string.Format("{0}: button {1}", commandNames[command], GetMapping(Constants.optionsData, joystick, command) + 1);
                    if (b.active)
                        b.UpdateInput(elapsedTime, inputManager);
                }
            // The base class handles menuButtons (add, remove, done) after the mapping buttons
            // have had their input.
            base.UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            // The black backdrop fades in with Transition, from fully clear up to an alpha of 192.
            ScreenManager.drawmanager.DrawFade(Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition));
            Vector2 center = Helpers.GetScreenCenter();
            // The window slides horizontally: Helpers.PopLerp derives the offset from Transition.
            // Its first value would put the window's left edge at the screen's right edge
            // (centre.X - 320 + VideoWidth - (centre.X - 320) = VideoWidth), and it ends at 0.
            Vector2 offset = new Vector2(Helpers.PopLerp(Constants.optionsData.VideoWidth - (center.X - WINDOWWIDTH / 2), -30, 0, Transition), 0);
            ScreenManager.drawmanager.DrawPaper(center.X - WINDOWWIDTH / 2 + offset.X, center.Y - WINDOWHEIGHT / 2, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din036, "PLAYERS", center + offset + new Vector2(0, -WINDOWHEIGHT / 2 + 30), new Color(0, 0, 0, 72), 0, TextAlign.CenterCenter, 1.2f);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, string.Format("Players: {0} (player 1: mouse)", Constants.optionsData.playerCount),
                center + offset + new Vector2(0, -WINDOWHEIGHT / 2 + 80), Color.Black, 0, TextAlign.CenterCenter, 0.7f);
            for (int joystick = 0; joystick < 2; joystick++)
            {
                // A joystick column whose player is not taking part is drawn faint (alpha 64),
                // matching the disabled buttons.
                Color color = joystick + 2 <= Constants.optionsData.playerCount ? Color.Black : new Color(0, 0, 0, 64);
                ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, string.Format("PLAYER {0} (JOYSTICK {1})", joystick + 2, joystick + 1),
                    center + offset + new Vector2(-150 + joystick * 300, -145), color, 0, TextAlign.CenterCenter, 0.7f);
                for (int command = 0; command < commandNames.Length; command++)
                {
                    MenuButton b = mapButtons[joystick, command];
                    // Labels get the same offset as the window so they slide with it. Only active
                    // buttons light up in the UI colour on hover.
                    ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, b.name, new Vector2(b.PositionX, b.PositionY) + offset,
                        b.active && b.IsHovering ? Constants.UICOLOR : color, 0, TextAlign.CenterCenter, 0.6f);
                }
            }
            DrawButtons(elapsedTime, offset);
            // Tooltips are drawn only while this screen is on top, so a screen opened over it does
            // not show them.
            if (ScreenManager.IsTopScreen(this))
                for (int i = 0; i < menuButtons.Length; i++)
                    menuButtons[i].DrawTooltip();
        }
    }
}
