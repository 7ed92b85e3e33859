/*
 * Keeps an orthographic camera centred over a canvas rectangle and, on each Update, moves its
 * centre to the player's position, clamped so that the view stays inside the canvas plus a margin.
 * The constructors and the CanvasRect setter all go through UpdateCameraToCanvas, which resets
 * orientation and distance, centres the view on the rectangle and sizes it by zoom. Update moves
 * nothing until a player is assigned, and UnloadContent drops the player again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Graphics
{
    /// <summary>
    /// An orthographic camera that follows the player, clamped to the canvas
    /// </summary>
    public class AlviTraCamera : Shared.Graphics.OrthographicCamera
    {
        public const float CameraWidth = 1000;
        public const float CameraHeight = 560;
        public const float PositionHeight = 100;
        public const float HorizontalMargin = 200;
        public const float VerticalMargin = 112;

        public AlviTraCamera()
        {
            // The default canvas is a 200x200 square centred on the origin.
            canvasRect = new Rectangle(-100, -100, 200, 200);
            UpdateCameraToCanvas(1);
        }

        public AlviTraCamera(Rectangle rect, float zoom)
        {
            canvasRect = rect;
            UpdateCameraToCanvas(zoom);
        }

        public Rectangle CanvasRect
        {
            get { return canvasRect; }
            set
            {
                canvasRect = value;
                // Re-centres on the new rectangle with the current zoom, discarding any position
                // that came from following the player.
                UpdateCameraToCanvas(zoom);
            }
        }

        public ICanvasFXActor Player
        {
            get { return player; }
            set { player = value; }
        }

        public void UnloadContent()
        {
            player = null;
        }

        public virtual void Update(float deltaTime)
        {
            // The player's 2D position is clamped and becomes the camera centre at z = 0.
            if (player != null)
                Center = ClampPositionToCanvas(player.ActorPos);
        }

        // Update the center of the camera based on canvasRect and canvasZoom
        protected void UpdateCameraToCanvas(float zoom)
        {
            this.zoom = zoom;

            Direction = new Vector3(0, 0, 1);
            // Up points along negative Y while looking down +Z, so canvas Y grows downward on
            // screen.
            Up = new Vector3(0, -1, 0);
            distance = PositionHeight;

            Vector3 center = new Vector3(0.5f*(canvasRect.Left + canvasRect.Right),
                                         0.5f*(canvasRect.Top + canvasRect.Bottom), 0.0f);
            
            // The view size scales with zoom, for example zoom 2 gives a 2000x1120 view.
            SetCamera(center, zoom*CameraWidth, zoom*CameraHeight);
        }

        // Returns the position but with the x and y clamped to the limits of the
        // canvas minus borders.
        protected Vector3 ClampPositionToCanvas(Vector2 pos)
        {
            float x = pos.X;
            float y = pos.Y;

            // The centre may sit at most half a view width inside the margin-expanded canvas edge.
            float minX = canvasRect.Left - HorizontalMargin + 0.5f*width;
            float maxX = canvasRect.Right + HorizontalMargin - 0.5f*width;
            // If the view is wider than canvas plus margins, the range inverts. With the default
            // canvas and width 1000, minX = -100-200+500 = 200 and maxX = 100+200-500 = -200, so x
            // snaps to the centre 0.
            if (minX >= maxX)
            {
                x = canvasRect.Center.X;
            }
            else
            {
                x = MathHelper.Clamp(x, minX, maxX);
            }

            float minY = canvasRect.Top - VerticalMargin + 0.5f*height;
            float maxY = canvasRect.Bottom + VerticalMargin - 0.5f*height;
            if (minY >= maxY)
            {
                y = canvasRect.Center.Y;
            }
            else
            {
                y = MathHelper.Clamp(y, minY, maxY);
            }

            return new Vector3(x, y, 0);
        }

        // The zoom with which we will view the world
        protected float zoom = 1;

        // We represent the canvas
        protected Rectangle canvasRect;

        // The focus of the camera
        protected ICanvasFXActor player = null;
    }
}
