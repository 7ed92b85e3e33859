// Stand-in for SFML.Net 1.6 SFML.Window.Input: the real-time input state of a window, kept up to date from the
// window's events as SFML 1.6 does (keys, mouse buttons, mouse position).
namespace SFML.Window
{
    public class Input
    {
        private readonly bool[] keys = new bool[(int)KeyCode.Count];
        private readonly bool[] mouseButtons = new bool[(int)MouseButton.ButtonCount];
        private int mouseX, mouseY;

        public bool IsKeyDown(KeyCode key)
        {
            int k = (int)key;
            return k >= 0 && k < keys.Length && keys[k];
        }

        public bool IsMouseButtonDown(MouseButton button)
        {
            int b = (int)button;
            return b >= 0 && b < mouseButtons.Length && mouseButtons[b];
        }

        public int GetMouseX() { return mouseX; }
        public int GetMouseY() { return mouseY; }

        internal void SetKey(KeyCode key, bool down)
        {
            int k = (int)key;
            if (k >= 0 && k < keys.Length) keys[k] = down;
        }

        internal void SetMouseButton(MouseButton button, bool down)
        {
            int b = (int)button;
            if (b >= 0 && b < mouseButtons.Length) mouseButtons[b] = down;
        }

        internal void SetMousePosition(int x, int y) { mouseX = x; mouseY = y; }

        /// <summary>SFML 1.6 releases every key and button when the window loses the focus.</summary>
        internal void ReleaseAll()
        {
            for (int i = 0; i < keys.Length; i++) keys[i] = false;
            for (int i = 0; i < mouseButtons.Length; i++) mouseButtons[i] = false;
        }
    }
}
