#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Shared.GUI2D;
using Shared.Input;
using Shared.Utils;
using SyrovioSetupInfo;

#endregion

namespace SyrovioFrontend
{
    /// <summary>
    /// Level selector control that allows the player to scroll 
    /// through the levels he/she can playe in the adventure mode.
    /// </summary>
    public class LevelSelectorControl : BasicControl
    {
        #region Constants

        /// <summary>
        /// Seconds a gamepad direction must stay held before the selection steps again, so holding
        /// left or right repeats about twice per second.
        /// </summary>
        public const float TimePressingDirToChangeFocus = 0.5f;
        /// <summary>
        /// Upper bound, in level sets per second, on the carousel's spring velocity, so a jump from
        /// the last set to the first still animates at a bounded speed.
        /// </summary>
        public const float MaxMovementVelocity = 10.0f;

        #endregion

        #region Attributes

        /// <summary>
        /// Must be set before Activate, which asserts it and whose input type has to match the one
        /// passed in.
        /// </summary>
        SyrovioSetupInfo.UserInfo userInfo; //the player who has selected the level

        private int selectionIndex = 0; /* The index of the selected level set */
        string fontName;
        SpriteFont font; /* used to draw texts */
        Vector2 center; //center of the control
        Vector2 size; //size of the control
        
        Texture2D lockedImage; /* the image of a locked level */
        Texture2D noTextureImage; /* a texture to be displayed when there is no texture*/
        int numLevelSets; /* number of level sets */
        Texture2D[] levelSetImages; /* the images of the level sets */

        //Animation variables
        float movementPos; /* position changing according to animation, between 0 and numLevelSets */
        /// <summary>
        /// Level sets per second, signed: positive moves toward higher indices.
        /// </summary>
        float movementVel; /* velocity of the animation */

        /// <summary>
        /// Time the current gamepad direction has been held. Zero means the next held frame changes
        /// the selection, which is how the first press acts at once.
        /// </summary>
        float timerPressingLeftRightDir = 0.0f;

        

        #endregion

        #region Functions

        /// <summary>
        /// Uses a non-selected scale of 0.2 and a gap of 0.01 between images, both as fractions of
        /// the screen.
        /// </summary>
        public LevelSelectorControl(Screen screen, string fontName,
                                    Vector2 centerPos, Vector2 size)
            : base(screen)
        {
            this.fontName = fontName;
            this.center = centerPos;
            this.size = size;
            this.NotSelectedScale = 0.2f;
            this.DistBetweenImages = 0.01f;
            this.TextColor = Color.LightBlue;
            this.SelImageColor = Color.White;
            this.NonSelImageColor = Color.LightGray;
            this.GameMode = GameType.NormalGame;
        }

        public LevelSelectorControl(Screen screen, string fontName,
                                    Vector2 centerPos, Vector2 size, float notSelectedScale, float distBetweenImages)
            : base(screen)
        {
            this.fontName = fontName;
            this.center = centerPos;
            this.size = size;
            this.NotSelectedScale = notSelectedScale;
            this.DistBetweenImages = distBetweenImages;
            this.TextColor = Color.LightBlue;
            this.SelImageColor = Color.White;
            this.NonSelImageColor = Color.LightGray;
            this.GameMode = GameType.NormalGame;
        }

