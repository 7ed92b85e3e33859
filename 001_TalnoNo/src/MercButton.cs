/*
 * Menu button that shows one squad's result after a mission: the XP it earned, an animated XP bar
 * and whether it gained upgrade points. SetMercData works out the earned and target XP and the
 * levels gained. UpdateInput then steps through a timed sequence (a delay, a fade-in and an XP
 * count-up) before ordinary button input is handled. AdvanceMissionCount writes the results back
 * to the mode, and DrawMerc and DrawBar read curXp, the level milestones and the upgrade state
 * each frame to render the card.
 */
using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;
using System.Linq;

namespace TalnoNo
{
	internal class MercButton : MenuButton
	{
		/// <summary>
		/// States run in declared order; input goes to the base button only once the state reaches
		/// orders.
		/// </summary>
		private enum MercButtonState
		{
			initialDelay = 0,
			transitionOn = 1,
			tickUp = 2,
			orders = 3
		}

		private const float INITIALDELAY = 0.4f;

		private const float TRANSITIONTIME = 0.2f;

		private const float TICKTIME = 1.5f;

		private int associatedControlIndex;

		private int startXp;

		private int targetXp;

		private int curXp;

		private int earnedXp;

		private MercButtonState mercButtonState;

		/// <summary>
		/// Progress from 0 to 1 within the current state; it is set back to 0 at each state change.
		/// </summary>
		private float stateTransition;

		/// <summary>
		/// Number of levels crossed between startXp and targetXp; it is never negative.
		/// </summary>
		private int upgradePointsToGive;

		/// <summary>
		/// Set from outside the class. It switches UpgradesAvailable from this mission's pending
		/// points to the points the mode holds.
		/// </summary>
		public bool hasClickedMercButton;

		public int AssociatedControlIndex
		{
			get
			{
				return associatedControlIndex;
			}
		}

		public int EarnedXP
		{
			get
			{
				return earnedXp;
			}
		}

		public bool IsUpgradeAvailable
		{
			get
			{
				return upgradePointsToGive > 0;
			}
		}

		public MercButton(int posX, int posY, int Width, int Height, EventHandler<EventArgs> clickEvent) : base(posX, posY, Width, Height, clickEvent)
		{
		}

		/// <summary>
		/// Jumps straight to orders, which skips the delay, the fade-in and the count-up. curXp
		/// keeps whatever value it had.
		/// </summary>
		public void SkipInitialDelay()
		{
			mercButtonState = MercButtonState.orders;
		}

		public void SetAssociatedIndex(int index)
		{
			associatedControlIndex = index;
		}

		/// <summary>
		/// Must run before the button is drawn or advanced, since it fills every XP field and the
		/// index that DrawMerc and AdvanceMissionCount use.
		/// </summary>
		public void SetMercData(int index, ControlMode[] modes, Player player)
		{
			associatedControlIndex = index;
			GenericArgs genericArgs = new GenericArgs();
			// Sums the XP of every available mode into genericArgs.int01. That total is then
			// handed to the associated mode's GetXP call below.
			for (int i = 0; i < modes.Length; i++)
			{
				if (modes[i].IsAvailable)
				{
					int xP = modes[i].GetXP(null);
					genericArgs.int01 += xP;
				}
			}
			earnedXp = modes[associatedControlIndex].GetXP(genericArgs);
			// The earned XP is scaled by the multiplier for the player's XP bonus upgrade level
			// and truncated to an int, so 37 XP with a 1.5 multiplier becomes 55.
			earnedXp = (int)((float)earnedXp * Constants.XPBONUSAMOUNTS[player.UpgradeArray(UpgradeType.xpBonusLevel)]);
			startXp = modes[associatedControlIndex].Xp;
			// targetXp is capped at the last milestone, so XP beyond the top level is dropped from
			// the bar and from the value saved back to the mode.
			targetXp = Helpers.Clamp(startXp + earnedXp, 0f, Constants.LEVELMILESTONES[Constants.LEVELMILESTONES.Length - 1]);
			curXp = startXp;
			int level = GetLevel(startXp);
			int level2 = GetLevel(targetXp);
			// With milestones 100, 250 and 500, going from 90 XP to 300 XP moves from level 1 to
			// level 3 and gives 2 points.
			upgradePointsToGive = Math.Max(level2 - level, 0);
		}

