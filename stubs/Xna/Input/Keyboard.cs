// Stand-in for the in-house XNA port: Keyboard and KeyboardState. Game.Run feeds the window's key events in here.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public struct KeyboardState
    {
        readonly Keys[] pressed;

        public KeyboardState(params Keys[] keys) { pressed = keys == null ? new Keys[0] : (Keys[])keys.Clone(); }

        public bool IsKeyDown(Keys key) { return pressed != null && System.Array.IndexOf(pressed, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
        public Keys[] GetPressedKeys() { return pressed == null ? new Keys[0] : (Keys[])pressed.Clone(); }

        public KeyState this[Keys key] { get { return IsKeyDown(key) ? KeyState.Down : KeyState.Up; } }
    }

    public enum KeyState
    {
        Up = 0,
        Down = 1,
    }

    public static class Keyboard
    {
        static readonly List<Keys> down = new List<Keys>();

        public static KeyboardState GetState()
        {
            lock (down)
                return new KeyboardState(down.ToArray());
        }

        internal static void SetKey(Keys key, bool isDown)
        {
            lock (down)
            {
                if (isDown && !down.Contains(key))
                    down.Add(key);
                else if (!isDown)
                    down.Remove(key);
            }
        }

        internal static void ReleaseAll()
        {
            lock (down)
                down.Clear();
        }
    }
}
