using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Shared.Utils;
using Shared.Graphics;

namespace Graphics
{
    /// <summary>
    /// A matrix particle system
    /// </summary>
    public partial class MatrixFX
    {
        public const float MatrixZ = -1.0f;

        public MatrixFX(
            GraphicsDevice graphics, 
            ContentManager content, 
            BaseCamera camera,
            MatrixDesc desc, 
            CanvasInfo setupInfo)
        {
            this.graphics = graphics;
            this.content = content;
            this.camera = camera;
            this.desc = desc;
            this.canvasInfo = setupInfo;
            // A connection of N lines has N+1 points, both ends included.
            this.numPointsPerConnection = desc.NumLinesPerConnection + 1;
            GenerateNodes();
            InitGraphics();
        }

        /// <summary>
        /// The graphics
        /// </summary>
        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }

        /// <summary>
        /// The content
        /// </summary>
        public ContentManager Content
        {
            get { return content; }
        }

        /// <summary>
        /// The camera
        /// </summary>
        public BaseCamera Camera
        {
            get { return camera; }
            set { camera = value; }
        }

        /// <summary>
        /// The descriptor with all the parameters for the system
        /// </summary>
        public MatrixDesc Descriptor
        {
            get { return desc; }
        }

        /// <summary>
        /// The canvas information (size, position, etc.)
        /// </summary>
        public CanvasInfo CanvasInfo
        {
            get { return canvasInfo; }
        }

        /// <summary>
        /// The number of points per connection
        /// </summary>
        public int NumPointsPerConnection
        {
            get { return numPointsPerConnection; }
        }

        /// <summary>
        /// The number of nodes
        /// </summary>
        public int NumNodes	
        {
	        get { return nodes.Length; }
        }

        /// The number of divisions x 
        private int NumDivsX { get; set;}
        /// The number of divisions y (rows)
        private int NumDivsY { get; set;}

        /// <summary>
        /// Standard distance between X nodes
        /// </summary>
        public float StandardDistX { get; private set; }
        /// <summary>
        /// Standard distance between Y nodes
        /// </summary>
        public float StandardDistY { get; private set; }

        #region Method implementations
        /// <summary>
        /// Generates all the nodes of the system
        /// </summary>
        private void GenerateNodes()
        {
            // Division counts of 1 would make the spacing below divide by zero; this is only
            // asserted, not enforced in release.
            Debug.Assert(desc.NumDivisionsX > 1 && desc.NumDivisionsY > 1, "You can't have a matrix with one dimension <= 1");

            NumDivsX = desc.NumDivisionsX;
            NumDivsY = desc.NumDivisionsY;

            int numNodes = NumDivsX * NumDivsY;

            nodes = new MatrixNode[numNodes];

            // Example: Width 900 with 10 divisions gives 100 units between columns.
            float distX = canvasInfo.Width / ((float)(NumDivsX - 1));
            float distY = canvasInfo.Height / ((float)(NumDivsY - 1));

            StandardDistX = distX;
            StandardDistY = distY;

            // All in local coordinates so we have the top-left of the canvas as 0,0
            for (int row = 0; row < NumDivsY; ++row)
            {
                // The last row and column are set to the exact edge, so float rounding cannot
                // leave a gap at Bottom or Right.
                float y = (row == NumDivsY - 1) ? canvasInfo.Bottom : canvasInfo.Top + row * distY;
                for (int column = 0; column < NumDivsX; ++column)
                {
                    float x = (column == NumDivsX - 1) ? canvasInfo.Right : canvasInfo.Left + column*distX;

                    Vector3 pos = new Vector3(x, y, MatrixZ);
                    int index = row * NumDivsX + column;
                    nodes[index] = new MatrixNode(this, pos);
                }
            }

            // Link all the nodes
            for (int row = 0; row < NumDivsY; ++row)
            {
                for (int column = 0; column < NumDivsX; ++column)
                {
                    int index = row * NumDivsX + column;
                    MatrixNode node = nodes[index];

                    // Neighbour indices are computed even at edges but only used behind the bounds
                    // checks below, so edge nodes keep null links.
                    int upIndex = (row - 1) * NumDivsX + column;
                    int downIndex = (row + 1) * NumDivsX + column;
                    int leftIndex = index - 1;
                    int rightIndex = index + 1;

                    if (row > 0)            node.Up     = nodes[upIndex];
                    if (row < NumDivsY - 1) node.Down   = nodes[downIndex];
                    if (column > 0)         node.Left   = nodes[leftIndex];
                    if (column < NumDivsX - 1) node.Right  = nodes[rightIndex];
                }
            }
        }

