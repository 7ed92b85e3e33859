/*
 * Event cards, each a Card subclass whose constructor sets its ticker name, its description and
 * only the effect fields it changes. Every other field is left as Card sets it. EV_Salad sets text
 * alone, so it carries no effect at all.
 */
namespace TalnoNo
{
    // The event cards of the deck (Player) besides the three in AssaultZeppelin.cs. Each sets
    // the protected Card fields it changes. EV_Salad, a month without events, is the card a save
    // falls back to.
    class EV_Aurora : Card
    {
        public EV_Aurora()
        {
            tickerName = "Aurora";
            description = "Lights in the northern sky. The nights grow long.";
            // Aurora and Midnight Sun both scale daytimeModifier, in opposite directions: 0.75
            // here against 1.5.
            daytimeModifier = 0.75f;
        }
    }

    class EV_Malfunction : Card
    {
        public EV_Malfunction()
        {
            tickerName = "Rotor malfunction";
            description = "The evac heli is due for repairs and flies slower.";
            // This is the same heliSpeed field that Petroleum surplus raises to 1.3.
            heliSpeed = 0.75f;
            minimumMissionCount = 1;
        }
    }

    class EV_SuperArty : Card
    {
        public EV_SuperArty()
        {
            tickerName = "Elephantbird protocol";
            description = "Only the ELEPHANTBIRD cannon fights this month.";
            superArty = true;
        }
    }

    class EV_Virulent : Card
    {
        public EV_Virulent()
        {
            tickerName = "Virulent strain";
            description = "Every new outbreak starts at full strength.";
            // Besides the virulentExplosions flag, this card has the highest minimumMissionCount
            // in this file: 3, against 2 for Swarm and 1 for Malfunction.
            minimumMissionCount = 3;
            virulentExplosions = true;
        }
    }

    class EV_Petroleum : Card
    {
        public EV_Petroleum()
        {
            tickerName = "Petroleum surplus";
            description = "Fuel is plentiful. The evac heli flies faster.";
            heliSpeed = 1.3f;
        }
    }

    class EV_Salad : Card
    {
        public EV_Salad()
        {
            tickerName = "Salad days";
            description = "A quiet month in Nuevos Aires.";
        }
    }

    class EV_MidnightSun : Card
    {
        public EV_MidnightSun()
        {
            tickerName = "Midnight sun";
            description = "The days last longer. Night falls late.";
            daytimeModifier = 1.5f;
        }
    }

    class EV_Swarm : Card
    {
        public EV_Swarm()
        {
            tickerName = "Swarm";
            description = "Zed swarm the countryside. More new outbreaks this month.";
            // outbreakAmount is set to 4 here, and no other card in this file sets it.
            outbreakAmount = 4;
            minimumMissionCount = 2;
        }
    }

    class EV_LlamaBomb : Card
    {
        public EV_LlamaBomb()
        {
            tickerName = "Llama drop";
            description = "Llama bombs are ready. Pick territories to cleanse.";
            llamaBombActive = true;
        }
    }
}
