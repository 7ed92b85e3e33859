using System;
using System.Diagnostics;


using Shared;
using Shared.Audio;
using Shared.Graphics;
using Shared.Input;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Shared.GUI2D {
    /// <summary>
    /// This control can be used to add a text to a screen. The text can only be displayed using
    /// the given SpriteFont.
    /// </summary>
    public class TextLabel : BasicControl {
        // The text to render
        protected string text;
        // The font where the text will be rendered
        protected string fontName;
        // The color of the text
        protected Color color;
        // The location of the text
        protected Vector2 pos;

        // LoadResources method will load the SpriteFont
        protected SpriteFont spriteFont = null;

        // the location of the text refers to the top-left corner
        protected GUILocation location = GUILocation.TopLeft;
        
        /// <summary>
        /// Initializes a new instance of the TextLabel class, supplying the TopLeft
        /// location by default.
        /// </summary>
        /// <param name="screen">Screen where the control will be deployed</param>
        /// <param name="fontName">The SpriteFont which must be loaded using the screen's ContentManager</param>
        /// <param name="text">The text to display</param>
        /// <param name="col">The color of the text</param>
        /// <param name="pos">The position of the text relative to the screen's window</param>
        public TextLabel(Screen screen, string fontName, string text, Color col, Vector2 pos) : base(screen) {
            this.text = text;
            this.fontName = fontName;
            
            this.pos = pos;
            this.color = col;
        }
        /// <summary>
        /// Initializes a new instance of the TextLabel class.
        /// </summary>
        /// <param name="screen">Screen where the control will be deployed</param>
        /// <param name="fontName">The SpriteFont which must be loaded using the screen's ContentManager</param>
        /// <param name="text">The text to display</param>
        /// <param name="col">The color of the text</param>
        /// <param name="pos">The position of the text relative to the screen's window</param>
        /// <param name="location">How the text is placed around the position</param>
        public TextLabel(Screen screen, string fontName, string text, Color col, Vector2 pos, GUILocation location) : base(screen) {
            this.text = text;
            this.fontName = fontName;
            
            this.pos = pos;
            this.color = col;
            this.location = location;
        }
        /// <summary>
        /// Labels are never part of gamepad focus navigation.
        /// </summary>
        public override bool IterateOverItWithTheGamePad {
            get {
                return false;
            }
        }
        /// <summary>
        /// Gets or sets the text
        /// </summary>
        public string Text {
            get {
                return text;
            }
            set {
                text = value;
            }
        }
        /// <summary>
        /// Gets the sprite font
        /// </summary>
        public SpriteFont SpriteFont {
            get {
                return spriteFont;
            }
        }
        /// <summary>
        /// Gets or sets the location of the text
        /// </summary>
        public GUILocation Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }
        /// <summary>
        /// Gets or sets the position of the text
        /// </summary>
        public Vector2 Pos {
            get {
                return pos;
            }
            set {
                pos = value;
            }
        }
        /// <summary>
        /// Gets or sets the color used to render the text
        /// </summary>
        public Color Color {
            get {
                return color;
            }
            set {
                color = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether the control is enabled or not.
        /// </summary>
        public override bool Enabled {
            get {
                return base.Enabled;
            }
            set {
                base.Enabled = value;
            }
        }
        /// <summary>
        /// Loads the SpriteFont using the screen's ContentManager. The pos property is a fraction of the
        /// screen's window size, measured from the window's top-left corner. The Location property decides
        /// how the text is placed around that point: GUILocation.TopLeft -> the text starts at the point,
        /// GUILocation.Center -> the text is centered on the point, GUILocation.TopRight -> the text ends
        /// at the point.
        /// </summary>
        public override void LoadResources() {
            // Load the spriteFont resource
            spriteFont = screen.ContentManager.Load<SpriteFont>(fontName);

            // The assert runs only in debug builds. A null text then fails later in MeasureString
            // during Render.
            Debug.Assert(text != null && spriteFont != null, "The given parameters aren't valid!");
        }
        public override void Activate(InputType inputType) {
            Debug.Assert(text != null, "There must be a text to render to activate it");

            // The label registers no callbacks, so activation only records the state and the input
            // type.
            active = true;

            this.inputType = inputType;

            RegisterCallbacks();
        }
        public override void Deactivate() {
            UnregisterCallbacks();

            active = false;
        }
        public override void Render(float elapsedInSecs) {
            // A disabled or hidden label draws nothing. Render also needs LoadResources to have
            // run first, because spriteFont is null until then.
            if (!enabled || !visible) {
                return;
            }

            // Every placement starts from the fraction of the window. For example, with a window
            // at X=100, Width=800 and pos.X=0.25, the anchor is 100 + 200 = 300 pixels.
            int positionX = 0;
            int positionY = 0;
            // The measured size is used only to shift the Center and TopRight placements; TopLeft
            // ignores it.
            Vector2 stringLengths = spriteFont.MeasureString(text);

            switch (location) {
                case GUILocation.TopLeft:
                    positionX = screen.WindowRect.X + (int) Math.Round(screen.WindowRect.Width * pos.X);
                    positionY = screen.WindowRect.Y + (int) Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                case GUILocation.Center :
                    // Center subtracts half the measured size on both axes. A text 120 wide and 20
                    // high at anchor (300, 150) is drawn from (240, 140).
                    positionX = screen.WindowRect.X + (int) Math.Round(screen.WindowRect.Width * pos.X) - (int) (0.5f * stringLengths.X);
                    positionY = screen.WindowRect.Y + (int) Math.Round(screen.WindowRect.Height * pos.Y) - (int) (0.5f * stringLengths.Y);
                    break;
                case GUILocation.TopRight:
                    // TopRight only moves the text left by its full width, so it ends at the
                    // anchor. The vertical position stays at the anchor as it does for TopLeft.
                    positionX = screen.WindowRect.X + (int) Math.Round(screen.WindowRect.Width * pos.X) - (int) stringLengths.X;
                    positionY = screen.WindowRect.Y + (int) Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                default:
                    // An unlisted GUILocation leaves the position at (0, 0), so in release builds
                    // the text is drawn at the screen origin, not the window.
                    Debug.Assert(false, "Unknown location type!");
                    break;
            }

            screen.SpriteBatch.DrawString(
                spriteFont, 
                text, 
                new Vector2(positionX, positionY), 
                color
            );
        }
        public override void Update(float elapsedInSecs) {
        }
        public override void GainFocus() {
            focused = true;
        }
        public override void LoseFocus() {
            focused = false;
        }
        public override void RegisterCallbacks() {
        }
        public override void UnregisterCallbacks() {
        }
    }
}
