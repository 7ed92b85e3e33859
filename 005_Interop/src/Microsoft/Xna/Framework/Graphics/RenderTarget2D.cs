/*
 * Wraps an OpenGL framebuffer around a 2D texture so that drawing can be sent into the texture
 * instead of the screen. initGL builds on the base texture setup: it creates a framebuffer,
 * attaches a depth renderbuffer and the texture as colour attachment, and checks that the
 * framebuffer is complete. AttachRenderTarget and DetachRenderTarget must be called as a pair
 * around drawing, since one pushes the viewport and the other pops it. On dispose, finishGL
 * deletes the GL objects.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;
using OpenTK.Graphics.OpenGL;
using Microsoft.Xna.Framework.Graphics.Helper;

namespace Microsoft.Xna.Framework.Graphics
{
    public class RenderTarget2D : Texture2D
    {
        #region Private Fields
        //DX
        DepthFormat depthStencilFormat = DepthFormat.Depth24Stencil8;
        bool isContentLost = false;
        int multiSampleCount = 0;
        RenderTargetUsage renderTargetUsage = RenderTargetUsage.DiscardContents;
        //GL
        int renderBufferId = -1;
        /// <summary>
        /// Both ids use -1 for "not created"; the constructor and finishGL test for this value.
        /// </summary>
        int depthBufferId = -1;

        #endregion
        #region Public Properties
        /// <summary>
        /// Specifies the depth stencil of a render-target.
        /// </summary>
        public DepthFormat DepthStencilFormat { get { return depthStencilFormat; } }

        /// <summary>
        /// Indicates if the graphics device render target has been 
        /// lost due to a device reset.
        /// </summary>
        public bool IsContentLost { get { return isContentLost; } }

        /// <summary>
        /// Multisample mode for the render-target.
        /// </summary>
        public int MultiSampleCount { get { return multiSampleCount; } }

        /// <summary>
        /// Specifies the render-target usage.
        /// </summary>
        public RenderTargetUsage RenderTargetUsage { get { return renderTargetUsage; } }
        #endregion

        #region Public Constructors
		/// <summary>
		/// Chains with no mipmaps, Color format and a 24-bit depth, 8-bit stencil format.
		/// </summary>
		public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height) 
            : this(graphicsDevice, width, height, false, SurfaceFormat.Color, DepthFormat.Depth24Stencil8)
		{
		}
		
		/// <summary>
		/// Adds a multisample value of 0 and DiscardContents usage before reaching the full
		/// constructor.
		/// </summary>
		public RenderTarget2D(GraphicsDevice graphicsDevice,  int width, int height, 
            bool mipMap, SurfaceFormat format, DepthFormat depthFormat)
            : this(graphicsDevice, width, height, mipMap, format, depthFormat, 0, RenderTargetUsage.DiscardContents)
		{
		}

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height,
            bool mipMap, SurfaceFormat format, DepthFormat depthFormat, int multiSampleQuality, RenderTargetUsage usage)
            : base(graphicsDevice, width, height, mipMap, format)
        {
            // Debug.Assert only fires in debug builds, so release builds accept other formats
            // without any check.
            Debug.Assert(format == SurfaceFormat.Color, "Only color format is supported!");
            this.graphicsDevice = graphicsDevice;
            renderTargetUsage = usage;
            // Runs after base construction, so initGL has normally executed from the base constructor
            // already; it runs here only if no framebuffer was created yet.
            if (renderBufferId == -1)
                initGL();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Create the texture and texture unit in OpenGL
        /// </summary>
        protected override void initGL()
        {
            // The base texture is created first, so textureId is valid when it is attached as the
            // colour buffer below.
            base.initGL();
            
            // create frame buffer
            GL.GenFramebuffers(1, out renderBufferId);
            // The attachment calls that follow affect whichever framebuffer is bound, so this
            // binding must come before them.
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, renderBufferId);

            // create depth buffer
            GL.GenRenderbuffers(1, out depthBufferId);
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depthBufferId);
            // Storage is sized from the texture's own width and height so the depth buffer matches
            // the colour buffer.
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, depthStencilFormat.ToRenderbufferStorage(), width, height);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depthBufferId);
            
            // create color buffer
            GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, textureId, 0);

            //validate
            FramebufferErrorCode status = GL.CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            // An incomplete framebuffer is only reported. The ids stay set and no exception is
            // thrown.
            if ((int)status != (int)FramebufferErrorCode.FramebufferComplete)
            {
                Debug.Assert(false, "Error generating the frame buffer object (Render Target)!");
                Trace.WriteLine("Error generating the frame buffer object (Render Target)!");
            }

            //clean up
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, 0);
            // Unbinding sends later drawing back to the default framebuffer until
            // AttachRenderTarget is called.
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }

        /// <summary>
        /// Frees only the objects that were created. Because the ids are then reset, a second call
        /// deletes nothing.
        /// </summary>
        void finishGL()
        {
            if (renderBufferId != -1)
            {
                GL.DeleteFramebuffers(1, ref renderBufferId);
            }

            if (depthBufferId != -1)
            {
                GL.DeleteRenderbuffers(1, ref depthBufferId);
            }

            renderBufferId = -1;
            depthBufferId = -1;
        }

        /// <summary>
        /// Saves the current viewport before setting one that covers the target, for example
        /// (0,0,256,128) for a 256×128 target.
        /// </summary>
        internal void AttachRenderTarget()
        {
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, renderBufferId);
            GL.PushAttrib(AttribMask.ViewportBit);
            GL.Viewport(0, 0, width, height);
        }

        internal void DetachRenderTarget()
        {
            // Restores the viewport pushed by AttachRenderTarget, so this must only follow that
            // call.
            GL.PopAttrib();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }

        /// <summary>
        /// Frees the framebuffer and depth buffer before handing over to the base disposal.
        /// </summary>
        protected override void DoDispose()
        {
            finishGL();
            base.DoDispose();
        }	    
        #endregion
    }
}
