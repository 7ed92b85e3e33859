using System;

using Microsoft.Xna.Framework;

namespace Graphics
{
    /// <summary>
    /// For an actor type that has a canvas force and want to be affected by the canvas to
    /// extract the info they need.
    /// </summary>
    public interface ICanvasFXActor
    {
        /// <summary>
        /// Whether we generate canvas force
        /// </summary>
        bool GenerateCanvasForce { get; }

        /// <summary>
        /// Whether actor is active or it should not be considered
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Position of the actor
        /// </summary>
        Vector2 ActorPos { get; }

        /// <summary>
        /// The facing or forward direction of the actor
        /// </summary>
        Vector2 ActorDir { get; }

        /// <summary>
        /// The up direction of the actor
        /// </summary>
        Vector2 ActorUp { get; }

        /// <summary>
        /// The lighting color to render
        /// </summary>
        Color ActorLightingColor { get; }

        /// <summary>
        /// For fire, water, since they don't really have a force they inject by their own, but 
        /// they're affected by the wind. This is the value of the force and not the vector
        /// itself.
        /// </summary>
        float CanvasForce { get; }

        /// <summary>
        /// Radius the canvas force affects
        /// </summary>
        float CanvasForceRadius { get; }
    }

    /// <summary>
    /// For small self-contained actors (tiny sprites, etc)
    /// </summary>
    public interface ICanvasTinyActor
    {
        /// <summary>
        /// Position of the actor
        /// </summary>
        Vector2 Pos { get; }

        /// <summary>
        /// Radius where the influence of the agent is felt
        /// </summary>
        float InfluenceRadius { get; }

        /// <summary>
        /// The maximum force the object can produce per unit of time
        /// </summary>
        float MaxForce { get; }
    }

    /// <summary>
    /// Delegate to define "boundaries" for our particles and not let the
    /// particles "leak" when rendering wisps
    /// </summary>
    public delegate bool IsPointCoveredDelegate(Vector2 pos);

    /// <summary>
    /// Interface for a bone (usually for a skeleton system)
    /// </summary>
    public interface IBone
    {
        /// <summary>
        /// Local transformation in its father's system
        /// </summary>
        Matrix LocalTransform { get; }

        /// <summary>
        /// Transformation from the bone to world space
        /// </summary>
        Matrix Transform { get; }

        /// <summary>
        /// Position of the bone in world space
        /// </summary>
        Vector3 Pos { get; }

        /// <summary>
        /// Velocity of the bone in world space
        /// </summary>
        Vector3 Vel { get; }
    }
}
