using System;

namespace TalnoNo
{
    /// <summary>
    /// A research project (the RI_* types): its names, the time it takes and the progress made,
    /// the keys still needed before it can be researched, and the items it unlocks when done.
    /// </summary>
    public class ResearchItem
    {
        protected string name;
        protected string contractName;
        protected float timeRequired;
        protected int unlockKeys;
        protected Type[] unlockItems;
        private float progress;

        public ResearchItem()
        {
        }

        public string Name { get { return name; } }
        public string ContractName { get { return contractName; } }
        public float Progress { get { return progress; } }
        public float TimeRequired { get { return timeRequired; } }
        public int UnlockKeys { get { return unlockKeys; } }
        public Type[] UnlockItems { get { return unlockItems; } }

        public void AdvanceProgress(float amount)
        {
            progress += amount;
        }

        public void ModifyKeys(int amount)
        {
            unlockKeys += amount;
        }

        /// <summary>
        /// What finishing the research gives the player.
        /// </summary>
        public virtual void OnComplete(Player player)
        {
        }
    }
}
