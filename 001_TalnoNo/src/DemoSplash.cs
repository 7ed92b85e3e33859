/*
 * Shows an end-of-demo upsell screen listing full-game features and offering a buy button. A
 * second button either returns to the title screen or quits the game, chosen by the constructor's
 * gotoTitlescreen flag. The constructor lays out every element once from the current video size.
 * UpdateInput advances a timer that reveals one DemoBlock each time it reaches 1, raising the
 * chime pitch each time. A toggle that swaps the feature list for ReviewBlock quotes only accepts
 * input once every block is revealed. Draw slides each group of elements in from a different side
 * using Transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Holds one quote, wrapped to 520 px with the same font and scale Draw uses. That way the
    /// measured blockHeight matches the rendered text, and DrawReviews can stack blocks by it.
    /// </summary>
    class ReviewBlock
    {
        private const int BLOCKWIDTH = 520;
        public string text ;
        public string reviewer;
        /// <summary>
        /// Pixel height of the wrapped text. Draw places the attribution directly below it, and
        /// DrawReviews uses it to step down to the next block.
        /// </summary>
        public int blockHeight;

        public ReviewBlock(string _text, string _reviewer)
        {
            text = Assets.screenManager.drawmanager.StringWrap(_text, BLOCKWIDTH, Assets.Fonts.dustismoi018, 0.6f);
            reviewer = _reviewer;
            blockHeight = (int)Assets.screenManager.drawmanager.GetStringHeight(text, Assets.Fonts.dustismoi018, 0.6f);
        }

        public void Draw(Vector2 pos)
        {
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, text, pos, Color.Black, 0, TextAlign.leftTop, 0.6f);
            // The attribution is right-aligned at 450 px from the quote's left edge, just under
            // the text, in a different font and a dark red.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, reviewer, pos + new Vector2(450,blockHeight), new Color(140, 10, 10), 0, TextAlign.RightTop, 0.6f);
        }

    }
    class DemoSplash : Screen
    {
        /// <summary>
        /// Progress from 0 to 1 toward revealing the next feature block; it is reset to 0 at each
        /// reveal.
        /// </summary>
        private float demoblockTransition;

        private MenuButton[] buttons;
        private DemoBlock[] demoBlocks;
        private ReviewBlock[] reviewBlocks;
        /// <summary>
        /// Index of the next block to reveal. It reaches demoBlocks.Length once all are shown,
        /// which is also the condition that enables the reviews toggle and its label.
        /// </summary>
        private int currentDemoBlock = 0;
        /// <summary>
        /// Set only for the quit variant; Esc closes the screen only in that case.
        /// </summary>
        private bool isQuitScreen = false;
        private bool drawReviews = false;
        private MenuButton moreButton;
        /// <summary>
        /// Pitch of the next reveal chime, raised by 0.15 per reveal. With eight blocks the pitches
        /// run from 1.0 to 1.0 + 7 × 0.15 = 2.05.
        /// </summary>
        private float sndPitch = 1f;

        public DemoSplash(bool gotoTitlescreen)
        {
            Vector2 middle = Helpers.GetScreenCenter();
            // Bottom buttons sit 300 px below centre but no lower than 25 px above the bottom
            // edge. For example, at a height of 600 the value is min(575, 600) = 575.
            int yy = Constants.optionsData.VideoHeight / 2 + 300;
            yy = Math.Min(Constants.optionsData.VideoHeight - 25, yy);
            // The handler is added below instead of passed here, because it depends on
            // gotoTitlescreen.
            MenuButton mainmenuButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 320, yy, 320, 50, null);
            if (gotoTitlescreen)
            {
                mainmenuButton.onClick += GotoTitlescreen;

            }
            else { mainmenuButton.onClick += QuitGame;
                isQuitScreen = true;
            }
            mainmenuButton.name = "MAYBE LATER";

            // moreButton has no name and is kept out of the buttons array. It is updated and drawn
            // separately, and Draw writes its label itself.
            moreButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 310, Constants.optionsData.VideoHeight / 2 + 130, 300, 36, OnReviews);
            moreButton.playClickSound = true;


            MenuButton buyButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 180, yy, 600, 50, OnBuy);
            buyButton.name = "UNLOCK FULL GAME";


            this.buttons = new MenuButton[] { mainmenuButton,buyButton };


            List<DemoBlock> blocks = new List<DemoBlock>();
            blocks.Add(new DemoBlock("Unlimited gameplay"));
            blocks.Add(new DemoBlock("More mercenaries to unlock and hire"));
            blocks.Add(new DemoBlock("Discover the colossal Mega Zeds"));
            blocks.Add(new DemoBlock("Rescue scientists for upgrades & profit"));
            blocks.Add(new DemoBlock("Nuke Zed with orbital strikes"));
            blocks.Add(new DemoBlock("Create and play your own mods"));
            blocks.Add(new DemoBlock("Share mods via the Online File Share"));
            blocks.Add(new DemoBlock("And more!"));
            this.demoBlocks = blocks.ToArray();

            this.reviewBlocks = new ReviewBlock[] { new ReviewBlock( "\"Atom Zombie Smasher puts a typically fresh spin on the undead, while leaving the developer plenty of room to unleash his unique, blindsiding sense of humour and laudable fondness for surf guitar.\"","-EDGE Magazine" ),
            new ReviewBlock("\"[Teltavel Games] define development independence strictly through their originality, the innateness of creating things featuring tempered mechanics dressed in weird charm.\"","-gameandplayer.net"),
            new ReviewBlock("\"What happens when one of the most exciting indie developers of the moment takes a shot at the zombie survival genre? Atom Zombie Smasher, that's what.\"","-indiegames.com")};

            // Feature blocks start at (10, -180) from centre. Each next block is 35 px lower and 8
            // px further right, which slants the list.
            Vector2 pos = middle + new Vector2(10, -180);
            for (int i = 0; i < demoBlocks.Length; i++)
            {
                demoBlocks[i].position = pos;
                pos.Y += 35;
                pos.X += 8;
            }
            Assets.screenManager.audiomanager.PlaySound("whoosh");
        }

        private void OnReviews(object sender, System.EventArgs e)
        {
            this.drawReviews = !this.drawReviews;
            Assets.screenManager.audiomanager.PlaySound("pageturn");
        }

        private void QuitGame(object sender, System.EventArgs e)
        {
            // Shuts down by calling the screen manager's window-closed handler directly.
            Assets.screenManager.OnClosed(null, null);
        }

        private void GotoTitlescreen(object sender, System.EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("aww");
            // The whole screen stack is cleared before a fresh title screen is pushed.
            this.ScreenManager.KillAllScreens();
            this.ScreenManager.AddScreen(new TitleScreen());
        }

        private void OnBuy(object sender, System.EventArgs e)
        {
            Helpers.OnBuyGame();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {

            // Reveals stop once every block is active. Each time the timer reaches 1, the current
            // block is activated, the index advances and a chime plays at the current pitch.
            if (this.currentDemoBlock <= this.demoBlocks.Length - 1)
            {
                this.demoblockTransition = Helpers.Transition(elapsedTime, demoblockTransition, 0.3f);
                if (this.demoblockTransition >= 1f)
                {
                    this.demoblockTransition = 0f;
                    this.demoBlocks[this.currentDemoBlock].active = true;
                    this.currentDemoBlock++;
                    Assets.screenManager.audiomanager.PlaySound("chime",this.sndPitch);
                    this.sndPitch += 0.15f;
                }
            }
            // Every block is updated each frame, including ones not yet active.
            for (int i = 0; i < demoBlocks.Length; i++)
            {
                this.demoBlocks[i].Update(elapsedTime);
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].UpdateInput(elapsedTime, inputManager);
            }
            // The toggle ignores input until all features are revealed, which is also when Draw
            // starts showing its label.
            if (this.currentDemoBlock >= demoBlocks.Length)
            {
                moreButton.UpdateInput(elapsedTime, inputManager);
            }
            // On the title-screen variant, Esc does nothing and the player must use a button.
            if (this.isQuitScreen && inputManager.PressEsc)
            {
                ExitScreen(); 
            }

        }

        public override void Draw(float elapsedTime)
        {
            // The fade colour is based on white, and the same colour tints the sprite drawn below.
            Color black = Helpers.fadeColor(Color.White, Transition);
            Assets.screenManager.drawmanager.DrawFade(black);

            Vector2 middle = Helpers.GetScreenCenter();
            Vector2 offset = new Vector2(0, 0);

            // Each group resets offset and gets its own PopLerp call, so the sprite and the
            // feature list slide horizontally while the title and footer slide vertically.
            offset.X += Helpers.PopLerp(-400, 50, 0, Transition);

            Assets.screenManager.drawmanager.Draw(Sprites.loading, middle + new Vector2(-220, -30) + offset, black, Helpers.Pulse(0.01f, 2), 1.1f);

            //Title text
            offset = new Vector2(0, 0);
            offset.Y += Helpers.PopLerp(-300, 50, 0, Transition);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, string.Format("Well done, {0}", Constants.profileData.name), middle + new Vector2(0, -325) + new Vector2(0, Helpers.Pulse(3f, 4f)) + offset, new Color(140, 10, 10), 0f, TextAlign.CenterCenter, 1.5f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "The Demo may be over... but Zed is still on the warpath!", middle + new Vector2(0, -285) + new Vector2(0, Helpers.Pulse(1, 4f)) + offset, new Color(128, 128, 128), 0, TextAlign.CenterCenter, 1.2f);

            //Demo blocks
            offset = new Vector2(0, 0);
            offset.X += Helpers.PopLerp(200, -50, 0, Transition);

            if (!drawReviews)
            {
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "What's in the full game?", middle + new Vector2(-40, -220) + offset, Color.Black, 0, TextAlign.leftTop, 1.2f);
            }

            // The toggle label is drawn at moreButton's position and names the panel not currently
            // shown. It turns brighter red and grows from 0.9 to 1.0 while hovered.
            if (this.currentDemoBlock >= demoBlocks.Length)
            {
                Color hovercolor = !moreButton.IsHovering ? new Color(140, 10, 10) : Color.Red;
                float s = !moreButton.IsHovering ? 0.9f : 1f;
                string str = !drawReviews ? "...what's the word?" : "What's in the full game?";
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi027, str, new Vector2(moreButton.PositionX, moreButton.PositionY), hovercolor, 0, TextAlign.CenterCenter, s);
            }
            // The feature list and the quotes occupy the same area, so only one of them is drawn.
            if (!drawReviews)
            {
                for (int i = 0; i < demoBlocks.Length; i++)
                {
                    this.demoBlocks[i].Draw(offset);
                }
            }
            else { this.DrawReviews(); }

            offset = new Vector2(0, 0);
            offset.Y += Helpers.PopLerp(200, -50, 0, Transition);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "Visit blendogames.example for more information", middle + new Vector2(0, 205) + new Vector2(0, Helpers.Pulse(2f, 4f)) + offset, new Color(192, 192, 192), 0, TextAlign.CenterCenter, 1.2f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "Available on PC, Mac, and Linux. Unlock the full game today!", middle + new Vector2(0, 240) + new Vector2(0, Helpers.Pulse(4, 4f)) + offset, new Color(128, 128, 128), 0, TextAlign.CenterCenter, 1.2f);

            // The bottom buttons share the footer's vertical slide offset.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Draw(offset, 1f);
            }
        }

        /// <summary>
        /// Stacks the quotes starting at (width/2 - 40, height/2 - 240). Each next block starts its
        /// text height plus 60 px lower, leaving room for the attribution line. No slide offset is
        /// applied.
        /// </summary>
        private void DrawReviews()
        {
            Vector2 pos = new Vector2(Constants.optionsData.VideoWidth / 2 - 40, Constants.optionsData.VideoHeight / 2 - 240);
            for (int i = 0; i < this.reviewBlocks.Length; i++)
            {
                this.reviewBlocks[i].Draw(pos);
                pos.Y += this.reviewBlocks[i].blockHeight;
                pos.Y += 60;
            }

        }


    }
}
