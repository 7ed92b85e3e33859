using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Input;

namespace Shared.GUI2D
{
    /// <summary>
    /// This is a non-interactive control for showing text that follows the look and feel of the GUI
    /// </summary>
    public class Label : BasicControl
    {
        // The name of the image
        private string imageName;

        // The texture for this label
        private Texture2D texture;

        // The position of the image
        private Vector2 pos;

        // The location of the position
        GUILocation location = GUILocation.TopLeft;

        // The tint with which to draw this label
        private Color tint = Color.White;

        // ############################# PUBLIC METHODS - BEGIN ##################################

        public Label(Screen screen, string imageName, Vector2 pos):base(screen)
        {     
            this.imageName = imageName;
            this.pos = pos;
        }

        public Label(Screen screen, string imageName, Vector2 pos, GUILocation location)
            : base(screen)
        {
            this.imageName = imageName;
            this.pos = pos;
            this.location = location;
        }

        /// <summary>
        /// Gets or sets the internal texture for this label
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// Gets or sets the position of this label
        /// </summary>
        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        /// <summary>
        /// Gets or sets the location type of the position of this label
        /// </summary>
        public GUILocation Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Gets or sets the tint or color with which the label should be drawn
        /// </summary>
        public Color Tint
        {
            get { return tint; }
            set { tint = value; }
        }


        /// <summary>
        /// Indicates if this control accepts the gamepad as input to iterate over it
        /// Makes no sense for a label
        /// </summary>
        public override bool IterateOverItWithTheGamePad
        {
            get { return false; }
        }


        // The image must be loaded before activating!
        public override void LoadResources()
        {
            // Unlike ComboBox, the label has no fallback texture; the name must point to existing
            // content.
            texture = screen.ContentManager.Load<Texture2D>(imageName);

            System.Diagnostics.Debug.Assert(texture != null,
                "There has been a problem loading the image!");
        }



        // Activates this object, enabling it to be rendered and updated. The data must be loaded before doing this.
        public override void Activate(InputType inputType)
        {
            System.Diagnostics.Debug.Assert(texture != null,
                "The image must be loaded before activating!");

            active = true;
            this.inputType = inputType;
            RegisterCallbacks();
        }



        // Deactivates this object, so it's no longer rendered or updated
        public override void Deactivate()
        {
            UnregisterCallbacks();
            active = false;
        }


        /// <summary>
        /// Renders this object, depends on the current resolution and the window size!
        /// The data must be loaded before, and the object must be active.
        /// </summary>
        /// <param name="elapsedInSecs">The elapsed time in seconds since the last call</param>
        public override void Render(float elapsedInSecs)
        {
            if (visible == false)
            {
                return;
            }

            // Calculates the position
            int x, y;
            // Positions are fractions of the window size, rounded to whole pixels before the
            // anchor offset.
            switch (location)
            {
                case GUILocation.TopLeft:
                    x = screen.WindowRect.X + (int)System.Math.Round(screen.WindowRect.Width * pos.X);
                    y = screen.WindowRect.Y + (int)System.Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                // Center anchoring shifts left and up by half the texture size. Example: a 100x40
                // texture at (0.5, 0.5) in an 800x600 window draws at (350, 280), offset by the
                // window origin.
                case GUILocation.Center:                  
                    x = screen.WindowRect.X + (int)System.Math.Round(screen.WindowRect.Width * pos.X) - texture.Width / 2;
                    y = screen.WindowRect.Y + (int)System.Math.Round(screen.WindowRect.Height * pos.Y) - texture.Height / 2;
                    break;
                // TopRight anchors the right edge at the position; the vertical placement stays
                // top-aligned.
                case GUILocation.TopRight:
                    x = screen.WindowRect.X + (int)System.Math.Round(screen.WindowRect.Width * pos.X) - texture.Width;
                    y = screen.WindowRect.Y + (int)System.Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                default:
                    System.Diagnostics.Debug.Assert(false, "Invalid location type!");
                    // Any unknown location draws at (-1, -1) in release builds.
                    x = y = -1;
                    break;
            }

            // Calculates the rect to be drawn
            Rectangle rect = new Rectangle(x, y, texture.Width, texture.Height);
            screen.SpriteBatch.Draw(texture, rect, tint);            
        }



        /// <summary>
        /// Updates this object, with respect to the elapsed time. Wait at least 10-20 miliseconds before calling again.
        /// </summary>
        /// <param name="elapsedInSecs">Elapsed time in seconds since the last call</param>
        public override void Update(float elapsedInSecs)
        {
        }

        /// <summary>
        /// Called when this window has got the focus
        /// </summary>
        public override void GainFocus()
        {
            focused = true;
        }

        /// <summary>
        /// Called when this window has lost the focus
        /// </summary>
        public override void LoseFocus()
        {
            focused = false;
        }

        /// <summary>
        /// Labels take no input, so nothing is registered.
        /// </summary>
        public override void RegisterCallbacks()
        {
        }

        public override void UnregisterCallbacks()
        {
        }
    }
}
