/*
 * Draws a text label with a black bomb icon beside it, but only after active is set. Update
 * advances transition, which Draw uses both to slide the label sideways and to fade its colours
 * in.
 */
using TalnoNo;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    class DemoBlock
    {
        public bool active = false;

        public Vector2 position = new Vector2(0,0);


        string text;
        float transition = 0f;


        public DemoBlock(string txt)
        {
            this.text = txt;
        }

        public void Update(float elapsedTime)
        {
            // While inactive, transition stays unchanged, so the slide starts only once active
            // becomes true.
            if (!active) return;
            transition = Helpers.Transition(elapsedTime, transition, 0.3f);
        }

        public void Draw(Vector2 offset)
        {
            if (!active) return;

            // Only the x coordinate depends on transition.
            var drawPos = position + new Vector2(Helpers.PopLerp(100, -20, 0, transition),0);

            // The icon is placed 22 units left of the text anchor and 22 units below it.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.bombIcon, drawPos + new Vector2(-22, 22) + offset, Helpers.fadeColor(Color.Black, transition),0,0.8f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, this.text, drawPos + offset, Helpers.fadeColor(new Color(64,64,64), transition), 0, TextAlign.leftTop,1.1f);
        }

    }
  
}
