// Stand-in for the in-house XNA port: Keyboard and KeyboardState. Game.Run feeds the window's key events in here.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public struct KeyboardState
    {
        readonly Keys[] pressed;

        public KeyboardState(params Keys[] keys) { pressed = keys == null ? new Keys[0] : (Keys[])keys.Clone(); }

        public bool IsKeyDown(Keys key) { return pressed != null && System.Array.IndexOf(pressed, key) >= 0; }
        public Keys[] GetPressedKeys() { return pressed == null ? new Keys[0] : (Keys[])pressed.Clone(); }
    }

    /// <summary>
    /// A key pressed and released between two GetState calls (a quick tap, as xdotool sends) still shows as down in
    /// the next state, so a polling game sees every press once; while such a press is unseen, every release waits for
    /// the next state (a quick shift+a shows both keys).
    /// </summary>
    public static class Keyboard
    {
        static readonly List<Keys> down = new List<Keys>();
        static readonly List<Keys> unseen = new List<Keys>();
        static readonly List<Keys> releasedUnseen = new List<Keys>();

        public static KeyboardState GetState()
        {
            lock (down)
            {
                KeyboardState state = new KeyboardState(down.ToArray());
                foreach (Keys key in releasedUnseen)
                    down.Remove(key);
                releasedUnseen.Clear();
                unseen.Clear();
                return state;
            }
        }

        internal static void SetKey(Keys key, bool isDown)
        {
            lock (down)
            {
                if (isDown)
                {
                    releasedUnseen.Remove(key);
                    if (!down.Contains(key))
                    {
                        down.Add(key);
                        unseen.Add(key);
                    }
                }
                else if (unseen.Count > 0)
                {
                    if (!releasedUnseen.Contains(key))
                        releasedUnseen.Add(key);
                }
                else
                    down.Remove(key);
            }
        }

        internal static void ReleaseAll()
        {
            lock (down)
            {
                down.Clear();
                unseen.Clear();
                releasedUnseen.Clear();
            }
        }
    }
}
