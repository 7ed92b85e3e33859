namespace TalnoNo
{
    // The event cards of the deck (Player) besides the three in AssaultZeppelin.cs. Each sets
    // the protected Card fields it changes; their ticker names, descriptions and the rest of
    // their effects are written by the campaign issue. EV_Salad is the card a save falls back
    // to.
    class EV_Aurora : Card
    {
        public EV_Aurora()
        {
        }
    }

    class EV_Malfunction : Card
    {
        public EV_Malfunction()
        {
        }
    }

    class EV_SuperArty : Card
    {
        public EV_SuperArty()
        {
            superArty = true;
        }
    }

    class EV_Virulent : Card
    {
        public EV_Virulent()
        {
            virulentExplosions = true;
        }
    }

    class EV_Petroleum : Card
    {
        public EV_Petroleum()
        {
        }
    }

    class EV_Salad : Card
    {
        public EV_Salad()
        {
        }
    }

    class EV_MidnightSun : Card
    {
        public EV_MidnightSun()
        {
        }
    }

    class EV_Swarm : Card
    {
        public EV_Swarm()
        {
        }
    }

    class EV_LlamaBomb : Card
    {
        public EV_LlamaBomb()
        {
            llamaBombActive = true;
        }
    }
}
