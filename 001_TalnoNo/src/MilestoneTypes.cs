namespace TalnoNo
{
    /// <summary>
    /// Campaign milestones on the victory track (Player.MilestoneFlag). The count is
    /// Constants.MAXMILESTONES.
    /// </summary>
    public enum MilestoneTypes
    {
        VM_Research,
        VM_BigOutbreaks,
        VM_LlamaPurchaseable,
        VM_LlamaBomb,
        VM_Elephantbird,
        VM_Cabin,
        VM_Superzombies,
        VM_ExplosiveBuildings,
        VM_Catbird
    }
}
