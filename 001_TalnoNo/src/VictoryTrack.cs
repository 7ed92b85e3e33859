/*
 * Shows a window at the bottom of the screen holding two victory-point bars, one for the human
 * player and one for the zombie side, with milestone markers on each bar. The constructor that
 * takes point data first runs an animation. VictoryIcons pop in one at a time, wait, and then fly
 * to the window one at a time. Each arrival adds its points to the Player and restarts a short bar
 * fill from the displayed value to the new score. Once every icon is done, the screen reaches the
 * orders state, shows help the first time, raises animationDoneEvent, and accepts Enter, Space,
 * Esc, F3 or a left click to close and raise the done event.
 */
using SFML.Graphics;
using System;

namespace TalnoNo
{
	internal class VictoryTrack : MenuScreen
	{
		private const int WINDOWWIDTH = 900;

		private const int WINDOWHEIGHT = 130;

		private const int BOTTOMBUFFER = 16;

		private const float BARANIMATIONTIME = 0.2f;

		/// <summary>
		/// These three gap times are fields and not constants, because DoSpeedUp shortens them
		/// while the animation runs.
		/// </summary>
		private float SPAWNGAPTIME = 0.1f;

		private float WAITTIME = 1f;

		private float MOVEGAPTIME = 0.1f;

		private HelpSystem helpSystem;

		/// <summary>
		/// The three score arrays and barTransitions are indexed 0 for human and 1 for zombie. A
		/// bar shows currentAmounts, which is interpolated from startAmounts to targetAmounts.
		/// </summary>
		private int[] startAmounts;

		private int[] targetAmounts;

		private int[] currentAmounts;

		private float[] barTransitions;

		private Player ownerPlayer;

		private float stateTransition;

		private int pointIndex;

		private VictoryIcon[] victoryIcons;

		private VictoryMilestone[] humanMilestones;

		private VictoryMilestone[] zombieMilestones;

		/// <summary>
		/// Defaults to orders, the enum's first value. A screen built without point data therefore
		/// skips the icon animation, and victoryIcons stays null without ever being read.
		/// </summary>
		private VictoryTrack.VictoryTrackState victoryTrackState;

		private bool hasShowedHelp = false;

		private bool speedupEnabled = false;

		private int arriveIndex = 0;

		private EventHandler<GenericArgs> doneEvent;

		public event EventHandler<GenericArgs> animationDoneEvent;

		public VictoryTrack(EventHandler<GenericArgs> DoneEvent, Player player)
		{
			this.BaseConstructor(DoneEvent, player);
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			this.GenerateMilestones(player);
		}

		public VictoryTrack(EventHandler<GenericArgs> DoneEvent, Player player, Vector2[] pointPositions, int[] pointAmounts, int[] pointDestinations)
		{
			// Icon generation does not use the player, so it can run first. GenerateMilestones
			// reads ownerPlayer, so it must follow BaseConstructor.
			this.GenerateVictoryIcons(pointPositions, pointAmounts, pointDestinations);
			this.BaseConstructor(DoneEvent, player);
			this.GenerateMilestones(player);
		}

		public void ClearAnimationDoneEvent()
		{
			this.animationDoneEvent = null;
		}

		/// <summary>
		/// Only the first call has any effect. For example, the wait before icons start moving
		/// drops from 1 s to 0.1 s. The VictoryIcons' own pop and flight times are not changed.
		/// </summary>
		public void DoSpeedUp()
		{
			if (this.speedupEnabled)
			{
				return;
			}
			this.speedupEnabled = true;
			Assets.screenManager.audiomanager.PlaySound("unpause");
			this.SPAWNGAPTIME = 0.01f;
			this.WAITTIME = 0.1f;
			this.MOVEGAPTIME = 0.01f;
		}

