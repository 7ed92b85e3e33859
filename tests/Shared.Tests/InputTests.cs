using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Shared.Input;
using Xunit;

namespace Shared.Tests
{
    // InputManager turns keyboard state changes into one press and one release event per key.
    public class InputTests
    {
        [Fact]
        public void KeyStateChangesRaiseOnePressAndOneRelease()
        {
            InputManager input = new InputManager(new Rectangle(0, 0, 800, 600));
            List<string> events = new List<string>();
            input.KeyPressedEvent += (s, a) => events.Add("+" + a.key + (a.shiftPressed ? "(shift)" : ""));
            input.KeyReleasedEvent += (s, a) => events.Add("-" + a.key);

            KeyPresser.Down(Keys.Up);
            input.Update(0.016f);
            input.Update(0.016f);   // held: silent
            KeyPresser.Down(Keys.LeftShift);
            KeyPresser.Down(Keys.A);
            input.Update(0.016f);
            KeyPresser.Up(Keys.Up);
            input.Update(0.016f);
            Assert.Equal(new[] { "+Up", "+LeftShift(shift)", "+A(shift)", "-Up" }, events);

            // While the keyboard is disabled nothing is reported; the releases come once it is back.
            events.Clear();
            input.KeyboardEnabled = false;
            KeyPresser.Up(Keys.A);
            KeyPresser.Up(Keys.LeftShift);
            input.Update(0.016f);
            Assert.Empty(events);
            input.KeyboardEnabled = true;
            input.Update(0.016f);
            Assert.Equal(new[] { "-LeftShift", "-A" }, events);
            Assert.Empty(input.PressedKeys);
        }
    }
}
