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

        /// <summary>
        /// Raises the upgrade one level (as far as its table goes), flags it as new in the store
        /// and logs the finished project.
        /// </summary>
        protected void Upgrade(Player player, UpgradeType type, int[] table)
        {
            player.UpgradeIncrease(type, table);
            player.newUpgradeAlert.Add(type);
            player.AddLog(string.Format("RESEARCH COMPLETE\n{0}.\n\n", name));
        }

        protected void Upgrade(Player player, UpgradeType type, float[] table)
        {
            Upgrade(player, type, new int[table.Length]);
        }
    }
}