		private void GenerateMilestones(Player player)
		{
			// With hotStart, each side gets only its victory milestone. Otherwise each side gets
			// ten milestones.
			if (Helpers.GameFlag(CampaignModifier.hotStart, player.GameModifiers))
			{
				this.humanMilestones = new VictoryMilestone[]
				{
					new MS_HumanVictory(this.ownerPlayer.MaxVictoryPoints)
				};
				this.zombieMilestones = new VictoryMilestone[]
				{
					new MS_ZombieVictory(this.ownerPlayer.MaxVictoryPoints)
				};
				return;
			}
			this.humanMilestones = new VictoryMilestone[]
			{
				new MS_Research(),
				new MS_Catbird(),
				new MS_ElephantBird(),
				new MS_LlamaBombUnlock(),
				new MS_ExtraCabin(),
				new MS_LlamaPurchaseable(),
				new MS_HumanVictory(this.ownerPlayer.MaxVictoryPoints),
				new MS_BigOutbreaks_H(),
				new MS_ExplosiveBuildings_H(),
				new MS_SuperZombies_H()
			};
			this.zombieMilestones = new VictoryMilestone[]
			{
				new MS_BigOutbreaks(),
				new MS_ExplosiveBuildings(),
				new MS_SuperZombies(),
				new MS_ZombieVictory(this.ownerPlayer.MaxVictoryPoints),
				new MS_Research_Z(),
				new MS_Catbird_Z(),
				new MS_ElephantBird_Z(),
				new MS_LlamaBombUnlock_Z(),
				new MS_ExtraCabin_Z(),
				new MS_LlamaPurchaseable_Z()
			};
			// partyWagon hides the human MS_ExtraCabin milestone, which is found by exact type.
			if (Helpers.GameFlag(CampaignModifier.partyWagon, player.GameModifiers))
			{
				VictoryMilestone milestone = this.getMilestone(this.humanMilestones, typeof(MS_ExtraCabin));
				if (milestone == null)
				{
					return;
				}
				milestone.Hide();
			}
		}

