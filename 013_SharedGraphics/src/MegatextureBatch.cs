/*
 * Batches indexed triangles and lines for an EffectBatch whose texture is a MegaTexture. Each
 * added vertex has its UV remapped into the packed region of the current Texture, so geometry
 * using many source textures can be drawn with the one large texture. Texture must be set before
 * the vertices that use it are added, because the remap happens as they are copied in. Flush binds
 * the large texture to a BasicEffect before the base class draws. When MegaTexture.EditorMode is
 * set, Texture goes straight to the BasicEffect and Flush leaves it unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.Graphics;

using System.Diagnostics;

namespace Shared.Graphics
{
    public class MegaTextureBatch : EffectBatch
    {
        protected MegaTexture megaTexture = null;
        /// <summary>
        /// Source texture whose region the next added vertices are remapped into. A null value is
        /// stored as the plain colour texture.
        /// </summary>
        protected Texture2D currentTexture = null;

        #region Properties

        public MegaTexture MegaTexture
        {
            get { return megaTexture; }
            // Flushes first, so vertices already remapped for the old MegaTexture are drawn with
            // it.
            set
            {
                Flush();
                megaTexture = value;
            }
        }

        public Texture2D Texture
        {
            get { return currentTexture; }
            set
            {
                if (MegaTexture.EditorMode)
                {
                    BasicEffect basicEffect = this.effect as BasicEffect;
                    basicEffect.TextureEnabled = (value != null);
                    basicEffect.Texture = value;
                }
                else
                {
                    // Outside editor mode, only a registered texture, or null when a plain colour
                    // region exists, is accepted; this is asserted in debug builds.
                    Debug.Assert((value != null && megaTexture.ValidTexture(value)) || (value == null && megaTexture.PlainColorTexture != null),
                        "Error, the given texture is not part of the mega texture associated to this batch");
                    if (value != null)
                        currentTexture = value;
                    else
                        currentTexture = megaTexture.PlainColorTexture;
                }
            }
        }


        #endregion



        #region Constructors

        public MegaTextureBatch() : base() { }
        public MegaTextureBatch(GraphicsDevice graphics, Effect effect, MegaTexture texture) : base(graphics, effect)
        {
            this.megaTexture = texture;
        }
        public MegaTextureBatch(GraphicsDevice graphics, Effect effect, int initialVertexCapacity, MegaTexture texture) : base(graphics, effect, initialVertexCapacity)
        {
            this.megaTexture = texture;
        }

        #endregion





        /// <summary>
        /// Only drops the references; the MegaTexture and its textures are not disposed here.
        /// </summary>
        public override void Dispose()
        {
            megaTexture = null;
            currentTexture = null;
            
            base.Dispose();
        }


        /// <summary>
        /// Starts a new batch when the primitive type changes or when the added vertices or indices
        /// would reach capacity. Vertices are copied with remapped UVs. Each index is rebased from
        /// the caller's array to the batch: baseVertexIndex 10, index 12 and 100 vertices already
        /// batched give 102. The checked cast throws OverflowException if a rebased index exceeds
        /// 32767.
        /// </summary>
        public override void DrawIndexedListTriangles(VertexPositionColorTexture[] _vertices, int baseVertexIndex, int numVertices,
                                                               short[] _indices, int startIndex, int primitiveCount)
        {
            Debug.Assert(_indices.Length >= startIndex + 3 * primitiveCount, "There are not enough indexes!");

            if (this.currentPrimitiveType != PrimitiveType.TriangleList || vertices.Count + numVertices >= VerticesCapacity || indexes.Count + 3 * primitiveCount >= IndexesCapacity)
            {
                Flush();
                this.currentPrimitiveType = PrimitiveType.TriangleList;
            }
            int oldVertices = this.vertices.Count;

            for (int i = 0; i < numVertices; i++)
            {
                VertexPositionColorTexture newVert = _vertices[baseVertexIndex + i];
                newVert.TextureCoordinate = megaTexture.TransformUV(currentTexture, newVert.TextureCoordinate);

                this.vertices.Add(newVert);
            }

            for (int i = 0; i < primitiveCount * 3; i++)
            {
                short newIndex = checked((short)(_indices[startIndex + i] - baseVertexIndex + oldVertices));
                indexes.Add(newIndex);
            }

            // A non-identity transform or a non-white diffuse colour is baked into the copied
            // vertices. Positions are transformed, and RGB is scaled and clamped (R 200 times 1.5
            // gives 255); alpha is left unchanged.
            if (this.diffuseColor != Vector3.One || this.transform != Matrix.Identity)
            {
                for (int i = 0; i < numVertices; i++)
                {
                    Color c = this.vertices[oldVertices + i].Color;
                    Vector3 pos = this.vertices[oldVertices + i].Position;

                    pos = Vector3.Transform(pos, this.transform);

                    c.R = (byte)MathHelper.Clamp(c.R * this.diffuseColor.X, 0, 255);
                    c.G = (byte)MathHelper.Clamp(c.G * this.diffuseColor.Y, 0, 255);
                    c.B = (byte)MathHelper.Clamp(c.B * this.diffuseColor.Z, 0, 255);

                    this.vertices[oldVertices + i] = new VertexPositionColorTexture(pos, c, this.vertices[oldVertices + i].TextureCoordinate);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as DrawIndexedListTriangles, with two indices per primitive and
        /// LineList as the batch type.
        /// </summary>
        public override void DrawIndexedListLines(VertexPositionColorTexture[] _vertices, int baseVertexIndex, int numVertices,
                                                       short[] _indices, int startIndex, int primitiveCount)
        {
            Debug.Assert(_indices.Length >= startIndex + 2 * primitiveCount, "There are not enough indexes!");

            if (this.currentPrimitiveType != PrimitiveType.LineList || vertices.Count + numVertices >= VerticesCapacity || indexes.Count + 2 * primitiveCount >= IndexesCapacity)
            {
                Flush();
                this.currentPrimitiveType = PrimitiveType.LineList;
            }

            int oldVertices = this.vertices.Count;

            for (int i = 0; i < numVertices; i++)
            {
                VertexPositionColorTexture newVert = _vertices[baseVertexIndex + i];
                newVert.TextureCoordinate = megaTexture.TransformUV(currentTexture, newVert.TextureCoordinate);

                this.vertices.Add(newVert);
            }

            for (int i = 0; i < primitiveCount * 2; i++)
            {
                short newIndex = checked((short)(_indices[startIndex + i] - baseVertexIndex + oldVertices));
                indexes.Add(newIndex);
            }

            if (this.diffuseColor != Vector3.One || this.transform != Matrix.Identity)
            {
                for (int i = 0; i < numVertices; i++)
                {
                    Color c = this.vertices[oldVertices + i].Color;
                    Vector3 pos = this.vertices[oldVertices + i].Position;

                    pos = Vector3.Transform(pos, this.transform);

                    c.R = (byte)MathHelper.Clamp(c.R * this.diffuseColor.X, 0, 255);
                    c.G = (byte)MathHelper.Clamp(c.G * this.diffuseColor.Y, 0, 255);
                    c.B = (byte)MathHelper.Clamp(c.B * this.diffuseColor.Z, 0, 255);

                    this.vertices[oldVertices + i] = new VertexPositionColorTexture(pos, c, this.vertices[oldVertices + i].TextureCoordinate);
                }
            }
        }

        /// <summary>
        /// Only a BasicEffect gets the large texture bound here. Other effects are drawn by the
        /// base class with whatever texture they already hold.
        /// </summary>
        public override void Flush()
        {
            if (MegaTexture.EditorMode)
            {
                base.Flush();
                return;
            }

            BasicEffect basicEffect = this.effect as BasicEffect;
            if (basicEffect != null)
            {
                basicEffect.Texture = this.megaTexture.Texture;
                basicEffect.TextureEnabled = true;
            }

            base.Flush();
        }
    }
}
