using System;

namespace TalnoNo
{
    /// <summary>
    /// The campaign map's camera (GeoScape.camera1): scripted pans and zooms to a world point
    /// over a time, and a shake. Written by the campaign issue.
    /// </summary>
    public class GeoCamera
    {
        public GeoCamera()
        {
        }

        public void ChoreoMoveTo(float x, float y, float time, float zoom)
        {
            ChoreoMoveTo(x, y, time, zoom, false);
        }

        public void ChoreoMoveTo(float x, float y, float time, float zoom, bool waitForInput)
        {
            throw new NotImplementedException();
        }

        public void ChoreoManualMoveTo(float x, float y, float zoom, float time, bool waitForInput)
        {
            throw new NotImplementedException();
        }

        public void Shake()
        {
            throw new NotImplementedException();
        }
    }
}
