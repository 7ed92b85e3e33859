using System;

namespace TalnoNo
{
    // The research projects of ResearchMode. Their names, times, keys, unlocks and effects are
    // written by the campaign issue.
    class RI_ZombieCorpse : ResearchItem
    {
        public RI_ZombieCorpse()
        {
        }

        public override void OnComplete(Player player)
        {
            throw new NotImplementedException();
        }
    }

    class RI_SiegeArtillery : ResearchItem
    {
        public RI_SiegeArtillery()
        {
        }

        public override void OnComplete(Player player)
        {
            throw new NotImplementedException();
        }
    }

    class RI_SuperArtillery : ResearchItem
    {
        public RI_SuperArtillery()
        {
        }

        public override void OnComplete(Player player)
        {
            throw new NotImplementedException();
        }
    }

    class RI_ScorchedEarth : ResearchItem
    {
        public RI_ScorchedEarth()
        {
        }

        public override void OnComplete(Player player)
        {
            throw new NotImplementedException();
        }
    }
}
