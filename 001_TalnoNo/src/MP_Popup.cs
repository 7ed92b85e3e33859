/*
 * A popup with no buttons or key handling that fades in and out in 0.1 seconds and draws a faint
 * spinning reload icon that follows its drag offset.
 */
namespace TalnoNo
{
    internal class MP_Popup : Popup
    {
        public ulong lobbyID;

        public MP_Popup(string title, string text, int width)
            : base(title, text)
        {
            transitionOnTime = 0.1f;
            transitionOffTime = 0.1f;

            buttons = null;
        }

        /// <summary>
        /// Left empty, so no key press acts on this popup.
        /// </summary>
        protected override void UpdateKeyPresses(InputManager inputManager)
        {

        }

        public override void Draw(float elapsedTime)
        {
            base.Draw(elapsedTime);
            // Rotation is the world timer times -8, so the icon spins steadily. Alpha 64 of 255
            // keeps it faint, and it sits 40 below screen center, shifted by the drag offset.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.reloadIcon, Helpers.GetScreenCenter() + new SFML.Graphics.Vector2(dragOffset.X, 40 + dragOffset.Y), new SFML.Graphics.Color((byte)0, (byte)0, (byte)0, (byte)64), Constants.worldTimer * -8f, 1.4f);
        }
    }
}
