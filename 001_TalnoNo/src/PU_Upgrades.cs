/*
 * Eight store items, each raising one player upgrade. Each constructor fixes the UpgradeType.
 * Initialize reads ownerPlayer, so the owner must be set before it runs. It sets the name, looks
 * up the price for the owner's current level in costArray, and then either hands off to
 * NoMoreUpgradesAvailable or fills in the description and calls SetupData. Four of the items also
 * override IsLocked to depend on a milestone flag of the owner.
 */
using System;

namespace TalnoNo
{
    // The research store's upgrades (StoreScreen), bought with scientists. Each raises one
    // UpgradeType by a level; costArray holds the price of each next level, so a table of four
    // prices gives three levels. Superweapon upgrades stay locked until their milestone.
    class PU_HeliCapacity : Purchaseable
    {
        /// <summary>
        /// No IsLocked override in this class, so the base Purchaseable decides whether it is
        /// locked.
        /// </summary>
        public PU_HeliCapacity()
        {
            upgradeType = UpgradeType.heliCapacityLevel;
        }

        public override void Initialize()
        {
            name = "Evac capacity";
            // Level n costs costArray[n]: level 0 pays 5, level 1 pays 10 and level 2 pays 15.
            // Once three levels are owned, the index is 3 and the price read is the trailing 0.
            costArray = new int[] { 5, 10, 15, 0 };
            // costArray must be assigned before this line, since the price is indexed by the
            // owner's current level.
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            // When the item cannot be bought, Initialize returns before the description is set or
            // SetupData runs. The name and price are set either way.
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "The evac heli carries more civilians on each trip.";
            SetupData();
        }
    }

    /// <summary>
    /// Same price table and flow as the evac item, plus a milestone lock.
    /// </summary>
    class PU_LlamaCapacity : Purchaseable
    {
        public PU_LlamaCapacity()
        {
            upgradeType = UpgradeType.llamabombLevel;
        }

        public override void Initialize()
        {
            name = "Llama capacity";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "One more llama bomb in each llama drop.";
            SetupData();
        }

        protected override bool IsLocked()
        {
            // IsLocked is true exactly while the owner lacks the VM_LlamaPurchaseable milestone
            // flag.
            return !ownerPlayer.MilestoneFlag(MilestoneTypes.VM_LlamaPurchaseable);
        }
    }

    /// <summary>
    /// Uses the shared five, ten, fifteen table with no lock of its own.
    /// </summary>
    class PU_Barrage : Purchaseable
    {
        public PU_Barrage()
        {
            upgradeType = UpgradeType.barrageLevel;
        }

        public override void Initialize()
        {
            name = "Artillery barrage";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "One more shell in each artillery barrage.";
            SetupData();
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
            name = "Elephantbird";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "One more shot of the ELEPHANTBIRD cannon.";
            SetupData();
        }

        protected override bool IsLocked()
        {
            // Locked while the owner lacks the VM_Elephantbird milestone flag.
            return !ownerPlayer.MilestoneFlag(MilestoneTypes.VM_Elephantbird);
        }
    }

    /// <summary>
    /// Like the barrage item, this has no IsLocked override.
    /// </summary>
    class PU_XpBonus : Purchaseable
    {
        public PU_XpBonus()
        {
            upgradeType = UpgradeType.xpBonusLevel;
        }

        public override void Initialize()
        {
            name = "Field training";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "Mercenaries earn more experience on missions.";
            SetupData();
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
            name = "Catbird cannon";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "The CATBIRD cannon charges faster.";
            SetupData();
        }

        protected override bool IsLocked()
        {
            // Locked while the owner lacks the VM_Catbird milestone flag.
            return !ownerPlayer.MilestoneFlag(MilestoneTypes.VM_Catbird);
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
            name = "Kraken rounds";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "Heavier rounds against super Zed.";
            SetupData();
        }

        protected override bool IsLocked()
        {
            // Tied to VM_Superzombies, a flag that is not named after this item.
            return !ownerPlayer.MilestoneFlag(MilestoneTypes.VM_Superzombies);
        }
    }

    /// <summary>
    /// The last of the four items that do not override IsLocked.
    /// </summary>
    class PU_SpeedBoots : Purchaseable
    {
        public PU_SpeedBoots()
        {
            upgradeType = UpgradeType.speedBootsLevel;
        }

        public override void Initialize()
        {
            name = "Speed boots";
            costArray = new int[] { 5, 10, 15, 0 };
            price = costArray[ownerPlayer.UpgradeArray(upgradeType)];
            if (!IsPurchaseable())
            {
                NoMoreUpgradesAvailable();
                return;
            }
            description = "Infantry and civilians run faster.";
            SetupData();
        }
    }
}
