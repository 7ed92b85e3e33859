/*
 * Defines victory-point milestones. Each one holds a point threshold and tooltip lines, draws
 * itself as a city marker along a score bar, and applies an effect when a player reaches it. Most
 * subclasses unlock a feature once, guarded by a per-player milestone flag, and announce it
 * through DoFanfare's sound and popup. Classes ending in _Z or _H keep a parent's tooltip and
 * unlock but set a different threshold constant. MS_HumanVictory and MS_ZombieVictory take their
 * threshold from the constructor and end the game through the player.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class VictoryMilestone
    {
        /// <summary>
        /// Score at which the milestone fires; Draw places the marker along the bar in proportion
        /// to it.
        /// </summary>
        protected int pointMilestone;
        /// <summary>
        /// Lines shown in the hover tooltip; the first line embeds the threshold in brackets.
        /// </summary>
        protected string[] tooltip;

        public VictoryMilestone()
        {
        }

        public int PointMilestone
        {
            get { return pointMilestone; }
        }

        /// <summary>
        /// Empty in the base class; subclasses apply their unlock here.
        /// </summary>
        public virtual void OnReachMilestone(Player player)
        {

        }

        public void Hide()
        {
            pointMilestone = -1;
        }

        protected void DoFanfare(string title, string text)
        {
            DoFanfare(title, text, null);
        }

        /// <summary>
        /// Plays the shared upgrade sound and opens a popup. If comicEvent is given, it is attached
        /// to the popup's doneEvent so it runs after the popup reports done.
        /// </summary>
        protected void DoFanfare(string title, string text, EventHandler<EventArgs> comicEvent)
        {
            Assets.screenManager.audiomanager.PlaySound("upgrade");
            Popup p = new Popup(title, text);
            if(comicEvent != null)
            {
                p.doneEvent += comicEvent;
            }
            Assets.screenManager.AddScreen(p);
        }

        public void Draw(Vector2 startPos, int barWidth, int maxPoints, bool drawTooltip)
        {
            // Milestones beyond the bar's range are not drawn.
            if (pointMilestone > maxPoints)
            {
                return;
            }

            Vector2 tempPos = startPos;
            // Pixels per point; for example, a 400-pixel bar with maxPoints 200 puts a 50-point
            // milestone 100 pixels right of startPos.
            float factor = (float)barWidth / maxPoints;
            float val = factor * pointMilestone;
            tempPos.X += val;

            int mx = Assets.screenManager.inputmanager.MousePos.X;
            int my = Assets.screenManager.inputmanager.MousePos.Y;

            bool isMouseOver = false;
            if (drawTooltip)
            {
                // The hover area is a 30-pixel square centred on the marker.
                int range = 15;
                if (mx > tempPos.X - range && mx < tempPos.X + range && my > tempPos.Y - range && my < tempPos.Y + range)
                {
                    // The tooltip sits at the mouse X, 220 pixels above the bottom of the video
                    // height.
                    Assets.screenManager.drawmanager.DrawTooltip(
                        Assets.screenManager.inputmanager.MousePos.X, Constants.optionsData.VideoHeight - 220,
                     tooltip, null, Constants.TOOLTIPCOLOR);

                    isMouseOver = true;
                }
            }

            Color c = Color.White;
            // The marker grows from 0.85 to 1.1 scale while hovered.
            Assets.screenManager.drawmanager.Draw(
                Sprites.geoscape.city, tempPos, c, 0f, isMouseOver ? 1.1f : 0.85f);
        }

    }

    /// <summary>
    /// The parent constructor runs first and builds the tooltip from its own threshold, so only
    /// pointMilestone changes here and tooltip[0] keeps the parent's number.
    /// </summary>
    class MS_Research_Z : MS_Research
    {
        public MS_Research_Z()
        {
            this.pointMilestone = Constants.MS_RESEARCH_Z;
        }
    }

    class MS_Research : VictoryMilestone
    {
        public MS_Research()
        {
            this.pointMilestone = Constants.MS_RESEARCH;
            this.tooltip = new string[3];
            this.tooltip[0] = "RESEARCH LABS [" + pointMilestone + "]";
            this.tooltip[1] = "Develop advanced technology";
            this.tooltip[2] = "with super scientists.";
        }

        /// <summary>
        /// The flag makes this a one-time unlock per player; it is set before the popup, so a
        /// repeat call returns early.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_Research))
            {
                return;
            }
            // This lab sound plays in addition to the upgrade sound that DoFanfare also plays.
            Assets.screenManager.audiomanager.PlaySound("lab");
            player.SetMilestone(MilestoneTypes.VM_Research, true);
            DoFanfare("RESEARCH LABS UNLOCKED",
                "Super scientists have been spotted. Rescue them to unlock exotic and dangerous technologies.");
        }
    }

    /// <summary>
    /// Keeps MS_Catbird's tooltip and unlock, with the MS_CATBIRD_Z threshold.
    /// </summary>
    class MS_Catbird_Z : MS_Catbird
    {
        public MS_Catbird_Z()
        {
            this.pointMilestone = Constants.MS_CATBIRD_Z;
        }
    }

    class MS_Catbird : VictoryMilestone
    {
        public MS_Catbird()
        {
            this.pointMilestone = Constants.MS_CATBIRD;
            this.tooltip = new string[2];
            this.tooltip[0] = "CATBIRD CANNON [" + pointMilestone + "]";
            this.tooltip[1] = "Space hammer.";
        }

        /// <summary>
        /// One-time per player; besides the popup, it queues a catbirdLevel entry in the player's
        /// newUpgradeAlert.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_Catbird))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("elephantready");
            player.SetMilestone(MilestoneTypes.VM_Catbird, true);
            DoFanfare("CATBIRD CANNON UNLOCKED",
                "God fights on the side with the best artillery. Zed doesn't have the CATBIRD Cannon. We do.\n\n" +
                "Rescue civilians and kill Zed to power this superweapon.");

            player.newUpgradeAlert.Add(UpgradeType.catbirdLevel);
        }
    }

    /// <summary>
    /// Keeps MS_ElephantBird's tooltip and unlock, with the MS_ELEPHANTBIRD_Z threshold.
    /// </summary>
    class MS_ElephantBird_Z : MS_ElephantBird
    {
        public MS_ElephantBird_Z()
        {
            this.pointMilestone = Constants.MS_ELEPHANTBIRD_Z;
        }
    }

    class MS_ElephantBird : VictoryMilestone
    {
        public MS_ElephantBird()
        {
            this.pointMilestone = Constants.MS_ELEPHANTBIRD;
            this.tooltip = new string[2];
            this.tooltip[0] = "ELEPHANTBIRD CANNON [" + pointMilestone + "]";
            this.tooltip[1] = "Orbital doomsday weapon.";
        }

        /// <summary>
        /// The order differs from the other unlocks: flag, then popup, then sound, then an
        /// EV_SuperArty card is added to the player's deck and an upgrade alert is queued.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_Elephantbird))
            {
                return;
            }
            player.SetMilestone(MilestoneTypes.VM_Elephantbird, true);
            DoFanfare("ELEPHANTBIRD UNLOCKED",
                "Gained satellite uplink to orbital ELEPHANTBIRD supercannon.\n\n" +
                "Approximately once a year, you will be given control of this doomsday weapon.");

            Assets.screenManager.audiomanager.PlaySound("elephantready");

            player.AddCardToDeck(new EV_SuperArty());
            player.newUpgradeAlert.Add(UpgradeType.elephantbirdLevel);
        }
    }

    /// <summary>
    /// Keeps MS_ExtraCabin's tooltip and unlock, with the MS_CABIN_Z threshold.
    /// </summary>
    class MS_ExtraCabin_Z : MS_ExtraCabin
    {
        public MS_ExtraCabin_Z()
        {
            this.pointMilestone = Constants.MS_CABIN_Z;
        }
    }

    class MS_ExtraCabin : VictoryMilestone
    {
        public MS_ExtraCabin()
        {
            this.pointMilestone = Constants.MS_CABIN;
            this.tooltip = new string[3];
            this.tooltip[0] = "BIG BAD ZEPPELIN [" + pointMilestone + "]";
            this.tooltip[1] = "Zeppelin can now carry";
            this.tooltip[2] = "an additional mercenary.";
        }

        /// <summary>
        /// Only sets the flag and shows the popup; it plays no extra sound and adds no card.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_Cabin))
            {
                return;
            }
            player.SetMilestone(MilestoneTypes.VM_Cabin, true);
            DoFanfare("ZEPPELIN UPGRADE",
                "Your zeppelin can now carry an additional mercenary unit into missions.");
        }
    }

    /// <summary>
    /// Keeps MS_LlamaBombUnlock's tooltip and unlock, with the MS_LLAMABOMB_Z threshold.
    /// </summary>
    class MS_LlamaBombUnlock_Z : MS_LlamaBombUnlock
    {
        public MS_LlamaBombUnlock_Z()
        {
            this.pointMilestone = Constants.MS_LLAMABOMB_Z;
        }
    }

    class MS_LlamaBombUnlock : VictoryMilestone
    {
        public MS_LlamaBombUnlock()
        {
            this.pointMilestone = Constants.MS_LLAMABOMB;
            this.tooltip = new string[3];
            this.tooltip[0] = "LLAMA BOMB [" + pointMilestone + "]";
            this.tooltip[1] = "Instantly eradicate multiple";
            this.tooltip[2] = "Zed territories.";
        }

        /// <summary>
        /// Guarded by the VM_LlamaBomb flag; after the popup, it adds an EV_LlamaBomb card to the
        /// deck and queues a llamabombLevel alert.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_LlamaBomb))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("llama");
            player.SetMilestone(MilestoneTypes.VM_LlamaBomb, true);
            DoFanfare("LLAMA BOMBS UNLOCKED",
                "Llama Bombs destroy multiple Zed territories in one fell swoop.\n\n" +
                "Approximately once a year, orbital command will grant you access to this extinction-level bioweapon.");
            player.AddCardToDeck(new EV_LlamaBomb());
            player.newUpgradeAlert.Add(UpgradeType.llamabombLevel);
        }
    }

    /// <summary>
    /// Same gas-rupture unlock as its parent, at the MS_EXPLOSIVEBUILDINGS_H threshold.
    /// </summary>
    class MS_ExplosiveBuildings_H : MS_ExplosiveBuildings
    {
        public MS_ExplosiveBuildings_H()
        {
            this.pointMilestone = Constants.MS_EXPLOSIVEBUILDINGS_H;
        }
    }

    class MS_ExplosiveBuildings : VictoryMilestone
    {
        public MS_ExplosiveBuildings()
        {
            this.pointMilestone = Constants.MS_EXPLOSIVEBUILDINGS;
            this.tooltip = new string[3];
            this.tooltip[0] = "GAS RUPTURE [" + pointMilestone + "]";
            this.tooltip[1] = "Gas lines ruptured;";
            this.tooltip[2] = "disaster ensues.";
        }

        /// <summary>
        /// Only records VM_ExplosiveBuildings on the player and announces it; whatever reads that
        /// flag applies the effect.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_ExplosiveBuildings))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("explosion");
            player.SetMilestone(MilestoneTypes.VM_ExplosiveBuildings, true);
            DoFanfare("GAS LINES RUPTURED",
                "Buildings with explosive gas lines have been reported. Beware of their blast radius.");
        }
    }

    /// <summary>
    /// Same outbreak unlock as its parent, at the MS_BIGOUTBREAKS_H threshold.
    /// </summary>
    class MS_BigOutbreaks_H : MS_BigOutbreaks
    {
        public MS_BigOutbreaks_H()
        {
            this.pointMilestone = Constants.MS_BIGOUTBREAKS_H;
        }
    }

    class MS_BigOutbreaks : VictoryMilestone
    {
        public MS_BigOutbreaks()
        {
            this.pointMilestone = Constants.MS_BIGOUTBREAKS;
            this.tooltip = new string[2];
            this.tooltip[0] = "HEAVY INFESTATION [" + pointMilestone + "]";
            this.tooltip[1] = "Large-scale Zed outbreaks.";
        }

        /// <summary>
        /// One-time per player through VM_BigOutbreaks, with the zombie sound played before the
        /// popup.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_BigOutbreaks))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("zombie");
            player.SetMilestone(MilestoneTypes.VM_BigOutbreaks, true);
            DoFanfare("HEAVY INFESTATION",
                "Nuevos Aires survives the drizzle. Here comes the storm.\n\n" +
                "Zed containment protocols have suffered catastrophic failure. Expect larger Zed outbreaks.");
        }
    }

    /// <summary>
    /// Keeps MS_LlamaPurchaseable's tooltip and unlock, with the MS_LLAMAPURCHASEABLE_Z threshold.
    /// </summary>
    class MS_LlamaPurchaseable_Z : MS_LlamaPurchaseable
    {
        public MS_LlamaPurchaseable_Z()
        {
            this.pointMilestone = Constants.MS_LLAMAPURCHASEABLE_Z;
        }
    }

    class MS_LlamaPurchaseable : VictoryMilestone
    {
        public MS_LlamaPurchaseable()
        {
            this.pointMilestone = Constants.MS_LLAMAPURCHASEABLE;
            this.tooltip = new string[3];
            this.tooltip[0] = "LLAMAS ON DEMAND [" + pointMilestone + "]";
            this.tooltip[1] = "Llama Bombs can be purchased";
            this.tooltip[2] = "on demand.";
        }

        /// <summary>
        /// Records VM_LlamaPurchaseable once per player and announces it; unlike
        /// MS_LlamaBombUnlock, it adds no card.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_LlamaPurchaseable))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("llama");
            player.SetMilestone(MilestoneTypes.VM_LlamaPurchaseable, true);
            DoFanfare("LLAMAS ON DEMAND",
                "The scientific-industrial complex has perfected mass production of Llama Bombs.\n\n" +
                "Llama Bombs can now be purchased on demand.");
        }
    }

    /// <summary>
    /// Same mutation unlock as its parent, at the MS_SUPERZOMBIES_H threshold.
    /// </summary>
    class MS_SuperZombies_H : MS_SuperZombies
    {
        public MS_SuperZombies_H()
        {
            this.pointMilestone = Constants.MS_SUPERZOMBIES_H;
        }
    }

    class MS_SuperZombies : VictoryMilestone
    {
        public MS_SuperZombies()
        {
            this.pointMilestone = Constants.MS_SUPERZOMBIES;
            this.tooltip = new string[3];
            this.tooltip[0] = "ZED MUTATES [" + pointMilestone + "]";
            this.tooltip[1] = "A whole new ball";
            this.tooltip[2] = "of wax.";
        }

        public override void OnReachMilestone(Player player)
        {
            if (player.MilestoneFlag(MilestoneTypes.VM_Superzombies))
            {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("superzombie");
            player.SetMilestone(MilestoneTypes.VM_Superzombies, true);
            // Passes ComicEvent so that the comic screen opens once the popup reports done, not at
            // the same time.
            DoFanfare("ZED MUTATATIONS",
                "TTY Newswire: Mass reports of monolithic monstrosities sighted. Beware of new Zed species.",
                new EventHandler<EventArgs>(ComicEvent));

            player.newUpgradeAlert.Add(UpgradeType.krakenLevel);

        }

        /// <summary>
        /// Opens the superzombie comic screen; it is reached only through the popup's doneEvent.
        /// </summary>
        private void ComicEvent(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(
                new ComicScreen(
                "superzombie", null
                 ));
        }
    }

    class MS_HumanVictory : VictoryMilestone
    {
        /// <summary>
        /// The threshold is supplied by the caller, and the tooltip has a single line.
        /// </summary>
        public MS_HumanVictory(int maxAmount)
        {
            this.pointMilestone = maxAmount;
            this.tooltip = new string[] { "NUEVOS AIRES VICTORY [" + pointMilestone + "]" };
        }

        /// <summary>
        /// There is no flag check here, so every call reaches VictoryEndGame.
        /// </summary>
        public override void OnReachMilestone(Player player)
        {
            player.VictoryEndGame();
        }
    }

    /// <summary>
    /// Mirrors MS_HumanVictory: both call the same VictoryEndGame, so this class does not record
    /// which side won.
    /// </summary>
    class MS_ZombieVictory : VictoryMilestone
    {
        public MS_ZombieVictory(int maxAmount)
        {
            this.pointMilestone = maxAmount;
            this.tooltip = new string[] { "ZED VICTORY [" + pointMilestone + "]" };
        }

        public override void OnReachMilestone(Player player)
        {
            player.VictoryEndGame();
        }
    }
}
