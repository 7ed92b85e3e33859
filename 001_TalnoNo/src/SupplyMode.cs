/*
 * Runs the supply phase of a geoscape turn, in which each clean human-held territory pays supplies
 * to the player. Activate plays a fanfare, gathers every human-owned territory whose zombie level
 * is at or below zero, and builds one SupplyDisplay per territory carrying a tenth of its
 * population. StartOrders must then move the state to supplyTicking, because UpdateSupplying
 * ignores the fanfare state. The displays are activated one at a time, then a pause follows, then
 * they start moving one at a time, and a final wait plays the register sound. Value reaches the
 * player through the OnSupplyAdd callback given to each display, and ExitSupplyMode recenters the
 * camera and raises the done event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#region UsingDirectives
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;
#endregion
namespace TalnoNo
{
    internal class SupplyMode : GeoControlMode
    {
        const float TICKGAP = 0.2f;
        const float MOVEGAP = 0.05f;
        const float TICKWAITTIME = 1;
        const float DONEWAITTIME = 1.5f;
        const float CASHREGISTERDELAY = 0.5f;
        /// <summary>
        /// Separate timer for the register sound, so that it can fire partway through the done wait
        /// while stateTransition counts the full DONEWAITTIME.
        /// </summary>
        private float registerTransition;
        private SupplyModeState supplyModeState;
        /// <summary>
        /// Shared progress value for whichever timed state is current; it runs from 0 to 1 and is
        /// reset on each step or state change.
        /// </summary>
        private float stateTransition;
        SupplyDisplay[] supplyDisplays;
        /// <summary>
        /// Index of the next display to activate or start moving; it is reset to 0 between the two
        /// passes.
        /// </summary>
        int supplyIndex;
        GeoScape ownerGeoscape;
        bool playedRegister = false;
        private event EventHandler<EventArgs> onDone;
        int[] friendTerritoryList;

        public SupplyMode(GeoScape geoscape, EventHandler<EventArgs> doneEvent)
        {
            ownerGeoscape = geoscape;
            onDone = doneEvent;
        }

        public override void StartOrders()
        {
            supplyModeState = SupplyModeState.supplyTicking;
            stateTransition = 0;
        }

        public override void Activate(int playerIndex, GenericArgs e)
        {
            ownerGeoscape.SetHoverDraw(false);

            stateTransition = 0;
            supplyModeState = SupplyModeState.fanfare;

            Assets.screenManager.audiomanager.PlaySound("fanfare");

            base.Activate(playerIndex, e);

            playedRegister = false;
            registerTransition = 0;
            supplyIndex = 0;

            // Recomputed on every activation, so changes in ownership or zombie level between
            // turns are picked up.
            friendTerritoryList = GetFriendlyTerritories();

            if (friendTerritoryList != null && friendTerritoryList.Length > 0)
            {
                supplyDisplays = new SupplyDisplay[this.friendTerritoryList.Length];

                for (int i = 0; i < this.supplyDisplays.Length; i++)
                {
                    int squareX = ownerGeoscape.Territories[friendTerritoryList[i]].CapitalPosition.X;
                    int squareY = ownerGeoscape.Territories[friendTerritoryList[i]].CapitalPosition.Y;

                    // Integer division rounds down: a population of 47 yields 4, and any
                    // population under 10 yields 0.
                    int value = ownerGeoscape.Territories[friendTerritoryList[i]].Population / 10;

                    // Every display gets the same destination, 100 pixels in from the right edge
                    // and 20 down.
                    Vector2 countDestination = new Vector2(Constants.optionsData.VideoWidth - 100, 20);
                    this.supplyDisplays[i] = new SupplyDisplay(squareX, squareY, countDestination, value, Constants.SUPPLYCOLOR, this.OnSupplyAdd);
                }

                // The center is in tiles, so it is scaled by TILESIZE before the camera pans there
                // over DONEWAITTIME.
                Point territoryCenter = Helpers.GetTerritoriesCenter(friendTerritoryList, ownerGeoscape);
                ownerGeoscape.camera1.ChoreoMoveTo(territoryCenter.X * Constants.TILESIZE, territoryCenter.Y * Constants.TILESIZE, DONEWAITTIME, 1, false);
            }
            else
            {
                // A null array marks a turn with no payers; Draw and UpdateSupplying both check
                // for it.
                supplyDisplays = null;
            }
        }

        private int[] GetFriendlyTerritories()
        {
            List<int> friendlyTerritories = new List<int>();

            for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
            {
                if (ownerGeoscape.Territories[i].ZombieLevel <= 0 && ownerGeoscape.Territories[i].Owner == Faction.human)
                {
                    friendlyTerritories.Add(i);
                }
            }

            //Sort by capital city X, east to west
            int[] sortTarget = new int[friendlyTerritories.Count];

            for (int i = 0; i < sortTarget.Length; i++)
            {
                sortTarget[i] = ownerGeoscape.Territories[friendlyTerritories[i]].CapitalPosition.X;
            }

            int[] returnValues = friendlyTerritories.ToArray();

            // Sorts the territory indices by their capital X keys in ascending order, and the
            // reverse puts the largest X first; capitals at X 5, 12 and 8 for territories 0, 1 and
            // 2 give 0, 2, 1 and then 1, 2, 0.
            Array.Sort(sortTarget, returnValues);
            Array.Reverse(returnValues);

            return returnValues;
        }

        private void OnSupplyAdd(object sender, GenericArgs e)
        {
            // Events without arguments add nothing.
            if (e == null)
            {
                return;
            }

            int value = e.int01;

            ownerGeoscape.player1.AddSupplies(value);
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            this.UpdateSupplying(elapsedTime);
            this.UpdateFanfare(elapsedTime, inputManager);
        }

        private void UpdateSupplying(float elapsedTime)
        {
            // Fanfare and supplyDone fall outside the timed phases, so no timer advances in those
            // states.
            if (supplyModeState != SupplyModeState.supplyTicking &&
                supplyModeState != SupplyModeState.supplyTickWait &&
                supplyModeState != SupplyModeState.supplyMoving &&
                supplyModeState != SupplyModeState.supplyDoneWait)
            {
                return;
            }

            if (supplyDisplays == null)
            {
                // With no clean human territory there is nothing to tick, so the phase ends as soon
                // as the orders start.
                if (supplyModeState == SupplyModeState.supplyTicking)
                {
                    supplyModeState = SupplyModeState.supplyDone;
                    this.ExitSupplyMode();
                }
                return;
            }

            // Displays are updated every frame in all four phases, so earlier displays keep
            // animating while later ones are still being triggered.
            for (int i = 0; i < supplyDisplays.Length; i++)
            {
                supplyDisplays[i].Update(elapsedTime);
            }

            // The state blocks run in sequence within one call, so a state set by one block is
            // already handled by the next block in the same frame.
            if (supplyModeState == SupplyModeState.supplyTicking)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKGAP));
                if (stateTransition >= 1)
                {
                    stateTransition = 0;

                    this.supplyDisplays[supplyIndex].Activate();
                    supplyIndex++;
                    // The index is incremented before the pitch is computed, so the first beep
                    // uses 0.45, the second 0.6 and the third 0.75, rising with each territory.
                    float pitch = 0.3f + supplyIndex * 0.15f;

                    Assets.screenManager.audiomanager.PlaySound("cashbeep", pitch);
                    // True once the last display has been activated, which ends the ticking pass.
                    if (supplyIndex > supplyDisplays.Length - 1)
                    {
                        this.supplyModeState = SupplyModeState.supplyTickWait;
                    }
                }
            }

            if (supplyModeState == SupplyModeState.supplyTickWait)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKWAITTIME));
                if (stateTransition >= 1)
                {
                    // The moving pass walks the displays again from the first one, in the same
                    // order.
                    supplyIndex = 0;
                    stateTransition = 0;
                    supplyModeState = SupplyModeState.supplyMoving;
                }
            }

            if (supplyModeState == SupplyModeState.supplyMoving)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, MOVEGAP));
                if (stateTransition >= 1)
                {
                    stateTransition = 0;

                    this.supplyDisplays[supplyIndex].StartMoving();
                    supplyIndex++;
                    float pitch = 0.3f + supplyIndex * 0.15f;

                    Assets.screenManager.audiomanager.PlaySound("cashbeep", pitch);

                    // Once every display is moving, the phase waits for the done timer instead of
                    // exiting at once.
                    if (supplyIndex > supplyDisplays.Length - 1)
                    {
                        supplyModeState = SupplyModeState.supplyDoneWait;
                    }
                }
            }

            if (supplyModeState == SupplyModeState.supplyDoneWait)
            {
                // The flag limits the register sound to one play per activation; Activate clears
                // it.
                if (playedRegister == false)
                {
                    this.registerTransition = Helpers.Clamp(this.registerTransition + Helpers.GetDelta(elapsedTime, CASHREGISTERDELAY));
                    if (this.registerTransition >= 1)
                    {
                        playedRegister = true;
                        Assets.screenManager.audiomanager.PlaySound("cashregister");
                    }
                }

                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, DONEWAITTIME));
                if (stateTransition >= 1)
                {
                    stateTransition = 0;
                    supplyModeState = SupplyModeState.supplyDone;

                    this.ExitSupplyMode();
                }
            }
        }

        private void ExitSupplyMode()
        {
            // Half of each Regions dimension, scaled by TILESIZE, gives the map center in pixels;
            // the halving is integer division, so a width of 41 tiles becomes 20 before scaling.
            int geoWidth = this.ownerGeoscape.Regions.GetLength(0) / 2 * Constants.TILESIZE;
            int geoHeight = this.ownerGeoscape.Regions.GetLength(1) / 2 * Constants.TILESIZE;

            this.ownerGeoscape.camera1.ChoreoMoveTo(geoWidth, geoHeight, 0.7f, 1, false);
            // Tells the owner that the phase has finished; both paths into this method set
            // supplyDone first.
            this.onDone(this, new EventArgs());
        }

        // Draw
        public override void Draw(float elapsedTime)
        {
            // The fanfare banner is drawn whether or not there are displays, so a turn with no
            // payers still shows the phase title.
            this.DrawFanfare("SUPPLIES", "Oiling the war machine.", Constants.SUPPLYCOLOR);

            if (supplyDisplays == null)
            {
                return;
            }

            for (int i = 0; i < supplyDisplays.Length; i++)
            {
                supplyDisplays[i].Draw();
            }
        }

        /// <summary>
        /// The declared order follows the phase sequence: fanfare, ticking, tick wait, moving, done
        /// wait, done.
        /// </summary>
        private enum SupplyModeState
        {
            fanfare,
            supplyTicking,
            supplyTickWait,
            supplyMoving,
            supplyDoneWait,
            supplyDone
        }



    }
}
