/*
 * Holds floating text messages pinned to city tiles. AddMessage starts each message with
 * transition 0. Update advances transition toward 1 over MESSAGETIME and drops messages that reach
 * it. Draw uses the same value to lift the text and fade it out.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Floating messages over city tiles (e.g. "+3 rescued"): each rises and fades over
    /// MESSAGETIME, then is removed.
    /// </summary>
    public class GameMessageManager
    {
        const float MESSAGETIME = 2.5f;

        public class GameMessage
        {
            public string[] lines;
            public int tileX, tileY;
            public Color color;
            public float transition;
        }

        private List<GameMessage> messages = new List<GameMessage>();

        public GameMessageManager()
        {
        }

        /// <summary>
        /// Hands out the live list, so any change a caller makes affects what is updated and drawn.
        /// </summary>
        public List<GameMessage> Messages { get { return messages; } }

        public void AddMessage(string[] lines, int tileX, int tileY, Color color)
        {
            GameMessage message = new GameMessage();
            message.lines = lines;
            message.tileX = tileX;
            message.tileY = tileY;
            message.color = color;
            messages.Add(message);
        }

        public void Clear()
        {
            messages.Clear();
        }

        public void Update(float elapsedTime)
        {
            // Goes backwards so that removals leave the indexes still to be visited in place.
            for (int i = messages.Count - 1; i >= 0; i--)
            {
                messages[i].transition = Helpers.Clamp(messages[i].transition + Helpers.GetDelta(elapsedTime, MESSAGETIME));
                if (messages[i].transition >= 1f)
                    messages.RemoveAt(i);
            }
        }

        public void Draw()
        {
            for (int i = 0; i < messages.Count; i++)
            {
                Vector2 pos = Helpers.GetCoordsFromWorld(messages[i].tileX * Constants.TILESIZE, messages[i].tileY * Constants.TILESIZE, 20f);
                // At transition 0.5 the text is 20 pixels above its start and drawn at half
                // strength. It climbs 40 pixels in all.
                pos.Y -= messages[i].transition * 40f;
                Color c = Helpers.fadeColor(messages[i].color, 1 - messages[i].transition);
                for (int j = 0; j < messages[i].lines.Length; j++)
                {
                    // Each line sits 18 pixels below the one before, and the black outline fades
                    // along with the text.
                    Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, messages[i].lines[j], pos + new Vector2(0, j * 18), c, Helpers.fadeColor(Color.Black, 1 - messages[i].transition), 0, TextAlign.CenterCenter, 0.7f);
                }
            }
        }
    }
}
