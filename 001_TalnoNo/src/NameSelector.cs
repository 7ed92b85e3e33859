/*
 * Offers a modal choice of team name: three generated squad names plus a custom-name entry, laid
 * out as buttons below screen center. Picking a generated name puts it in GenericArgs.string01 and
 * passes it through OnConfirm to the caller's handler, then the screen exits. The custom entry
 * instead pushes a NameCustomizer wired to the same OnConfirm, so both routes end in one callback.
 * Draw slides the paper window up from below as Transition grows.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class NameSelector : MenuScreen
    {
        /// <summary>
        /// Inserted into both the drawn title and the custom-name prompt, as in "Name of {type}
        /// team:".
        /// </summary>
        private string nameType;

        public NameSelector(string type, EventHandler<GenericArgs> doneEvent)
        {
            onDone = doneEvent;
            nameType = type;

            Vector2 screenCenter = Helpers.GetScreenCenter();
            int buttonWidth = 500;
            int buttonHeight = 40;

            int positionY = 100;

            // Generated-name buttons sit 100, 140 and 180 px below center; the custom button
            // leaves an extra 20 px gap and sits at 240.
            MenuButton btnName1 = new MenuButton((int)screenCenter.X, (int)screenCenter.Y + positionY, buttonWidth, buttonHeight, OnChooseName);
            btnName1.name = Assets.screenManager.namegenerator.GenerateSquadName();

            MenuButton btnName2 = new MenuButton((int)screenCenter.X, (int)screenCenter.Y + positionY + 40, buttonWidth, buttonHeight, OnChooseName);
            btnName2.name = Assets.screenManager.namegenerator.GenerateSquadName();

            MenuButton btnName3 = new MenuButton((int)screenCenter.X, (int)screenCenter.Y + positionY + 80, buttonWidth, buttonHeight, OnChooseName);
            btnName3.name = Assets.screenManager.namegenerator.GenerateSquadName();

            MenuButton btnCustomName = new MenuButton((int)screenCenter.X, (int)screenCenter.Y + positionY + 140, buttonWidth, buttonHeight, OnCustomName);
            btnCustomName.name = "Custom name";

            menuButtons = new MenuButton[4] { btnName1, btnName2, btnName3, btnCustomName };
        }

        private event EventHandler<GenericArgs> onDone;
        /// <summary>
        /// Ignores the sender and takes the last button reporting IsHovering; with no hovered
        /// button nothing is confirmed.
        /// </summary>
        private void OnChooseName(object sender, EventArgs e)
        {
            int buttonHilighted = -1;
            for (int i = 0; i < menubuttons.Length; i++)
            {
                if (menuButtons[i].IsHovering)
                {
                    buttonHilighted = i;
                }
            }

            if (buttonHilighted < 0) { return; }

            GenericArgs newE = new GenericArgs();
            newE.string01 = menuButtons[buttonHilighted].name;

            OnConfirm(this, newE);
        }

        private void OnCustomName(object sender, EventArgs e)
        {
            string customizableName = string.Format("Name of {0} team:", nameType);

            this.ScreenManager.AddScreen(new NameCustomizer(customizableName, OnConfirm, null));
        }

        /// <summary>
        /// Shared by the generated-name buttons and the NameCustomizer, so either way the caller
        /// receives the name in GenericArgs and this selector closes.
        /// </summary>
        private void OnConfirm(object sender, GenericArgs e)
        {
            if (onDone == null) { return; }
            onDone(this, e);

            ExitScreen();
        }

        public override void Draw(float elapsedTime)
        {
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), Transition));

            Vector2 screenCenter = Helpers.GetScreenCenter();

            int windowWidth = 600;
            int windowHeight = 590;
            Vector2 shrinkingOffset = new Vector2();
            // At Transition 0 the offset puts the window's top edge (center.Y - 295) exactly at
            // the bottom of the screen; it shrinks to 0 when fully shown.
            shrinkingOffset.Y = Helpers.Lerp(Constants.optionsData.VideoHeight - (screenCenter.Y - windowHeight / 2), 0, Transition);
            screenCenter += shrinkingOffset;

            Vector2 menuTopLeft = screenCenter + new Vector2(windowWidth / -2, windowHeight / -2);

            Assets.screenManager.drawmanager.DrawPaper(menuTopLeft.X, menuTopLeft.Y, windowWidth, windowHeight, Constants.PAPERCOLOR);

            // Horizontally centered, 350 px below the window top, i.e. center + 55, which places
            // the title above the first button at center + 100.
            Vector2 menuTitleRightCenter = menuTopLeft + new Vector2(windowWidth / 2, 350);

            string menuTitle = string.Format("The {0} team answered to only one name:", nameType);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, menuTitle, menuTitleRightCenter, Color.Black, 0f, TextAlign.CenterCenter, 0.65f);

            for (int i = 0; i < menubuttons.Length; i++)
            {
                Vector2 buttonPos = new Vector2(menuButtons[i].PositionX, menuButtons[i].PositionY);
                // Button hit-test positions stay fixed; only the drawn text follows the sliding
                // window.
                buttonPos += shrinkingOffset;
                Color buttonColor = (menuButtons[i].IsHovering) ? Constants.RESEARCHCOLOR : Color.Black;
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran027, menubuttons[i].name, buttonPos, buttonColor, 0, TextAlign.CenterCenter, 0.7f);
            }
        }
    }
}