        /// <summary>
        /// Inits all of the graphic resources
        /// </summary>
        private void InitGraphics()
        {
            // Each node owns 2*points+1 vertices: one run along its horizontal connection, one
            // along its vertical one. Example: 5 lines per connection, 10x5 grid gives 13*50 = 650
            // vertices.
            int numVertices = (2 * numPointsPerConnection + 1) * nodes.Length;
            vertices = new VertexPositionColorTexture[numVertices];
            effect = new BasicEffect(graphics);
            effect.VertexColorEnabled = true;
            effect.TextureEnabled = false;

            InitVertices();
            InitIndexes();
        }

        /// <summary>
        /// Inits the vertices with the initial positions of the mesh
        /// </summary>
        private void InitVertices()
        {
            float diffInterpolationAmount = 1.0f / ((NumDivsX - 1) * numPointsPerConnection);
            float diffInterpolationAmountV = 1.0f / ((NumDivsY - 1) * numPointsPerConnection);
            
            for (int Y = 0; Y < NumDivsY; ++Y)
            {
                float v = Y / (float)(NumDivsY - 1);
                for (int X = 0; X < NumDivsX; ++X)
                {
                    int nodeIndex = Y * NumDivsX + X;

                    float u = X / (float) (NumDivsX + 1);

                    // Vertices below NumLinesPerConnection step along U, those above it step along
                    // V, and the one in between keeps the node's own UV.
                    for (int i = 0; i < 2*numPointsPerConnection + 1; ++i)
                    {
                        int index = nodeIndex * (2 * numPointsPerConnection + 1) + i;

                        // Clear position
                        vertices[index].Position = new Vector3(0, 0, 0);
                        vertices[index].Color = Color.White;

                        // Generate all the points needed between two nodes
                        float newU = u;
                        float newV = v;
                        if (i < desc.NumLinesPerConnection)
                        {
                            newU = newU + (numPointsPerConnection - i) * diffInterpolationAmount;
                            newU = MathHelper.Clamp(newU, 0, 1);
                        }
                        else if (i > desc.NumLinesPerConnection)
                        {
                            newV = newV + (i - desc.NumLinesPerConnection) * diffInterpolationAmountV;
                            newV = MathHelper.Clamp(newV, 0, 1);
                        }
                        vertices[index].TextureCoordinate = new Vector2(newU,newV);
                    }
                }
            }
        }

        /// <summary>
        /// Inits the indexes to create the line mesh
        /// </summary>
        private void InitIndexes()
        {
            // Reserve in advance so we don't have to do many mem copies
            List<short> indexes = new List<short>(vertices.Length);

            for (int Y = 0; Y < NumDivsY; ++Y)
            {
                for (int X = 0; X < NumDivsX; ++X)
                {
                    int nodeIndex = Y * NumDivsX + X;
                    // One index to the mesh vertices per node
                    for (int i = 0; i < 2*numPointsPerConnection; ++i)
                    {
                        // Indices are 16-bit, so the vertex count must stay below 32768 or the
                        // cast wraps.
                        short index = (short)(nodeIndex * (2 * numPointsPerConnection + 1) + i);
                    
                        // Each pair forms one line segment of the LineList, joining consecutive
                        // vertices in the node's block.
                        indexes.Add(index);      
                        ++index;
                        indexes.Add(index);
                    }
                }
            }

            this.indexes = indexes.ToArray();

            Debug.Assert(this.indexes.Length % 2 == 0, "How is it that we don't have an even number?!");
        }

        /// <summary>
        /// Updates the data on all nodes.
        /// </summary>
        public void Update(float deltaTime, IEnumerable<ICanvasFXActor> actors, CanvasForceCollection canvasForces)
        {
            Profiler.Instance.StartProfiling("Matrix.Update()", Color.OrangeRed);

            Profiler.Instance.StartProfiling("Matrix Reset and Apply Forces", Color.OrangeRed);
            // Order matters: nodes are reset first, then actor and canvas forces add onto the
            // cleared values, then the spring step runs.
            ResetNodes();
            ApplyActorForces(actors);
            ApplyCanvasForces(canvasForces);
            Profiler.Instance.EndProfiling("Matrix Reset and Apply Forces");

            Profiler.Instance.StartProfiling("MatrixNode.Update()", Color.OrangeRed);
            // Node updates run in parallel; MatrixNode.Update must only write its own node's
            // state.
            Parallel.ForEach(nodes, node =>
            {
                node.Update(deltaTime);
            });
            Profiler.Instance.EndProfiling("MatrixNode.Update()");

            Profiler.Instance.StartProfiling("MatrixNode.UpdateNodeOrientation()", Color.OrangeRed);
            // Orientation is updated serially, after every node's parallel update has finished.
            foreach (var node in nodes)
            {
                node.UpdateNodeOrientation();
            }
            Profiler.Instance.EndProfiling("MatrixNode.UpdateNodeOrientation()");
            Profiler.Instance.EndProfiling("Matrix.Update()");
        }

