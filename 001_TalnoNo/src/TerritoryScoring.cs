/*
 * Runs the end-of-month territory scoring sequence on the geoscape as a GeoControlMode. Activate
 * pans the camera to the map centre. UpdateInput waits for that pan to finish, then collects
 * human-held, uninfested territories and opens a VictoryTrack screen that flies one score icon
 * from each of them. That screen's animation-done event calls DoneHumanTally, which adds zombie
 * icons to the same screen, or opens a fresh screen when there were no human icons. The
 * VictoryTrack's completion callback writes the monthly summary to the player log and raises the
 * done event given to the constructor, while Draw fades a title banner in during the mode and out
 * afterwards.
 */
using SFML.Graphics;
using System;
using System.Collections.Generic;

namespace TalnoNo
{
    class TerritoryScoring : GeoControlMode
    {
        /// <summary>
        /// Seconds for the camera pan, and also the duration stateTransition counts against, so the
        /// tally starts as the camera arrives.
        /// </summary>
        const float CAMERAPANTIME = 0.3f;
        const float DONEWAITTIME = 0.2f;
        /// <summary>
        /// Fade time for the title banner; Draw passes it negated to fade the banner back out.
        /// </summary>
        const float TITLETRANSITIONTIME = 0.2f;
        private TerritoryScoringState territoryScoringState;
        GeoScape ownerGeoscape;
        /// <summary>
        /// Camera pan progress from 0 to 1, reset to 0 once it reaches 1 so the next activation
        /// starts over.
        /// </summary>
        private float stateTransition;
        /// <summary>
        /// True from Activate until OnDoneVictoryTrack; Draw uses it to pick the fade direction of
        /// the banner.
        /// </summary>
        bool modeIsActive;
        /// <summary>
        /// Banner fade progress; Draw skips all banner drawing while it is 0 or below.
        /// </summary>
        private float titleTransition;

        /// <summary>
        /// Raised by ExitMode when scoring is complete, using the handler passed to the
        /// constructor.
        /// </summary>
        private event EventHandler<GenericArgs> onDone;

        public TerritoryScoring(GeoScape geoscape, EventHandler<GenericArgs> doneEvent)
        {
            this.ownerGeoscape = geoscape;
            onDone = doneEvent;
        }

        /// <summary>
        /// UpdateInput polls only cameraPan; the later values are set by the callbacks as each
        /// stage begins and are not read elsewhere in this class.
        /// </summary>
        enum TerritoryScoringState
        {
            cameraPan,
            humanTally,
            zombieTally,
            orders
        }

