using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.Input;
using Shared.Audio;
using Microsoft.Xna.Framework.Audio;
using System.Diagnostics;

namespace Shared.GUI2D
{
	/// <summary>
	/// A "screen" is a GUI entity, like the FrontEnd, snow, options screen or whatever else you'd like
	/// a screen has a list of controls and some basic utilities to manage them
	/// </summary>
	public class Screen
	{
        #region constants
        protected const float timePressingGamePadButtonToRepeat = 0.5f;
        #endregion // constants

        #region members
        // Controls
        private Microsoft.Xna.Framework.Content.ContentManager contentManager;
        private Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice;
        private Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch;
        protected float timePressingGamePadButton;
        private InputManager inputManager;

        // Rect
        private Rectangle windowRect;

        // Name
        private string name;

        // Misc
        private bool active = false; // Indicates if the screen is visible or not
        /// <summary>
        /// -1 means no exit value. Activate resets it, so a value from the previous run is never
        /// read.
        /// </summary>
        private int exitValue = -1; // Exit value

        // Background
        private Texture2D backgroundImage = null;
        private Microsoft.Xna.Framework.Color backgroundImageColorMask = Microsoft.Xna.Framework.Color.White;

        // Controls in this screen
        private List<IControl> controls = new List<IControl>();

        // Control that gets the input. It must be one of the IControls in Controls if it is not null!
        private IControl focusedControl = null;

        #endregion // members

        public Screen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle rect, string name)
        {
            contentManager = content;
            graphicsDevice = graphics;
            this.spriteBatch = spriteBatch;
            this.inputManager = inputManager;
            this.windowRect = rect;
            this.name = name;
        }

        #region properties

