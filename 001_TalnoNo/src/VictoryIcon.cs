/*
 * Shows one victory-point award as a number that pops in at a start point and then flies along an
 * arc to an end point. The owner first calls Activate, which plays the spawn pop, and later calls
 * StartMoving, which plays the flight. Update must be called each frame to advance whichever
 * animation the state allows. When the flight finishes, onDone receives the amount and the
 * destination index, and the icon reports isDone. Draw renders nothing before Activate or after
 * completion.
 */
using SFML.Graphics;
using System;

namespace TalnoNo
{
	internal class VictoryIcon
	{
		private const float SPAWNANIMTIME = 0.4f;

		private const float MOVETIME = 0.5f;

		/// <summary>
		/// Starts as inactive, the enum's default value, so a new icon is neither updated nor drawn
		/// until Activate.
		/// </summary>
		private VictoryIcon.VictoryIconState victoryIconState;

		private Vector2 startPosition;

		private Vector2 endPosition;

		private int amount;

		private Color color;

		/// <summary>
		/// Passed through to onDone as int02 so the listener knows which score the amount belongs
		/// to.
		/// </summary>
		private int destinationIndex;

		/// <summary>
		/// Progress values run from 0 and count as finished at 1 or more, as checked in Update.
		/// </summary>
		private float spawnTransition;

		private float moveTransition;

		private EventHandler<GenericArgs> onDone;

		public bool isDone
		{
			get
			{
				return this.victoryIconState == VictoryIcon.VictoryIconState.done;
			}
		}

		public VictoryIcon(Vector2 startPos, Vector2 endPos, int displayAmt, Color color, int destIndex, EventHandler<GenericArgs> doneEvent)
		{
			this.destinationIndex = destIndex;
			this.startPosition = startPos;
			this.endPosition = endPos;
			this.amount = displayAmt;
			this.color = color;
			this.onDone = doneEvent;
		}

		public void Activate()
		{
			this.victoryIconState = VictoryIcon.VictoryIconState.spawning;
		}

		public void StartMoving()
		{
			this.victoryIconState = VictoryIcon.VictoryIconState.moving;
		}

		public void Update(float elapsedTime)
		{
			if (this.victoryIconState == VictoryIcon.VictoryIconState.spawning)
			{
				this.spawnTransition = Helpers.Transition(elapsedTime, this.spawnTransition, SPAWNANIMTIME);
				if (this.spawnTransition >= 1f)
				{
					this.victoryIconState = VictoryIcon.VictoryIconState.idle;
					return;
				}
			}
			else if (this.victoryIconState == VictoryIcon.VictoryIconState.moving)
			{
				// This runs from either idle or spawning, so StartMoving cuts off a spawn that has
				// not finished.
				this.moveTransition = Helpers.Transition(elapsedTime, this.moveTransition, MOVETIME);
				if (this.moveTransition >= 1f)
				{
					// onDone fires before the state becomes done, so a handler still sees isDone
					// false. The state change that follows stops this branch from running again,
					// so onDone fires once.
					if (this.onDone != null)
					{
						GenericArgs genericArgs = new GenericArgs();
						genericArgs.int01 = this.amount;
						genericArgs.int02 = this.destinationIndex;
						this.onDone(this, genericArgs);
					}
					this.victoryIconState = VictoryIcon.VictoryIconState.done;
				}
			}
		}

		public void Draw()
		{
			if (this.victoryIconState == VictoryIcon.VictoryIconState.done || this.victoryIconState == VictoryIcon.VictoryIconState.inactive)
			{
				return;
			}
			float scale;
			if (this.victoryIconState == VictoryIcon.VictoryIconState.moving)
			{
				// The number shrinks from 1.5 to 0.5 during the flight. Before that, the pop scale
				// goes from 0 through 2 and settles at 1.5, which matches the flight's starting
				// scale.
				scale = Helpers.Lerp(1.5f, 0.5f, this.moveTransition);
			}
			else
			{
				scale = Helpers.PopLerp(0f, 2f, 1.5f, this.spawnTransition);
			}
			// moveTransition stays 0 until the flight begins, so spawning and idle icons sit at
			// the start of the path.
			float t = Helpers.smoothstep(this.moveTransition);
			Vector2 position = Helpers.Lerp(this.startPosition, this.endPosition, t);
			if (this.victoryIconState == VictoryIcon.VictoryIconState.spawning)
			{
				// A translucent glow behind the number shrinks from size 20 to 0 as the pop
				// completes.
				float size = Helpers.Lerp(20f, 0f, this.spawnTransition);
				Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16, position, new Color(255, 255, 255, 128), 0f, size);
			}
			if (this.victoryIconState == VictoryIcon.VictoryIconState.moving)
			{
				// sin(t·π) is 0 at both ends and 1 at t = 0.5, so the arc bows out by 96 px right
				// and 32 px down at mid-flight and still lands exactly on endPosition.
				position.Y += 32f * (float)Math.Sin((double)t * 3.1415926535897931);
				position.X += 96f * (float)Math.Sin((double)t * 3.1415926535897931);
			}
			string text = this.amount.ToString();
			// Four black copies offset by one pixel diagonally form an outline. A fifth copy
			// offset by 3 px forms a drop shadow. The coloured text is drawn last so it sits on
			// top.
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position + new Vector2(-1f, -1f), Color.Black, 0f, TextAlign.CenterCenter, scale);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position + new Vector2(1f, -1f), Color.Black, 0f, TextAlign.CenterCenter, scale);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position + new Vector2(-1f, 1f), Color.Black, 0f, TextAlign.CenterCenter, scale);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position + new Vector2(1f, 1f), Color.Black, 0f, TextAlign.CenterCenter, scale);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position + new Vector2(3f, 3f), Color.Black, 0f, TextAlign.CenterCenter, scale);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, position, this.color, 0f, TextAlign.CenterCenter, scale);
		}

		private enum VictoryIconState
		{
			inactive,
			spawning,
			idle,
			moving,
			done
		}
	}
}
