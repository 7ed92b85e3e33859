/*
 * Pages through help for each game level whose help description has ShowHelpScreen set, showing
 * one image and five text lines per page. The constructor collects those descriptions from
 * LevelManager and builds the image and line controls from the first one. LoadResources then loads
 * one texture per description into a parallel list, and Activate resets to the first page. Enter,
 * gamepad A or the next-button handler advance with SelectNextHelpScreen, which stops at the last
 * page, while Escape, B or Back raise GoBackToMainMenu. RenderBackground draws a lavender frame
 * behind the current image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.Graphics;
using Shared.Utils;
using Shared.Input;
using Shared.GUI2D;
using SyrovioSetupInfo;

namespace SyrovioFrontend
{
    public class HelpEnemiesScreen : SyrovioScreen
    {
        /// <summary>
        /// Help descriptions in level order; listImages holds the texture for each at the same
        /// index, or null where loading failed.
        /// </summary>
        List<LevelHelpScreenDesc> listHelpScreens = new List<LevelHelpScreenDesc>();
        List<Texture2D> listImages = new List<Texture2D>();
        /// <summary>
        /// Index of the page on display, into both listHelpScreens and listImages.
        /// </summary>
        int currScreen = 0;

        ShadowTextLabel backLabel;
        ShadowTextLabel nextLabel;
        Button backButton;
        Button nextButton;
        Label image;
        ShadowTextLabel line1;
        ShadowTextLabel line2;
        ShadowTextLabel line3;
        ShadowTextLabel line4;
        ShadowTextLabel line5;

        public HelpEnemiesScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, SyrovioSetupInfo.GameSetupInfo setupInfo, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "How to Play", backgroundScene)
        {
            string font = "Fonts/FrontendMediumFont";

            ShadowTextLabel title = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Enemies Help",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.075f), GUILocation.Center);
            AddControl(title);
            backLabel = new ShadowTextLabel(this, font, "B to Go Back",
                Color.LightBlue, Color.Black, 2, new Vector2(0.25f, 0.9f), GUILocation.Center);
            AddControl(backLabel);
            nextLabel = new ShadowTextLabel(this, font, "A to Next Screen",
                Color.LightBlue, Color.Black, 2, new Vector2(0.75f, 0.9f), GUILocation.Center);
            AddControl(nextLabel);

            // The list must be filled before the page controls are built, since they take their
            // first text from entry 0. With no help pages the image and line controls are not
            // created.
            GenerateListOfScreenDescs();
            if (listHelpScreens.Count > 0)
            {
                string filename = listHelpScreens[0].Image.Filename;
                // Built from the first entry's filename; SelectNextHelpScreen later sets its
                // texture from listImages for each page.
                image = new Label(this, filename, new Vector2(0.5f, 0.3f), GUILocation.Center);
                AddControl(image);
                line1 = new ShadowTextLabel(this, font, listHelpScreens[0].Line1, Color.White, Color.Black, 2, new Vector2(0.5f, 0.55f),
                    GUILocation.Center);
                AddControl(line1);
                line2 = new ShadowTextLabel(this, font, listHelpScreens[0].Line2, Color.White, Color.Black, 2, new Vector2(0.5f, 0.6f),
                    GUILocation.Center);
                AddControl(line2);
                line3 = new ShadowTextLabel(this, font, listHelpScreens[0].Line3, Color.White, Color.Black, 2, new Vector2(0.5f, 0.65f),
                    GUILocation.Center);
                AddControl(line3);
                line4 = new ShadowTextLabel(this, font, listHelpScreens[0].Line4, Color.White, Color.Black, 2, new Vector2(0.5f, 0.7f),
                    GUILocation.Center);
                AddControl(line4);
                line5 = new ShadowTextLabel(this, font, listHelpScreens[0].Line5, Color.White, Color.Black, 2, new Vector2(0.5f, 0.75f),
                    GUILocation.Center);
                AddControl(line5);
            }
        }

        #region Events
        public event ScreenEventDelegate GoBackToMainMenu;
        #endregion

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);
            // Prompt wording follows the active input: keyboard keys, touch, and otherwise gamepad
            // buttons.
            if (inputType == InputType.Keyboard)
            {
                backLabel.Text = "Esc to Go Back";
                nextLabel.Text = "Enter to Next Screen";
            }
            else if (inputType == InputType.Touch)
            {
                backLabel.Text = "Press here to Go Back";
                nextLabel.Text = "Press here to Next Screen";
            }
            else
            {
                backLabel.Text = "B to Go Back";
                nextLabel.Text = "A to Next Screen";
            }

            // SelectNextHelpScreen hides the next prompt on the last page, and only this line
            // shows it again on a new visit.
            nextLabel.Visible = true;
            // Starting at -1 makes the following advance show page 0 each time the screen is
            // activated.
            currScreen = -1;
            SelectNextHelpScreen();
        }

        protected override void RegisterCallbacks()
        {
            InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleased);

            InputManager.AGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
        }

        protected override void UnregisterCallbacks()
        {
            InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleased);

            InputManager.AGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
        }

        public override void LoadResources()
        {
            base.LoadResources();

            // A texture slot is added for every description, null on failure, so listImages stays
            // index-aligned with listHelpScreens. SelectNextHelpScreen reads listImages, so this
            // must run before Activate.
            for (int i = 0; i < listHelpScreens.Count;++i )
            {
                Texture2D tex = null;
                try
                {
                     string  texFilename = listHelpScreens[i].Image.Filename;
                     tex = ContentManager.Load<Texture2D>(texFilename);
                }
                catch (System.Exception ex)
                {
                    // A failed load is logged and the loop goes on with the remaining pages.
                    Log.WriteLine("Error loading image from " + listHelpScreens[i].Image.Filename);
                    Log.WriteLine(ex.ToString());
                }

                listImages.Add(tex);
            }
        }

        private void GenerateListOfScreenDescs()
        {
            LevelManager lm = LevelManager.Instance;
            for (int i = 0; i < lm.TotalGameLevels; ++i)
            {
                // Only levels flagged to show a help screen get a page.
                if (lm.GameLevels[i].HelpScreenDesc.ShowHelpScreen)
                {
                    listHelpScreens.Add(lm.GameLevels[i].HelpScreenDesc);
                }
            }
        }

        private void SelectNextHelpScreen()
        {
            // Advances one page but clamps at the last index. With 3 pages the index goes -1 to 0,
            // 0 to 1, 1 to 2, and then stays at 2. With no pages Min(0, -1) gives -1 and the block
            // below is skipped.
            currScreen = Math.Min(currScreen+1, listHelpScreens.Count - 1);

            if (currScreen >= 0)
            {
                LevelHelpScreenDesc desc = listHelpScreens[currScreen];
                image.Texture = listImages[currScreen];
                // A page whose image failed to load shows no image.
                image.Visible = image.Texture != null;
                line1.Text = desc.Line1;
                line2.Text = desc.Line2;
                line3.Text = desc.Line3;
                line4.Text = desc.Line4;
                line5.Text = desc.Line5;
                // if this is the last help screen then hideout the next screen help text
                if (currScreen == (listHelpScreens.Count-1))
                {
                    nextLabel.Visible = false;
                }
            }
        }

        protected override void RenderBackground(float elapsedInSecs)
        {
            base.RenderBackground(elapsedInSecs);

            // No frame is drawn when the current page has no texture.
            if (image.Texture == null)
                return;
            int width = image.Texture.Width;
            int height = image.Texture.Height;
            // The image position is a fraction of the window, and subtracting half the texture
            // size gives the top-left corner. For example, a 1280x720 window at (0,0), position
            // (0.5, 0.3) and a 200x100 texture give (540, 166).
            int screenX = WindowRect.X + (int)(WindowRect.Width * image.Pos.X) - (width/2);
            int screenY = WindowRect.Y + (int)(WindowRect.Height* image.Pos.Y) - (height/2);

            // Grows the rectangle by 5 pixels on every side to form a border around the image: the
            // example becomes 535, 161 with size 210x110.
            screenX -= 5;
            screenY -= 5;
            width += 10;
            height += 10;

            SpriteBatch.Draw(PlainColorTexture.PlainTexture, new Rectangle(screenX, screenY, width, height), Color.Lavender);
        }

        #region Event Callbacks
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Keys are ignored unless the screen was activated for the keyboard.
            if (activeInputType != InputType.Keyboard)
                return;

            if (args.key == Keys.Escape)
            {
                if (GoBackToMainMenu != null)
                {
                    GoBackToMainMenu(this);
                }
            }
            else if (args.key == Keys.Enter)
            {
                SelectNextHelpScreen();
            }
        }

        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // Acts only when the numeric value of the active input type equals the pad's player
            // index, so other controllers are ignored.
            if ((int)activeInputType != (int)args.playerIndex)
                return;

            if (GoBackToMainMenu != null)
            {
                GoBackToMainMenu(this);
            }
        }

        public void OnGamePadGoToNextHelpScreen(object sender, GamePadEventArgs args)
        {
            if ((int)activeInputType != (int)args.playerIndex)
                return;

            SelectNextHelpScreen();
        }

        /// <summary>
        /// Same effect as Escape, B or Back.
        /// </summary>
        public void OnBackButtonPressed(object sender, System.EventArgs args)
        {
            if (GoBackToMainMenu != null)
            {
                GoBackToMainMenu(this);
            }
        }

        /// <summary>
        /// Same effect as Enter or A, including the clamp at the last page.
        /// </summary>
        public void OnNextButtonPressed(object sender, System.EventArgs args)
        {
            SelectNextHelpScreen();
        }
        #endregion
    }
}
