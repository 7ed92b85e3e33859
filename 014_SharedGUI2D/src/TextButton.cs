/*
 * A button shown only as text, whose colour and scale come from three-entry arrays indexed by its
 * state. Setting ButtonState records the current scale and restarts a timer, and Update blends
 * linearly from that scale to the new state's scale over timeToAnimateScale seconds. After the
 * blend, if pulsing is on and the state is Focused, the scale oscillates around the target. Render
 * draws the text at that scale, and PointInButton hit-tests against the unscaled text size.
 * LoadResources must supply the font before Render or PointInButton run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.Input;
using System.Diagnostics;

namespace Shared.GUI2D
{
    /// <summary>
    /// Implementation of a 2DButton control. Only allows a two-state functionality with just a text. The size of the button
    /// is adjusted with the text!
    /// </summary>
    public class TextButton : Button
    {
        protected string fontName;
        protected SpriteFont font=null; 
        protected string text;
        /// <summary>
        /// Both arrays are indexed by (int)buttonState and must hold three entries. The
        /// constructors keep the caller's arrays rather than copies, so later changes to those
        /// arrays affect the button.
        /// </summary>
        protected float[] scales = new float[3];
        protected Color[] colors = new Color[3];

        protected bool scaleChangeAnimated = true;
        protected float timeSinceStateChange = 0.0f;
        protected float timeToAnimateScale = 0.25f;
        protected float scale = 1.0f;
        protected float prevScale = 1.0f;

        protected bool animateScale = false;
        protected float scaleDiff = 0.1f;
        protected float scaleAnimationPeriod = 0.5f;

        public TextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Vector2 pos, GUILocation location) : 
            base(screen)
        {
            this.fontName = fontName;
            this.text = text;
            scales = sizeScale;
            this.colors = colors;
            this.pos = pos;
            this.location=location;
            scale = sizeScale[0];
            prevScale = scale;
            Debug.Assert(colors.Length == 3 && scales.Length == 3, "There are 3 states in the button and so should be the size of these vectors!");
        }

        public TextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Vector2 pos): 
            base(screen)
        {
            this.fontName = fontName;
            this.text = text;
            scales = sizeScale;
            this.colors = colors;
            this.pos = pos;
            location = GUILocation.TopLeft;
            scale = sizeScale[0];
            prevScale = scale;
            Debug.Assert(colors.Length == 3 && scales.Length == 3, "There are 3 states in the button and so should be the size of these vectors!");
        }


        #region Properties

        public string FontName
        {
            get{return fontName;}
        }

        public SpriteFont Font
        {
            get {return font;}
        }

        public string Text
        {
            get{return text;}
            set{text = value;}
        }

        public override GUIButtonState ButtonState
        {
            get { return buttonState; }
            // Takes the scale in effect at the moment of the change, even mid-blend, as the
            // blend's start, so a quick change of state animates from where the text is now
            // instead of jumping.
            protected set{
                buttonState = value;

                timeSinceStateChange = 0.0f;
                prevScale = scale;
                scale = scales [(int)buttonState];
            }
        }

        public bool ScaleChangeAnimated
        {
            get {return scaleChangeAnimated;}
            set{scaleChangeAnimated=value;}
        }

        public float TimeToAnimateScale
        {
            get {return timeToAnimateScale;}
            set{timeToAnimateScale=value;}
        }

        public bool AnimateScale
        {
            get{return animateScale;}
            set{animateScale=value;}
        }

        public float ScaleDiff
        {
            get{return scaleDiff;}
            set{scaleDiff=value;}
        }

        public float ScaleAnimationPeriod
        {
            get{return scaleAnimationPeriod;}
            set{scaleAnimationPeriod=value;}
        }

        #endregion

        #region Button class implementation

        public override void LoadResources()
        {
            font = screen.ContentManager.Load<SpriteFont>(fontName);
            Debug.Assert(font != null, "There has been a problem loading the button font!");
        }

        public override void Activate(InputType inputType)
        {
            active = true;
            this.inputType = inputType;
            // Writes the field directly and bypasses the ButtonState setter, so activation snaps
            // to scales[0] with no blend and leaves the timer as it was.
            buttonState=GUIButtonState.Idle;
            scale = scales[0];
            prevScale = scales[0];
            RegisterCallbacks();
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        public override void Render(float elapsedInSecs)
        {
            // A disabled button is drawn grey whatever its state.
            Color col= !enabled ? Color.Gray : colors[(int)buttonState];

            Vector2 size = font.MeasureString(text);
            int x=0;
            int y=0;
            switch(location)
            {
                case GUILocation.TopLeft:
                    x= screen.WindowRect.X+(int)Math.Round(screen.WindowRect.Width*pos.X);
                    y= screen.WindowRect.Y+(int)Math.Round(screen.WindowRect.Height*pos.Y);
                break;
                case GUILocation.Center:
                    // Center subtracts half the scaled size, which keeps the text centred on the
                    // anchor as it grows or shrinks, while TopLeft grows right and down. Any other
                    // location asserts and leaves x and y at 0.
                    x= screen.WindowRect.X+(int)Math.Round(screen.WindowRect.Width*pos.X)- (int)(0.5f*scale*size.X);
                    y= screen.WindowRect.Y+(int)Math.Round(screen.WindowRect.Height*pos.Y)- (int)(0.5f*scale*size.Y);
                    break;
                default:
                System.Diagnostics.Debug.Assert(false, "Location type not supported!");
                    break;
            }

            Vector2 vpos = new Vector2(x, y);
            screen.SpriteBatch.DrawString(font, text, vpos, col, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }

        public override void Update(float elapsedInSecs)
        {
            // While the button is disabled, the state is forced through the setter on every frame
            // and the scale is set straight to that state's value, so no blend runs.
            if (!enabled) {
                ButtonState = GUIButtonState.Idle;
                scale = scales[(int)buttonState];
                return;
            }

            timeSinceStateChange+=elapsedInSecs;
            if(timeSinceStateChange<timeToAnimateScale)
            {
                // Example: prevScale 1.0, target 1.2, timeToAnimateScale 0.25 s, 0.1 s after the
                // change gives t = 0.4 and scale = 0.6·1.0 + 0.4·1.2 = 1.08.
                float t = timeSinceStateChange / timeToAnimateScale;
                t = MathHelper.Clamp(t, 0.0f, 1.0f);
                scale = (1.0f-t)*prevScale + (t)*scales[(int)buttonState];
            } 
            else if(animateScale && buttonState == GUIButtonState.Focused) 
            {
                scale = GetAnimationScale(timeSinceStateChange);
            }
        }
        #endregion

        #region Callbacks
        public override void RegisterCallbacks()
        {
            base.RegisterCallbacks();
        }

        public override void UnregisterCallbacks()
        {
           base.UnregisterCallbacks();
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Sets all three pulse parameters at once. They take effect on any Update after the blend
        /// ends while the button is Focused.
        /// </summary>
        public void SetAnimationScale(bool animateScale, float scaleDiff, float animationPeriod)
        {
            this.animateScale=animateScale;
            this.scaleDiff=scaleDiff;
            this.scaleAnimationPeriod=animationPeriod;
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// Called only after the blend, so the elapsed time minus timeToAnimateScale is
        /// non-negative and the remainder lies in [0, 2·period). That maps timeNormalized into [−1,
        /// 1), where t³ − t is zero at both ends and the middle, so the pulse starts at the target
        /// scale with no jump. Example: with a period of 0.5 s, 0.25 s in, timeNormalized is −0.5
        /// and the function is 2.6666·(−0.125 + 0.5) ≈ 1.0, giving target + scaleDiff. The swing
        /// peaks near ±1.03·scaleDiff.
        /// </summary>
        private float GetAnimationScale(float timeSinceStateChange)
        {
            float timeAnimated = (timeSinceStateChange - timeToAnimateScale) % (2 * scaleAnimationPeriod);
            float timeNormalized = (timeAnimated - scaleAnimationPeriod) / scaleAnimationPeriod;
            float functionValue = 2.6666f * ((timeNormalized * timeNormalized * timeNormalized) - timeNormalized);
            float realScaleDiff = functionValue * scaleDiff;
            float realScale = scales[(int)buttonState] + realScaleDiff;
            return realScale;
        }

        /// <summary>
        /// Uses the unscaled measured size, so the hit area does not follow the current scale.
        /// TopLeft tests a half-open box from the anchor. Center uses integer halves, so a width of
        /// 101 spans xpos−50 up to xpos+49. Any other location asserts and reports no hit.
        /// </summary>
        public override bool PointInButton(int x, int y)
        {
            Vector2 maxTextSize = font.MeasureString(text);
            int width = (int)maxTextSize.X;
            int height = (int)maxTextSize.Y;
            switch (location) {
                case GUILocation.TopLeft:
                    {
                        int xpos = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                        int ypos = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                        return x >= xpos && y >= ypos &&
                            x - xpos < width &&
                            y - ypos < height;
                    }
                case GUILocation.Center:
                    {
                        int xpos = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                        int ypos = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                        return x >= xpos - width / 2 && y >= ypos - height / 2 &&
                            x < xpos + width / 2 && y < ypos + height / 2;
                    }
            }
            System.Diagnostics.Debug.Assert(false, "Unknown button location!");
            return false;
        }
        #endregion
    }
}
