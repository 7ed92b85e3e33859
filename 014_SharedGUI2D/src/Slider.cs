/*
 * A horizontal slider that keeps a float value between minRange and maxRange, snapped to
 * nDivisions equal steps. LoadResources must run before Activate and Render, because both use the
 * font and the two textures it loads. Activate subscribes the mouse and gamepad handlers to the
 * screen's input manager, and Deactivate removes them. A mouse event that reports the left button
 * over the bar sets the value from the pointer's x, and Render shows the value as nDivisions + 1
 * rising bars, coloured up to the current step, next to the value as text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Input;

namespace Shared.GUI2D
{
    /// <summary>
    /// Slider to select ranges
    /// </summary>
    public class Slider : BasicControl
    {
        private int width;
        private Vector2 pos;
        private float minRange;
        private float maxRange;
        private int nDivisions;
        
        private Texture2D sliderBar = null;
        private Texture2D slider = null;
        private string fontName = null;
        private SpriteFont font = null;
        /// <summary>
        /// Every assignment goes through CheckValueInRange (in the constructor, the CurrentValue
        /// setter and the mouse handler), so the stored value always sits on a division boundary
        /// inside the range.
        /// </summary>
        private float currentValue;
        /// <summary>
        /// Setting this to null turns the change sound off, because OnMouseUpdate plays the cue
        /// only when it is non-null.
        /// </summary>
        private string valueChangeSound = GUIDefaultSounds.SliderValueChange;

        private const float timePressingGamePadButtonToRepeat = 0.5f;
        private float timePressingGamePadButton;

        public Slider(Screen screen, string fontName, Vector2 pos, int width, 
            float minRange, float maxRange, int nDivisions, float currentValue): 
            base(screen)
        {
            this.pos = pos;
            this.width = width;
            this.minRange = minRange;
            this.maxRange = maxRange;
            this.nDivisions = nDivisions;
            this.fontName = fontName;
            this.currentValue = currentValue;

            CheckValueInRange();
        }

        public float CurrentValue 
        {
            get{return currentValue;}
            set{currentValue = value; CheckValueInRange();}
        }

        public string ValueChangeSound 
        {
            get{return valueChangeSound;}
            set{valueChangeSound = value;}
        }

        #region Properties

        protected float TimePressingGamePadButton
        {
            get{return timePressingGamePadButton;}
            set{timePressingGamePadButton = value;}
        }

        protected float TimePressingUpOrDownButtonToRepeat
        {
            get{return timePressingGamePadButtonToRepeat;}
        }

        #endregion

        #region Base Class Methods Override

        public override void LoadResources() 
        {
            font = screen.ContentManager.Load<SpriteFont>(fontName);
            sliderBar = screen.ContentManager.Load<Texture2D>("Buttons/SliderBar");
            slider = screen.ContentManager.Load<Texture2D>("Buttons/Slider");

            System.Diagnostics.Debug.Assert(font != null, "Error loading the font!");
        }

        public override void Activate(InputType inputType)
        {
            System.Diagnostics.Debug.Assert(font != null && 
                slider != null && 
                sliderBar != null, "There's a problem with the resources of this asset");

            active = true;
            this.inputType = inputType;

            RegisterCallbacks();
        }

        public override void Deactivate()
        {
            UnregisterCallbacks();
            active = false;
        }

        public override void Render(float elapsedInSecs)
        {
            int x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
            int y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);

            // The background is stretched 100 pixels wider and 10 taller than the slider, which
            // leaves room for the value text drawn 5 pixels past the slider width. The value is
            // shown truncated, so 37.9 displays as "37".
            Rectangle rectBar = new Rectangle(x, y, width + 100, sliderBar.Height + 10);
            screen.SpriteBatch.Draw(sliderBar, rectBar, Color.White);
            int valueToRender = (int)currentValue;
            string strValue = valueToRender.ToString();
            screen.SpriteBatch.DrawString(font, strValue, new Vector2(x + width + 5, y), Color.Black);
            y += 6;

            // Calcular los rectangulos que definen los sliders 
            int spaceForSliders = width - slider.Width;
            float sliderRange = currentValue - minRange;
            float realRange = maxRange - minRange;
            float perc = sliderRange / realRange;
            // Example: with range 0–100, 10 divisions and value 40, perc is 0.4 and nSlidersToShow
            // is 4, so bars 0 to 4 are coloured and bars 5 to 10 are black.
            int nSlidersToShow = (int)Math.Round(perc*nDivisions);
            float currentX = x;
            Color colorSlider = !focused ? Color.Red : Color.Pink;
            // Bar i is (i+1)/(nDivisions+1) of the texture height and is bottom-aligned at y +
            // slider.Height, so bars grow from left to right. Bars step by spaceForSliders /
            // nDivisions, which puts the last one flush with x + width.
            for (int i = 0; i <= nDivisions; ++i) 
            {
                int yHeightSlider = (slider.Height)*(i+1)/(nDivisions+1);
                int yPosSlider = y + (slider.Height - yHeightSlider);
                Rectangle rectSlider = new Rectangle((int)currentX, yPosSlider, slider.Width, yHeightSlider);
                Color c = i > nSlidersToShow ? Color.Black : colorSlider;
                screen.SpriteBatch.Draw(slider, rectSlider, c);
                currentX += (float)spaceForSliders / nDivisions;
            }
        }

        public override void Update(float elapsedInSecs)
        {

        }

        public override void GainFocus()
        {
            focused = true;
        }

        public override void LoseFocus()
        {
            focused = false;
        }

        public override void RegisterCallbacks()
        {
            screen.InputManager.MouseUpdateEvent += OnMouseUpdate;
            screen.InputManager.GamePadUpdateEvent += OnGamePadUpdate;
        }

        public override void UnregisterCallbacks()
        {
            screen.InputManager.MouseUpdateEvent -= OnMouseUpdate;
            screen.InputManager.GamePadUpdateEvent -= OnGamePadUpdate;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Maps the value to a 0–1 fraction, clamps it, rounds it to the nearest of nDivisions
        /// steps and maps it back. Example with range 0–100 and 10 divisions: 37 → 0.37 → 3.7 → 4 →
        /// 40, and 130 clamps to 100. Midpoints go to the even step, so 25 → 2.5 → 2 → 20. This
        /// requires nDivisions &gt; 0 and maxRange ≠ minRange; otherwise the float divisions
        /// produce infinity or NaN.
        /// </summary>
        private void CheckValueInRange() 
        {
            float sliderRange = currentValue - minRange;
            float realRange = maxRange - minRange;
            float perc = sliderRange / realRange;
            perc = MathHelper.Clamp(perc, 0, 1);
            perc = perc * nDivisions;
            perc = (float)Math.Round(perc);
            perc = perc / nDivisions;

            currentValue = minRange + perc * realRange;
        }

        /// <summary>
        /// The handler does not check focus, so every subscribed slider responds. The hit area is
        /// width by sliderBar.Height from the anchor, which is smaller than the drawn background. A
        /// click at localX 150 on a slider 200 wide gives the fraction 0.75 before snapping.
        /// </summary>
        public void OnMouseUpdate(object sender, MouseEventArgs args)
        {
            if (!args.leftButton)
            {
                return;
            }

            int x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
            int y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);

            int localX = args.X - x;
            int localY = args.Y - y;
            if (localX < 0 || localX > width ||
                localY < 0 || localY > sliderBar.Height)
            {
                return;
            }

            float oldValue = currentValue;
            float perc = (float)localX / (float)width;
            currentValue = minRange + perc * (maxRange - minRange);
            CheckValueInRange();

            // The cue plays only when snapping lands on a different step, so moving within one
            // division is silent.
            if (oldValue != currentValue)
            {
                if (valueChangeSound != null)
                {
                    GUIAudioManager.Instance.PlayCue(valueChangeSound);
                }
            }
        }

        public void OnGamePadUpdate(object sender, GamePadEventArgs args)
        {
        }

        #endregion
    }
}
