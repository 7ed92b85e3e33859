using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;
using System;
using Shared.Utils;

namespace Shared.Graphics
{
    /// <summary>
    /// Gathers coloured triangles or lines in memory and draws them with one call per pass at
    /// Flush. One batch holds one primitive type, and switching type flushes first.
    /// </summary>
    public class EffectBatch: IDisposable
    {
        /// <summary>
        /// Indexes are shorts, so vertex positions in a batch must stay below 32768; flushing at
        /// 4096 keeps them far inside. Indexes allow 3 × 4096 = 12288.
        /// </summary>
        public const int VerticesCapacity = 4096;
        public const int IndexesCapacity = 3 * VerticesCapacity;

        protected GraphicsDevice graphics = null;
        protected Effect effect = null;
        protected List<VertexPositionColorTexture> vertices;
        protected List<short> indexes;
        protected PrimitiveType currentPrimitiveType = PrimitiveType.TriangleList;
        // Transformation applied to the vertices before rendering it. This value is
        //   reset to its default value when issuing a Flush call.
        protected Matrix transform = Matrix.Identity;
        protected Vector3 diffuseColor = new Vector3(1, 1, 1);

        /// <summary>
        /// Creates an uninitialized primitive batch, to initialize it
        /// call to Init.
        /// </summary>
        public EffectBatch()
        {
            // Graphics and effect stay null until Init is called.
            vertices = new List<VertexPositionColorTexture>(VerticesCapacity);
            indexes = new List<short>(IndexesCapacity);
        }

        /// <summary>
        /// Creates a primitive batch.
        /// </summary>
        /// <param name="graphics">GraphicsDevice to be used for rendering</param>
        /// <param name="effect">Effect to use in rendering, by default it uses
        /// a BasicEffect that only uses the vertex color.</param>
        public EffectBatch(GraphicsDevice graphics, Effect effect)
            : this()
        {
            Init(graphics, effect);
        }

        /// <summary>
        /// Creates a primitive batch with an initial capacity.
        /// </summary>
        /// <param name="graphics">GraphicsDevice to be used for rendering</param>
        /// <param name="effect">Effect to use in rendering, by default it uses
        /// a BasicEffect that only uses the vertex color.</param>
        /// <param name="initialVertexCapacity">Initial vertex capacity, it is
        /// auto increased when pushing more vertices</param>
        public EffectBatch(GraphicsDevice graphics, Effect effect, int initialVertexCapacity)
        {
            // This sets the starting list sizes only; flushes still happen at VerticesCapacity and
            // IndexesCapacity.
            vertices = new List<VertexPositionColorTexture>(initialVertexCapacity);
            indexes = new List<short>(3 * initialVertexCapacity);
            Init(graphics, effect);
        }

        /// <summary>
        /// The number of vertices the batch can currently hold.
        /// </summary>
        public int NumVertices
        {
            get { return this.vertices.Count; }
        }

        /// <summary>
        /// The number of indexes the batch can currently hold.
        /// </summary>
        public int NumIndexes
        {
            get { return this.indexes.Count; }
        }

        /// <summary>
        /// Effect being used
        /// </summary>
        public Effect Effect
        {
            get { return effect; }
        }

        /// <summary>
        /// Tranformation to apply to the vertices before rendering it. This value is
        /// reseted to its default value when issuing a Flush call.
        /// </summary>
        public Matrix World
        {
            get { return transform; }
            set { transform = value; }
        }
        
        public Vector3 DiffuseColor
        {
            get { return diffuseColor; }
            set { diffuseColor = value; }
        }
        
        /// <summary>
        /// Initializes the primitive batch
        /// </summary>
        /// <param name="graphics">GraphicsDevice to be used for rendering</param>
        /// <param name="effect">Effect to use in rendering, by default it uses
        /// a BasicEffect that only uses the vertex color.</param>
        public void Init(GraphicsDevice graphics, Effect effect)
        {
            this.graphics = graphics;
            // A null effect gets a BasicEffect that uses vertex colour. Dispose disposes whichever
            // effect is held, including one passed in here.
            if (effect != null)
            {
                this.effect = effect;
            }
            else
            {
                BasicEffect basicEffect = new BasicEffect(graphics);
                basicEffect.DiffuseColor = new Vector3(1, 1, 1);
                basicEffect.World = Matrix.Identity;
                this.effect = basicEffect;
            }
        }

        public virtual void Dispose()
        {
            if (effect != null)
            {
                effect.Dispose();
            }
            // After Dispose the lists are null, so any later draw or Flush throws.
            effect = null;
            vertices = null;
            indexes = null;
            graphics = null;
        }