		/// <summary>
		/// Writes the result to the mode: the levels gained go to AdvanceMissionCount and the XP is
		/// set to the capped target.
		/// </summary>
		public void AdvanceMissionCount(ControlMode[] modes)
		{
			modes[associatedControlIndex].AdvanceMissionCount(upgradePointsToGive);
			modes[associatedControlIndex].SetXP(targetXp);
		}

		/// <summary>
		/// Returns 1 plus the index of the first milestone above xp, or the milestone count once xp
		/// reaches the last one. With milestones 100, 250 and 500, XP of 0 gives 1, 100 gives 2,
		/// and both 250 and 600 give 3.
		/// </summary>
		public int GetLevel(int xp)
		{
			if (xp >= Constants.LEVELMILESTONES[Constants.LEVELMILESTONES.Length - 1])
			{
				return Constants.LEVELMILESTONES.Length;
			}
			for (int i = 0; i < Constants.LEVELMILESTONES.Length; i++)
			{
				if (xp < Constants.LEVELMILESTONES[i])
				{
					return i + 1;
				}
			}
			return 1;
		}

		/// <summary>
		/// Each timed state advances stateTransition and moves on when it reaches 1. Only orders
		/// passes input to the base button, so clicks are ignored during the animation.
		/// </summary>
		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			switch (mercButtonState)
			{
			case MercButtonState.initialDelay:
				stateTransition = Helpers.Transition(elapsedTime, stateTransition, 0.4f);
				if (stateTransition >= 1f)
				{
					stateTransition = 0f;
					mercButtonState = MercButtonState.transitionOn;
				}
				break;
			case MercButtonState.transitionOn:
				stateTransition = Helpers.Transition(elapsedTime, stateTransition, 0.2f);
				if (stateTransition >= 1f)
				{
					stateTransition = 0f;
					mercButtonState = MercButtonState.tickUp;
				}
				break;
			case MercButtonState.tickUp:
				stateTransition = Helpers.Transition(elapsedTime, stateTransition, 1.5f);
				// Interpolates the shown XP from start to target and truncates it to an int, so
				// the bar fills as the count-up runs.
				curXp = (int)Helpers.Lerp(startXp, targetXp, stateTransition);
				if (stateTransition >= 1f)
				{
					stateTransition = 0f;
					mercButtonState = MercButtonState.orders;
				}
				break;
			default:
				base.UpdateInput(elapsedTime, inputManager);
				break;
			}
		}

