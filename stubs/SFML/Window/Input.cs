// Stand-in for SFML.Net 1.6 SFML.Window.Input: the real-time input state of a window, kept up to date from the
// window's events as SFML 1.6 does (the keys, which is all the game reads).
namespace SFML.Window
{
    public class Input
    {
        private readonly bool[] keys = new bool[(int)KeyCode.Count];

        public bool IsKeyDown(KeyCode key)
        {
            int k = (int)key;
            return k >= 0 && k < keys.Length && keys[k];
        }

        internal void SetKey(KeyCode key, bool down)
        {
            int k = (int)key;
            if (k >= 0 && k < keys.Length) keys[k] = down;
        }

        /// <summary>SFML 1.6 releases every key when the window loses the focus.</summary>
        internal void ReleaseAll()
        {
            for (int i = 0; i < keys.Length; i++) keys[i] = false;
        }
    }
}
