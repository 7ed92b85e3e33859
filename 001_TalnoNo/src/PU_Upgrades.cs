using System;

namespace TalnoNo
{
    // The research store's upgrades (StoreScreen). Each raises one UpgradeType; the name,
    // description, price and cost table that Initialize sets are written by the campaign issue.
    class PU_HeliCapacity : Purchaseable
    {
        public PU_HeliCapacity()
        {
            upgradeType = UpgradeType.heliCapacityLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_LlamaCapacity : Purchaseable
    {
        public PU_LlamaCapacity()
        {
            upgradeType = UpgradeType.llamabombLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_Barrage : Purchaseable
    {
        public PU_Barrage()
        {
            upgradeType = UpgradeType.barrageLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_Elephantbird : Purchaseable
    {
        public PU_Elephantbird()
        {
            upgradeType = UpgradeType.elephantbirdLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_XpBonus : Purchaseable
    {
        public PU_XpBonus()
        {
            upgradeType = UpgradeType.xpBonusLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_Catbird : Purchaseable
    {
        public PU_Catbird()
        {
            upgradeType = UpgradeType.catbirdLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_Kraken : Purchaseable
    {
        public PU_Kraken()
        {
            upgradeType = UpgradeType.krakenLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }

    class PU_SpeedBoots : Purchaseable
    {
        public PU_SpeedBoots()
        {
            upgradeType = UpgradeType.speedBootsLevel;
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }
    }
}