        public override void Activate(int playerIndex, GenericArgs e)
        {
            // When the demo limit is hit, the method returns before modeIsActive is set, so no
            // camera pan, tally or banner follows.
            if(Helpers.isDemo)
            {
                if (ownerGeoscape.player1.MissionCount >= 4 ||
                    ownerGeoscape.DateMonth >= 3)
                {
                    // this is the end of the demo. Quit to menu.
                    Assets.screenManager.AddScreen(new DemoSplash(true));
                    return;
                }
            }
            modeIsActive = true;

            // Camera Pan
            int targetX = (ownerGeoscape.Regions.GetLength(0) / 2) * Constants.TILESIZE;
            // Both axes aim at the middle region, converted to world pixels by multiplying by
            // TILESIZE.
            int targetY = (ownerGeoscape.Regions.GetLength(1) / 2) * Constants.TILESIZE;
            // Raises the target by 10 pixels per row of regions; for example, a 16-row grid aims
            // at row 8 times TILESIZE, then 160 pixels higher.
            targetY -= (ownerGeoscape.Regions.GetLength(1) * 10);
            ownerGeoscape.camera1.ChoreoMoveTo(targetX, targetY, CAMERAPANTIME, 1f, true);
            territoryScoringState = TerritoryScoringState.cameraPan;
            // Hides the geoscape's hover highlight as scoring starts.
            ownerGeoscape.SetHoverDraw(false);
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            switch (territoryScoringState)
            {
                case TerritoryScoringState.cameraPan:

                    // Advances pan progress by elapsedTime over CAMERAPANTIME, the same duration
                    // given to the camera move.
                    stateTransition = Helpers.Transition(elapsedTime, stateTransition, CAMERAPANTIME);
                    if (stateTransition >= 1)
                    {
                        stateTransition = 0;
                        int[] humanTerritories = TallyHumanRegions();

                        // With no qualifying human territories, this skips straight to the zombie
                        // stage with a null sender, which makes DoneHumanTally open its own
                        // VictoryTrack.
                        if (humanTerritories == null || humanTerritories.Length <= 0)
                        {
                            DoneHumanTally(null, null);
                            break;
                        }
                        territoryScoringState = TerritoryScoringState.humanTally;
                        // Every human icon gets destination 0; zombie icons use 1.
                        DoHumanTrack(humanTerritories, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs either as the human VictoryTrack's animationDoneEvent, with that screen as sender,
        /// or directly with nulls when there was nothing to tally.
        /// </summary>
        void DoneHumanTally(object sender, GenericArgs e)
        {
            int[] zombieTerritories = TallyZombieRegions();

            VictoryTrack victoryTrackScreen = null;
            if (sender == null || sender.GetType() != typeof(VictoryTrack) || zombieTerritories == null)
            {
                // catch the sender... because if sender is null, there are no Zed menus to animate, so just show results.
                Screen scr2 = new VictoryTrack(OnDoneVictoryTrack, ownerGeoscape.player1);
                Assets.screenManager.AddScreen(scr2);
                victoryTrackScreen = (VictoryTrack)scr2;
            }
            else
            {
                // sender was the human victory track
                victoryTrackScreen = (VictoryTrack)sender;
            }
            // Called before zombie icons are added to the same screen that the human tally
            // subscribed DoneHumanTally to.
            victoryTrackScreen.ClearAnimationDoneEvent();

            if (zombieTerritories.Length > 0)
            {
                territoryScoringState = TerritoryScoringState.zombieTally;
                // Zombie icons join the existing screen with destination 1. No animation-done
                // handler is attached on this path, so DoneZombieTally is reached only when there
                // are no zombie territories.
                DoZombieTrack(zombieTerritories, 1, victoryTrackScreen);
            }
            else
            {
                DoneZombieTally(null, null);
            }

        }

        void DoneZombieTally(object sender, GenericArgs e)
        {
            territoryScoringState = TerritoryScoringState.orders;
        }

        /// <summary>
        /// Builds three parallel arrays, one entry per territory (icon start position, points and
        /// destination), and hands them to an existing VictoryTrack.
        /// </summary>
        private void DoZombieTrack(int[] territoryArray, int destination, VictoryTrack victoryTrackScreen)
        {
            // Icon Positions
            Vector2[] tempPositionArray = new Vector2[territoryArray.Length];
            for (int i = 0; i < tempPositionArray.Length; i++)
            {
                int index = territoryArray[i];
                tempPositionArray[i] = Helpers.GetCoordsFromWorld(ownerGeoscape.Territories[index].CapitalPosition.X * Constants.TILESIZE, ownerGeoscape.Territories[index].CapitalPosition.Y * Constants.TILESIZE);
                // Each icon starts 24 pixels right of and 8 pixels above its capital's screen
                // position.
                tempPositionArray[i] += new Vector2(24, -8);
            }

            // Values
            int[] tempValueArray = new int[territoryArray.Length];
            for (int i = 0; i < tempValueArray.Length; i++)
            {
                int index = territoryArray[i];
                // Points scale with infestation and are truncated toward zero; for example, level
                // 3 with a multiplier of 2.5 gives 7.
                tempValueArray[i] = (int)(ownerGeoscape.Territories[index].ZombieLevel * Constants.GAME_ZOMBIETERRITORY_MULTIPLIER);
            }

            // Destination
            int[] tempDestArray = new int[territoryArray.Length];
            for (int i = 0; i < tempDestArray.Length; i++)
            {
                tempDestArray[i] = destination;
            }

            victoryTrackScreen.GenerateVictoryIcons(tempPositionArray, tempValueArray, tempDestArray);
        }

        /// <summary>
        /// Collects every territory with ZombieLevel above 0, whatever its owner, ordered by
        /// capital X ascending. It returns an empty array, not null, when none qualify.
        /// </summary>
        private int[] TallyZombieRegions()
        {
            List<int> tempIndexList = new List<int>();
            for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
            {
                if (ownerGeoscape.Territories[i].ZombieLevel > 0)
                {
                    tempIndexList.Add(i);
                }
            }

            int[] tempSortValues = new int[tempIndexList.Count];
            for (int i = 0; i < tempSortValues.Length; i++)
            {
                tempSortValues[i] = ownerGeoscape.Territories[tempIndexList[i]].CapitalPosition.X;
            }

            // Keys and indices are sorted in step; for example, territories 2, 5 and 7 with
            // capital X of 10, 3 and 8 come out as 5, 7, 2.
            int[] territoryArray = tempIndexList.ToArray();

            if (territoryArray.Length > 0)
            {
                // This sorts the arrays together
                Array.Sort(tempSortValues, territoryArray);
            }

            return territoryArray;
        }

        /// <summary>
        /// Collects human-owned territories with no infestation, ordered by capital X descending,
        /// or returns null when none qualify.
        /// </summary>
        private int[] TallyHumanRegions()
        {
            List<int> tempIndexList = new List<int>();
            for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
            {
                // a region needs to be under human control and not infested for it to count
                if (ownerGeoscape.Territories[i].Owner == Faction.human && ownerGeoscape.Territories[i].ZombieLevel <= 0)
                {
                    tempIndexList.Add(i);
                }
            }
            if (tempIndexList.Count <= 0)
            {
                return null;
            }

            int[] tempSortValues = new int[tempIndexList.Count];
            for (int i = 0; i < tempSortValues.Length; i++)
            {
                tempSortValues[i] = ownerGeoscape.Territories[tempIndexList[i]].CapitalPosition.X;
            }

            int[] territoryArray = tempIndexList.ToArray();

            if (territoryArray.Length > 0)
            {
                // This sorts the arrays together
                Array.Sort(tempSortValues, territoryArray);
                // Reversing gives right-to-left order, so the sorted example 5, 7, 2 becomes 2, 7,
                // 5.
                Array.Reverse(territoryArray);
            }

            return territoryArray;
        }

        /// <summary>
        /// Builds the same parallel arrays as DoZombieTrack, but with a flat HUMAN_TERRITORYSCORE
        /// for each territory, then opens a new VictoryTrack with them.
        /// </summary>
        private void DoHumanTrack(int[] territoryArray, int destination)
        {
            // Icon Positions
            Vector2[] tempPositionArray = new Vector2[territoryArray.Length];
            for (int i = 0; i < tempPositionArray.Length; i++)
            {
                int index = territoryArray[i];
                tempPositionArray[i] = Helpers.GetCoordsFromWorld(ownerGeoscape.Territories[index].CapitalPosition.X * Constants.TILESIZE, ownerGeoscape.Territories[index].CapitalPosition.Y * Constants.TILESIZE);
                tempPositionArray[i] += new Vector2(24, -8);
            }

            // Values
            int[] tempValueArray = new int[territoryArray.Length];
            for (int i = 0; i < tempValueArray.Length; i++)
            {
                tempValueArray[i] = Constants.HUMAN_TERRITORYSCORE;
            }

            // Destination
            int[] tempDestArray = new int[territoryArray.Length];
            for (int i = 0; i < tempDestArray.Length; i++)
            {
                tempDestArray[i] = destination;
            }

            Screen scr = new VictoryTrack(OnDoneVictoryTrack, ownerGeoscape.player1, tempPositionArray, tempValueArray, tempDestArray);
            ((VictoryTrack)scr).animationDoneEvent += new EventHandler<GenericArgs>(DoneHumanTally);

            Assets.screenManager.AddScreen(scr);
        }

        /// <summary>
        /// Given to every VictoryTrack created here as its completion callback; it records the
        /// month's summary and ends the mode.
        /// </summary>
        private void OnDoneVictoryTrack(object sender, GenericArgs e)
        {
            int humanTotal = ownerGeoscape.player1.HumanScore;
            int zombieTotal = ownerGeoscape.player1.ZombieScore;
            int scienceTotal = ownerGeoscape.player1.Scientists;

            // Integer percentages of MaxVictoryPoints, truncated; for example, 45 of 120 is 37.5,
            // which is logged as 37.
            int humanPercent = (int) (((float)humanTotal / (float)ownerGeoscape.player1.MaxVictoryPoints) * 100);
            int zombiePercent = (int)(((float)zombieTotal / (float)ownerGeoscape.player1.MaxVictoryPoints) * 100);

            string tempString = String.Format("END OF {0}\n" +
                "Scientist tally: {1}\n" +
                "Nuevos Aires victory points: {2} ({3}%)\n" +
                "Zed victory points: {4} ({5}%)\n" +
                "\n",
                Helpers.GetMonthName(ownerGeoscape.DateMonth).ToUpper(),
                scienceTotal,
                humanTotal, humanPercent,
                zombieTotal, zombiePercent);
            ownerGeoscape.player1.AddLog(tempString);

            modeIsActive = false;
            // modeIsActive is cleared first so that Draw starts fading the banner out while the
            // owner handles onDone.
            ExitMode(null, null);
        }

        private void ExitMode(object sender, GenericArgs e)
        {
            onDone(this, new GenericArgs());
        }

        /// <summary>
        /// Fades the title banner: titleTransition rises toward 1 while the mode is active and
        /// falls back once it is not.
        /// </summary>
        public override void Draw(float elapsedTime)
        {
            if(modeIsActive)
            {
                titleTransition = Helpers.Transition(elapsedTime, titleTransition, TITLETRANSITIONTIME);
            } else
            {
                titleTransition = Helpers.Transition(elapsedTime, titleTransition, -TITLETRANSITIONTIME);
            }
            if(titleTransition > 0)
            {
                // The backdrop darkens from fully transparent to alpha 96 as the banner fades in.
                Color c = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 96), titleTransition);
                Assets.screenManager.drawmanager.Draw(
                    Sprites.menu.glowRectangle,
                    new Vector2(Helpers.GetScreenCenter().X, 110),
                    c, 0, 3.5f);

                // The crest and the title both scale up from 0 through Helpers.PopLerp as
                // titleTransition grows.
                float fontScale = Helpers.PopLerp(0f, 1.3f, 1f, titleTransition);
                Assets.screenManager.drawmanager.Draw(
                    Sprites.menu.nuevosCrest,
                    new Vector2(Helpers.GetScreenCenter().X, 60),
                    Color.White, 0, fontScale);

                fontScale = Helpers.PopLerp(0f, 2.1f, 1.8f, titleTransition);
                string txt = "Territory Scoring";
                // A black copy drawn 3 pixels right and down acts as a drop shadow under the
                // outlined white title.
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, txt, new Vector2(Helpers.GetScreenCenter().X + 3, 101), Color.Black, 0f, TextAlign.CenterCenter, fontScale);
                Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid063, txt, new Vector2(Helpers.GetScreenCenter().X, 98), Color.White, Color.Black, 0f, TextAlign.CenterCenter, fontScale);
            }
        }
    }
}