        public ContentManager ContentManager
        {
            get
            {
                return contentManager;
            }
        }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                return graphicsDevice;
            }
        }

        public SpriteBatch SpriteBatch
        {
            get
            {
                return spriteBatch;
            }
        }

        public InputManager InputManager
        {
            get
            {
                return inputManager;
            }
        }

        public Texture2D BackgroundImage
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                backgroundImage = value;
            }
        }
        
        public Color BackgroundImageColorMask
        {
            get
            {
                return backgroundImageColorMask;
            }
            protected set
            {
                backgroundImageColorMask = value;
            }
        }

        public Rectangle WindowRect
        {
            get
            {
                return windowRect;
            }
            protected set
            {
                windowRect = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            protected set
            {
                name = value;
            }
        }

        /// <summary>
        /// The old control loses focus before the new one gains it, so at most one control holds
        /// focus. Setting null only clears the focus. Setting the same control again makes it lose
        /// and then regain focus. Membership in Controls is not checked here.
        /// </summary>
        protected IControl FocusedControl
        {
            get
            {
                return focusedControl;
            }
            set
            {
                if (focusedControl != null)
                    focusedControl.LoseFocus();

                focusedControl = value;

                if (focusedControl != null)
                    focusedControl.GainFocus();
            }
        }

        public bool Active
        {
            get
            {
                return active;
            }
        }

        public int ExitValue
        {
            get
            {
                return exitValue;
            }
            protected set
            {
                exitValue = value;
            }
        }

        protected List<IControl> Controls
        {
            get
            {
                return controls;
            }
        }

        protected float TimePressingGamePadButton
        {
            get
            {
                return timePressingGamePadButton;
            }
            set
            {
                timePressingGamePadButton = value;
            }
        }

        protected float TimePressingUpOrDownButtonToRepeat
        {
            get
            {
                return timePressingGamePadButtonToRepeat;
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Must set up all controls: loads resources and the like
        /// </summary>
        public virtual void LoadResources()
        {
            foreach (IControl ctrl in controls)
            {
                ctrl.LoadResources();
            }
        }

        /// <summary>
        /// Called every time the system is waiting for an input command from the user
        /// Sets callbacks (i.e. callbacks to this class methods)
        /// </summary>
        public virtual void Activate(InputType inputType)
        {
            foreach (IControl ctrl in controls)
            {
                ctrl.Activate(inputType);
            }

            RegisterCallbacks();
            active = true;
            exitValue = -1; // Sets the exit value to invalid
        }

        /// <summary>
        /// Called every time the system needs to restore the previous state
        /// Sets callbacks (i.e. callbacks to this class methods)
        /// </summary>
        public virtual void Deactivate()
        {
            active = false;
            UnregisterCallbacks();

            foreach (IControl ctrl in controls)
            {
                ctrl.Deactivate();
            }
        }

        /// <summary>
        /// Only sets each control's Enabled flag. The screen's callbacks stay registered and Active
        /// is unchanged.
        /// </summary>
        public virtual void Enable(bool enable)
        {
            for (int loop = 0; loop < controls.Count; ++loop)
            {
                controls[loop].Enabled = enable;
            }
        }

        /// <summary>
        /// One Begin/End pair wraps the background and all controls. With the default deferred
        /// sort, later draws land on top: the background sits at the bottom, and list order,
        /// including InsertControl positions, sets the stacking.
        /// </summary>
        public virtual void Render(float elapsedInSecs)
        {
            spriteBatch.Begin();

            RenderBackground(elapsedInSecs);

            foreach (IControl control in controls)
            {
                control.Render(elapsedInSecs);
            }

            spriteBatch.End();        
        }

        public virtual void Update(float elapsedInSecs)
        {
            foreach (IControl ctrl in controls)
            {
                ctrl.Update(elapsedInSecs);
            }
        }

        /// <summary>
        /// Indicates if a point is inside the screen rect
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool PosInScreen(Point pt)
        {
            // Half-open bounds: with X 100 and Width 200, 100 to 299 are inside and 300 is
            // outside.
            return ((pt.X >= windowRect.X) && (pt.Y >= windowRect.Y) &&
                (pt.X - windowRect.X < windowRect.Width) && (pt.Y - windowRect.Y < windowRect.Height));
        }

        /// <summary>
        /// Indicates if a point is inside the screen rect
        /// </summary>
        /// <param name="x">
        /// X coordinate of the point</param>
        /// <param name="y">
        /// Y coordinate of the point</param>
        /// <returns>True if the point is inside the screen section, false otherwise</returns>
        public bool PosInScreen(int x, int y)
        {
            return ((x >= windowRect.X) && (y >= windowRect.Y) &&
                (x - windowRect.X < windowRect.Width) && (y - windowRect.Y < windowRect.Height));
        }

        // This can be overriden
        protected virtual void RenderBackground(float elapsedInSecs)
        {
            if (backgroundImage != null)
            {
                spriteBatch.Draw(backgroundImage, windowRect, backgroundImageColorMask);
            }
        }

        /// <summary>
        /// Event handler callback, called when the screen is activated
        /// </summary>
        protected virtual void RegisterCallbacks()
        {
            // Only gamepad events are subscribed here. The public mouse handlers are not wired by
            // this class.
            inputManager.GamePadUpdateEvent += this.OnGamePadUpdateEvent;
            inputManager.BGamePadButtonReleasedEvent += this.OnGamePadBButtonReleasedEvent;
        }

        /// <summary>
        /// Event handler callback, called when the screen is deactivated
        /// </summary>
        protected virtual void UnregisterCallbacks()
        {
            inputManager.GamePadUpdateEvent -= this.OnGamePadUpdateEvent;
            inputManager.BGamePadButtonReleasedEvent -= this.OnGamePadBButtonReleasedEvent;
        }

        /// <summary>
        /// Null or duplicate controls assert in debug builds and are silently ignored in release.
        /// Duplicates are found with IndexOf, so Equals decides.
        /// </summary>
        protected void AddControl(IControl control)
        {
            Debug.Assert(control != null, "Trying to insert a null control!");
            Debug.Assert(controls.IndexOf(control) < 0, "The control already belongs to the screen!");

            // Do not insert a null control, or one that already exists
            if (control == null || controls.IndexOf(control) >= 0)
                return;

            // The control's Screen is set before it joins the list.
            control.Screen = this;
            controls.Add(control);
        }

        /// <summary>
        /// pos must be in 0..Count, or List.Insert throws ArgumentOutOfRangeException. That check
        /// only happens after the null and duplicate checks pass. The position sets the update,
        /// render and input order.
        /// </summary>
        protected void InsertControl(IControl control, int pos)
        {
            Debug.Assert(control != null, "Trying to insert a null control!");
            Debug.Assert(controls.IndexOf(control) < 0, "The control already belongs to the screen!");

            // Do not insert a null control, or one that already exists
            if (control == null || controls.IndexOf(control) >= 0)
                return;

            control.Screen = this;
            controls.Insert(pos, control);
        }

        /// <summary>
        /// Does not deactivate the control or clear FocusedControl. The removed control keeps its
        /// callbacks and focus state.
        /// </summary>
        protected void RemoveControl(IControl control)
        {
            Debug.Assert(control != null, "Trying to insert a null control!");
            Debug.Assert(controls.IndexOf(control) >= 0, "The control doesn't belong to the screen: no way we can remove it!");

            // Do no remove control that doesn't exist
            if (control == null || controls.IndexOf(control) < 0)
                return;

            controls.Remove(control);
            control.Screen = null;
        }

        protected int GetControlCount()
        {
            return controls.Count;
        }

        /// <summary>
        /// Returns null instead of throwing when n is out of range.
        /// </summary>
        protected IControl GetControl(int n)
        {
            if (n >= 0 && n < controls.Count)
                return controls[n];
            else
                return null;
        }

        protected bool IsControl(IControl control)
        {
            return (controls.IndexOf(control) >= 0);
        }

        protected int GetControlIndex(IControl control)
        {
            return (controls.IndexOf(control));
        }

        #endregion // methods

        #region event callbacks

        /// <summary>
        /// Forwards to every control in list order, whether enabled or not. Each control does its
        /// own hit test and Enabled check.
        /// </summary>
        public virtual void OnMouseUpdateEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnMouseUpdateEvent(sender, args);
            }
        }

        public virtual void OnLeftMouseButtonPressedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnLeftMouseButtonPressedEvent(sender, args);
            }
        }

        public virtual void OnLeftMouseButtonReleasedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnLeftMouseButtonReleasedEvent(sender, args);
            }
        }

        public virtual void OnRightMouseButtonPressedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnRightMouseButtonPressedEvent(sender, args);
            }
        }

        public virtual void OnRightMouseButtonReleasedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnRightMouseButtonReleasedEvent(sender, args);
            }
        }

        public virtual void OnMiddleMouseButtonPressedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnMiddleMouseButtonPressedEvent(sender, args);
            }
        }

        public virtual void OnMiddleMouseButtonReleasedEvent(object sender, MouseEventArgs args)
        {
            // Only handle mouse events if the screen containing the controlled is visible, and
            // if the mouse is inside of this screen...
            if (!active || !PosInScreen(args.X, args.Y))
                return;

            foreach (IControl ctrl in controls)
            {
                ctrl.OnMiddleMouseButtonReleasedEvent(sender, args);
            }
        }

        /// <summary>
        /// Empty virtual handlers exist so RegisterCallbacks has something to subscribe; derived
        /// screens override them.
        /// </summary>
        public virtual void OnGamePadUpdateEvent(object sender, GamePadEventArgs args)
        {
            // Nothing for now
        }

        public virtual void OnGamePadBButtonReleasedEvent(object sender, GamePadEventArgs args)
        {
            // Nothing for now
        }

        #endregion // event callbacks
	}
}
