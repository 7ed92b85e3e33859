/*
 * Builds and runs the research store: eight upgrade cards in two rows of four, all bound to one
 * player, plus a DONE button. Input goes to every card each frame, with a short click sound when
 * hover moves to a different card, and Esc or DONE closes the screen and clears the player's
 * new-upgrade alerts. Draw darkens the background with Transition and slides the title, cards and
 * DONE button down from above by one shared offset.
 */
using System;
using System.Linq;
using SFML.Audio;
using SFML.Graphics;

namespace TalnoNo
{
    class StoreScreen: Screen
    {
        private const int ITEMWIDTH = 240;
        private const int ITEMHEIGHT = 280;
        private const int ITEMGAP = 12;

        private Player ownerPlayer;

        private Purchaseable[] purchaseables;
        private MenuButton doneButton;

        /// <summary>
        /// Index of the card that last played the hover sound; starting at 0 means first hovering
        /// card 0 is silent, and moving off all cards does not reset it.
        /// </summary>
        private int lastItem = 0;

        public StoreScreen(Player player)
        {
            transitionOnTime = 0.4f;
            transitionOffTime = 0.2f;

            ownerPlayer = player;

            SFML.Graphics.Vector2 center = Helpers.GetScreenCenter();
            Point centerCoord = new Point((int)center.X, (int)center.Y);

            // A row is 4 * 240 + 3 * 12 = 996 px wide and 480 + 18 = 498 is half of that, so each
            // row is centered horizontally; the top row starts 270 px above center and the second
            // 292 px lower.
            int x = centerCoord.X - 480 - 18;
            int y = centerCoord.Y - 140-130;
            PU_HeliCapacity helicap = new PU_HeliCapacity();
            helicap.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            Purchaseable llamacap = new PU_LlamaCapacity();
            llamacap.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            PU_Barrage barrage = new PU_Barrage();
            barrage.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            PU_Elephantbird elephantbird = new PU_Elephantbird();
            elephantbird.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);


            x = centerCoord.X - 480 - 18;
            y += ITEMHEIGHT + ITEMGAP;
            Purchaseable xpbonus = new PU_XpBonus();
            xpbonus.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            Purchaseable catbird = new PU_Catbird();
            catbird.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            Purchaseable kraken = new PU_Kraken();
            kraken.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);
            x += ITEMWIDTH + ITEMGAP;

            Purchaseable speedBoots = new PU_SpeedBoots();
            speedBoots.SetSize(x, y, ITEMWIDTH, ITEMHEIGHT, player);


            // Array order defines the indexes lastItem tracks; index 0 is the first card of the
            // top row.
            this.purchaseables = new Purchaseable[] {
                helicap,
                llamacap,
                barrage,
                elephantbird,
                xpbonus,
                catbird,
                kraken,
                speedBoots};

            // Runs after every SetSize, so each card's size and player are already set.
            for (int i = 0; i < purchaseables.Length; i++)
            {
                purchaseables[i].Initialize();
            }

            int doneYpos = Constants.optionsData.VideoHeight / 2 + 333;
            // DONE sits 333 px below center but never closer than 25 px to the bottom: at 720 px
            // height it lands at 693, at 600 px at 575.
            doneYpos = Math.Min(Constants.optionsData.VideoHeight - 25, doneYpos);

            doneButton = new MenuButton(Constants.optionsData.VideoWidth / 2, doneYpos, 350, 50, OnClickDone);
            doneButton.name = "DONE";
        }

        public void OnClickDone(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");

            ExitScreen();

            // Cleared after ExitScreen, so the alert list is empty the next time cards read it for
            // their New! badges.
            ownerPlayer.newUpgradeAlert.Clear();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            for (int i = 0; i < purchaseables.Length; i++)
            {
                purchaseables[i].UpdateInput(elapsedTime, inputManager);
                if (purchaseables[i].isHovering && lastItem != i)
                {
                    lastItem = i;
                    Assets.screenManager.audiomanager.PlaySound("clicktiny");
                }
            }
            // Esc closes through the same path as DONE, including the sound and the alert
            // clearing.
            if (inputManager.PressEsc)
            {
                OnClickDone(null, null);
            }

            doneButton.UpdateInput(elapsedTime, inputManager);

        }

        public override void Draw(float elapsedTime)
        {
            Color clrBackground = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 224), Transition);
            ScreenManager.drawmanager.DrawFade(clrBackground);

            ScreenManager.drawmanager.DrawScientists(ownerPlayer.Scientists);

            Vector2 baseY = new Vector2(0, 0);
            // The start value is minus the distance from the title's base line to the screen
            // bottom: at 720 px height, -(720 - 0) = -720, easing to 0.
            baseY.Y = Helpers.PopLerp((Constants.optionsData.VideoHeight - (Constants.optionsData.VideoHeight / 2 - 360)) * -1, 30, 0, Transition);
            Vector2 researchTitle = new Vector2(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2 - 360 + 30) + baseY;
            ScreenManager.drawmanager.DrawString(Assets.Fonts.typolatin045, "NUEVOS AIRES APPLIED RESEARCH", researchTitle, Constants.RESEARCHCOLOR, 0, TextAlign.CenterCenter, 1.1f);

            // Two scientist icons flank the title 285 px to each side, both rotating with
            // worldTimer.
            ScreenManager.drawmanager.Draw(Sprites.scientistIcon, researchTitle + new Vector2(-285, 4), new Color(255, 255, 255, 224), Constants.worldTimer * -0.35f, 1.2f);
            ScreenManager.drawmanager.Draw(Sprites.scientistIcon, researchTitle + new Vector2(285, 4), new Color(255, 255, 255, 224), Constants.worldTimer * -0.35f, 1.2f);

            researchTitle.Y += 29;
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, "DEPARTMENT OF GAMES & THEORY", researchTitle, new Color(192, 192, 212), 0, TextAlign.CenterCenter, 0.6f);

            for (int i = 0; i < purchaseables.Length; i++)
            {
                // Cards are drawn with the same slide offset as the title.
                purchaseables[i].Draw(baseY);
            }

            doneButton.Draw(baseY, 1);

        }
    }
}
