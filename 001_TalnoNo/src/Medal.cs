namespace TalnoNo
{
    /// <summary>
    /// Mission medal; the results screen passes it around cast to int.
    /// </summary>
    public enum Medal
    {
        Gold,
        Silver,
        Bronze
    }
}
