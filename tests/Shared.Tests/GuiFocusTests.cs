/*
 * Builds a three-button menu screen on a real InputManager and drives it with simulated key taps,
 * checking which button holds focus and which raises ButtonPressedEvent. Each tap sets the key
 * down and then up, with an input update after each step, so the screen sees one press and one
 * release per key. The screen reacts only after LoadResources and Activate, and a deactivated
 * screen ignores taps. A third test skips the screen's focus handling and gives focus to one of
 * two text boxes directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using Shared.Input;
using Xunit;

namespace Shared.Tests
{
    // Focus moves between the controls of a screen on arrow keys; Enter presses the focused button.
    public class GuiFocusTests
    {
        /// <summary>A menu as the game's screens build one: buttons, FocusManagement on up/down.</summary>
        class MenuScreen : Screen
        {
            /// <summary>
            /// Added in this order, so their indexes are 0, 1 and 2, and Move steps through them in
            /// that order.
            /// </summary>
            public readonly Button First, Second, Third;
            readonly FocusManagement focus;

            public MenuScreen(InputManager input)
                : base(new ContentManager(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content")), null, null, input, new Rectangle(0, 0, 800, 600), "Menu")
            {
                First = new Button(this, "Button", new Vector2(0.5f, 0.3f));
                Second = new Button(this, "Button", new Vector2(0.5f, 0.5f));
                Third = new Button(this, "Button", new Vector2(0.5f, 0.7f));
                AddControl(First);
                AddControl(Second);
                AddControl(Third);
                focus = new FocusManagement(input);
            }

            public override void Activate(InputType inputType)
            {
                base.Activate(inputType);
                // Limits the focus keys to the input type that activated the screen; the gamepad
                // test relies on this to ignore keyboard taps.
                focus.RestrictInputType(true, inputType);
                // Focus starts on First, so one Down tap moves it to Second.
                FocusedControl = First;
            }

            protected override void RegisterCallbacks()
            {
                base.RegisterCallbacks();
                focus.RegisterCallbacks(true);
                // Up calls Previous and Down calls Next.
                focus.UseUpAndDownControls(true, Previous, Next);
            }

            protected override void UnregisterCallbacks()
            {
                base.UnregisterCallbacks();
                focus.RegisterCallbacks(false);
                // Unhooked with false, so after Deactivate the arrow keys no longer move focus.
                focus.UseUpAndDownControls(false, Previous, Next);
            }

            void Previous() { Move(-1); }
            void Next() { Move(1); }

            void Move(int step)
            {
                // Adding the count before the modulo keeps the index non-negative: from First (0)
                // with step -1, (0 - 1 + 3) % 3 = 2 wraps to Third; from Third (2) with step 1, (2
                // + 1 + 3) % 3 = 0 wraps to First.
                FocusedControl = GetControl((GetControlIndex(FocusedControl) + step + GetControlCount()) % GetControlCount());
            }
        }

        /// <summary>
        /// Two updates are needed: the first sees the key down and raises a press, the second sees
        /// it up and raises a release.
        /// </summary>
        static void Tap(InputManager input, Keys key)
        {
            KeyPresser.Down(key);
            input.Update(0.016f);
            KeyPresser.Up(key);
            input.Update(0.016f);
        }

        [Fact]
        public void ArrowKeysMoveFocusAndEnterPressesTheFocusedButton()
        {
            InputManager input = new InputManager(new Rectangle(0, 0, 800, 600));
            MenuScreen menu = new MenuScreen(input);
            menu.LoadResources();
            menu.Activate(InputType.Keyboard);
            List<Button> pressed = new List<Button>();
            foreach (Button b in new[] { menu.First, menu.Second, menu.Third })
                b.ButtonPressedEvent += (s, a) => pressed.Add((Button)s);

            Tap(input, Keys.Down);
            Assert.Equal(new[] { GUIButtonState.Idle, GUIButtonState.Focused, GUIButtonState.Idle },
                         new[] { menu.First.ButtonState, menu.Second.ButtonState, menu.Third.ButtonState });
            Tap(input, Keys.Up);
            Assert.True(menu.First.Focus);
            Assert.False(menu.Second.Focus);

            // Up has already moved focus back to First, so Enter presses First alone.
            Tap(input, Keys.Enter);
            Assert.Equal(new[] { menu.First }, pressed);

            // Deactivated, the screen hears no keys.
            menu.Deactivate();
            Tap(input, Keys.Down);
            Tap(input, Keys.Enter);
            Assert.True(menu.First.Focus);
            // Neither tap after Deactivate changed anything: focus stays on First and pressed
            // keeps its single entry.
            Assert.Single(pressed);
        }

        [Fact]
        public void AScreenActivatedByAGamePadIgnoresTheKeyboard()
        {
            InputManager input = new InputManager(new Rectangle(0, 0, 800, 600));
            MenuScreen menu = new MenuScreen(input);
            menu.LoadResources();
            menu.Activate(InputType.GamePadOne);
            bool pressed = false;
            menu.First.ButtonPressedEvent += (s, a) => pressed = true;

            // The screen was activated by GamePadOne, so these keyboard taps neither move focus
            // nor press First.
            Tap(input, Keys.Down);
            Tap(input, Keys.Enter);
            Assert.True(menu.First.Focus);
            Assert.False(menu.Second.Focus);
            Assert.False(pressed);
        }

        [Fact]
        public void OnlyTheFocusedTextBoxTakesATypedKey()
        {
            InputManager input = new InputManager(new Rectangle(0, 0, 800, 600));
            MenuScreen menu = new MenuScreen(input);
            // These text boxes are not added with AddControl; each registers its own key
            // callbacks, and only name gains focus before the tap.
            TextBox name = new TextBox(menu, "Font", new Vector2(0.5f, 0.3f), new Vector2(0.3f, 0.1f), 10);
            TextBox other = new TextBox(menu, "Font", new Vector2(0.5f, 0.5f), new Vector2(0.3f, 0.1f), 10);
            name.RegisterCallbacks();
            other.RegisterCallbacks();
            name.GainFocus();

            Tap(input, Keys.A);
            Assert.Equal("a", name.Text);
            Assert.Equal("", other.Text);
        }
    }
}