        public virtual void DrawIndexedListTriangles(VertexPositionColorTexture[] _vertices, int baseVertexIndex, int numVertices, short[] _indices, int startIndex, int primitiveCount)
        {
            // The indices must hold 3 × primitiveCount entries from startIndex, and each one is
            // relative to baseVertexIndex.
            Debug.Assert(_indices.Length >= startIndex + 3 * primitiveCount, "There are not enough indexes!");

            // The check uses >=, so a batch never reaches full capacity. With 4000 vertices held,
            // pushing 96 more gives 4096 and flushes first.
            if (this.currentPrimitiveType != PrimitiveType.TriangleList ||
                this.vertices.Count + numVertices >= VerticesCapacity ||
                this.indexes.Count + 3 * primitiveCount >= IndexesCapacity)
            {
                // Flush is issued if we don't have space for the vertices to push,
                // Flush will push into the graphics card the batch
                Flush();
                // The type is set after Flush so that pending data is drawn with the type it was
                // pushed with.
                this.currentPrimitiveType = PrimitiveType.TriangleList;
            }

            // Incoming indices count from the caller's first vertex, so they are shifted by the
            // vertices already held: 100 held and index 2 gives 102.
            int originalVertexIndex = this.vertices.Count;

            // Insert the vertices
            for (int i = 0; i < numVertices; i++)
            {
                vertices.Add(_vertices[baseVertexIndex + i]);
            }

            // Insert the indexes
            for (int i = 0; i < primitiveCount*3; i++)
            {
                // checked makes an index above short.MaxValue throw OverflowException instead of
                // wrapping.
                short indexValue = checked((short)(_indices[startIndex + i] + originalVertexIndex));
                this.indexes.Add(indexValue);
            }

            // Apply any transform if necessary
            if (this.diffuseColor != Vector3.One || this.transform != Matrix.Identity)
            {
                for (int i = 0; i < numVertices; i++)
                {
                    Color color = this.vertices[originalVertexIndex + i].Color;
                    Vector3 pos = this.vertices[originalVertexIndex + i].Position;
                    pos = Vector3.Transform(pos, this.transform);
                    color.R = (byte)(color.R * diffuseColor.X);
                    color.G = (byte)(color.G * diffuseColor.Y);
                    color.B = (byte)(color.B * diffuseColor.Z);
                    this.vertices[originalVertexIndex + i] = new VertexPositionColorTexture(pos, color, this.vertices[originalVertexIndex + i].TextureCoordinate);
                }
            }
        }

        public virtual void DrawIndexedListLines(VertexPositionColorTexture[] _vertices, int baseVertexIndex, int numVertices, short[] _indices, int startIndex, int primitiveCount)
        {
            Debug.Assert(_indices.Length >= startIndex + 2 * primitiveCount, "There are not enough indexes!");


            // Same rules as for triangles, with two indices per line.
            if (this.currentPrimitiveType != PrimitiveType.LineList ||
                this.vertices.Count + numVertices >= VerticesCapacity ||
                this.indexes.Count + 2 * primitiveCount >= IndexesCapacity)
            {
                // Flush is issued if we don't have space for the vertices to push,
                // Flush will push into the graphics card the batch
                Flush();
                this.currentPrimitiveType = PrimitiveType.LineList;
            }

            int originalVertexIndex = this.vertices.Count;

            // Insert the vertices
            for (int i = 0; i < numVertices; i++)
            {
                vertices.Add(_vertices[baseVertexIndex + i]);
            }

            // Insert the indexes
            for (int i = 0; i < primitiveCount*2; i++)
            {
                short indexValue = checked((short)(_indices[startIndex + i] + originalVertexIndex));
                this.indexes.Add(indexValue);
            }

            // Apply any transform if necessary
            if (this.diffuseColor != Vector3.One || this.transform != Matrix.Identity)
            {
                for (int i = 0; i < numVertices; i++)
                {
                    Color color = this.vertices[originalVertexIndex + i].Color;
                    Vector3 pos = this.vertices[originalVertexIndex + i].Position;
                    pos = Vector3.Transform(pos, this.transform);
                    color.R = (byte)(color.R * diffuseColor.X);
                    color.G = (byte)(color.G * diffuseColor.Y);
                    color.B = (byte)(color.B * diffuseColor.Z);
                    this.vertices[originalVertexIndex + i] = new VertexPositionColorTexture(pos, color, this.vertices[originalVertexIndex + i].TextureCoordinate);
                }
            }
        }

        public virtual void Flush()
        {
            Profiler.Instance.StartProfiling("EffectBatch.Flush()");

            // A BasicEffect is reset to identity and white because vertices already carry the
            // transform and colour. View and Projection are left as the caller set them.
            BasicEffect basicEffect = effect as BasicEffect;
            if (basicEffect != null)
            {
                basicEffect.VertexColorEnabled = true;
                basicEffect.DiffuseColor = new Vector3(1, 1, 1);
                basicEffect.World = Matrix.Identity;
            }

            // An empty batch draws nothing but is still cleared.
            if (this.vertices.Count != 0 && this.indexes.Count != 0)
            {
                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    switch (currentPrimitiveType)
                    {
                        case PrimitiveType.TriangleList:
                            Debug.Assert(indexes.Count % 3 == 0, "We don't have a proper number of indices!!!");
                            // The lists are copied into new arrays on every pass.
                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertices.ToArray(), 0, vertices.Count, indexes.ToArray(), 0, indexes.Count / 3);
                            break;
                        case PrimitiveType.LineList:
                            Debug.Assert(indexes.Count % 2 == 0, "We don't have a proper number of indices!!!");
                            graphics.DrawUserIndexedPrimitives(PrimitiveType.LineList, vertices.ToArray(), 0, vertices.Count, indexes.ToArray(), 0, indexes.Count / 2);
                            break;
                        // We don't support this yet.
                        case PrimitiveType.LineStrip:                                                
                        default:
                            Debug.Assert(false, "Not valid primitive type!");
                            break;                            
                    }
                }
            }

            // Clearing keeps the current primitive type, so the next push of the same type does
            // not flush again.
            vertices.Clear();
            indexes.Clear();

            Profiler.Instance.EndProfiling("EffectBatch.Flush()");
        }
    }
}
