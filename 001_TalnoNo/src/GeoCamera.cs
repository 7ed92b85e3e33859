using System;
using Tao.OpenGl;

namespace TalnoNo
{
    /// <summary>
    /// The campaign map's camera (GeoScape.camera1): scripted pans and zooms to a world point
    /// over a time, a shake, and the player's own panning (arrow keys) and zooming (wheel).
    /// Zoom 1 shows the whole map; smaller values come closer.
    /// </summary>
    public class GeoCamera
    {
        const float MINZOOM = 0.25f;
        const float MAXZOOM = 1.2f;
        const float SHAKETIME = 0.5f;
        const float SHAKEAMOUNT = 24f;

        float x, y, zoom = 1f;
        float startX, startY, startZoom;
        float targetX, targetY, targetZoom = 1f;
        float moveTime;
        float moveTransition = 1f;
        bool waitForInput;
        float shakeTransition = 1f;
        float fullDistance = 1000f;

        public GeoCamera()
        {
        }

        /// <summary>
        /// True while a scripted move runs.
        /// </summary>
        public bool IsMoving { get { return moveTransition < 1f; } }

        /// <summary>
        /// Points the camera at the middle of a map of that many tiles, seen whole at zoom 1.
        /// </summary>
        public void SetMapSize(int tilesWide, int tilesHigh)
        {
            float width = tilesWide * Constants.TILESIZE;
            float height = tilesHigh * Constants.TILESIZE;
            float aspect = (float)Constants.optionsData.VideoWidth / Constants.optionsData.VideoHeight;
            // 70 degree field of view (DrawManager.Start3D): the view is 1.4 times the distance high.
            fullDistance = 1.15f * Math.Max(height / 1.4f, width / (1.4f * aspect));
            x = targetX = tilesWide / 2 * Constants.TILESIZE;
            y = targetY = tilesHigh / 2 * Constants.TILESIZE;
        }

        public void ChoreoMoveTo(float x, float y, float time, float zoom)
        {
            ChoreoMoveTo(x, y, time, zoom, false);
        }

        /// <summary>
        /// Moves to the world point at the given zoom in time seconds. With waitForInput the
        /// player's own panning is held until the move ends.
        /// </summary>
        public void ChoreoMoveTo(float x, float y, float time, float zoom, bool waitForInput)
        {
            startX = this.x;
            startY = this.y;
            startZoom = this.zoom;
            targetX = x;
            targetY = y;
            targetZoom = zoom;
            moveTime = time;
            moveTransition = time <= 0 ? 1f : 0f;
            this.waitForInput = waitForInput;
            if (moveTransition >= 1f)
            {
                this.x = x;
                this.y = y;
                this.zoom = zoom;
            }
        }

        /// <summary>
        /// The same move with zoom before time, as the mission zoom-in calls it.
        /// </summary>
        public void ChoreoManualMoveTo(float x, float y, float zoom, float time, bool waitForInput)
        {
            ChoreoMoveTo(x, y, time, zoom, waitForInput);
        }

        public void Shake()
        {
            shakeTransition = 0f;
        }

        public void Update(float elapsedTime)
        {
            if (moveTransition < 1f)
            {
                moveTransition = Helpers.Clamp(moveTransition + Helpers.GetDelta(elapsedTime, moveTime));
                float t = Helpers.smoothstep(moveTransition);
                x = Helpers.Lerp(startX, targetX, t);
                y = Helpers.Lerp(startY, targetY, t);
                zoom = Helpers.Lerp(startZoom, targetZoom, t);
            }
            if (shakeTransition < 1f)
                shakeTransition = Helpers.Clamp(shakeTransition + Helpers.GetDelta(elapsedTime, SHAKETIME));
        }

        /// <summary>
        /// The wheel zooms and the arrow keys pan; not during a move that waits for its end.
        /// </summary>
        public void UpdateInput(float elapsedTime, InputManager inputManager, int mapWidth, int mapHeight)
        {
            if (IsMoving && waitForInput)
                return;
            if (inputManager.MouseWheelUp)
                ZoomBy(-0.1f);
            if (inputManager.MouseWheelDown)
                ZoomBy(0.1f);
            if (inputManager.PressLeft || inputManager.PressRight || inputManager.PressUp || inputManager.PressDown)
            {
                float step = 4 * Constants.TILESIZE;
                Pan(inputManager.PressLeft ? -step : inputManager.PressRight ? step : 0,
                    inputManager.PressUp ? -step : inputManager.PressDown ? step : 0, mapWidth, mapHeight);
            }
        }

        void ZoomBy(float amount)
        {
            moveTransition = 1f;
            zoom = Helpers.Clamp(zoom + amount, MINZOOM, MAXZOOM);
        }

        void Pan(float dx, float dy, int mapWidth, int mapHeight)
        {
            moveTransition = 1f;
            x = Helpers.Clamp(x + dx, 0, mapWidth * Constants.TILESIZE);
            y = Helpers.Clamp(y + dy, 0, mapHeight * Constants.TILESIZE);
        }

        /// <summary>
        /// The distance of the eye above the map; never nearer than the near plane allows, so the
        /// zoom below 0 of the mission zoom-in ends right above the city.
        /// </summary>
        public float GetDistance()
        {
            return Math.Max(8f, fullDistance * (0.1f + 0.9f * zoom));
        }

        /// <summary>
        /// Sets the modelview matrix: looks straight down on (x, y) from GetDistance. Call after
        /// DrawManager.Start3D.
        /// </summary>
        public void Apply()
        {
            float shakeX = 0, shakeY = 0;
            if (shakeTransition < 1f)
            {
                float amount = SHAKEAMOUNT * (1f - shakeTransition);
                shakeX = Helpers.RandFloat(-amount, amount);
                shakeY = Helpers.RandFloat(-amount, amount);
            }
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
            Gl.glTranslatef(0, 0, -GetDistance());
            Gl.glTranslatef(-(x + shakeX), -(y + shakeY), 0);
        }
    }
}
