using System;
using Microsoft.Xna.Framework;

namespace Graphics
{
    public partial class MatrixFX
    {
        /// <summary>
        /// The push and the light an actor gives a node: the force points from the actor to the node,
        /// CanvasForce x ActorForceMultiplier strong at the actor and fading linearly to nothing at
        /// the actor's radius (x ActorForceRadiusMultiplier); the colour is the actor's lighting
        /// colour, fading the same way.
        /// </summary>
        private void CalculateForceAndColorFromActor(ICanvasFXActor actor, MatrixNode node, out Vector3 force, out Vector3 color)
        {
            Vector2 offset = new Vector2(node.Pos.X, node.Pos.Y) - actor.ActorPos;
            float radius = actor.CanvasForceRadius * desc.ActorForceRadiusMultiplier;
            float dist = offset.Length();
            float falloff = radius > 0 ? Math.Max(0.0f, 1.0f - dist / radius) : 0.0f;
            if (dist > 0)
                offset /= dist;

            force = new Vector3(offset.X, offset.Y, 0) * (actor.CanvasForce * desc.ActorForceMultiplier * falloff);
            color = actor.ActorLightingColor.ToVector3() * falloff;
        }
    }
}
