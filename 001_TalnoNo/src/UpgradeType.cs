namespace TalnoNo
{
    /// <summary>
    /// Index into the player's upgrade levels (Player.UpgradeArray). The count is
    /// Constants.MAXUPGRADES.
    /// </summary>
    public enum UpgradeType
    {
        heliCapacityLevel,
        llamabombLevel,
        barrageLevel,
        elephantbirdLevel,
        xpBonusLevel,
        catbirdLevel,
        krakenLevel,
        speedBootsLevel
    }
}