		public void DrawMerc(Vector2 offset, ControlMode[] modes)
		{
			// positionX and positionY are treated as the card's centre, so half the size is
			// subtracted to get the top-left corner.
			Vector2 position = new Vector2(positionX - width / 2, positionY - height / 2) + offset;
			if (isHovering)
			{
				Color color = Helpers.Lerp(new Color(64, 255, 64), new Color(0, 192, 0), 0.5f + Helpers.Pulse(0.49f, 8f));
				color = Helpers.fadeColor(color, HoverTransition);
				// The hover frame grows from 2 to 8 pixels larger than the card and is shifted by
				// half that growth, so it stays centred behind the card.
				float frameGrowth = Helpers.Lerp(2f, 8f, HoverTransition);
				Assets.screenManager.drawmanager.Draw(Sprites.blank, position + new Vector2(frameGrowth / -2f, frameGrowth / -2f), color, 0f, new Vector2(0f, 0f), new Vector2((float)width + frameGrowth, (float)height + frameGrowth));
			}
			Color color2 = Helpers.Lerp(Color.White, new Color(224, 224, 224), 0.5f + Helpers.Pulse(0.49f, 8f));
			Assets.screenManager.drawmanager.Draw(Sprites.paper.paper448x96, position, isHovering ? color2 : new Color(224, 224, 224), 0f, new Vector2(0f, 0f), new Vector2(width, height));
			// Text and icon anchor: the card's top-left corner moved down 10 pixels.
			Vector2 vector = new Vector2(positionX - width / 2, positionY - height / 2);
			vector.Y += 10f;
			vector += offset;
			Assets.screenManager.drawmanager.Draw(modes[associatedControlIndex].AssociatedGoodie.iconimage, vector + new Vector2(36f, 20f), new Color(0, 0, 0, 192), 0f, 1f);
			string text = modes[associatedControlIndex].SquadName;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, vector + new Vector2(60f, 0f), new Color(0, 0, 0, 160), 0f, TextAlign.leftTop, 0.6f);
			text = modes[associatedControlIndex].Name;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, vector + new Vector2(60f, 18f), new Color(0, 0, 0, 128), 0f, TextAlign.leftTop, 0.6f);
			text = $"{modes[associatedControlIndex].GetXPString()}: {earnedXp}";
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, vector + new Vector2(width - 20, 18f), new Color(0, 0, 0, 128), 0f, TextAlign.RightTop, 0.6f);
			DrawBar(offset, modes);
		}

		/// <summary>
		/// Draws the XP bar inside the bottom of the card, 20 pixels in from each side and 15
		/// pixels above the bottom edge, with a dark backing 1 pixel larger on each side.
		/// </summary>
		private void DrawBar(Vector2 offset, ControlMode[] modes)
		{
			int barWidth = width - 40;
			int barHeight = 24;
			Vector2 position = new Vector2(positionX - barWidth / 2, positionY + height / 2 - barHeight - 15);
			position += offset;
			Assets.screenManager.drawmanager.Draw(Sprites.gradient, position + new Vector2(-1f, -1f), new Color(0, 0, 0, 212), 0f, new Vector2(0f, 0f), new Vector2(barWidth + 2, barHeight + 2));
			int level = GetLevel(curXp);
			// nextMilestone is the XP needed to reach the next level. At the top level it stays at
			// the last milestone.
			int nextMilestone = Constants.LEVELMILESTONES[Math.Max(level - 1, 0)];
			int fillWidth = 0;
			// Level 1 fills from zero XP. With a first milestone of 100 and curXp 40, the bar is
			// 40% full.
			if (level <= 1)
			{
				fillWidth = (int)((float)barWidth * ((float)curXp / (float)nextMilestone));
			}
			else
			{
				// Higher levels fill by progress between the previous and next milestones. With
				// milestones 100, 250 and 500, curXp 175 is level 2 and gives 75 of a 150-XP span,
				// which is half the bar.
				int previousMilestone = Constants.LEVELMILESTONES[Math.Max(level - 2, 0)];
				int levelXp = curXp - previousMilestone;
				int levelSpan = nextMilestone - previousMilestone;
				fillWidth = (int)((float)barWidth * ((float)levelXp / (float)levelSpan));
			}
			if (fillWidth > 0)
			{
				Color color = new Color(byte.MaxValue, 200, 0);
				// The fill turns from orange to green while an upgrade can be claimed.
				if (UpgradesAvailable(modes))
				{
					color = Color.Green;
				}
				Assets.screenManager.drawmanager.Draw(Sprites.gradient, position, color, 0f, new Vector2(0f, 0f), new Vector2(fillWidth, barHeight));
			}
			Vector2 vector = position + new Vector2(barWidth / 2, barHeight / 2);
			vector.Y -= 4f;
			Color color2 = new Color(140, 110, 0);
			string text = $"{curXp}/{nextMilestone}";
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, text, vector + new Vector2(-8 + barWidth / 2, 0f) + new Vector2(1f, 1f), color2, 0f, TextAlign.RightCenter, 0.6f);
			text = $"LEVEL {level}";
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, text, vector + new Vector2(8 + barWidth / -2, 0f) + new Vector2(1f, 1f), color2, 0f, TextAlign.leftCenter, 0.6f);
			if (UpgradesAvailable(modes))
			{
				Vector2 position2 = vector;
				position2.Y += Helpers.Pulse(1f, 8f);
				// The banner text switches between green and white each time worldTimer times 4
				// crosses an integer.
				Color fillColor = (((int)(Constants.worldTimer * 4f) % 2 == 0) ? Color.Green : Color.White);
				Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, "UPGRADE AVAILABLE!", position2, fillColor, Color.Black, 0f, TextAlign.CenterCenter, 0.9f);
			}
		}

		/// <summary>
		/// Always false until the intro animation reaches orders. After that it reflects this
		/// mission's new points until the button is clicked, and the mode's unspent points after
		/// the click.
		/// </summary>
		private bool UpgradesAvailable(ControlMode[] modes)
		{
			if (mercButtonState != MercButtonState.orders)
			{
				return false;
			}
			if ((upgradePointsToGive > 0 && !hasClickedMercButton) || (modes[associatedControlIndex].AvailableUpgradePoints > 0 && hasClickedMercButton))
			{
				return true;
			}
			return false;
		}
	}
}