		/// <summary>
		/// Matches the exact runtime type, so subclasses do not count. Returns null when nothing
		/// matches.
		/// </summary>
		private VictoryMilestone getMilestone(VictoryMilestone[] array, Type type)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].GetType() == type)
				{
					return array[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Resets the spawn state machine, so it can reload a new batch of points. Arrays are read
		/// by the same index i, so pointAmounts and pointDestinations must be at least as long as
		/// pointPositions.
		/// </summary>
		public void GenerateVictoryIcons(Vector2[] pointPositions, int[] pointAmounts, int[] pointDestinations)
		{
			this.arriveIndex = 0;
			this.stateTransition = 0f;
			this.pointIndex = 0;
			this.victoryTrackState = VictoryTrack.VictoryTrackState.spawning;
			this.victoryIcons = new VictoryIcon[pointPositions.Length];
			for (int i = 0; i < this.victoryIcons.Length; i++)
			{
				Color color = (pointDestinations[i] > 0) ? Constants.ZOMBIECOLOR : new Color(255, 200, 0);
				// This value is the icon's end point, because VictoryIcon takes its start point
				// first. The icon flies from pointPositions[i] to 64 px inside the window's left
				// edge, at a height of VideoHeight − 16 − 65, which is halfway down the 130 px
				// window.
				Vector2 startPos = new Vector2((float)(Constants.optionsData.VideoWidth / 2 - 450 + 64), (float)(Constants.optionsData.VideoHeight - 16 - 65));
				if (pointDestinations[i] >= 1)
				{
					// Points bound for the zombie bar land 32 px lower, and a destination above 0
					// also gets the zombie colour.
					startPos.Y += 32f;
				}
				this.victoryIcons[i] = new VictoryIcon(pointPositions[i], startPos, pointAmounts[i], color, pointDestinations[i], new EventHandler<GenericArgs>(this.OnIconArrive));
			}
		}

		private void BaseConstructor(EventHandler<GenericArgs> DoneEvent, Player player)
		{
			this.ownerPlayer = player;
			this.doneEvent = DoneEvent;
			// startAmounts stay 0 while barTransitions start at 1, and a lerp at 1 yields the
			// target. So both bars begin settled on the player's current scores instead of sliding
			// up from zero.
			this.startAmounts = new int[2];
			this.targetAmounts = new int[]
			{
				this.ownerPlayer.HumanScore,
				this.ownerPlayer.ZombieScore
			};
			this.currentAmounts = new int[]
			{
				this.ownerPlayer.HumanScore,
				this.ownerPlayer.ZombieScore
			};
			this.barTransitions = new float[]
			{
				1f,
				1f
			};
			this.helpSystem = new HelpSystem();
		}

		private void OnIconArrive(object sender, GenericArgs e)
		{
			if (e == null)
			{
				return;
			}
			this.arriveIndex++;
			// int01 is the amount and int02 the destination. The destination indexes the two-slot
			// arrays directly, so only 0 (human) and 1 (zombie) address a bar.
			int @int = e.int01;
			int int2 = e.int02;
			if (@int > 0)
			{
				// The pitch rises with each arrival. The third arrival plays at 0.9 + 3 × 0.03 =
				// 0.99. Zero-point icons arrive silently.
				Assets.screenManager.audiomanager.PlaySound("cashbeep", 0.9f + (float)this.arriveIndex * 0.03f);
			}
			if (int2 <= 0)
			{
				this.ownerPlayer.AddHumanScore(@int);
				this.targetAmounts[int2] = this.ownerPlayer.HumanScore;
			}
			else
			{
				this.ownerPlayer.AddZombieScore(@int);
				this.targetAmounts[int2] = this.ownerPlayer.ZombieScore;
			}
			// Restarting from the shown value, not the old target, keeps the bar from jumping when
			// arrivals overlap.
			this.startAmounts[int2] = this.currentAmounts[int2];
			this.barTransitions[int2] = 0f;
		}

		private void HandleMilestones(int factionPoints, VictoryMilestone[] milestones)
		{
			// This runs on every update with the displayed amounts. OnReachMilestone is called
			// again each frame while the score is at or above the threshold. A negative
			// PointMilestone never triggers.
			for (int i = 0; i < milestones.Length; i++)
			{
				if (factionPoints >= milestones[i].PointMilestone && milestones[i].PointMilestone >= 0)
				{
					milestones[i].OnReachMilestone(this.ownerPlayer);
				}
			}
		}

		private void OnClickDone(object sender, EventArgs e)
		{
			if (this.victoryTrackState != VictoryTrack.VictoryTrackState.orders)
			{
				return;
			}
			this.ExitScreen();
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			EventHandler<GenericArgs> eventHandler = this.doneEvent;
			if (eventHandler != null)
			{
				eventHandler(this, new GenericArgs());
			}
		}

		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			if (inputManager.PressEsc)
			{
				this.DoSpeedUp();
			}
			// A reset transition goes back to 1 over 0.2 s, and currentAmounts is truncated to
			// int. With start 10, target 15 and a transition of 0.5, the bar shows 12.
			for (int i = 0; i < this.barTransitions.Length; i++)
			{
				this.barTransitions[i] = Helpers.Transition(elapsedTime, this.barTransitions[i], 0.2f);
				this.currentAmounts[i] = (int)Helpers.Lerp((float)this.startAmounts[i], (float)this.targetAmounts[i], this.barTransitions[i]);
			}
			this.HandleMilestones(this.currentAmounts[0], this.humanMilestones);
			this.HandleMilestones(this.currentAmounts[1], this.zombieMilestones);
			// Icon updates run before the state machine, so an icon activated this frame first
			// advances on the next frame.
			if (this.VictoryPointsAnimating())
			{
				for (int j = 0; j < this.victoryIcons.Length; j++)
				{
					this.victoryIcons[j].Update(elapsedTime);
				}
				this.UpdateIcons(elapsedTime);
			}
			else
			{
				// A left click is ignored while the help system reports hovering, so clicking on
				// help does not close the screen.
				if (inputManager.PressEnter || inputManager.PressSpacebar || (inputManager.MouseLeftClick && !this.helpSystem.HasHovering()) || inputManager.PressF3 || inputManager.PressEsc)
				{
					this.OnClickDone(this, null);
				}
				base.UpdateInput(elapsedTime, inputManager);
			}
			this.helpSystem.UpdateInput(elapsedTime, inputManager, this.ownerPlayer);
		}

		private void UpdateIcons(float elapsedTime)
		{
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.spawning)
			{
				// Each time the gap elapses, the next icon spawns with a rising beep. The icon at
				// index 4 beeps at pitch 1.2. After the last icon spawns, the state moves to
				// waiting.
				this.stateTransition = Helpers.Transition(elapsedTime, this.stateTransition, this.SPAWNGAPTIME);
				if (this.stateTransition >= 1f)
				{
					this.victoryIcons[this.pointIndex].Activate();
					Assets.screenManager.audiomanager.PlaySound("cashbeep", 1f + (float)this.pointIndex * 0.05f);
					this.stateTransition = 0f;
					this.pointIndex++;
					if (this.pointIndex > this.victoryIcons.Length - 1)
					{
						this.victoryTrackState = VictoryTrack.VictoryTrackState.waitPoints;
					}
				}
				return;
			}
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.waitPoints)
			{
				this.stateTransition = Helpers.Transition(elapsedTime, this.stateTransition, this.WAITTIME);
				if (this.stateTransition >= 1f)
				{
					// arriveIndex resets here, so the arrival pitch ramp counts only flights.
					this.stateTransition = 0f;
					this.pointIndex = 0;
					this.arriveIndex = 0;
					this.victoryTrackState = VictoryTrack.VictoryTrackState.movePoints;
				}
				return;
			}
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.movePoints)
			{
				this.stateTransition = Helpers.Transition(elapsedTime, this.stateTransition, this.MOVEGAPTIME);
				if (this.stateTransition >= 1f)
				{
					this.victoryIcons[this.pointIndex].StartMoving();
					this.stateTransition = 0f;
					this.pointIndex++;
					if (this.pointIndex > this.victoryIcons.Length - 1)
					{
						this.victoryTrackState = VictoryTrack.VictoryTrackState.moveWait;
					}
				}
				return;
			}
			// Orders is reached only when every icon is done, which means every arrival has
			// already added its points.
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.moveWait && !this.AnyPointsStillMoving())
			{
				this.victoryTrackState = VictoryTrack.VictoryTrackState.orders;
				if (!this.hasShowedHelp)
				{
					this.hasShowedHelp = true;
					this.helpSystem.AddItem("Victory Track", "victorytrack", this.ownerPlayer);
				}
				if (this.animationDoneEvent != null)
				{
					// This event is raised with null arguments.
					this.animationDoneEvent(this, null);
				}
			}
		}

		private bool AnyPointsStillMoving()
		{
			for (int i = 0; i < this.victoryIcons.Length; i++)
			{
				if (!this.victoryIcons[i].isDone)
				{
					return true;
				}
			}
			return false;
		}

		public override void Draw(float elapsedTime)
		{
			int videoWidth = Constants.optionsData.VideoWidth;
			int videoHeight = Constants.optionsData.VideoHeight;
			Vector2 position = new Vector2((float)(videoWidth / 2 - 450), (float)(videoHeight - 130 - 16));
			// The window slides up from below the screen as the screen's Transition grows. A small
			// continuous pulse then bobs it.
			position.Y += Helpers.PopLerp((float)videoHeight - position.Y, -30f, 0f, this.Transition);
			position.Y += Helpers.Pulse(3f, 3f);
			Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, position + new Vector2(-96f, -64f), Color.Black, 0f, new Vector2(0f, 0f), new Vector2(1092f, 258f));
			Assets.screenManager.drawmanager.Draw(Sprites.blank, position + new Vector2(-5f, -5f), Color.Black, 0f, new Vector2(0f, 0f), new Vector2(910f, 140f));
			Assets.screenManager.drawmanager.DrawPaper(position.X - 3f, position.Y - 3f, 906f, 136f, new Color(255, 200, 0));
			Assets.screenManager.drawmanager.DrawPaper(position.X, position.Y, 900f, 130f, new Color(76, 91, 56));
			base.ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismoi027, "Victory Track", position + new Vector2(450f, 2f), Color.White, 0f, TextAlign.CenterTop, 0.8f);
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.orders)
			{
				// The standing compares displayed amounts, so it matches the bars. With human 7
				// and zombie 10, it reads "You are trailing by 3 points." Equal scores of 0 leave
				// the string empty.
				string standing = string.Empty;
				if (this.currentAmounts[1] > this.currentAmounts[0])
				{
					int lag = this.currentAmounts[1] - this.currentAmounts[0];
					string unit = (lag > 1) ? "points" : "point";
					standing = string.Format("You are trailing by {0} {1}.", lag, unit);
				}
				else if (this.currentAmounts[0] > this.currentAmounts[1])
				{
					int lead = this.currentAmounts[0] - this.currentAmounts[1];
					string unit = (lead > 1) ? "points" : "point";
					standing = string.Format("You are ahead by {0} {1}.", lead, unit);
				}
				else if (this.currentAmounts[0] == this.currentAmounts[1] && this.currentAmounts[0] > 0)
				{
					standing = "Scores are tied.";
				}
				base.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, standing, position + new Vector2(70f, 8f), new Color(170, 200, 125), 0f, TextAlign.leftTop, 0.6f);
			}
			Vector2 humanRow = position + new Vector2(40f, 50f);
			this.DrawEntry(humanRow, this.currentAmounts[0], new Color(255, 200, 0), Sprites.menu.nuevosCrest56x56, 1f, this.humanMilestones);
			Vector2 zombieRow = position + new Vector2(40f, 87f);
			this.DrawEntry(zombieRow, this.currentAmounts[1], new Color(255, 60, 255), Sprites.menu.skull, 1f, this.zombieMilestones);
			// Row tooltips appear only once the animation has finished and this screen is on top.
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.orders && Assets.screenManager.IsTopScreen(this))
			{
				this.DrawTooltip(humanRow, new string[]
				{
					"You gain victory points by rescuing",
					"civilians and capturing territory."
				});
				this.DrawTooltip(zombieRow, new string[]
				{
					"Zed gains victory points by infecting",
					"civilians and capturing territory."
				});
			}
			// Icons are drawn after both rows so flying numbers pass over the bars.
			if (this.VictoryPointsAnimating())
			{
				for (int i = 0; i < this.victoryIcons.Length; i++)
				{
					this.victoryIcons[i].Draw();
				}
			}
			if (this.victoryTrackState == VictoryTrack.VictoryTrackState.orders)
			{
				// The prompt blinks by toggling between full and half alpha as the integer part of
				// worldTimer × 3 changes parity.
				Color color = ((int)(Constants.worldTimer * 3f) % 2 == 0) ? Color.White : new Color(255, 255, 255, 128);
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "Left-click to continue", position + new Vector2(873f, 120f), color, 0f, TextAlign.RightBottom, 0.6f);
			}
			// Help is drawn last so it covers everything else in the window.
			this.helpSystem.Draw();
		}

		private bool VictoryPointsAnimating()
		{
			// True for the four states other than orders. The screen can close only in orders.
			return this.victoryTrackState == VictoryTrack.VictoryTrackState.spawning || this.victoryTrackState == VictoryTrack.VictoryTrackState.waitPoints || this.victoryTrackState == VictoryTrack.VictoryTrackState.movePoints || this.victoryTrackState == VictoryTrack.VictoryTrackState.moveWait;
		}

		private void DrawEntry(Vector2 position, int amount, Color color, SpriteData icon, float iconSize, VictoryMilestone[] milestones)
		{
			int barWidth = 800;
			int barHeight = 26;
			int xpos = 30;
			// The bar starts 30 px right of the row anchor and is centred vertically on it, from
			// −13 to +13.
			Vector2 pos = position + new Vector2((float)xpos, (float)(barHeight / -2));
			base.ScreenManager.drawmanager.Draw(Sprites.blank, pos + new Vector2(-1f, -1f), new Color(0, 0, 0, 192), 0f, new Vector2(0f, 0f), new Vector2((float)(barWidth + 2), (float)(barHeight + 2)));
			if (amount > 0)
			{
				// The fill is proportional to MaxVictoryPoints and capped at the bar width. With
				// 30 of 100 points, the fill is 240 of 800 px. Scores over the maximum show a full
				// bar.
				float fillWidth = (float)barWidth * ((float)amount / (float)this.ownerPlayer.MaxVictoryPoints);
				fillWidth = Math.Min(fillWidth, (float)barWidth);
				base.ScreenManager.drawmanager.Draw(Sprites.gradient, pos, color, 0f, new Vector2(0f, 0f), new Vector2(fillWidth, (float)barHeight));
			}
			string str = amount.ToString();
			base.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, str, position + new Vector2(32f, -5f), Helpers.Lerp(color, Color.Black, 0.5f), 0f, TextAlign.leftCenter, 0.9f);
			for (int i = 0; i < milestones.Length; i++)
			{
				if (milestones[i].PointMilestone >= 0)
				{
					// Markers are laid out against the same 800 px width and maximum as the fill.
					// Their last argument enables hover only in orders on the top screen.
					milestones[i].Draw(position + new Vector2((float)xpos, 0f), barWidth, this.ownerPlayer.MaxVictoryPoints, this.victoryTrackState == VictoryTrack.VictoryTrackState.orders && Assets.screenManager.IsTopScreen(this));
				}
			}
			// The side's icon is drawn last, at the row anchor, on top of the bar's left end.
			base.ScreenManager.drawmanager.Draw(icon, position, color, 0f, iconSize);
		}

		private void DrawTooltip(Vector2 position, string[] tooltip)
		{
			int x = Assets.screenManager.inputmanager.MousePos.X;
			int y = Assets.screenManager.inputmanager.MousePos.Y;
			// Hovering opens the tooltip only strictly inside a 32 × 32 px square centred on the
			// row anchor, which is where the side's icon sits.
			if ((float)x > position.X - 16f && (float)x < position.X + 16f && (float)y > position.Y - 16f && (float)y < position.Y + 16f)
			{
				Assets.screenManager.drawmanager.DrawTooltip(tooltip);
			}
		}

		private enum VictoryTrackState
		{
			orders,
			spawning,
			waitPoints,
			movePoints,
			moveWait
		}
	}
}
