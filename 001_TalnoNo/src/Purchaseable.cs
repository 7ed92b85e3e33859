/*
 * Represents one upgrade card in the research store: it draws its level, description and cost,
 * tracks hover with an easing value, and spends the owner's scientists through a BUY button.
 * SetSize must come first, since it fixes the card rectangle, creates the button and binds the
 * player that the other methods read. Buying checks the level cap and funds, then deducts the
 * price, logs, raises the player's level for upgradeType and calls the virtual Initialize so a
 * subclass can refresh its per-level data.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class Purchaseable
    {
        private int posX, posY, height, width;
        protected UpgradeType upgradeType;
        protected string name;
        protected string description;
        protected int price;
        /// <summary>
        /// Its length sets the level cap checked by IsPurchaseable, and it is handed to the player
        /// on each purchase.
        /// </summary>
        protected int[] costArray;

        private MenuButton buyButton;
        protected Player ownerPlayer;

        private bool showNewAlert;
        public bool isHovering;

        private float hoverTransition = 0;
        public float HoverTransition
        { get { return hoverTransition; } }

        public Purchaseable()
        {

        }

        public void SetSize(int x, int y, int wid, int hei, Player player)
        {
            posX = x;
            posY = y;
            width = wid;
            height = hei;

            // Button is centered horizontally on the card, 32 px above its bottom edge.
            buyButton = new MenuButton(posX + width/2, posY + height - 32, 210, 50, OnBuy);
            buyButton.name = "BUY";

            this.ownerPlayer = player;
        }

        protected virtual bool IsLocked()
        {
            return false;
        }

        /// <summary>
        /// Buying stops once the current level reaches the last index: with four costs, levels 0 to
        /// 2 can be bought and level 3 is the maximum.
        /// </summary>
        protected virtual bool IsPurchaseable()
        {
            if (this.ownerPlayer.UpgradeArray(upgradeType) >= costArray.Length - 1)
            {
                return false;
            }
            return true;
        }

        public virtual void Initialize()
        {

        }

        protected void SetupData()
        {

            // Wraps to the card width less 30 px, so SetSize has to run first; each call rewraps
            // whatever text description already holds.
            description = Assets.screenManager.drawmanager.StringWrap(description, width - 30, Assets.Fonts.share018, 0.6f);
                
            for (int i = 0; i < ownerPlayer.newUpgradeAlert.Count; i++)
            {
                // Any matching entry in the player's alert list turns on the New! badge; nothing
                // here turns it off.
                if (ownerPlayer.newUpgradeAlert[i] == upgradeType)
                {
                    this.showNewAlert = true;
                }
            }
        }

        public void OnBuy(object sender, EventArgs e)
        {
            // Maxed-out upgrades ignore the click silently; only a shortfall of scientists shows a
            // popup.
            if (!IsPurchaseable()) { return; }

            if (ownerPlayer.Scientists < this.price)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                string title = "INSUFFICIENT SCIENTISTS";
                string notEnough = "It costs " + this.price + " scientists to develop this technology. You currently have " + ownerPlayer.Scientists + " scientists.\n\nOnward and upward, commander: rescue more scientists.";
                Assets.screenManager.AddScreen(new Popup(title, notEnough));
            }
            else
            {
                OnPurchase();
            }
        }

        public virtual void OnPurchase()
        {
            Assets.screenManager.audiomanager.PlaySound("cashregister");
            // Scientists are deducted by adding a negative price, then the log entry is written
            // and the level raised; Initialize runs last so data based on the new level is
            // rebuilt.
            ownerPlayer.AddScientists(-this.price);

            string message = "RESEARCH LAB\n" + this.name + " upgrade.\n\n";
            ownerPlayer.AddLog(message);
            ownerPlayer.UpgradeIncrease(this.upgradeType, costArray);
            Initialize();
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Locked cards take no hover and pass no input to the BUY button, so they cannot be
            // bought.
            if (IsLocked())
            {
                return;
            }

            // Strict bounds, so the card's edge pixels don't count as hovering; the test uses the
            // positions given to SetSize.
            if (inputManager.MousePos.X > posX && inputManager.MousePos.X < posX + width
                && inputManager.MousePos.Y > posY && inputManager.MousePos.Y < posY + height)
            {
                // Hover eases in at rate 0.2 and out at -0.25 through Helpers.Transition.
                hoverTransition = Helpers.Transition(elapsedTime, hoverTransition, 0.2f);
                isHovering = true;
            }
            else
            {
                hoverTransition = Helpers.Transition(elapsedTime, hoverTransition, -0.25f);
                isHovering = false;
            }

            buyButton.UpdateInput(elapsedTime, inputManager);
        }

        protected void NoMoreUpgradesAvailable()
        {
            description = "No more upgrades available.";
            // Rewrapping the replaced text also re-checks the alert list for the badge.
            SetupData();
        }

        public void Draw(Vector2 offset)
        {
            int x = posX + (int)offset.X;
            int y = posY + (int)offset.Y;

            // Locked cards draw only a darkened, inset paper with a faint question mark whose
            // rotation pulses, and skip everything else.
            if (IsLocked())
            {
                Assets.screenManager.drawmanager.DrawPaper(x + 10, y + 10, width - 20, height - 20, Helpers.Lerp(Constants.PAPERCOLOR, Color.Black, 0.4f));

                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, "?", 
                    new Vector2(x + width / 2, y + height / 2), new Color(0, 0, 0, 36), Helpers.Pulse(0.1f, 4), TextAlign.CenterCenter, 3);
                return;
            }

            Assets.screenManager.drawmanager.DrawPaper(x, y, width, height, Constants.PAPERCOLOR);

            // Shown level is one-based: stored level 0 reads as name followed by 1.
            string levelString = name + " " + (this.ownerPlayer.UpgradeArray(upgradeType) + 1);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, levelString,
                new Vector2(x + width / 2, y + 20), new Color(90, 70, 0), 0, TextAlign.CenterCenter, 0.7f);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, description,
                new Vector2(x + width / 2 + 5, y + 50), new Color(0, 0, 0, 212), 
                0, TextAlign.CenterCenter, 0.6f);

            // Maxed cards stop after the description: no cost lines, badge or BUY button.
            if (!IsPurchaseable())
            {
                return;
            }


            bool adequateFunds = ownerPlayer.Scientists >= this.price;

            // The "You have:" line and the BUY button appear only while hovering or fading out,
            // faded by hoverTransition.
            if (hoverTransition > 0)
            {
				DrawCostLine(new Vector2(x + width / 2, y + height - 100),
					"You have:",
					ownerPlayer.Scientists,
					adequateFunds, hoverTransition);
            }

            DrawCostLine(new Vector2(x + width / 2, y + height - 70),
                "Cost:",
                this.price,
                adequateFunds, 1f);

            if (showNewAlert)
            {
                Vector2 lensPos = new Vector2(x + 16, y + 16);
                lensPos.Y += Helpers.Pulse(2, 4);
                Assets.screenManager.drawmanager.Draw(Sprites.particles.lightFlare, lensPos, Color.White, Constants.worldTimer * -0.5f, 0.75f, BlendMode.Add);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle40, lensPos, Helpers.Lerp(Constants.RESEARCHCOLOR, Color.Black, 0.5f), 0, 1.05f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle40, lensPos, Constants.RESEARCHCOLOR, 0, 0.9f);

                Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, 
                    "New!", lensPos + new Vector2(-3, -6), 
                    Color.White, new Color(0, 0, 0, 128), 0.5f,
                    TextAlign.CenterCenter, 0.8f);
            }

            if (hoverTransition > 0)
            {
                buyButton.Draw(new Vector2(0, 0), hoverTransition);
            }
        }

        /// <summary>
        /// The amount turns red when funds are short, while the label stays translucent black; the
        /// label ends 16 px left of pos, the scientist icon sits at pos, and the amount starts 14
        /// px right.
        /// </summary>
        private void DrawCostLine(Vector2 pos, string textLabel, int amount, bool adequateFunds, float transition)
        {
			Color color = (adequateFunds == false) ?
	            new Color(192, 0, 0) :
	            new Color(0, 0, 0, 192);
			color = Helpers.fadeColor(color, transition);

			Color hPColor = Helpers.fadeColor(new Color(0, 0, 0, 192), transition);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, textLabel, 
                pos + new Vector2(-16, -3), hPColor, 0, TextAlign.RightCenter, 0.6f);

            Assets.screenManager.drawmanager.DrawScientistIcon(pos, transition);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, amount.ToString(), 
                pos + new Vector2(14, -3), color, 0, TextAlign.leftCenter, 0.8f);
        }
    }
}
