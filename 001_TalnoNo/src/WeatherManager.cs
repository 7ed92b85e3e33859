using System;

namespace TalnoNo
{
    /// <summary>
    /// Mission weather (rain, from an event card) drawn over the city. Written by the missions
    /// issue.
    /// </summary>
    public class WeatherManager
    {
        public WeatherManager()
        {
        }

        public void Draw3D()
        {
            throw new NotImplementedException();
        }
    }
}
