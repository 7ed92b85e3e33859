namespace TalnoNo
{
    /// <summary>
    /// The fonts the research screens write with, by role.
    /// </summary>
    public class FontManager
    {
        public Assets.Fonts veteran018 = Assets.Fonts.veteran018;
        public Assets.Fonts din018 = Assets.Fonts.din018;
        public Assets.Fonts share027 = Assets.Fonts.share027;
        public Assets.Fonts din015 = Assets.Fonts.din015;
    }
}
