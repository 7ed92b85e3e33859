using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;

namespace Shared.Graphics
{
    /// <summary>
    /// Encapsulates all the posible render states.
    /// </summary>
    public enum ERenderState
    {
        NotReady,
        Rendering,
        Dead
    }

    /// <summary>
    /// An interface made to separate graphics from components.<br/>
    /// The idea is that components manage graphics via messages and not direcly changing things.
    /// A message (setMesh, setColor, textFormat, etc) is delegated to a RenderSystem, which in turn
    /// translates the messages to specific graphic calls which are then rendered on the next frame.
    /// This is useful if we are trying to develop a multiplatform app.
    /// </summary>
    public interface IRenderObj
    {
        /// <summary>
        /// Called once per frame with the elapsed time in seconds.
        /// </summary>
        void Render(float elapsedInSecs);

        void DrawDebug(DrawHelper drawer);
        /// <summary>
        /// Tells the caller whether the object is not yet ready, is currently being drawn, or is
        /// finished.
        /// </summary>
        ERenderState RenderState { get; }
    }

}