        /// <summary>
        /// Renders the matrix to the canvas at the current position
        /// </summary>
        public void Render(float deltaTime)
        {
            Profiler.Instance.StartProfiling("Matrix.Render()", Color.Orange);

            // Save the depth stencil states
            DepthStencilState oldDepthState = graphics.DepthStencilState;

            // Blend and depth states are saved so the renderer gets them back unchanged after the
            // grid draws.
            BlendState blendState = graphics.BlendState;

            // Update all the interpolation to have valid render points
            graphics.BlendState = BlendState.Additive;

            // Depth testing is off so the additive lines always show, whatever was drawn before.
            graphics.DepthStencilState = DepthStencilState.None;

            // Render points must be ready before they are copied into the vertices below.
            Parallel.ForEach(nodes, node =>
            {
                node.UpdateRenderPoints();
            });

            // Set the matrix for the camera and colors
            camera.SetBasicEffect(effect);

            var pass = effect.CurrentTechnique.Passes[0];
            pass.Apply();

            int numPointsInMesh = ((2 * numPointsPerConnection));

            // Copy all the render points into the vertices
            
            Profiler.Instance.StartProfiling("CopyRenderPointsToVertices", Color.Orange);
            for (int i = 0; i < NumNodes; ++i)
            {
                // This offset must match the per-node block layout used in InitVertices and
                // InitIndexes.
                int offset = (numPointsInMesh + 1) * i;
                nodes[i].CopyRenderPointsToVertices(vertices, offset);
            }
            Profiler.Instance.EndProfiling("CopyRenderPointsToVertices");
            
            // Draw all the mesh
            graphics.DrawUserIndexedPrimitives<VertexPositionColorTexture>(
                PrimitiveType.LineList, vertices, 0,
                vertices.Length, indexes, 0, (indexes.Length / 2));

            // Restore the depth stencil states 
            graphics.DepthStencilState = oldDepthState;
            graphics.BlendState = blendState;

            Profiler.Instance.EndProfiling("Matrix.Render()");
        }

        public void DebugRender(DrawHelper drawer)
        {
        }

