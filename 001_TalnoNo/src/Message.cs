/*
 * Mutable data for one on-screen notice, whose fields MessageQueue sets and updates in place every
 * frame.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
	public class Message
	{
		public SpriteData image;

		public string text;

		public Color color;

		public Vector2 position;

		public Vector2 originPosition;

		public Vector2 targetPosition;

		public float positionTransition;

		public float transition;

		public MessageState state;

		public float timer;
	}
}
