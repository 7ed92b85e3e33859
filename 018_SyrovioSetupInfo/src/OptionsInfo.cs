using Shared.Input;
using System.Xml.Serialization;

namespace SyrovioSetupInfo
{
    // if the name is changed, we also need to update the xml save/load files!
    public enum TipsShowingOptions
    {
        Never = 0,
        WhileRelevant,
        Always
    }

    // if the name is changed, we also need to update the xml save/load files!
    public enum GameDifficulty
    {
        Easy,
        Medium,
        Hard,
    }

    /// <summary>
    /// The volumes are percentages; 0 to 100 is assumed by the division below.
    /// </summary>
    public class OptionsInfo
    {
        /// <summary>
        /// The field initializer does not pass through the setter, so the player volume is only
        /// changed when the property is set, as when it is loaded from file.
        /// </summary>
        private float musicVolume = 50.0f;
        private float fxVolume = 100.0f;
        private TipsShowingOptions tipsShowing = TipsShowingOptions.WhileRelevant;
        private GameDifficulty difficulty = GameDifficulty.Medium;

        public OptionsInfo()
        {
        }

        public float MusicVolume
        {
            get { return musicVolume; }
            set 
            { 
                musicVolume = value;
                // Needs MusicSelector.Create to have run first, or Instance is null here. For
                // example, 50 becomes a player volume of 0.5.
                MusicSelector.Instance.Volume = musicVolume / 100.0f;
            }
        }

        public float FXVolume
        {
            get { return fxVolume; }
            set { fxVolume = value; }
        }

        public TipsShowingOptions TipsShowing
        {
            get { return tipsShowing; }
            set { tipsShowing = value; }
        }

        public GameDifficulty Difficulty
        {
            get { return difficulty; }
            set { difficulty = value; }
        }
    }
}
