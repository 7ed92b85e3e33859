/*
 * Models a sniper standing on a building roof who slides between positions around the building's
 * center while turning to a new facing. SetData records the building's center and size and places
 * the sniper at the center. MoveOrder captures the current position and angle as the origin,
 * computes a clamped target and switches to the moving state. Update then interpolates position
 * and angle from origin to target as a transition fraction advances, and goes back to normal once
 * the fraction reaches 1. Draw renders four figures around the current position, each with its own
 * wobbling laser.
 */
using System.Windows.Forms;
using SFML.Window;
using SFML.Audio;
using Tao.OpenGl;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A sniper character that occupies a tile on a building, rotating its position and facing a direction
    /// </summary>
    class SniperCharacter
    {
        /// <summary>
        /// Only the moving state makes Update interpolate; normal is the default value and leaves
        /// position and angle untouched.
        /// </summary>
        private enum SniperCharacterState { normal, moving }

        // position
        private float posX;
        private float posY;
        /// <summary>
        /// MoveOrder captures the origin and target pairs, and they stay fixed while Update
        /// interpolates between them.
        /// </summary>
        private float posOriginX;
        private float posOriginY;
        private float posTargetX;
        private float posTargetY;

        // building info
        int bldCenterX;
        int bldCenterY;
        /// <summary>
        /// bldHeight is passed to DrawPerson and DrawPoly as the drawing height, so the figures and
        /// lasers render at roof level.
        /// </summary>
        int bldHeight;
        /// <summary>
        /// Width and length are tile counts; MoveOrder halves them and scales by TILESIZE to get
        /// the clamp bounds around the center.
        /// </summary>
        int bldWidth;
        int bldLength;

        // angle
        private float angle;
        private float angleOrigin;
        private float angleTarget;

        // timer
        private float moveTransition;
        /// <summary>
        /// moveTransition is the interpolation fraction from 0 toward 1; Update advances it by a
        /// step that GetDelta derives from elapsedTime and moveTime.
        /// </summary>
        private float moveTime;
        private SniperCharacterState sniperCharacterState;

        public SniperCharacter()
        {

        }

        public float PosX
        {
            get { return posX; }
        }
        public float PosY
        {
            get { return posY; }
        }

        /// <summary>
        /// Also moves the sniper to the building center, discarding any earlier position.
        /// MoveOrder's clamp reads these values, so this must run first.
        /// </summary>
        public void SetData(int centerX, int centerY, int height, int width, int length)
        {
            // save building info
            bldCenterX = centerX;
            bldCenterY = centerY;
            bldHeight = height;
            posX = centerX;
            posY = centerY;
            bldWidth = width;
            bldLength = length;
        }

        /// <summary>
        /// Sets the facing with no transition; a move in progress overwrites it on the next Update.
        /// </summary>
        public void ForceAngle(float value)
        {
            angle = value;
        }

        /// <summary>
        /// Restarts the transition from the current position and angle, so an order issued mid-move
        /// starts from wherever the sniper is at that moment.
        /// </summary>
        public void MoveOrder(float newAngle, float movetime)
        {
            sniperCharacterState = SniperCharacterState.moving;

            moveTransition = 0.0f;
            moveTime = movetime;

            angleOrigin = angle;
            angleTarget = newAngle;
            posOriginX = posX;
            posOriginY = posY;

            // get target position
            Vector2 targetPos = new Vector2(bldCenterX, bldCenterY) + Helpers.GetAngledVector(128.0f, newAngle);

            // clamp target position at the building edges
            targetPos.X = Helpers.Clamp(targetPos.X, bldCenterX - bldWidth / 2 * Constants.TILESIZE, bldCenterX + bldWidth / 2 * Constants.TILESIZE);
            // The target is a point 128 units from the center in the newAngle direction, clamped
            // per axis. Integer division halves the size first: with bldLength 3 and a TILESIZE of
            // 32 the half-extent is 3/2*32 = 32, not 48.
            targetPos.Y = Helpers.Clamp(targetPos.Y, bldCenterY - bldLength / 2 * Constants.TILESIZE, bldCenterY + bldLength / 2 * Constants.TILESIZE);

            posTargetX = targetPos.X;
            posTargetY = targetPos.Y;
        }

        public void SnapToFinalPosition()
        {
            // Puts the fraction close to its end rather than at 1; Update still has to add the
            // next step and set the final position and angle. It has no effect unless a move is in
            // progress.
            moveTransition = 0.99f;
        }

        public void Update(float elapsedTime)
        {
            if (sniperCharacterState == SniperCharacterState.moving)
            {
                // Interpolation always runs from the fixed origin to the fixed target, so each
                // frame's position depends only on moveTransition.
                moveTransition = Helpers.Clamp(moveTransition + Helpers.GetDelta(elapsedTime, moveTime));
                posX = Helpers.Lerp(posOriginX, posTargetX, moveTransition);
                posY = Helpers.Lerp(posOriginY, posTargetY, moveTransition);
                angle = Helpers.TurnToFaceAngle(angleOrigin, angleTarget, moveTransition);
                // Once the fraction reaches 1 the move ends, and later Updates leave position and
                // angle unchanged.
                if (moveTransition >= 1.0f)
                {
                    sniperCharacterState = SniperCharacterState.normal;
                }
            }
        }

        public void Draw()
        {
            // Four figures are placed 10 units out along the offsets that Helpers.surrounding
            // returns for indices 0 to 3, forming a small group around posX, posY.
            int distance = 10;
            for (int i = 0; i < 4; i++)
            {
                Point point = Helpers.surrounding(i);
                point.X *= distance;
                point.Y *= distance;
                float x = posX + point.X;
                float y = posY + point.Y;
                Assets.screenManager.drawmanager.DrawPerson(
                    Constants.PERSONWIDTH,
                    x,
                    y,
                    bldHeight,
                    (float)(Constants.PERSONHEIGHT),
                    (float)(Constants.SNIPERCOLOR.R),
                    (float)(Constants.SNIPERCOLOR.G),
                    (float)(Constants.SNIPERCOLOR.B)
                    );

                // Each figure's laser wobbles with its own Pulse arguments; for i = 2 these are
                // 0.15, 0.5 and 0.4, so the four lasers sweep out of step around the shared angle.
                float layered_angle = Helpers.Pulse((0.05f + i * 0.05f), (0.3f + i * 0.1f), ( 0.0f + i * 0.2f));
                // The laser quad is drawn 5 units above the roof height.
                Assets.screenManager.drawmanager.DrawPoly(x, y, bldHeight + 5, -256, 0, 512, 4, angle + layered_angle, Sprites.sniper.laser, Cardinal.north, Constants.SNIPERCOLOR);
            }
        }
    }
}
