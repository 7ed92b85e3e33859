/*
 * Plain data carrier for player input: three direction vectors and a flag for creating a new
 * thread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Shared.Input;

namespace Logic
{
    public struct PlayerInputs
    {
        public Vector2 thumbDirection;
        public Vector2 direction;
        public Vector2 movDirection;
        public bool createNewThread;
    }
}
