/*
 * Provides the default state and behaviour shared by GUI controls: enabled, visible, active and
 * focused flags, the owning screen, and the input type the control answers to. The lifecycle
 * members (loading, activation, rendering, update, focus and callback registration) assert in
 * debug builds when a subclass does not override them. The mouse handlers are empty, so subclasses
 * override only the ones they use. Active and Focus are read-only here, so only subclasses change
 * them, by writing the protected fields.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using Shared.Input;

namespace Shared.GUI2D
{
    public class BasicControl : IControl
    {
        protected Screen screen;

        protected bool enabled = true;
        protected bool visible = true;
        protected bool active = false;
        protected bool focused = false;

        /// <summary>
        /// Default input source. Button compares incoming events against it when its own list of
        /// valid input types is empty.
        /// </summary>
        protected InputType inputType = InputType.PlayerOne;

        #region Constructor(s)

        public BasicControl(Screen screen)
        {
            this.screen = screen;
        }

        #endregion

        #region IControl Members

        public virtual bool Enabled
        {
            set { enabled = value; }
            get { return enabled; }
        }

        public virtual bool Visible
        {
            set { visible = value; }
            get { return visible; }
        }

        public virtual bool Active
        {
            get { return active; }
        }

        public virtual bool Focus
        {
            get { return focused; }
        }

        /// <summary>
        /// Only enabled controls are reported as reachable by gamepad focus navigation.
        /// </summary>
        public virtual bool IterateOverItWithTheGamePad
        { get { return enabled; } }

        public virtual bool IsAbsorbingGamePadInputs
        {
            get { return false; }
        }

        public virtual Screen Screen
        {
            set { screen = value; }
            get { return screen; }
        }

        public virtual InputType InputType
        {
            set { inputType = value; }
            get { return inputType; }
        }

        /// <summary>
        /// Debug.Assert compiles away outside debug builds, so in release a missing override
        /// silently does nothing.
        /// </summary>
        public virtual void LoadResources() { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void Activate(InputType inputType) { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void Deactivate() { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void Render(float elapsedInSecs) { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void Update(float elapsedInSecs) { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void GainFocus() { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void LoseFocus() { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void RegisterCallbacks() { Debug.Assert(false, "Override and implement this function!"); }
        public virtual void UnregisterCallbacks() { Debug.Assert(false, "Override and implement this function!"); }
        
        /// <summary>
        /// Empty no-ops, so a control ignores any mouse event it does not override.
        /// </summary>
        public virtual void OnMouseUpdateEvent(object sender, MouseEventArgs args) { }
        public virtual void OnLeftMouseButtonPressedEvent(object sender, MouseEventArgs args) { }
        public virtual void OnLeftMouseButtonReleasedEvent(object sender, MouseEventArgs args) { }
        public virtual void OnRightMouseButtonPressedEvent(object sender, MouseEventArgs args) { }
        public virtual void OnRightMouseButtonReleasedEvent(object sender, MouseEventArgs args) { }
        public virtual void OnMiddleMouseButtonPressedEvent(object sender, MouseEventArgs args) { }
        public virtual void OnMiddleMouseButtonReleasedEvent(object sender, MouseEventArgs args) { }
        
        #endregion
    }
}