        /// <summary>
        /// Update the covered nodes
        /// </summary>
        public void UpdatePointsInside(IsPointCoveredDelegate CoveredPointsFunc)
        {
            foreach (var node in nodes)
            {
                Vector2 posInCanvas = new Vector2(node.IniPos.X, node.IniPos.Y);
                // Covered is only ever set here, never cleared; ResetInUpdate, not shown, decides
                // whether it persists.
                if (CoveredPointsFunc(posInCanvas))
                {
                    node.Covered = true;
                }
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Resets the nodes for the update
        /// </summary>
        private void ResetNodes()
        {
            for (int i = 0; i < nodes.Length; ++i)
            {
                nodes[i].ResetInUpdate();
            }
        }

        /// <summary>
        /// Applies the actor forces to the nodes
        /// </summary>
        private void ApplyActorForces(IEnumerable<ICanvasFXActor> actors)
        {
            foreach (var actor in actors)
            {
                if (actor.Active)
                    ApplyActor(actor);
            }
        }

        /// <summary>
        /// Applies the actor's force to the nodes
        /// </summary>
        private void ApplyActor(ICanvasFXActor actor)
        {
            Vector2 posInCanvas = actor.ActorPos;

            // Converts to grid cell coordinates. Example: Left 0, spacing 100, X 250 gives cell 2.
            // The cast truncates toward zero, so positions just left of the canvas also land in
            // cell 0; the clamp in FillListOfNearNodes handles the rest.
            float xInCanvas = (posInCanvas.X - canvasInfo.Left)/StandardDistX;
            float yInCanvas = (posInCanvas.Y - canvasInfo.Top)/StandardDistY;

            int left = (int)xInCanvas;
            int top = (int)yInCanvas;

            // Get a list of the nodes near the position
            FillListOfNearNodes(
                left: left,
                top: top,
                nearNodes: ref affectedNodes);

            // Only the nearby nodes are tested, so a radius larger than about one cell past the
            // surrounding cell is cut off.
            float matrixRadius = actor.CanvasForceRadius * desc.ActorForceRadiusMultiplier;
            float radiusSquared = matrixRadius * matrixRadius;

            // Apply this character's force to the matrix.
            // The resulting force will be a force proportional to how distant this node is to
            // the player.
            foreach (var node in affectedNodes)
            {
                float distSquared = Vector2.DistanceSquared(posInCanvas, new Vector2(node.Pos.X, node.Pos.Y));
                // Nodes on or beyond the radius are skipped; a zero radius affects no node.
                if (distSquared >= radiusSquared)
                    continue;

                Vector3 force;
                Vector3 color;
                CalculateForceAndColorFromActor(actor, node, out force, out color);

                // Forces and colours add up, so overlapping actors stack.
                node.Force += force;
                node.NodeColor += color;
            }
        }

        private void ApplyCanvasForces(IEnumerable<TimedCanvasForce> forces)
        {
            foreach (var force in forces)
            {
                ApplyCanvasForce(force);
            }
        }

        private void ApplyCanvasForce(TimedCanvasForce force)
        {
            Vector2 posInCanvas = force.Pos;

            float xInCanvas = (posInCanvas.X - canvasInfo.Left) / StandardDistX;
            float yInCanvas = (posInCanvas.Y - canvasInfo.Top) / StandardDistY;

            int left = (int)xInCanvas;
            int top = (int)yInCanvas;

            // Get a list of the nodes near the position
            FillListOfNearNodes(
                left: left,
                top: top,
                nearNodes: ref affectedNodes);

            // Canvas forces use the actor radius multiplier too, not a separate one.
            float matrixRadius = force.CurrentRadius * desc.ActorForceRadiusMultiplier;
            float radiusSquared = matrixRadius * matrixRadius;

            // Apply this force to the matrix.
            foreach (var node in affectedNodes)
            {
                float distSquared = Vector2.DistanceSquared(posInCanvas, new Vector2(node.Pos.X, node.Pos.Y));
                if (distSquared >= radiusSquared)
                    continue;

                Vector2 nodeForce = force.ForceAtPos(new Vector2(node.Pos.X, node.Pos.Y));

                {
                    var forceVec3 = new Vector3(nodeForce.X, nodeForce.Y, 0);
                    forceVec3 *= desc.CanvasForcesMultiplier;
                    node.Force += forceVec3;
                }
            }
            
        }

        /// <summary>
        /// Fills the list of near nodes to the specified pos, with the near nodes of the left and top corner.
        /// </summary>
        private void FillListOfNearNodes(int left, int top, ref List<MatrixNode> nearNodes)
        {
            // The shared list is cleared and refilled on every call, so each caller must finish
            // with it before the next call.
            nearNodes.Clear();

            left = Math.Max(left, 0);
            // The cell is clamped so it and its right and bottom neighbours always exist; this
            // needs at least 2 divisions per axis.
            left = Math.Min(left, NumDivsX - 2);
            top = Math.Max(top, 0);
            top = Math.Min(top, NumDivsY - 2);
            int right = left + 1;
            int bottom = top + 1;
            int firstIndex = top * NumDivsX + left;


            // The four corners of the cell holding the position.
            nearNodes.Add(nodes[firstIndex]); //square
            nearNodes.Add(nodes[firstIndex + 1]); //square
            nearNodes.Add(nodes[firstIndex + NumDivsX]); //square
            nearNodes.Add(nodes[firstIndex + NumDivsX+1]); //square

            // Plus the column or row just outside each side of the cell when it exists, giving at
            // most 12 nodes, the list's starting capacity.
            if (left > 0) //left
            {
                nearNodes.Add(nodes[firstIndex - 1]);
                nearNodes.Add(nodes[firstIndex + NumDivsX - 1]);
            }
            if (right < NumDivsX - 1) //right
            {
                nearNodes.Add(nodes[firstIndex + 2]);
                nearNodes.Add(nodes[firstIndex + NumDivsX + 2]);
            }
            if (top > 0) //top
            {
                nearNodes.Add(nodes[firstIndex - NumDivsX]);
                nearNodes.Add(nodes[firstIndex - NumDivsX + 1]);
            }
            if (bottom < NumDivsY - 1) //bottom
            {
                nearNodes.Add(nodes[firstIndex + NumDivsX + NumDivsX]);
                nearNodes.Add(nodes[firstIndex + NumDivsX + NumDivsX + 1]);
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Graphics device
        /// </summary>
        GraphicsDevice graphics;

        /// <summary>
        /// Content
        /// </summary>
        ContentManager content;

        /// <summary>
        /// Current camera
        /// </summary>
        BaseCamera camera;

        /// <summary>
        /// The descriptor containing the system information: Name, position, segmentation, damping, etc.
        /// </summary>
        MatrixDesc desc;

        /// <summary>
        /// The information about the canvas
        /// </summary>
        CanvasInfo canvasInfo;

        /// <summary>
        /// The nodes
        /// </summary>
        MatrixNode[] nodes;

        /// <summary>
        /// The number of points per connection
        /// </summary>
        int numPointsPerConnection = 2;

        /// All the nodes affected by the last operation
        private List<MatrixNode> affectedNodes = new List<MatrixNode>(12);
        #endregion

        #region Graphics fields
        /// <summary>
        /// Effect to render all the mesh
        /// </summary>
        BasicEffect effect;

        /// <summary>
        /// All the mesh vertices
        /// </summary>
        VertexPositionColorTexture[] vertices;
        
        /// <summary>
        /// The indexes
        /// </summary>
        short[] indexes;

        #endregion
    }
}
