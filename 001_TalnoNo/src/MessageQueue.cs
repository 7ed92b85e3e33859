/*
 * Keeps a short stack of timed on-screen notices. Each message fades in, stays for four time
 * units, fades out and is then removed. A new message slides up into its slot from 52 pixels
 * below. Whenever the list changes, every message gets a new target position based on its list
 * index and slides there from where it currently is. Update moves fades, timers and positions
 * forward, and Draw renders each message as a dark strip with shadowed text.
 */
using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;
using System.Linq;

namespace TalnoNo
{
	public class MessageQueue
	{
		private const int GAPSIZE = 26;

		private const int LINESIZE = 32;

		private const float DISPLAYTIME = 4f;

		private const float FADETIME = 0.2f;

		private const float FONTSIZE = 0.6f;

		private const int BGHEIGHT = 20;

		private const int BGBUFFER = 4;

		private const int MAXMESSAGES = 8;

		private const float SCROLLTIME = 0.3f;

		private List<Message> messages;

		public MessageQueue()
		{
			messages = new List<Message>();
		}

		/// <summary>
		/// The message is added and positions are recomputed before its start position is set.
		/// UpdateTargetPositions copies the still-default position into originPosition, so
		/// originPosition is overwritten again on the next line.
		/// </summary>
		public void AddMessage(string text, Color color, SpriteData image)
		{
			Message message = new Message();
			message.state = MessageState.TransitionOn;
			message.transition = 0f;
			message.text = text;
			message.color = color;
			message.image = image;
			message.timer = DISPLAYTIME;
			messages.Add(message);
			// Drops the oldest entry once the list reaches MAXMESSAGES. After any AddMessage the
			// list holds at most seven messages.
			PruneMessages();
			UpdateTargetPositions();
			// A new message starts two gaps (52 pixels) below its slot and slides up into it.
			message.position = message.targetPosition + new Vector2(0f, 2 * GAPSIZE);
			message.originPosition = message.position;
		}

		private void PruneMessages()
		{
			if (messages.Count >= MAXMESSAGES)
			{
				messages.RemoveAt(0);
			}
		}

		/// <summary>
		/// Restarting every slide from the current position keeps messages that are already moving
		/// from jumping when the list shifts.
		/// </summary>
		private void UpdateTargetPositions()
		{
			for (int i = 0; i < messages.Count; i++)
			{
				messages[i].targetPosition.X = 0f;
				// Slots are stacked 26 pixels apart starting from the screen height divided by
				// 2.5. For a 720-pixel-high screen that gives 288, 314, 340 and so on.
				messages[i].targetPosition.Y = (float)Constants.optionsData.VideoHeight / 2.5f + GAPSIZE * messages.IndexOf(messages[i]);
				messages[i].originPosition.X = messages[i].position.X;
				messages[i].originPosition.Y = messages[i].position.Y;
				messages[i].positionTransition = 0f;
			}
		}

		public void ClearAll()
		{
			messages.Clear();
		}

		public void Update(float elapsedTime)
		{
			if (messages.Count <= 0)
			{
				return;
			}
			// Finished messages are only collected in this loop. Removing them during the loop
			// would shift the indices still being visited.
			List<int> finishedIndices = new List<int>(messages.Count);
			for (int i = 0; i < messages.Count; i++)
			{
				switch (messages[i].state)
				{
				case MessageState.TransitionOn:
					messages[i].transition = Helpers.Clamp(messages[i].transition + Helpers.GetDelta(elapsedTime, FADETIME));
					if (messages[i].transition >= 1f)
					{
						messages[i].state = MessageState.Active;
					}
					break;
				case MessageState.Active:
					messages[i].timer -= elapsedTime;
					if (messages[i].timer <= 0f)
					{
						messages[i].state = MessageState.TransitionOff;
					}
					break;
				default:
					messages[i].transition = Helpers.Clamp(messages[i].transition - Helpers.GetDelta(elapsedTime, FADETIME));
					if (messages[i].transition <= 0f)
					{
						finishedIndices.Add(i);
					}
					break;
				}
				// Slides run on their own 0.3 timer, independent of the fade state, and are eased
				// by smoothstep.
				messages[i].positionTransition = Helpers.Clamp(messages[i].positionTransition + Helpers.GetDelta(elapsedTime, SCROLLTIME));
				float t = Helpers.smoothstep(messages[i].positionTransition);
				messages[i].position = Helpers.Lerp(messages[i].originPosition, messages[i].targetPosition, t);
			}
			if (finishedIndices.Count <= 0)
			{
				return;
			}
			// Indices were collected in ascending order, so removing from the end first keeps the
			// earlier indices valid.
			for (int i = finishedIndices.Count - 1; i >= 0; i--)
			{
				messages.RemoveAt(finishedIndices[i]);
			}
			UpdateTargetPositions();
		}

		public void Draw()
		{
			for (int i = 0; i < messages.Count; i++)
			{
				Color startColor = Helpers.fadeColor(new Color(byte.MaxValue, 200, 0), messages[i].transition);
				Vector2 position = messages[i].position;
				position.X += 26f;
				Color color = Helpers.fadeColor(new Color(0, 0, 0, 160), messages[i].transition);
				float stringWidth = Assets.screenManager.drawmanager.GetStringWidth(messages[i].text, Assets.Fonts.share018, FONTSIZE);
				// The dark strip starts 22 pixels right of and 7 pixels above the message
				// position. It is the text width plus 4 pixels of padding on each side, and 20
				// pixels high.
				Assets.screenManager.drawmanager.Draw(Sprites.blank, messages[i].position + new Vector2(22f, -7f), color, 0f, new Vector2(0f, 0f), new Vector2(stringWidth + 2 * BGBUFFER, BGHEIGHT));
				// The black copy is drawn 1 pixel down and right first, so it shows as a shadow
				// beneath the coloured text.
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, messages[i].text, position + new Vector2(1f, 1f), Helpers.fadeColor(Color.Black, messages[i].transition), 0f, TextAlign.leftCenter, FONTSIZE);
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, messages[i].text, position, startColor, 0f, TextAlign.leftCenter, FONTSIZE);
			}
		}
	}
}
