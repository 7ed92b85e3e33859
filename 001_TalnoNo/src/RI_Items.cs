using System;

namespace TalnoNo
{
    // The research projects of ResearchMode. Times are in research points: each month a lab
    // territory adds its research factor. Finishing one of the first two unlocks the next.
    class RI_ZombieCorpse : ResearchItem
    {
        public RI_ZombieCorpse()
        {
            name = "Zed autopsy";
            contractName = "Project Cadaver";
            timeRequired = 2f;
            unlockItems = new Type[] { typeof(RI_ScorchedEarth) };
        }

        /// <summary>
        /// Knowing the enemy: the Zed's page and more experience for the squads.
        /// </summary>
        public override void OnComplete(Player player)
        {
            player.AddZedpediaPage("zombies");
            Upgrade(player, UpgradeType.xpBonusLevel, Constants.XPBONUSAMOUNTS);
        }
    }

    class RI_SiegeArtillery : ResearchItem
    {
        public RI_SiegeArtillery()
        {
            name = "Siege artillery";
            contractName = "Project Longbow";
            timeRequired = 3f;
            unlockItems = new Type[] { typeof(RI_SuperArtillery) };
        }

        /// <summary>
        /// One more shell in each artillery barrage.
        /// </summary>
        public override void OnComplete(Player player)
        {
            Upgrade(player, UpgradeType.barrageLevel, Constants.BARRAGEAMOUNTS);
        }
    }

    class RI_SuperArtillery : ResearchItem
    {
        public RI_SuperArtillery()
        {
            name = "Super artillery";
            contractName = "Project Elephant";
            timeRequired = 4f;
            unlockKeys = 1;
        }

        /// <summary>
        /// One more ELEPHANTBIRD shot.
        /// </summary>
        public override void OnComplete(Player player)
        {
            Upgrade(player, UpgradeType.elephantbirdLevel, Constants.ELEPHANTBIRDAMOUNTS);
        }
    }

    class RI_ScorchedEarth : ResearchItem
    {
        public RI_ScorchedEarth()
        {
            name = "Scorched earth";
            contractName = "Project Cinder";
            timeRequired = 4f;
            unlockKeys = 1;
        }

        /// <summary>
        /// One more llama bomb in each drop.
        /// </summary>
        public override void OnComplete(Player player)
        {
            Upgrade(player, UpgradeType.llamabombLevel, Constants.LLAMA_UPG_AMOUNTS);
        }
    }
}
