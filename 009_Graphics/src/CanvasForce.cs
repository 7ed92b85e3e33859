using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Graphics
{
    /// <summary>
    /// Data necessary to compute a canvas force
    /// </summary>
    public struct CanvasForceDesc
    {
        /// <summary>
        /// Constructor for a force description, mainly useful for struct creation
        /// </summary>
        /// <param name="pos">Position of the force</param>
        /// <param name="maxForce">The initial maximum force at the force's center</param>
        /// <param name="iniRadius">The initial radius the force covers</param>
        /// <param name="endRadius">The final radius the force covers</param>
        /// <param name="duration">The duration in seconds of the effect</param>
        public CanvasForceDesc(Vector2 pos, float maxForce, float iniRadius, float endRadius, float duration)
        {
            this.pos = pos;
            this.initialForce = maxForce;
            this.initialRadius = iniRadius;
            this.finalRadius = endRadius;
            this.duration = duration;
        }

        /// <summary>
        /// This copies field by field, giving the same result as plain struct assignment.
        /// </summary>
        public CanvasForceDesc(CanvasForceDesc desc)
        {
            this.pos = desc.pos;
            this.initialForce = desc.initialForce;
            this.initialRadius = desc.initialRadius;
            this.finalRadius = desc.finalRadius;
            this.duration = desc.duration;
        }

        /// <summary>
        /// Position of the force
        /// </summary>
        public Vector2 pos;

        /// <summary>
        /// The inital force at the force's center
        /// </summary>
        public float initialForce;

        /// <summary>
        /// The initial radius the force covers
        /// </summary>
        public float initialRadius;

        /// <summary>
        /// The final radius the force covers
        /// </summary>
        public float finalRadius;

        /// <summary>
        /// The duration of the effect in seconds.
        /// </summary>
        public float duration;

        /// <summary>
        /// Default canvas force desc, mainly temporal
        /// </summary>
        public static readonly CanvasForceDesc DefaultDesc = new CanvasForceDesc(new Vector2(0.0f, 0.0f),
            500.0f, 50.0f, 50.0f, 0.25f);
    }
    
    /// <summary>
    /// Force that can be applied to the canvas with a limited duration
    /// </summary>
    public class TimedCanvasForce
    {
        #region Members
        // Position of the force
        Vector2 pos = new Vector2(0.0f, 0.0f);

        // The inital force at the force's center
        float initialForce = 500.0f;

        // The initial radius the force covers
        float initialRadius = 50.0f;

        // The final radius the force covers
        float finalRadius = 50.0f;

        // The duration of the force (in seconds)
        float duration = 0.25f;

        // Current time
        float timer = 0.0f;
        #endregion

        #region Initialization
        /// <summary>
        /// Default constructor
        /// </summary>
        public TimedCanvasForce() { }

        /// <summary>
        /// Constructor specifying the initialization values
        /// </summary>
        /// <param name="desc">Desc for force</param>
        public TimedCanvasForce(CanvasForceDesc desc)
        {
            this.Init(desc);
        }


        public TimedCanvasForce(Vector2 pos, float maxForce, float iniRadius, float endRadius, float duration)
        {
            this.Init(pos, maxForce, iniRadius, endRadius, duration);
        }

        /// <summary>
        /// The position at the center of the force
        /// </summary>
        public Vector2 Pos { get { return this.pos; } set { this.pos = value; } }

        /// <summary>
        /// The force at the center of the force
        /// </summary>
        public float InitialForce { get { return this.initialForce; } set { this.initialForce = value; } }

        /// <summary>
        /// The initial radius the force covers
        /// </summary>
        public float InitialRadius { get { return this.initialRadius; } set { this.initialRadius = value; } }

        /// <summary>
        /// The final radius the force covers
        /// </summary>
        public float FinalRadius { get { return this.finalRadius; } set { this.finalRadius = value; } }

        /// <summary>
        /// The duration of the force in seconds
        /// </summary>
        public float Duration { get { return this.duration; } set { this.duration = value; } }

        /// <summary>
        /// The timer keeping track of how long the force has been alive
        /// </summary>
        public float Timer { get { return this.timer; } internal set { this.timer = value; } }

        /// <summary>
        /// Returns whether the canvas force is still or timer under the duration
        /// </summary>
        public bool Active { get { return this.timer < this.duration; } }

        /// <summary>
        /// Gets the current force attenuated according to the timer
        /// </summary>
        public float CurrentForce
        {
            get
            {
                // This is the normalised age. For example, with duration 0.25 and timer 0.1, t =
                // 0.4 and the force is 0.6 * 500 = 300. The clamp keeps it at 0 once the timer
                // passes the duration.
                float t = this.timer / this.duration;
                t = MathHelper.Clamp(1.0f - t, 0.0f, 1.0f);

                return t * this.initialForce;
            }
        }

        /// <summary>
        /// Gets the current radius attenuated according to the timer
        /// </summary>
        public float CurrentRadius
        {
            get
            {
                // At t = 0 this returns initialRadius and at t = 1 finalRadius. For example, with
                // 50 and 100 at half the duration, it returns 75. With the default descriptor both
                // radii are 50, so the radius is constant.
                float t = this.timer / this.duration;
                t = MathHelper.Clamp(t, 0.0f, 1.0f);

                return (1.0f - t) * this.initialRadius + t * this.finalRadius;
            }
        }

        /// <summary>
        /// Initializes the canvas force to the specified values
        /// </summary>
        /// <param name="desc">Desc for force</param>
        public void Init(CanvasForceDesc desc)
        {
            this.Init(desc.pos, desc.initialForce, desc.initialRadius, desc.finalRadius, desc.duration);
        }

        /// <summary>
        /// Initializes the canvas force to the specified values
        /// </summary>
        /// <param name="pos">Position of the force</param>
        /// <param name="maxForce">The maximum force to apply at the center of the explosion</param>
        /// <param name="iniRadius">The initial radius the force covers</param>
        /// <param name="endRadius">The final radius the force covers</param>
        /// <param name="duration">The duration of the force (in seconds).</param>
        public void Init(Vector2 pos, float maxForce, float iniRadius, float endRadius, float duration)
        {
            this.pos = pos;
            this.initialForce = maxForce;
            this.initialRadius = iniRadius;
            this.finalRadius = endRadius;
            this.duration = duration;
            // Resetting the timer lets a used instance be re-initialised and become active again.
            this.timer = 0.0f;
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates the timer and allows you to access the forcefield with
        /// ForceAtPos
        /// </summary>
        /// <param name="deltaTime">Time since last call in secs</param>
        /// <returns>Whether the force is still active</returns>
        public bool Update(float deltaTime)
        {
            // The timer is not clamped and keeps growing after expiry. CurrentForce clamps the
            // falloff to zero, so late queries return zero force.
            this.timer += deltaTime;

            return this.Active;
        }
        #endregion

        #region Force calculation
        /// <summary>
        /// Gets the force this canvas force has at a particular position:
        /// it will be the opposite of the difference to the explosion's 
        /// center position weighted with an influence that happens to be
        /// simply 1-t. That is, t = 1 at p and 0 at distance radius
        /// </summary>
        /// <param name="p">Reference position</param>
        /// <returns>Force this canvas force has at position p</returns>
        public Vector2 ForceAtPos(Vector2 p)
        {
            float maxForce = this.CurrentForce;
            float radius = this.CurrentRadius;

            Vector2 r = p - this.pos;
            float dist = r.Length();
            if (dist == 0.0f)
                return Vector2.Zero;

            // t is the time at which that point would have been affected by the explosion
            // at the canvas force's center
            float t = Math.Min(dist / radius, 1.0f);
            float normPt = (1.0f - t) * maxForce;
            // Dividing r by dist makes it a unit direction pointing away from the centre, so
            // normPt alone sets the magnitude.
            Vector2 force = normPt / dist * r;

            return force;
        }
        #endregion
    }
}
