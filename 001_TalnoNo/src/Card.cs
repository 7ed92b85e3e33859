/*
 * Holds the modifiers for one event card, each starting at a neutral value: speed and modifiers at
 * 1, flags false, counts at -1. Subclasses such as the EV_ zombie cards override the fields in
 * their constructors. The game reads them through read-only properties, and ForceLlama is the only
 * setter.
 */
using SFML;
using SFML.Graphics;

namespace TalnoNo
{
    public class Card
    {
       protected string tickerName;
       protected string description;
       protected Weather weatherstate;

       /// <summary>
       /// Earliest mission count that this card will appear for a player
       /// </summary>
       protected int minimumMissionCount = -1;
       /// <summary>
       /// The multipliers default to 1; the EV_ cards move the move-speed and wave modifiers away
       /// from it.
       /// </summary>
       protected float heliSpeed = 1f;
       protected bool virulentExplosions = false;
       protected bool superArty = false;
       /// <summary>
       /// -1 is the default, and the shown subclasses leave it unchanged.
       /// </summary>
       protected int outbreakAmount = -1;
       protected float daytimeModifier = 1f;
       protected float zombieWaveAmountModifier = 1f;
       protected float zombieMoveSpeedModifier = 1f;
       protected bool llamaBombActive = false;

        public Card()
        {
        }

        public string Name
        {
            get { return tickerName; }
        }

        public string Description
        {
            get { return description; }
        }

        public int MinimumMissionCount
        {
            get { return minimumMissionCount; }
        }

        public float HeliSpeed
        {
            get { return heliSpeed; }
        }

        public bool VirulentExplosions
        {
            get { return virulentExplosions; }
        }

        public bool SuperArty
        {
            get { return superArty; }
        }

        public int OutbreakAmount
        {
            get { return outbreakAmount; }
        }

        public float DaytimeModifier
        {
            get { return daytimeModifier; }
        }

        public float ZombieWaveAmountModifier
        {
            get { return zombieWaveAmountModifier; }
        }

        public float ZombieMoveSpeedModifier
        {
            get { return zombieMoveSpeedModifier; }
        }

        public bool LlamaBombActive
        {
            get { return llamaBombActive; }
        }

        public Weather WeatherState
        {
            get { return weatherstate; }
        }

        /// <summary>
        /// Sets the llama bomb flag after construction, either on or off.
        /// </summary>
        public void ForceLlama(bool value)
        {
            llamaBombActive = value;
        }
        
    }
}
