using Microsoft.Xna.Framework;

namespace Shared.GUI2D
{
    /// <summary>
    /// This class helps to return the proper GUI sound cues, to be played with the GUIAudioManager
    /// </summary>
    public class GUIDefaultSounds
    {
        // ################################## CONSTANTS - BEGIN ################################

        // Default cue for any situation where any user actuation will be needed
        private const string DEFAULT_CUE = "Click";

        // Cue to be played when a button is pressed
        private const string BUTTON_PRESS_CUE = "Click";

        // When the list box element is changed
        private const string LISTBOX_SELECTION_CHANGE = "Click";

        // When the slider value changes
        private const string SLIDER_VALUE_CHANGE = "Click";


        // ################################## CONSTANTS - END ################################

        /// <summary>
        /// Gets the default gui cue
        /// </summary>
        public static string DefaultCue
        {
            get { return DEFAULT_CUE; }
        }

        /// <summary>
        /// Gets the default cue to play when the user presses any button
        /// </summary>
        public static string ButtonPressCue
        {
            get { return BUTTON_PRESS_CUE; }
        }

        /// <summary>
        /// Gets the default cue to be played when a list box element is changed
        /// </summary>
        public static string ListBoxSelectionChange
        {
            get { return LISTBOX_SELECTION_CHANGE; }
        }

        /// <summary>
        /// Gets the default cue to be played when the slider value is changed
        /// </summary>
        public static string SliderValueChange
        {
            get { return SLIDER_VALUE_CHANGE; }
        }
    }
}
