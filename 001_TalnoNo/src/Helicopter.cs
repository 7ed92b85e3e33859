/*
 * Runs one evac helicopter through a cycle of four states: entering, lowering, loading and
 * leaving. The owner wires callbacks with the Set*Event methods and supplies load time, arrival
 * time and player through SetStats, then calls Update every frame with the beacon tile. Update
 * advances the state on stateTransition, which runs from 0 to 1 in each state. Loading summons
 * nearby civilians and boards one per load time. Finishing the leaving state raises the liftoff
 * and scientist events and clears the cabin. Draw, DrawLines and DrawUI only read the state; they
 * change nothing.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The evac helicopter of HeliMode: flies in to its beacon (arrival time), lowers, calls the
    /// civilians within GAME_HELI_GATHERRADIUS tiles and loads one per load time, and takes off
    /// when full, when ordered or at nightfall. Leaving, it hands its passengers over (liftoff
    /// event, scientists through the rescue event), then flies back for more.
    /// </summary>
    public class Helicopter
    {
        public enum HeliState
        {
            entering,
            lowering,
            loading,
            leaving
        }

        /// <summary>
        /// Seconds that the lowering state and the leaving state each take; these are not scaled by
        /// the card's HeliSpeed.
        /// </summary>
        const float LOWERTIME = 1.0f;
        const float LEAVETIME = 1.5f;
        const float FLYHEIGHT = 200f;
        /// <summary>
        /// Seats before the store's capacity upgrade; each level adds CAPACITYSTEP.
        /// </summary>
        public const int BASECAPACITY = 12;
        public const int CAPACITYSTEP = 4;

        private EventHandler<GenericArgs> liftoffEvent;
        private EventHandler<GenericArgs> scientistRescueEvent;
        private EventHandler<EventArgs> startLoweringEvent;
        private EventHandler<EventArgs> startLeavingEvent;
        private int beaconX, beaconY;
        /// <summary>
        /// Tile where the current landing started; -1 until the first lowering begins, and Reset
        /// puts it back to -1.
        /// </summary>
        private int landedX = -1, landedY = -1;
        private float loadTime, arrivalTime;
        private Player player;
        private int passengersLoaded;
        private int scientistsLoaded;
        private bool isAirborne = true;
        private bool isEntering = true;
        private HeliState state = HeliState.entering;
        /// <summary>
        /// Progress through the current state from 0 to 1; GetHeight and Draw interpolate with it.
        /// </summary>
        private float stateTransition;
        /// <summary>
        /// Counts down by gameTime while loading; when it is at or below zero, the next civilian
        /// standing at the pad can board.
        /// </summary>
        private float loadTimer;
        private float rotorAngle;
        /// <summary>
        /// isDone stops new approaches: the entering state returns at once. isFrozen stops every
        /// state change, though the rotor still turns.
        /// </summary>
        private bool isDone;
        private bool isFrozen;

        public Helicopter()
        {
        }

        public int PassengersLoaded { get { return passengersLoaded; } }
        public bool IsAirborne { get { return isAirborne; } }
        public bool IsEntering { get { return isEntering; } }
        public HeliState State { get { return state; } }

        public int Capacity
        {
            get
            {
                // With no player the level is 0, so Capacity is 12; at upgrade level 2 it is 12 +
                // 2 * 4 = 20.
                int level = player != null ? player.UpgradeArray(UpgradeType.heliCapacityLevel) : 0;
                return BASECAPACITY + level * CAPACITYSTEP;
            }
        }

        public void SetLiftoffEvent(EventHandler<GenericArgs> onLiftoff)
        {
            liftoffEvent = onLiftoff;
        }

        public void SetScientistRescueEvent(EventHandler<GenericArgs> onRescue)
        {
            scientistRescueEvent = onRescue;
        }

        public void SetStartLoweringEvent(EventHandler<EventArgs> onLowering)
        {
            startLoweringEvent = onLowering;
        }

        public void SetStartLeavingEvent(EventHandler<EventArgs> onLeaving)
        {
            startLeavingEvent = onLeaving;
        }

        public void SetStats(float loadTime, float arrivalTime, Player player)
        {
            this.loadTime = loadTime;
            this.arrivalTime = arrivalTime;
            this.player = player;
        }

        public void SetNewBeacon(int x, int y)
        {
            beaconX = x;
            beaconY = y;
        }

        /// <summary>
        /// The pilot's takeoff button: leaves with whoever is aboard.
        /// </summary>
        public void ManualTakeoff()
        {
            // Does nothing while entering or leaving, so passengers cannot be delivered twice.
            if (state == HeliState.lowering || state == HeliState.loading)
                StartLeaving();
        }

        /// <summary>
        /// Nightfall: leaves now and does not come back.
        /// </summary>
        public void ForceTakeoff()
        {
            // Set before leaving, so after DeliverPassengers returns the state to entering, Update
            // stops there and the helicopter does not come back.
            isDone = true;
            if (state == HeliState.lowering || state == HeliState.loading)
                StartLeaving();
        }

        /// <summary>
        /// The mission is over: the helicopter stays where it is and takes nobody else.
        /// </summary>
        public void VictoryCleanup()
        {
            isDone = true;
            isFrozen = true;
        }

        public void OnLostFocus()
        {
        }

        public void Reset()
        {
            // loadTimer, rotorAngle and the beacon are not reset; loadTimer is set again when the
            // next loading begins.
            state = HeliState.entering;
            stateTransition = 0f;
            passengersLoaded = 0;
            scientistsLoaded = 0;
            landedX = -1;
            landedY = -1;
            isAirborne = true;
            isEntering = true;
            isDone = false;
            isFrozen = false;
        }

        void StartLeaving()
        {
            state = HeliState.leaving;
            stateTransition = 0f;
            isAirborne = true;
            if (startLeavingEvent != null) startLeavingEvent(this, new EventArgs());
            Assets.screenManager.audiomanager.PlaySound("transport");
        }

        public void Update(float elapsedTime, float gameTime, World world, int x, int y, CityScape.CityScapeState cityState, GameMessageManager gameMessageManager, float timeScale)
        {
            // The rotor spins on elapsedTime before the frozen check, so a frozen helicopter still
            // shows a turning rotor.
            rotorAngle += elapsedTime * 20f;
            if (isFrozen)
                return;
            beaconX = x;
            beaconY = y;
            // Only the approach is scaled by the active card's HeliSpeed. For example, with
            // arrivalTime 10, speed 2 and gameTime 0.5 a frame, each frame adds 0.1, so the
            // approach takes 10 frames.
            float speed = player != null && player.ActiveCard != null ? player.ActiveCard.HeliSpeed : 1f;
            switch (state)
            {
                case HeliState.entering:
                    if (isDone)
                        return;
                    isEntering = true;
                    // The Math.Max guard keeps an arrivalTime of 0 from dividing by zero; at most
                    // 0.1 seconds is used as the floor.
                    stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(gameTime * speed, Math.Max(0.1f, arrivalTime)));
                    if (stateTransition >= 1f)
                    {
                        state = HeliState.lowering;
                        stateTransition = 0f;
                        // Records the beacon at touchdown; loading compares this tile with the
                        // beacon each frame to notice a move.
                        landedX = beaconX;
                        landedY = beaconY;
                        isEntering = false;
                        if (startLoweringEvent != null) startLoweringEvent(this, new EventArgs());
                    }
                    break;
                case HeliState.lowering:
                    stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(gameTime, LOWERTIME));
                    if (stateTransition >= 1f)
                    {
                        state = HeliState.loading;
                        isAirborne = false;
                        // The first passenger waits a full load time after the helicopter lands.
                        loadTimer = loadTime;
                    }
                    break;
                case HeliState.loading:
                    // A moved beacon: lift off and fly over, keeping the passengers aboard.
                    if (beaconX != landedX || beaconY != landedY)
                    {
                        // Frees the civilians walking to the old pad. The helicopter restarts the
                        // approach halfway, with passengersLoaded kept, so the next landing
                        // continues the count.
                        ReleaseCalled(world);
                        state = HeliState.entering;
                        stateTransition = 0.5f;
                        isAirborne = true;
                        break;
                    }
                    UpdateLoading(gameTime, world, gameMessageManager);
                    break;
                case HeliState.leaving:
                    stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(gameTime, LEAVETIME));
                    if (stateTransition >= 1f)
                        DeliverPassengers();
                    break;
            }
        }

        void UpdateLoading(float gameTime, World world, GameMessageManager gameMessageManager)
        {
            // Summoning covers a square, not a circle: any civilian within radius tiles on both
            // axes is called each frame while loading.
            int radius = (int)Constants.GAME_HELI_GATHERRADIUS;
            for (int i = 0; i < world.persons.Count; i++)
            {
                Person p = world.persons[i];
                if (p.persontype != Person.PersonType.civilian)
                    continue;
                if (Math.Abs(p.TilePosition.X - landedX) > radius || Math.Abs(p.TilePosition.Y - landedY) > radius)
                    continue;
                p.Summon(world, landedX, landedY);
            }

            loadTimer -= gameTime;
            if (loadTimer > 0f)
                return;
            // Boards at most one civilian per expiry, taking the first one found in list order
            // within one tile of the pad. If none is there, the timer stays expired and the next
            // arrival boards at once.
            for (int i = 0; i < world.persons.Count; i++)
            {
                Person p = world.persons[i];
                if (p.persontype != Person.PersonType.civilian)
                    continue;
                if (Math.Abs(p.TilePosition.X - landedX) > 1 || Math.Abs(p.TilePosition.Y - landedY) > 1)
                    continue;
                p.Rescue();
                passengersLoaded++;
                if (p.IsScientist)
                    scientistsLoaded++;
                loadTimer = loadTime;
                // Shows the new count over the pad, for example "5/12".
                gameMessageManager.AddMessage(new string[] { string.Format("{0}/{1}", passengersLoaded, Capacity) }, landedX, landedY, Constants.HELICOLOR);
                break;
            }
            // Capacity is read again here, so an upgrade bought while loading raises the limit
            // straight away.
            if (passengersLoaded >= Capacity)
            {
                ReleaseCalled(world);
                StartLeaving();
            }
        }

        /// <summary>
        /// The civilians walking to the pad go back to their business.
        /// </summary>
        void ReleaseCalled(World world)
        {
            for (int i = 0; i < world.persons.Count; i++)
            {
                Person p = world.persons[i];
                // Zombies keep their summon point; only living people are released.
                if (p.SummonPoint != null && !p.IsZombie)
                    p.ClearSummon();
            }
        }

        /// <summary>
        /// The flight out ends: passengers count as rescued, and the helicopter heads back.
        /// </summary>
        void DeliverPassengers()
        {
            // An empty flight raises neither event. The liftoff event carries the total in int01
            // and scientists in int02; the scientist event repeats the scientist count in its own
            // int01.
            if (passengersLoaded > 0)
            {
                GenericArgs args = new GenericArgs();
                args.int01 = passengersLoaded;
                args.int02 = scientistsLoaded;
                if (liftoffEvent != null) liftoffEvent(this, args);
                if (scientistsLoaded > 0 && scientistRescueEvent != null)
                {
                    GenericArgs sciArgs = new GenericArgs();
                    sciArgs.int01 = scientistsLoaded;
                    scientistRescueEvent(this, sciArgs);
                }
            }
            passengersLoaded = 0;
            scientistsLoaded = 0;
            // Starts the next approach from the edge of the map. If isDone is set, Update stops in
            // this state and Draw hides the helicopter because the transition is 0.
            state = HeliState.entering;
            stateTransition = 0f;
            isEntering = true;
        }

        /// <summary>
        /// Height above the ground: high in flight, coming down while lowering.
        /// </summary>
        public float GetHeight()
        {
            switch (state)
            {
                case HeliState.entering: return FLYHEIGHT;
                // Descends from 200 to 8 over the lowering time; the leaving state climbs back
                // over LEAVETIME through the default case.
                case HeliState.lowering: return Helpers.Lerp(FLYHEIGHT, 8f, stateTransition);
                case HeliState.loading: return 8f;
                default: return Helpers.Lerp(8f, FLYHEIGHT, stateTransition);
            }
        }

        public void Draw()
        {
            // An approach that has not started is not drawn, which hides the helicopter between
            // trips and after it is done.
            if (state == HeliState.entering && stateTransition <= 0f)
                return;
            float x = beaconX * Constants.TILESIZE, y = beaconY * Constants.TILESIZE;
            if (state == HeliState.entering)
                x = Helpers.Lerp(-400f, x, stateTransition);
            else if (state == HeliState.leaving && landedX >= 0)
            {
                // Flies from the pad where it landed back off to x = -400; the landedX check skips
                // this before any landing has set it.
                x = Helpers.Lerp(landedX * Constants.TILESIZE, -400f, stateTransition);
                y = landedY * Constants.TILESIZE;
            }
            float z = GetHeight();
            Assets.screenManager.drawmanager.DrawPoly(x, y, z, 0, 0, 32, 32, 0, Sprites.helicopter.hull, Cardinal.north, Constants.HELICOLOR);
            Assets.screenManager.drawmanager.DrawPoly(x, y, z + 2, 0, 0, 48, 48, rotorAngle, Sprites.helicopter.rotor, Cardinal.north, Color.White);
        }

        public void DrawLines()
        {
            if (state != HeliState.loading)
                return;
            float x = landedX * Constants.TILESIZE, y = landedY * Constants.TILESIZE;
            // A vertical marker from height 1 to 40 at the pad that fades to clear at the top,
            // shown only while loading.
            Assets.screenManager.drawmanager.DrawLine(x, y, 1, x, y, 40, Constants.HELICOLOR, Helpers.fadeColor(Constants.HELICOLOR, 0));
        }

        public void DrawUI()
        {
            if (state != HeliState.loading && state != HeliState.lowering)
                return;
            // The load counter floats 30 units above the pad while lowering and loading.
            Vector2 pos = Helpers.GetCoordsFromWorld(landedX * Constants.TILESIZE, landedY * Constants.TILESIZE, 30f);
            string text = string.Format("{0}/{1}", passengersLoaded, Capacity);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, text, pos, Constants.HELICOLOR, Color.Black, 0, TextAlign.CenterCenter, 0.7f);
        }
    }
}
