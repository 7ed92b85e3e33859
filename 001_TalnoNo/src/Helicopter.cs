using System;

namespace TalnoNo
{
    /// <summary>
    /// The evac helicopter of HeliMode: flies to its beacon, lands, loads civilians and
    /// scientists, and takes off. The events and stats are kept here; the flight is written by
    /// the missions issue.
    /// </summary>
    public class Helicopter
    {
        private EventHandler<GenericArgs> liftoffEvent;
        private EventHandler<GenericArgs> scientistRescueEvent;
        private EventHandler<EventArgs> startLoweringEvent;
        private EventHandler<EventArgs> startLeavingEvent;

        private int beaconX, beaconY;
        private float loadTime, arrivalTime;
        private Player player;
        private int passengersLoaded;
        private bool isAirborne = true;
        private bool isEntering = true;

        public Helicopter()
        {
        }

        public int PassengersLoaded { get { return passengersLoaded; } }
        public bool IsAirborne { get { return isAirborne; } }
        public bool IsEntering { get { return isEntering; } }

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

        public void ManualTakeoff()
        {
            throw new NotImplementedException();
        }

        public void ForceTakeoff()
        {
            throw new NotImplementedException();
        }

        public void VictoryCleanup()
        {
            throw new NotImplementedException();
        }

        public void OnLostFocus()
        {
        }

        public void Reset()
        {
            throw new NotImplementedException();
        }

        public void Update(float elapsedTime, float gameTime, World world, int x, int y, CityScape.CityScapeState cityState, GameMessageManager gameMessageManager, float timeScale)
        {
            throw new NotImplementedException();
        }

        public void Draw()
        {
            throw new NotImplementedException();
        }

        public void DrawLines()
        {
            throw new NotImplementedException();
        }

        public void DrawUI()
        {
            throw new NotImplementedException();
        }
    }
}
