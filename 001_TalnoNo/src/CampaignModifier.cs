namespace TalnoNo
{
    /// <summary>
    /// Index into the campaign modifier flags (Player.GameModifiers, Constants.CAMPAIGNMODIFIERNAMES).
    /// </summary>
    public enum CampaignModifier
    {
        hotStart,
        chooser,
        partyWagon,
        permadeath,
        casual,
        triplets,
        noQuarter,
        hardcore,
        combatant,
        altspawn
    }
}
