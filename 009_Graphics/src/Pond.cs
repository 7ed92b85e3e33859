/*
 * Simulates a field of particles spread over an enlarged canvas area and sorted into a uniform
 * grid of cells, so per-frame work only touches a cell and its eight neighbours. The constructor
 * places the particles, builds the grid and sorts particle indexes into cells.
 * ParticleSystemUpdated repeats these steps when the vertex buffer size no longer matches. Each
 * Update re-buckets moved actors and canvas forces, rebuilds colour and acceleration from the
 * actors, integrates each particle with a spring back to its anchor plus friction, then moves
 * particle indexes to the cell they now occupy. Several scratch arrays are shared between methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Microsoft.Xna.Framework;
using Shared.Particles;
using Shared.ResourceManagement;

namespace Graphics
{
    public class Pond : ParticleSystem
    {
        /// <summary>
        /// Private copy of the canvas bounds, enlarged in the constructor; cell layout, particle
        /// placement, FindCell clamping and border forces all use these bounds rather than the
        /// caller's.
        /// </summary>
        private CanvasInfo canvasInfo;

        #region pond cell

        /// <summary>
        /// Axis-aligned grid rectangle with Y growing downward (Top is less than Bottom), holding
        /// the particle indexes, actors and forces currently bucketed in it.
        /// </summary>
        public class PondCell
        {
            float left;
            float right;
            float top;
            float bottom;

            // Stores the indexes of the particles in this cell
            public List<int> particleIndexes = new List<int>(32);
            // Stores the references to the actors, note this is an array because 
            // actors could be big and moving which means we would have to check
            // always in all the cells
            public List<PondActor> actors = new List<PondActor>();
            // Same with forces
            public List<TimedCanvasForce> forces = new List<TimedCanvasForce>(32);

            public PondCell(Vector3 leftTop, Vector3 rightBottom)
            {
                left = leftTop.X;
                top = leftTop.Y;
                right = rightBottom.X;
                bottom = rightBottom.Y;
            }

            public float Left { get { return left; } }
            public float Right { get { return right; } }
            public float Top { get { return top; } }
            public float Bottom { get { return bottom; } }

            public Vector3 LeftTop { get { return new Vector3(left, top, 0); } }
            public Vector3 RightTop { get { return new Vector3(right, top, 0); } }
            public Vector3 LeftBottom { get { return new Vector3(left, bottom, 0); } }
            public Vector3 RightBottom { get { return new Vector3(right, bottom, 0); } }

            /// <summary>
            /// Bounds are inclusive on all four sides, so a point on a shared edge counts as inside
            /// both neighbouring cells.
            /// </summary>
            public bool IsInside(Vector3 pos)
            {
                return (left <= pos.X && pos.X <= right
                    && top <= pos.Y && pos.Y <= bottom);
            }

            // array of size 9 in the following order:
            // 0 1 2
            // 3 4 5
            // 6 7 8
            public void DistancesToNearbyCells(Vector3 pos, ref float[] distances)
            {
                Debug.Assert(distances.Length == 9, "The array must have 9 elements!");

                // Corner slots get the straight-line distance to that corner and edge slots the
                // perpendicular distance to that edge, so for a point inside the cell every value
                // is non-negative; e.g. a point 10 right of Left and 30 above Bottom gets 10 in
                // slot 3 and 30 in slot 7.
                distances[0] = Vector3.Distance(pos, LeftTop);
                distances[1] = pos.Y - top;
                distances[2] = Vector3.Distance(pos, RightTop);
                distances[3] = pos.X - left;
                distances[4] = 0.0f; // inside
                distances[5] = right - pos.X;
                distances[6] = Vector3.Distance(pos, LeftBottom);
                distances[7] = bottom - pos.Y;
                distances[8] = Vector3.Distance(pos, RightBottom);
            }
        }

        #endregion

        #region pond actor

        /// <summary>
        /// Wraps an ICanvasFXActor with the radius and strength the pond uses for it; cellIndex
        /// stays -1 until AddActor places it in the grid, and UpdateActors keeps it current
        /// afterwards.
        /// </summary>
        public class PondActor
        {
            public ICanvasFXActor actor;
            public float actuationRadius;
            public float maxForce;
            public int cellIndex;

            public PondActor()
            {
                cellIndex = -1;
                actuationRadius = 50;
                maxForce = 200;
            }

            /// <summary>
            /// Active and Pos both read through to the wrapped actor, so actor must be set before
            /// the pond calls AddActor or runs an update.
            /// </summary>
            public bool Active { get { return actor.Active; } }

            /// <summary>
            /// Lifts the 2D actor position onto the Z = 0 plane the particles live on.
            /// </summary>
            public Vector3 Pos
            {
                get
                {
                    Vector2 vpos = actor.ActorPos;

                    return new Vector3(vpos.X, actor.ActorPos.Y, 0);
                }
            }
        }

        #endregion

        #region pond particle info
        /// <summary>
        /// Per-particle state reached through each Particle's info field: the anchor that the
        /// spring force and colour shift measure from, and whether that anchor has been reported as
        /// covered.
        /// </summary>
        public class PondParticleInfo
        {
            public Vector3 initialPos;

            public bool covered;

            public PondParticleInfo(Vector3 iniPos)
            {
                Init(iniPos);
            }

            /// <summary>
            /// Resets covered along with the anchor.
            /// </summary>
            public void Init(Vector3 iniPos)
            {
                initialPos = iniPos;
                covered = false;
            }
        }
        #endregion 

        #region attributes

        /// <summary>
        /// All regular actors; each one is also listed in the actors list of the cell at its
        /// cellIndex, and ClearActors, AddActor and UpdateActors keep the two in step.
        /// </summary>
        private List<PondActor> actors = new List<PondActor>(32);

        /// <summary>
        /// Tiny actors are not bucketed into cells; UpdateParticleAccels looks up their cell from
        /// their position every frame.
        /// </summary>
        private List<ICanvasTinyActor> tinyActors = new List<ICanvasTinyActor>(64);

        /// <summary>
        /// May be null, in which case UpdateCanvasForces leaves the per-cell force lists as they
        /// are.
        /// </summary>
        private CanvasForceCollection canvasForces = null;

        // temporary structures used by the update 
        private List<int> nearbyParticles = new List<int>(128);
        private List<PondActor> nearbyActors = new List<PondActor>(16);
        private List<TimedCanvasForce> nearbyForces = new List<TimedCanvasForce>(64);

        /// <summary>
        /// Nine-entry scratch buffers in the 3x3 order of GetNearbyCells; every GetNearbyCells or
        /// DistancesToNearbyCells call overwrites them, including calls from the public
        /// nearby-search methods.
        /// </summary>
        private int[] nearbyCells = new int[9];
        private float[] nearbyCellDistances = new float[9];

        /// <summary>
        /// Row-major grid: the cell in row i and column j sits at index i * NumCellDivisionsX + j.
        /// </summary>
        PondCell[] cells;

        /// <summary>
        /// Indexed like particles, and each particle's info field refers to the same object.
        /// </summary>
        private PondParticleInfo [] particlesInfo;

        #endregion

        #region pond properties

        /// <summary>
        /// Casts the base descriptor; this works because the constructor only accepts a PondDesc.
        /// </summary>
        public PondDesc PondDesc { get { return (PondDesc)desc; } }

        #endregion

        #region pond handling

        /// <summary>
        /// Order matters: CreateCells needs the enlarged canvasInfo and sets the spacings that
        /// FindCell uses, and ClassifyParticlesInCells needs both the particles and the cells.
        /// </summary>
        public Pond(ParticleSystemManager manager, PondDesc desc, CanvasInfo canvas)
            : base(manager, desc, Matrix.Identity)
        {
            canvasInfo = new CanvasInfo(canvas);

            // Width and height grow by 40% and the origin moves back by 20% of the original size,
            // keeping the area centred on the canvas: a 1000 by 600 canvas at (0,0) becomes 1400
            // by 840 starting at (-200,-120).
            canvasInfo.Width = canvasInfo.Width * 1.4f;
            canvasInfo.Height = canvasInfo.Height * 1.4f;
            canvasInfo.Left = canvasInfo.Left - 0.2f * canvas.Width;
            canvasInfo.Top = canvasInfo.Top - 0.2f * canvas.Height;

            CreateParticles();
            CreateCells();
            ClassifyParticlesInCells();
        }

        /// <summary>
        /// Fills all maxNumParticles slots: first a jittered grid, then uniformly random points for
        /// the remainder, recording each starting position as that particle's anchor.
        /// </summary>
        private void CreateParticles()
        {
            int num = maxNumParticles;

            particlesInfo = new PondParticleInfo[num];

            // Number of particles that approximately will fit in each dimension 
            float area = canvasInfo.Width * canvasInfo.Height;
            // With the defaults, 1400 by 840 and 1000 particles gives 1176 units of area each and
            // a spacing of about 34.3. That makes 24 rows (840 / 34.3 = 24.5, truncated) of 41
            // particles, so 984 go on the grid and 16 are placed randomly.
            float areaEach = area / num;
            float sizeEach = (float)Math.Sqrt(areaEach);

            int numRows = (int)(canvasInfo.Height / sizeEach);
            int partsPerRow = num / numRows;

            float partWidthPerColumn = canvasInfo.Width / partsPerRow;
            float partHeightPerRow = canvasInfo.Height / numRows;

            numParticles = 0;

            // place some particles equally distributed at the beginning
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < partsPerRow; j++)
                {
                    // Each particle lands at a random point inside its own grid slot, so the
                    // layout is even but not regular.
                    float randCoordX = (float)Rand.NextDouble();
                    float randCoordY = (float)Rand.NextDouble();

                    float x = (j + randCoordX) * partWidthPerColumn + canvasInfo.Left;
                    float y = (i + randCoordY) * partHeightPerRow + canvasInfo.Top;

                    particlesInfo[numParticles] = new PondParticleInfo(new Vector3(x, y, 0));

                    Particle p = CreateParticle(x, y);
                    p.info = particlesInfo[numParticles];

                    particles[numParticles] = p;

                    numParticles++;
                }
            }

            // place the rest of the particles randomly
            while (numParticles < num)
            {
                float x = (float)Rand.NextDouble() * canvasInfo.Width + canvasInfo.Left;
                float y = (float)Rand.NextDouble() * canvasInfo.Height + canvasInfo.Top;

                particlesInfo[numParticles] = new PondParticleInfo(new Vector3(x, y, 0));

                Particle p = CreateParticle(x, y);
                p.info = particlesInfo[numParticles];

                particles[numParticles] = p;

                numParticles++;
            }
        }

        /// <summary>
        /// Cell width and height, set by CreateCells and used by FindCell to turn a position into a
        /// column and a row.
        /// </summary>
        float cellXSpacing;
        float cellYSpacing;

        private void CreateCells()
        {
            int numXDivs = this.PondDesc.NumCellDivisionsX;
            int numYDivs = this.PondDesc.NumCellDivisionsY;
            int num = numYDivs * numXDivs;

            cells = new PondCell[num];

            cellXSpacing = (float) canvasInfo.Width / numXDivs;
            cellYSpacing = (float)canvasInfo.Height / numYDivs;

            for (int i = 0; i < this.PondDesc.NumCellDivisionsY; i++)
            {
                // Outer rows and columns reach one unit past the canvas edge, so points exactly on
                // the border still fall inside a cell.
                float top = (i != 0) ? canvasInfo.Top + i * cellYSpacing
                                    : canvasInfo.Top - 1.0f;
                float bottom = (i != numYDivs - 1) ? canvasInfo.Top + (i + 1) * cellYSpacing
                                    : canvasInfo.Bottom + 1.0f;

                for (int j = 0; j < this.PondDesc.NumCellDivisionsX; j++)
                {
                    float left = (j != 0) ? canvasInfo.Left + j * cellXSpacing
                                    : canvasInfo.Left - 1.0f;
                    float right = (j != numXDivs - 1) ? canvasInfo.Left + (j + 1) * cellXSpacing
                                        : canvasInfo.Right + 1.0f;

                    int index = i * numXDivs + j;

                    cells[index] = new PondCell(new Vector3(left, top, 0), new Vector3(right, bottom, 0));
                }

            }
        }

        // Finds the cell for each particle and adds its index to the indexes of particles in the cell corresponding
        private void ClassifyParticlesInCells()
        {
            // Runs only on a freshly built grid; after that, UpdateParticleCells moves indexes
            // between cells step by step instead of reclassifying.
            for (int i = 0; i < numParticles; i++)
            {
                int index = FindCell(particles[i].pos);

                Debug.Assert(index >= 0 && index < cells.Length, 
                    "Unable to find a cell for a particle!");

                cells[index].particleIndexes.Add(i);
            }
        }

        // deltaTime in seconds
        public override void Update(float deltaTime)
        {
            Shared.Utils.Profiler.Instance.StartProfiling("Pond Update");

            // The steps depend on this order. Actors need current cells before accelerations are
            // gathered from their neighbourhoods, and accelerations must be complete before
            // integration. Cell lists are refreshed last, so the next frame starts from the new
            // positions.
            UpdateActors();

            UpdateCanvasForces();

            UpdateParticleAccels();

            UpdateParticles(deltaTime);

            UpdateParticleCells();

            Shared.Utils.Profiler.Instance.EndProfiling("Pond Update");
        }

        /// <summary>
        /// Each particle uses six vertices, so a mismatch means MaxNumParticles changed, and
        /// particles, cells and buckets are rebuilt from scratch; otherwise only LightweightInit
        /// runs and CreateParticles and the grid are not re-run.
        /// </summary>
        public override void ParticleSystemUpdated()
        {
            if (6 * maxNumParticles != vertices.Length)
            {
                Init();
                CreateParticles();
                CreateCells();
                ClassifyParticlesInCells();
            }
            else
            {
                LightweightInit();
            }
        }

        /// <summary>
        /// Per-cell actor lists are cleared too, so no cell keeps a reference to a removed actor.
        /// </summary>
        public void ClearActors()
        {
            actors.Clear();
            tinyActors.Clear();
            foreach (PondCell cell in cells)
                cell.actors.Clear();
        }

        /// <summary>
        /// Requires the grid to exist; the actor's current position decides its starting cell.
        /// </summary>
        public void AddActor(PondActor actor)
        {
            actor.cellIndex = FindCell(actor.Pos);
            cells[actor.cellIndex].actors.Add(actor);
            actors.Add(actor);
        }

        /// <summary>
        /// Ignores an actor that is already present; the check is a linear search over the list.
        /// </summary>
        public void AddTinyActor(ICanvasTinyActor actor)
        {
            if (tinyActors.IndexOf(actor) < 0)
            {
                tinyActors.Add(actor);
            }
        }

        public CanvasForceCollection CanvasForces
        {
            get { return canvasForces; }
            set 
            {
                canvasForces = value;
            }
        }

        public float AvgParticleChecks { get; private set; }

        #endregion

        #region pond covered areas

        /// <summary>
        /// Tests each particle's anchor rather than its current position, so the result does not
        /// depend on where the particle has been pushed. Once set, covered stays true, and only
        /// particles not yet covered are tested again.
        /// </summary>
        public void UpdateParticlesInside(IsPointCoveredDelegate CoveredPointsFunc)
        {
            int num = numParticles;
            for (int i = 0; i < num; i++)
            {
                if (!particlesInfo[i].covered)
                {
                    Vector2 particlePos = new Vector2(particlesInfo[i].initialPos.X,
                                                        particlesInfo[i].initialPos.Y);
                    if (CoveredPointsFunc(particlePos))
                    {
                        particlesInfo[i].covered = true;
                    }
                }
            }
        }

        #endregion

        #region pond updating

        /// <summary>
        /// Reports the pond as visible for any camera.
        /// </summary>
        protected override bool IsVisible(Shared.Graphics.OrthographicCamera camera) { return true; }

        /// <summary>
        /// Moves an actor between cell lists only when its position now maps to another cell;
        /// inactive actors are re-celled as well.
        /// </summary>
        private void UpdateActors()
        {
            foreach (PondActor actor in actors)
            {
                int newCell = FindCell(actor.Pos);
                if (newCell != actor.cellIndex)
                {
                    // The actor is not in the same cell as before, so update
                    // the references to it in the cell structures
                    cells[actor.cellIndex].actors.Remove(actor);
                    cells[newCell].actors.Add(actor);
                    actor.cellIndex = newCell;
                }
            }
        }

        /// <summary>
        /// Rebuilds every cell's force list from scratch each frame, because forces carry no cell
        /// index of their own.
        /// </summary>
        private void UpdateCanvasForces()
        {
            // classify forces in cells
            if (canvasForces != null)
            {
                foreach (PondCell cell in cells)
                {
                    cell.forces.Clear();
                }

                foreach (TimedCanvasForce force in canvasForces)
                {
                    int index = FindCell(force.Pos);
                    cells[index].forces.Add(force);
                }
            }
        }

        /// <summary>
        /// Colour and acceleration are rebuilt from zero each frame: black plus actor light here,
        /// then UpdateParticle adds the base colour and the spring and friction terms.
        /// </summary>
        private void UpdateParticleAccels()
        {
            // Set zero accel to all particles
            for (int i = 0; i < numParticles; i++)
            {
                particles[i].color = Color.Black;
                particles[i].accel = Vector3.Zero;
            }

            foreach (PondActor actor in actors)
            {
                if (!actor.Active)
                {
                    continue;
                }

                // Only the 3x3 block around the actor's cell is searched, so an actor reaches at
                // most about one cell width beyond its own cell; with the defaults a cell is 70
                // units and actuationRadius is 50.
                GetNearbyCells(actor.cellIndex, ref nearbyCells);

                for (int i = 0; i < nearbyCells.Length; i++)
                {
                    if (nearbyCells[i] < 0)
                    {
                        continue;
                    }

                    PondCell cell = cells[nearbyCells[i]];

                    for (int j = 0; j < cell.particleIndexes.Count; j++)
                    {
                        int partIndex = cell.particleIndexes[j];

                        Vector3 v = particles[partIndex].pos - actor.Pos;

                        float squareDist = v.LengthSquared();

                        float radius = PondDesc.ActorsColorRadiusFactor * actor.actuationRadius;
                        float squareRadius = radius * radius;

                        if (squareDist < squareRadius)
                        {
                            // Apply lighting
                            float dist = (float) Math.Sqrt(squareDist);

                            // Light falls off linearly: at a quarter of the radius a particle
                            // gains 75% of the actor's lighting colour, added to any light already
                            // gathered from other actors and capped at full brightness.
                            float fract = dist / radius;

                            Vector3 result = particles[partIndex].color.ToVector3()
                                        + (1 - fract) * actor.actor.ActorLightingColor.ToVector3();

                            result.X = Math.Min(1.0f, result.X);
                            result.Y = Math.Min(1.0f, result.Y);
                            result.Z = Math.Min(1.0f, result.Z);

                            particles[partIndex].color.R = (byte)(255.0f * result.X);
                            particles[partIndex].color.G = (byte)(255.0f * result.Y);
                            particles[partIndex].color.B = (byte)(255.0f * result.Z);
                        }

                        radius = PondDesc.ActorsForceRadiusFactor * actor.actuationRadius;
                        squareRadius = radius * radius;

                        if (squareDist < squareRadius)
                        {
                            float dist = (float)Math.Sqrt(squareDist);

                            float fract = dist / radius;

                            float lastForceFactor = 0.2f;

                            // v is the raw offset from actor to particle, not a unit vector, so
                            // the push points away from the actor with size 0.2 * maxForce * (1 -
                            // fract) * dist; with the defaults, a particle 25 units away gets 0.2
                            // * 200 * 0.5 * 25 = 500.
                            float maxForce = lastForceFactor * actor.maxForce * (1 - fract);

                            particles[partIndex].accel += maxForce * v;
                        }
                    }
                }
            }

            // Tiny actors only affect particles in their own cell, not in the neighbouring ones.
            foreach (ICanvasTinyActor actor in tinyActors)
            {
                Vector2 actorpos = actor.Pos;

                int cell = FindCell(actorpos);

                float radius = actor.InfluenceRadius;

                float squareRadius = radius * radius;

                for (int j = 0; j < cells[cell].particleIndexes.Count; j++)
                {
                    int partIndex = cells[cell].particleIndexes[j];

                    Vector3 partpos = particles[partIndex].pos;

                    Vector3 v = new Vector3(partpos.X - actorpos.X, partpos.Y - actorpos.Y, 0);

                    float squareDist = v.LengthSquared();

                    if (squareDist < squareRadius && squareDist > 0.0f)
                    {
                        float dist = (float)Math.Sqrt(squareDist);

                        // Example: with radius 10 and MaxForce 100, a particle 5 units away gets
                        // fract 0.5 and a push of 50 directly away from the actor.
                        float fract = 1 - (dist / radius);

                        float maxForce = fract * actor.MaxForce;

                        // Here the offset is normalised, giving a magnitude of MaxForce at the
                        // centre down to zero at the radius; a particle exactly on the actor has
                        // no direction and gets no force.
                        Vector3 force = v * (maxForce / dist);

                        particles[partIndex].accel += force;
                    }
                }
            }        
        }

        /// <summary>
        /// The same lighting pass as in UpdateParticleAccels, without touching acceleration; here
        /// inactive actors are skipped per particle rather than per actor.
        /// </summary>
        private void UpdateParticleColors()
        {
            for (int i = 0; i < numParticles; i++)
            {
                particles[i].color = Color.Black;
            }

            foreach (PondActor actor in actors)
            {
                GetNearbyCells(actor.cellIndex, ref nearbyCells);

                for (int i = 0; i < nearbyCells.Length; i++)
                {
                    if (nearbyCells[i] < 0)
                    {
                        continue;
                    }

                    PondCell cell = cells[nearbyCells[i]];

                    for (int j = 0; j < cell.particleIndexes.Count; j++)
                    {
                        int partIndex = cell.particleIndexes[j];

                        float squareDist = Vector3.DistanceSquared(actor.Pos, particles[partIndex].pos);

                        float radius = PondDesc.ActorsColorRadiusFactor * actor.actuationRadius;
                        float squareRadius = radius * radius;

                        if (!actor.Active || squareDist >= squareRadius)
                            continue;

                        // Apply lighting
                        float dist = (float)Math.Sqrt(squareDist);

                        float fract = dist / radius;

                        Vector3 result = particles[partIndex].color.ToVector3()
                                    + (1 - fract) * actor.actor.ActorLightingColor.ToVector3();

                        result.X = Math.Min(1.0f, result.X);
                        result.Y = Math.Min(1.0f, result.Y);
                        result.Z = Math.Min(1.0f, result.Z);

                        particles[partIndex].color.R = (byte)(255.0f * result.X);
                        particles[partIndex].color.G = (byte)(255.0f * result.Y);
                        particles[partIndex].color.B = (byte)(255.0f * result.Z);
                    }
                }
            }
        }

        /// <summary>
        /// The particle index also serves as the vertex index for its billboard.
        /// </summary>
        private void UpdateParticles(float deltaTime)
        {
            for (int i = 0; i < numParticles; i++)
            {
                UpdateParticle(ref particles[i], deltaTime, i);
            }        
        }

        /// <summary>
        /// RemoveAt shifts the next index into slot j, so j only advances when the particle stays.
        /// A particle moved into a later cell is checked again when that cell is reached and may
        /// move one more step.
        /// </summary>
        private void UpdateParticleCells()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                int j = 0;
                while (j < cells[i].particleIndexes.Count)
                {
                    int particleIndex = cells[i].particleIndexes[j];

                    int newCell = FindParticleCell(i, particles[particleIndex].pos);
                    if (newCell != i)
                    {
                        // move the indexes to other cell
                        cells[i].particleIndexes.RemoveAt(j);
                        cells[newCell].particleIndexes.Add(particleIndex);
                    }
                    else
                        j++;
                }
            }        
        }

        /// <summary>
        /// Adds nothing: the pond keeps the fixed set of particles placed by CreateParticles.
        /// </summary>
        protected override void GenerateNewParticles(float deltaTime)
        {
            
        }

        #endregion

        #region particle handling

        /// <summary>
        /// Particles start at rest with the first ColorOverTime entry and the descriptor's size;
        /// subclasses can override this.
        /// </summary>
        protected virtual Particle CreateParticle(float x, float y)
        {
            Vector3 vel = new Vector3(0, 0, 0);

            Vector3 pos = new Vector3(x, y, 0);

            // start with the first color
            Color color = new Color(desc.ColorOverTime[0]);

            Particle particle = new Particle(pos, vel, color, desc.ParticleSize);

            return particle;
        }

        /// <summary>
        /// Pushes inward with a strength that rises linearly from zero at activationRadius inside
        /// an edge to maxAccel at the edge and beyond. With radius 50 and max 50, a particle 10
        /// units inside the left edge gets (50 - 10) / 50 * 50 = 40 along +X. Left and right
        /// exclude each other, as do top and bottom, so a corner gets one push per axis.
        /// </summary>
        protected Vector3 BorderRepulsionForce(Vector3 pos)
        {
            Vector3 accel = new Vector3(0, 0, 0);

            float maxAccel = this.PondDesc.MaxAccelForNearBorder;
            float activationRadius = this.PondDesc.RadiusToApplyBorderForce;

            if (pos.X < canvasInfo.Left + activationRadius)
            {
                // Close to the left border
                float g = ((canvasInfo.Left + activationRadius) - pos.X) / activationRadius;

                g = MathHelper.Clamp(g, 0, 1);

                float a = g * maxAccel;

                accel += new Vector3(a, 0, 0);
            }
            else if (pos.X > canvasInfo.Right - activationRadius)
            {
                // Close to right border
                float g = (pos.X - (canvasInfo.Right - activationRadius)) / activationRadius;

                g = MathHelper.Clamp(g, 0, 1);

                float a = g * maxAccel;

                accel += new Vector3(-a, 0, 0);
            }

            if (pos.Y < canvasInfo.Top + activationRadius)
            {
                // Close to top border
                float g = ((canvasInfo.Top + activationRadius) - pos.Y) / activationRadius;

                g = MathHelper.Clamp(g, 0, 1);

                float a = g * maxAccel;

                accel += new Vector3(0, a, 0);
            }
            else if (pos.Y > canvasInfo.Bottom - activationRadius)
            {
                // Close to the bottom border
                float g = (pos.Y - (canvasInfo.Bottom - activationRadius)) / activationRadius;

                g = MathHelper.Clamp(g, 0, 1);

                float a = g * maxAccel;

                accel += new Vector3(0, -a, 0);
            }

            return accel;
        }

        /// <summary>
        /// The spring and friction terms are added on top of the actor acceleration gathered this
        /// frame: the spring pulls toward the anchor with SpringRecoveryForce times the offset, and
        /// friction opposes velocity.
        /// </summary>
        protected override float UpdateParticle(ref Particle p, float deltaTime, int vertexIndex)
        {
            if (this.PondDesc.ApplySpringForce)
            {
                // Apply the recovery force
                Vector3 initialPos = ((PondParticleInfo)p.info).initialPos;

                Vector3 displacement = initialPos - p.pos;

                p.accel = p.accel + this.PondDesc.SpringRecoveryForce * displacement;
            }

            // friction force
            p.accel = p.accel - this.PondDesc.FrictionCoef * p.vel;

            // Update the position and velocity
            p.pos = p.pos + p.vel * deltaTime;
            // Position advances with the old velocity before velocity takes the new acceleration,
            // so this frame's acceleration moves the particle only from the next frame on.
            p.vel = p.vel + p.accel * deltaTime;

            // Color
            bool covered = ((PondParticleInfo)p.info).covered;
            // ColorOverTime entry 4 replaces entry 0 as the base for covered particles; entry 1 is
            // the colour reached when the particle is displaced.
            Vector4 baseColor = covered? desc.ColorOverTime[4] : desc.ColorOverTime[0];
            Vector4 targetColor = desc.ColorOverTime[1];

            Vector3 initialPosition = ((PondParticleInfo)p.info).initialPos;
            float squareDist = (p.pos - initialPosition).LengthSquared();
            float maxDist = 100;
            // change the color to the target
            float prop = Math.Min(1, squareDist / maxDist);
            Vector4 variableColor = (1 - prop) * baseColor + prop * targetColor;

            // make the base color loose strength with a factor of x both covered and not covered
            float covFactor = covered? PondDesc.BaseColorPropCovered : PondDesc.BaseColorPropNotCovered;
            // Brightness scales from covFactor at rest up to full when displaced: an uncovered
            // particle with the default 0.1 and prop 0.25 gets 0.1 + 0.9 * 0.25 = 0.325.
            variableColor *= covFactor + (1 - covFactor) * prop;

            // Adds onto the actor lighting already in the colour, saturating each channel at 255.
            p.color.R = (byte) Math.Min(255, p.color.R + (int) (variableColor.X * 255));
            p.color.G = (byte)Math.Min(255, p.color.G + (int)(variableColor.Y * 255));
            p.color.B = (byte)Math.Min(255, p.color.B + (int)(variableColor.Z * 255));

            // update the billboard now!
            UpdateBillboardParticle(ref p, vertexIndex);

            return 0;
        }

        /// <summary>
        /// The own cell has distance 0, so it is visited whenever the radius is positive. Each
        /// neighbour is visited when its shared edge or corner lies within RadiusForNoParticleAccel
        /// of pos: with radius 25, a point 10 below its cell's Top visits the cell above. pos is
        /// expected inside the cell at cellIndex. Particles are collected only when
        /// ApplyParticlesRepulsion is set, and only active actors are returned.
        /// </summary>
        public void FindNearbyParticlesAndActors(Vector3 pos, int cellIndex, 
            ref List<int> nearbyIndexes, ref List<PondActor> nearbyActors, ref List<TimedCanvasForce> nearbyForces)
        {
            nearbyIndexes.Clear();
            nearbyActors.Clear();

            // Fill the array with the directions to the nearby cells
            GetNearbyCells(cellIndex, ref nearbyCells);

            PondCell cell = cells[cellIndex];

            // Get the distances to each one of the cells
            cell.DistancesToNearbyCells(pos, ref nearbyCellDistances);

            float radius = this.PondDesc.RadiusForNoParticleAccel;

            for (int i = 0; i < nearbyCells.Length; i++)
            {
                if (nearbyCellDistances[i] < radius
                    && nearbyCells[i] >= 0 && nearbyCells[i] < cells.Length)
                {
                    // Visit this cell and add its particles to the pond
                    if (this.PondDesc.ApplyParticlesRepulsion)
                    {
                        nearbyIndexes.AddRange(cells[nearbyCells[i]].particleIndexes);
                    }

                    foreach (PondActor actor in cells[nearbyCells[i]].actors)
                    {
                        if (actor.Active)
                        {
                            // The actors are not added to the nearby indexes now
                            nearbyActors.Add(actor);
                        }
                    }

                    nearbyForces.AddRange(cells[nearbyCells[i]].forces);
                }
            }
        }

        /// <summary>
        /// Collects particle indexes from every existing cell of the 3x3 block without any distance
        /// test; if ApplyParticlesRepulsion is off, the list comes back empty.
        /// </summary>
        public void FindNearbyParticlesToCell(int cellIndex, ref List<int> nearbyIndexes)
        {
            nearbyIndexes.Clear();

            // Fill the array with the directions to the nearby cells
            GetNearbyCells(cellIndex, ref nearbyCells);

            for (int i = 0; i < nearbyCells.Length; i++)
            {
                if (nearbyCells[i] >= 0 && nearbyCells[i] < cells.Length)
                {
                    // Visit this cell and add its particles to the pond
                    if (this.PondDesc.ApplyParticlesRepulsion)
                    {
                        nearbyIndexes.AddRange(cells[nearbyCells[i]].particleIndexes);
                    }
                }
            }
        }

        /// <summary>
        /// Positions outside the area are clamped onto it, so any input maps to a cell; clamping to
        /// Right - 1 and Bottom - 1 keeps the column and row below the division counts. With
        /// 70-unit cells starting at -200, x = -55 gives column (int)(145 / 70) = 2.
        /// </summary>
        public int FindCell(Vector2 pos)
        {
            // Clamp it to be inside the canvas
            float x = MathHelper.Clamp(pos.X, canvasInfo.Left, canvasInfo.Right - 1);
            float y = MathHelper.Clamp(pos.Y, canvasInfo.Top, canvasInfo.Bottom - 1);

            // Get the cell given the position
            int j = (int) ((x - canvasInfo.Left) / cellXSpacing);
            int i = (int) ((y - canvasInfo.Top) / cellYSpacing);

            Debug.Assert(j >= 0 && j < PondDesc.NumCellDivisionsX && i >= 0 && i < PondDesc.NumCellDivisionsY, "WTF?!");

            int index = i * PondDesc.NumCellDivisionsX + j;

            return index;
        }

        public int FindCell(Vector3 pos)
        {
            return FindCell(new Vector2(pos.X, pos.Y));
        }

        /// <summary>
        /// Fills the 3x3 block around a cell in row-major order and writes -1 for neighbours beyond
        /// the grid edge; e.g. cell 0 of a 20-wide grid yields -1, -1, -1, -1, 0, 1, -1, 20, 21.
        /// </summary>
        private void GetNearbyCells(int cellIndex, ref int[] nearbyCells)
        {
            // 0 1 2
            // 3 4 5
            // 6 7 8
            Debug.Assert(nearbyCells.Length == 9, "This array must be of size 9!");

            int numXDivisions = this.PondDesc.NumCellDivisionsX;
            int numYDivisions = this.PondDesc.NumCellDivisionsY;

            int i = cellIndex / numXDivisions;
            int j = cellIndex % numXDivisions;

            // Row 0
            if (i > 0 && j > 0)
            {
                nearbyCells[0] = cellIndex - numXDivisions - 1;
            }
            else
            {
                nearbyCells[0] = -1;
            }

            if (i > 0)
            {
                nearbyCells[1] = cellIndex - numXDivisions;
            }
            else
            {
                nearbyCells[1] = -1;
            }

            if (i > 0 && j < numXDivisions - 1)
            {
                nearbyCells[2] = cellIndex - numXDivisions + 1;
            }
            else
            {
                nearbyCells[2] = -1;
            }

            // Row 1

            if (j > 0)
            {
                nearbyCells[3] = cellIndex - 1;
            }
            else
            {
                nearbyCells[3] = -1;
            }

            nearbyCells[4] = cellIndex;

            if (j < numXDivisions - 1)
            {
                nearbyCells[5] = cellIndex + 1;
            }
            else
            {
                nearbyCells[5] = -1;
            }

            // Row 2

            if (i < numYDivisions - 1 && j > 0)
            {
                nearbyCells[6] = cellIndex + numXDivisions - 1;
            }
            else
            {
                nearbyCells[6] = -1;
            }

            if (i < numYDivisions - 1)
            {
                nearbyCells[7] = cellIndex + numXDivisions;
            }
            else
            {
                nearbyCells[7] = -1;
            }

            if (i < numYDivisions - 1 && j < numXDivisions - 1)
            {
                nearbyCells[8] = cellIndex + numXDivisions + 1;
            }
            else
            {
                nearbyCells[8] = -1;
            }
        }

        /// <summary>
        /// Steps at most one cell per axis from the current cell toward pos, so a particle that
        /// jumps several cells in one frame catches up over later passes. The tests use &lt; Left
        /// and &gt;= Right, so a point exactly on a shared edge goes to the right or lower cell. A
        /// result outside the array keeps the particle in its current cell.
        /// </summary>
        public int FindParticleCell(int cellIndex, Vector3 pos)
        {
            // This function deals with particles and not with
            // actors, so the meaning of it is that the cell must contain it, or
            // find the closest cell to it
            PondCell cell = cells[cellIndex];

            int res = cellIndex;

            if (pos.X < cell.Left)
            {
                // was in the left or in the left-up or left-down cell
                res--;
            }
            else if (pos.X >= cell.Right)
            {
                // was and in the right or in the right-up or right-down cell
                res++;
            }

            if (pos.Y < cell.Top)
            {
                // was in the up row
                res -= this.PondDesc.NumCellDivisionsX;
            }
            else if (pos.Y >= cell.Bottom)
            {
                // was in the bottom row
                res += this.PondDesc.NumCellDivisionsX;
            }

            if (res < 0 || res >= cells.Length)
            {
                // Not feasible
                res = cellIndex;
            }

            return res;
        }

        #endregion

        
    }
}