        /// <summary>
        /// Raised with null arguments each time keyboard or gamepad input moves the selection.
        /// Setting SelectionIndex directly does not raise it.
        /// </summary>
        OnSelectedElemChange selectedLevelChanged;
        public event OnSelectedElemChange SelectedLevelChangedEvent
        {
            add
            {
                
                // Lock-free add: retry the combine until no other thread has replaced the delegate
                // between the read and the swap.
                OnSelectedElemChange origHandler = selectedLevelChanged;
                OnSelectedElemChange curHandler;
                do
                {
                    curHandler = origHandler;
                    OnSelectedElemChange newHandler = (OnSelectedElemChange)Delegate.Combine(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<OnSelectedElemChange>(ref selectedLevelChanged, newHandler, curHandler);
                } while (origHandler != curHandler);

            }
            remove
            {
                // Lock-free remove, with the same retry rule as add.
                OnSelectedElemChange origHandler = selectedLevelChanged;
                OnSelectedElemChange curHandler;
                do
                {
                    curHandler = origHandler;
                    OnSelectedElemChange newHandler = (OnSelectedElemChange)Delegate.Remove(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<OnSelectedElemChange>(ref selectedLevelChanged, newHandler, curHandler);
                } while (origHandler != curHandler);
            }
        }

        #region Properties

        public SyrovioSetupInfo.UserInfo User
        {
            get { return this.userInfo; }
            set { this.userInfo = value; }
        }

        /// <summary>
        /// Indexed by level set. Sets past the end of this list are shown as "Chapter N", counting
        /// from 1.
        /// </summary>
        public static string[] ChapterNames = { "Shallow Waters", "Reef Ahead", "Underwater Volcano", "Artic Fire", "The Abyss" , "Bonus Levels"};

        /// <summary>
        /// Gets or sets the position of the center of the control.
        /// </summary>
        public Vector2 Center
        {
            get { return this.center; }
            set { this.center = value; }
        }

        /// <summary>
        /// Gets or sets the size of the control.
        /// </summary>
        public Vector2 Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        /// <summary>
        /// Gets the selected index
        /// </summary>
        public int SelectionIndex
        {
            get { return this.selectionIndex; }
            // Values outside 0..numLevelSets-1 are ignored. Before LoadResources numLevelSets is
            // 0, so every value is ignored.
            set
            {
                if ((value >= 0) && (value < numLevelSets))
                {
                    this.selectionIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the text being displayed.
        /// </summary>
        public Color TextColor
        {
            get;
            set;

        }

        /// <summary>
        /// Gets or sets the color of the level set image that is highlighted (selected).
        /// </summary>
        public Color SelImageColor
        {
            get;
            set;
        }

        public Color NonSelImageColor
        {
            get;
            set; 
        }

        /// <summary>
        /// Gets or sets the distance (in percentage of the screen) between two level sets.
        /// </summary>
        public float DistBetweenImages
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the scale factor of a level set that is not selected.
        /// </summary>
        public float NotSelectedScale
        {
            get;
            set;
        }

        public GameType GameMode
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Loads the graphical resources
        /// </summary>
        public override void LoadResources()
        {
            //load the basic resources for the control
            this.font = screen.ContentManager.Load<SpriteFont>(this.fontName);
            this.lockedImage = screen.ContentManager.Load<Texture2D>("Frontend/Labels/locked");
            this.noTextureImage = screen.ContentManager.Load<Texture2D>("Common/MissingTexture");

            //find how many level sets are there
            LevelManager lvlMgr = LevelManager.Instance;
            System.Diagnostics.Debug.Assert(lvlMgr != null && (lvlMgr.GameLevels.Count > 0), "Error! no levels present!");
            // Images are loaded only once, and only the first level is checked to decide whether
            // that has happened.
            if (lvlMgr.GameLevels[0].FrontendImage == null)
            {
                lvlMgr.LoadLevelImages(screen.ContentManager);
            }

            int numLevels = lvlMgr.GameLevels.Count;
            // Levels are grouped nine per set, rounding up. For example, 20 levels give 3 sets,
            // with the last set holding 2 levels.
            this.numLevelSets = (numLevels % 9 != 0) ? (numLevels / 9 + 1) : (numLevels / 9);

            //load the images of the level sets
            this.levelSetImages = new Texture2D[numLevelSets];
            for (int setIndex = 0; setIndex < numLevelSets; setIndex++)
            {
                try
                {
                    // Each set's image asset is named by its zero-based index. A set with no asset
                    // falls back to the missing-texture image rather than failing the load.
                    this.levelSetImages[setIndex] = this.screen.ContentManager.Load<Texture2D>("Frontend/LevelSetImages/LevelSet_" + setIndex);
                }
                catch (Exception)
                {
                    this.levelSetImages[setIndex] = this.noTextureImage;
                }
            }
        }

        /// <summary>
        /// Register the callbacks.
        /// </summary>
        public override void RegisterCallbacks()
        {
            this.screen.InputManager.KeyReleasedEvent += this.OnKeyReleasedEvent;
            this.screen.InputManager.GamePadUpdateEvent += this.OnGamepadUpdateEvent;
        }

        /// <summary>
        /// Un-registers the callbacks
        /// </summary>
        public override void UnregisterCallbacks()
        {
            this.screen.InputManager.KeyReleasedEvent -= this.OnKeyReleasedEvent;
            this.screen.InputManager.GamePadUpdateEvent -= this.OnGamepadUpdateEvent;
        }

        /// <summary>
        /// Activates the control.
        /// </summary>
        public override void Activate(InputType inputType)
        {
            System.Diagnostics.Debug.Assert(this.User != null && this.User.InputType == inputType,
                        "Have you forgotten to set up the user before activating this control?");
            this.active = true;
            this.inputType = inputType;

            // Snapping movementPos to the selection makes the control open without animating in
            // from an old position.
            this.SelectLastUnlockedLevel();
            this.movementPos = this.selectionIndex;

            this.RegisterCallbacks();
        }


        /// <summary>
        /// Deactivates the control.
        /// </summary>
        public override void Deactivate()
        {
            this.active = false;
            this.UnregisterCallbacks();
        }

        /// <summary>
        /// Finds the last level that the player can play, and selects that one.
        /// </summary>
        private void SelectLastUnlockedLevel()
        {
            // A set counts as unlocked when its first level (index setIndex*9) is unlocked. The scan
            // stops at the first locked set, so a later unlocked set is never chosen. If set 0 is
            // locked, the previous selectionIndex is kept.
            for (int setIndex = 0; setIndex < numLevelSets; setIndex++)
            {
                int idx = setIndex * 9;
                if (!User.IsLevelUnlocked(LevelManager.Instance.GameLevels[idx].Name, GameMode))
                {
                    break;
                }
                else
                {
                    this.selectionIndex = setIndex;
                }
            }
        }


        /// <summary>
        /// Updates the control
        /// </summary>
        /// <param name="elapsedInSecs">Time elapsed since the last frame was drawn</param>
        public override void Update(float elapsedInSecs)
        {
            //update the animation between levels
            if (this.movementPos != this.selectionIndex)
            {
                float distance = this.selectionIndex - this.movementPos;
                // Within 0.01 the position snaps to the target. The spring step below still runs
                // this frame, but the distance is now zero.
                if (Math.Abs(distance) < 0.01f)
                {
                    this.movementPos = this.selectionIndex;
                    this.movementVel = 0.0f;
                }

                //Spring operator
                float aWeight = 8.0f * distance - this.movementVel;
                this.movementVel += 7.0f * aWeight * elapsedInSecs;
                this.movementVel = MathHelper.Clamp(this.movementVel, -MaxMovementVelocity, MaxMovementVelocity);

                this.movementPos += this.movementVel * elapsedInSecs;

                float distanceAfter = this.selectionIndex - this.movementPos;
                // A sign change means this step overshot the target. It snaps to the target so the
                // carousel never oscillates past it.
                if (distance * distanceAfter < 0)
                {
                    this.movementPos = this.selectionIndex;
                    this.movementVel = 0.0f;
                }
            }
        }


        /// <summary>
        /// Renders the control
        /// </summary>
        /// <param name="elapsedInSecs">Time elapsed since the last frame was drawn</param>
        public override void Render(float elapsedInSecs)
        {
            int highlightIndex, secondHighlightIndex;
            // The two sets nearest the animated position are drawn last, so they appear on top of
            // the others.
            GetHighlightIndexes(out highlightIndex, out secondHighlightIndex);

            //draw the images before
            for (int setIndex = 0; setIndex < this.numLevelSets; setIndex++)
            {
                //skip the images that are highlighted for last
                if (setIndex == highlightIndex || setIndex == secondHighlightIndex)
                {
                    continue;
                }

                RenderLevelSetImage(setIndex, NotSelectedScale);
            }

            //draw the image that has the second highlight
            if (secondHighlightIndex >= 0 && secondHighlightIndex < this.numLevelSets)
            {
                float distToPos = Math.Abs(secondHighlightIndex - this.movementPos);
                //We clamp this value to 1.0 so that we can calculate how much we need to scale the image.
                distToPos = MathHelper.Clamp(distToPos, 0.0f, 1.0f);
                //Also we want to increase the image to the SelectedScale = 1.0 the closer it is to the selected position that is being shown.
                float scale = 1.0f - distToPos + distToPos * NotSelectedScale;
                RenderLevelSetImage(secondHighlightIndex, scale);
            }

            //draw the currently highlighted image so that it appears in foreground
            if (highlightIndex >= 0 && highlightIndex < this.numLevelSets)
            {
                float distanceToPosition = Math.Abs(highlightIndex - this.movementPos);
                //We clamp this value to 1.0 so that we can calculate how much we need to scale the image.
                distanceToPosition = MathHelper.Clamp(distanceToPosition, 0.0f, 1.0f);
                //Also we want to increase the image to the SelectedScale = 1.0 the closer it is to the selected position that is being shown.
                float scale = 1.0f - distanceToPosition + distanceToPosition * NotSelectedScale;
                RenderLevelSetImage(highlightIndex, scale);
                
            }

            RenderLevelSetName();
        }

        /// <summary>
        /// Starts at 0 and checks each later set's last level (setIndex*9-1, which is also the last
        /// level of the set before it). It keeps advancing while that level has a nonzero best
        /// score in the given mode.
        /// </summary>
        public void SelectLastLevelWithScore(GameType gameMode)
        {
            selectionIndex = 0;
            for (int setIndex = 1; setIndex < numLevelSets; setIndex++)
            {
                int idx = setIndex * 9 - 1;
                // GameLevels must hold at least numLevelSets*9-9 levels for this index to be
                // valid.
                LevelUserRecords userRecords = User.GetLevelInfo(LevelManager.Instance.GameLevels[idx].Name);
                if (gameMode == GameType.NormalGame && userRecords.BestScoreNormal == 0)
                    break;
                if (gameMode == GameType.TimeTrial && userRecords.BestScoreTimeTrial == 0)
                    break;
                if (gameMode == GameType.CoopGame && userRecords.BestScoreCoop == 0)
                    break;
                this.selectionIndex = setIndex;
            }
        }


        /// <summary>
        /// Gets the indexes of the level sets to highlight.
        /// </summary>
        /// <param name="highlightIndex">Index of the level set to highlight the most.</param>
        /// <param name="secondHighlightIndex">Index of the level set to highlight in second place. It can be negative.</param>
        private void GetHighlightIndexes(out int highlightIndex, out int secondHighlightIndex)
        {
            // Exact equality holds only after Update has snapped movementPos to an integer. At
            // that point there is a single highlight.
            float fractionalPart = this.movementPos % 1.0f;
            bool onPosition = (fractionalPart == 0.0f);
            if (onPosition)
            {
                highlightIndex = (int)this.movementPos;
                secondHighlightIndex = -1;
            }
            else if (fractionalPart >= 0.5f)
            {
                secondHighlightIndex = (int)this.movementPos;
                highlightIndex = secondHighlightIndex + 1;
            }
            else
            {
                highlightIndex = (int)this.movementPos;
                secondHighlightIndex = highlightIndex + 1;
            }
        }


        /// <summary>
        /// Gets the position for the image of a level set, according to the animation that is being done.
        /// </summary>
        /// <param name="index">The level set index</param>
        private Vector2 GetPosForLevelImage(int index)
        {
            // The spacing between neighbouring images is one non-selected image width plus the
            // gap, in screen fractions.
            float imageSpacing = this.NotSelectedScale * this.size.X + this.DistBetweenImages;

            float distance = index - this.movementPos;
            float incrPos = 0.0f;
            // Up to 0.2 of the screen width is added on each side, so the selected image keeps
            // room for its larger size. Images farther than one step away get the full offset.
            if (distance < 0)
            {
                incrPos = Math.Max(-1.0f, distance);
            }
            else
            {
                incrPos = Math.Min(1.0f, distance);
            }
            Vector2 drawPos = center + new Vector2(distance * imageSpacing + incrPos * 0.2f, 0);
            return drawPos;
        }


        /// <summary>
        /// Renders the image of a level set, given its index.
        /// The image will appear on the place according to this.movementPos value.
        /// </summary>
        /// <param name="levelSetIndex">The level set index</param>
        /// <param name="scale">The scale factor of the image</param>
        private void RenderLevelSetImage(int levelSetIndex, float scale)
        {
            System.Diagnostics.Debug.Assert((levelSetIndex < numLevelSets), "Index out of range!");

            // The size and position are fractions of WindowRect, converted to pixels and centred
            // on drawPos.
            int width = (int)(scale * size.X * this.screen.WindowRect.Width);
            int height = (int)(scale * this.size.Y * this.screen.WindowRect.Height);

            Vector2 drawPos = GetPosForLevelImage(levelSetIndex);
            int ini_x = this.screen.WindowRect.X + (int)(drawPos.X * screen.WindowRect.Width) - width / 2;
            int ini_y = this.screen.WindowRect.Y + (int)(drawPos.Y * screen.WindowRect.Height) - height / 2;

            this.screen.SpriteBatch.Draw(this.levelSetImages[levelSetIndex],
                                         new Rectangle(ini_x, ini_y, width, height),
                                         Color.White);

            //Draw a locked image on top
            string levelName = SyrovioSetupInfo.LevelManager.Instance.GetGameLevel(levelSetIndex*9).Name;
            bool unlocked = User.IsLevelUnlocked(levelName, GameMode);
            if (!unlocked)
            {
                // The lock overlay keeps its texture's pixel size, scaled like the image but not
                // tied to the control size.
                width = (int)(scale * lockedImage.Width);
                height = (int)(scale * lockedImage.Height);
                ini_x = this.screen.WindowRect.X + (int)(drawPos.X * screen.WindowRect.Width) - width / 2;
                ini_y = this.screen.WindowRect.Y + (int)(drawPos.Y * screen.WindowRect.Height) - height / 2;
                this.screen.SpriteBatch.Draw(lockedImage,
                                             new Rectangle(ini_x, ini_y, width, height),
                                             Color.White);
            }
        }


        /// <summary>
        /// Renders the name of the level set.
        /// </summary>
        private void RenderLevelSetName()
        {
            string text = (selectionIndex < ChapterNames.Length) ? ChapterNames[selectionIndex] : "Chapter " + (selectionIndex + 1); /* The text to write at the bottom*/
            Vector2 textSize = font.MeasureString(text);
            // The text's bottom edge sits 0.01 of the screen above the top of the selected image.
            float yFromPixels = this.center.Y - 0.5f * this.size.Y - 0.01f;
            float xFromPixels = this.center.X * screen.WindowRect.Width;
            float yText = yFromPixels * screen.WindowRect.Height;
            float xText = xFromPixels - 0.5f * textSize.X;
            float textTop = yText - textSize.Y;
            screen.SpriteBatch.DrawString(font, text, new Vector2(xText, textTop), this.TextColor);
        }


        /// <summary>
        /// Callback to handle when a key is released.
        /// </summary>
        /// <param name="sender">The input manager</param>
        /// <param name="args">The KeyEventArgs</param>
        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            if (args.key == Keys.Left)
            {
                // Selection wraps around at both ends. Update animates across the whole carousel
                // to reach the new index.
                this.selectionIndex = (this.selectionIndex == 0) ? (this.numLevelSets - 1) : (this.selectionIndex - 1);
                if (this.selectedLevelChanged != null)
                {
                    selectedLevelChanged(this, null);
                }
            }
            else if (args.key == Keys.Right)
            {
                this.selectionIndex = (this.selectionIndex + 1) % this.numLevelSets;
                if (this.selectedLevelChanged != null)
                {
                    selectedLevelChanged(this, null);
                }
            }
        }


        /// <summary>
        /// Callback to handle the events of the gamepad
        /// </summary>
        /// <param name="sender">The input manager</param>
        /// <param name="args">The GamePadEventArgs</param>
        public void OnGamepadUpdateEvent(object sender, GamePadEventArgs args)
        {
            // Only the pad this control was activated with can move the selection.
            if (args.inputType != this.inputType)
            {
                return;
            }

            if (args.leftThumbStick.X < -0.5f || args.DPadLeft)
            {
                if (this.timerPressingLeftRightDir == 0.0f)
                {
                    this.selectionIndex = (this.selectionIndex == 0) ? (this.numLevelSets - 1) : (this.selectionIndex - 1);
                    if (this.selectedLevelChanged != null)
                    {
                        selectedLevelChanged(this, null);
                    }
                }

                // Holding a direction fires immediately, then again each time the timer wraps
                // after TimePressingDirToChangeFocus.
                this.timerPressingLeftRightDir += args.timeElapsed;
                if (this.timerPressingLeftRightDir >= TimePressingDirToChangeFocus)
                {
                    this.timerPressingLeftRightDir = 0.0f;
                }
            }
            else if (args.leftThumbStick.X > 0.5f || args.DPadRight)
            {
                if (timerPressingLeftRightDir == 0.0f)
                {
                    this.selectionIndex = (this.selectionIndex + 1) % this.numLevelSets;
                    if (this.selectedLevelChanged != null)
                    {
                        selectedLevelChanged(this, null);
                    }
                }

                this.timerPressingLeftRightDir += args.timeElapsed;
                if (this.timerPressingLeftRightDir >= TimePressingDirToChangeFocus)
                {
                    this.timerPressingLeftRightDir = 0.0f;
                }
            }
            else
            {
                // Releasing the stick or D-pad resets the timer, so the next press acts at once.
                this.timerPressingLeftRightDir = 0.0f;
            }
        }

        #endregion
    }
}
