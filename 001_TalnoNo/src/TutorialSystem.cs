namespace TalnoNo
{
    /// <summary>
    /// Base of the tutorial popups (Tutorial_Popup): one arrow with a note that is shown while
    /// active. With a null city the arrows point at the campaign map.
    /// </summary>
    public class TutorialSystem
    {
        protected CityScape cityscape;
        protected bool isActive = false;

        public TutorialSystem(CityScape city)
        {
            cityscape = city;
        }

        public void Activate(bool value)
        {
            isActive = value;
        }

        public virtual void Draw()
        {
        }
    }
}
