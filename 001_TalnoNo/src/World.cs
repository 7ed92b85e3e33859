/*
 * Holds the tile grid of one city map and the per-tile lookups other code uses to find what stands
 * where. Per-tile arrays store blocked flags, floor sprite and rotation, the owning building, and
 * fixed-size slots of person and zombie indexes. Those slots are rebuilt by clearing them and
 * adding characters again. Detonate reads them to kill everyone on the struck tiles and damages
 * each hit building once per blast. The persons list and GenerateBuildingTilesData, called after
 * the buildings are added, must be set up before Detonate runs. Draw renders floor, buildings,
 * people and overlays in three OpenGL passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using Tao.OpenGl;

namespace TalnoNo
{
    public class World
    {
        int infectionCounter = 0;
        /// <summary>
        /// Assigned from outside; the tile slots hold indexes into this list.
        /// </summary>
        public List<Person> persons;
        /// <summary>
        /// True where a tile is occupied; its dimensions define Width and Height.
        /// </summary>
        private bool[,] worldBlocked;
        private DecalManager decalManager;
        private AnimManager animManager;
        private ZombieTile[,] zombieTile;
        private PeopleTile[,] personTile;
        private SpriteData[,] tileTexture;
        private Cardinal[,] tileDirection;
        private Point[] roadtiles;
        private Point[] bordertiles;
        private Point[] borderBottom;
        private Point[] borderTop;
        private Point[] borderLeft;
        private Point[] borderRight;

        /// <summary>
        /// A blast that kills at least this many people and zombies combined plays the gore sound.
        /// </summary>
        const int SQUISHSOUND_THRESHOLD = 16;
        /// <summary>
        /// Capacity of buildingDmgMemory, the number of distinct buildings one blast can remember
        /// having hit.
        /// </summary>
        const int MAXBUILDINGSDAMAGED = 64;
        List<Building> buildings;
        /// <summary>
        /// Building index for each tile, or -1 where no building stands.
        /// </summary>
        int[,] buildingTiles;
        /// <summary>
        /// Number of filled entries in buildingDmgMemory for the current blast; each Detonate sets
        /// it back to 0.
        /// </summary>
        int buildingDmgIndex;
        int[] buildingDmgMemory;
        public int InfectionCounter { get { return infectionCounter; } }
        public DecalManager decalmanager { get { return decalManager; } }
        public AnimManager animmanager { get { return animManager; } }
        public ZombieTile[,] zombietile { get { return zombieTile; } }
        public PeopleTile[,] persontile { get { return personTile; } }
        public Point[] roadTiles { get { return roadtiles; } }
        public Point[] borderTiles { get { return bordertiles; } }
        public Point[] borderbottom { get { return borderBottom; } }
        public Point[] bordertop { get { return borderTop; } }
        public Point[] borderleft { get { return borderLeft; } }
        public Point[] borderright { get { return borderRight; } }
        public List<Building> Buildings { get { return buildings; } }
        public int[,] BuildingTiles { get { return buildingTiles; } }

        /// <summary>
        /// Holds a single handler; SetBuildingDestroyedEvent replaces it rather than adding
        /// another.
        /// </summary>
        private event EventHandler<GenericArgs> onBuildingDestroyed;

        /// <summary>
        /// The origin is fixed at 0, so tile coordinates run from 0 to Width-1 and from 0 to
        /// Height-1.
        /// </summary>
        public int Left { get { return 0; } }
        public int Width { get { return worldBlocked.GetLength(0); } }
        public int Bottom { get { return 0; } }
        public int Height { get { return worldBlocked.GetLength(1); } }

        public World(int width, int height)
        {
            worldBlocked = new bool[width, height];
            tileDirection = new Cardinal[width, height];
            tileTexture = new SpriteData[width, height];
            zombieTile = new ZombieTile[width, height];
            personTile = new PeopleTile[width, height];
            animManager = new AnimManager();

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Tile slot objects are created once here; the Clear methods only reset their
                    // counts.
                    zombietile[x, y] = new ZombieTile();
                    personTile[x, y] = new PeopleTile();
                }
            }

            //generate rubble texture
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Next(2) yields 0 or 1, so each rubble sprite is equally likely, and every
                    // tile also gets a random rotation.
                    if (Helpers.random.Next(2) <= 0)
                        tileTexture[x, y] = Sprites.rubble1;
                    else
                        tileTexture[x, y] = Sprites.rubble2;

                    tileDirection[x, y] = Helpers.GetRandomCardinal();
                }
            }

            buildings = new List<Building>();
            buildingDmgMemory = new int[MAXBUILDINGSDAMAGED];

            decalManager = new DecalManager();
        }

        public void IncreaseInfectionCounter()
        {
            infectionCounter++;
        }

        public void Update(float elapsedTime)
        {
            animManager.Update(elapsedTime);
        }

        public void SetBuildingDestroyedEvent(EventHandler<GenericArgs> onDestroyed)
        {
            onBuildingDestroyed = onDestroyed;
        }

        /// <summary>
        /// Resets the counts only; old indexes stay in the arrays but are ignored, because reads
        /// stop at maxIndex.
        /// </summary>
        public void ClearPersonTile()
        {
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    personTile[x, y].maxIndex = 0;
                }
            }
        }

        public void SetPersonTile(int tileX, int tileY, int charIndex)
        {
            string message;

            // Positions outside the map are logged to the console and dropped instead of throwing.
            if (tileX > personTile.GetLength(0) - 1 || tileY > personTile.GetLength(1) - 1 || tileX < 0 || tileY < 0)
            {
                message = string.Format("Person position exceeds map dimensions.  x:{0} y:{1}", tileX, tileY);
                Assets.screenManager.console.AddMessage(message);
                return;
            }
            int index = personTile[tileX, tileY].maxIndex;
            // maxIndex is the next free slot; once a tile holds MAXPERSONSPERTILE characters,
            // extra ones are logged and left out, so Detonate will not find them there.
            if (index > Constants.MAXPERSONSPERTILE - 1)
            {
                message = string.Format("TOO MANY CIVS ON PERSONTILE x:{0} y:{1}", tileX, tileY);
                Assets.screenManager.console.AddMessage(message);
                return;
            }
            personTile[tileX, tileY].characterIndex[index] = charIndex;
            personTile[tileX, tileY].maxIndex++;
        }

        public void ClearZombieTile()
        {
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    zombieTile[x, y].maxIndex = 0;
                }
            }
        }

        /// <summary>
        /// There is no map-bounds check here, so callers must pass in-map tile coordinates.
        /// </summary>
        public void SetZombieTile(int tileX, int tileY, Vector2 zombiePosition, int charIndex)
        {
            int index = zombietile[tileX, tileY].maxIndex;
            if (index > Constants.MAXPERSONSPERTILE - 1)
            {
                string message = string.Format("TOO MANY ZOMBIES ON ZOMBIETILE x:{0} y:{1}", tileX, tileY);
                Assets.screenManager.console.AddMessage(message);
                return;
            }
            // Stores the zombie's exact position in the same slot as its index.
            zombietile[tileX, tileY].characterPosition[index] = zombiePosition;
            zombietile[tileX, tileY].characterIndex[index] = charIndex;
            zombietile[tileX, tileY].maxIndex++;
        }

        public void AddBuilding(Point[] points)
        {
            buildings.Add(new Building(points));
        }

        /// <summary>
        /// Borders lie 2 tiles in from each edge. For example, Width 40 gives borderRightX 37, so
        /// roads at X 38 or 39 count as border tiles.
        /// </summary>
        public void SetRoads(Point[] roads)
        {
            roadtiles = roads;
            int borderLeftX = 2;
            int borderRightX = Width - 3;
            int borderBottomY = 2;
            int borderTopY = Height - 3;
            List<Point> borderList = new List<Point>();

            for (int i = 0; i < roadtiles.Length; i++)
            {
                if (roadtiles[i].X < borderLeftX || roadtiles[i].X > borderRightX || roadtiles[i].Y < borderBottomY || roadtiles[i].Y > borderTopY)
                    borderList.Add(roadtiles[i]);
            }
            bordertiles = borderList.ToArray();

            // The side lists use a cut one tile stricter than bordertiles: bottom keeps only Y 0,
            // top only Y Height-1, left only X 0 and right only X Width-1.
            List<Point> borderBottomList = new List<Point>();
            for (int i = 0; i < roadtiles.Length; i++)
            {
                if (roadtiles[i].Y < borderBottomY - 1)
                    borderBottomList.Add(roadtiles[i]);
            }
            borderBottom = borderBottomList.ToArray();

            List<Point> borderTopList = new List<Point>();
            for (int i = 0; i < roadtiles.Length; i++)
            {
                if (roadtiles[i].Y > borderTopY + 1)
                    borderTopList.Add(roadtiles[i]);
            }
            borderTop = borderTopList.ToArray();

            List<Point> borderLeftList = new List<Point>();
            for (int i = 0; i < roadtiles.Length; i++)
            {
                if (roadtiles[i].X < borderLeftX - 1)
                    borderLeftList.Add(roadtiles[i]);
            }
            borderLeft = borderLeftList.ToArray();

            List<Point> borderRightList = new List<Point>();
            for (int i = 0; i < roadtiles.Length; i++)
            {
                if (roadtiles[i].X > borderRightX + 1)
                    borderRightList.Add(roadtiles[i]);
            }
            borderRight = borderRightList.ToArray();
        }

        /// <summary>
        /// Must run after every AddBuilding call; where buildings share a tile, the one added later
        /// wins because it is written last.
        /// </summary>
        public void GenerateBuildingTilesData()
        {
            // Reallocated on each call, so it reflects only the current buildings list.
            buildingTiles = new int[Width, Height];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                    buildingTiles[x, y] = -1;
            }
            for (int i = 0; i < buildings.Count; i++)
            {
                for (int j = 0; j < buildings[i].Points.Length; j++)
                {
                    // Building points are used directly as array indexes, so they must lie inside
                    // the map.
                    buildingTiles[buildings[i].Points[j].X, buildings[i].Points[j].Y] = i;
                }
            }
        }

        public Cardinal GetDirection(int x, int y)
        {
            return tileDirection[x, y];
        }

        public void SetDirection(int x, int y, Cardinal direction)
        {
            tileDirection[x, y] = direction;
        }

        public SpriteData GetTexture(int x, int y)
        {
            return tileTexture[x, y];
        }

        public void SetTexture(int x, int y, SpriteData texture)
        {
            tileTexture[x, y] = texture;
        }

        /// <summary>
        /// Coordinates outside the map are ignored without a message.
        /// </summary>
        public void MarkPosition(int x, int y, bool value)
        {
            int width = worldBlocked.GetLength(0);
            int height = worldBlocked.GetLength(1);

            if (x < 0 || x > width - 1 || y < 0 || y > height - 1) return;

            worldBlocked[x, y] = value;
        }

        /// <summary>
        /// Anything outside the map counts as not free, so callers need no separate bounds check.
        /// </summary>
        public bool PositionIsFree(Point position)
        {
            bool isWithinXBounds = position.X >= 0 &&
                position.X < worldBlocked.GetLength(0);

            bool isWithinYBounds = position.Y >= 0 &&
                position.Y < worldBlocked.GetLength(1);

            return isWithinXBounds && isWithinYBounds &&
                !worldBlocked[position.X, position.Y];
        }

        public bool PositionIsFree(int x, int y)
        {
            bool isWithinXBounds = x >= 0 &&
                x < worldBlocked.GetLength(0);

            bool isWithinYBounds = y >= 0 &&
                y < worldBlocked.GetLength(1);

            return isWithinXBounds && isWithinYBounds &&
                !worldBlocked[x, y];
        }

        /// <summary>
        /// Offsets each tileArray entry by (x, y); for example, center (5,5) with offset (-1,0)
        /// hits tile (4,5). Tiles off the map are skipped. Only the zombie count is returned;
        /// humans count only toward the sound threshold.
        /// </summary>
        public int Detonate(int x, int y, Point[] tileArray, int damageAmount)
        {
            // Starts an empty list of buildings hit, so a building covered by several tiles of
            // this blast takes damage only once.
            buildingDmgIndex = 0;
            int humans = 0;
            int zombies = 0;

            for (int i = 0; i < tileArray.Length; i++)
            {
                int checkPosX = x + tileArray[i].X;
                int checkPosY = y + tileArray[i].Y;

                if (checkPosX < 0 || checkPosX > Width - 1 ||
                    checkPosY < 0 || checkPosY > Height - 1)
                    continue;

                int tempHumans;
                int tempZombies;
                KillPeople(checkPosX, checkPosY,out tempHumans, out tempZombies);
                humans += tempHumans;
                zombies += tempZombies;

                DamageBuilding(checkPosX, checkPosY, damageAmount);
            }

            if (humans + zombies >= SQUISHSOUND_THRESHOLD)
                Assets.screenManager.audiomanager.PlaySound("gore");

            return zombies;
        }

        /// <summary>
        /// Same as the overload above, except that tileArray holds absolute tile positions.
        /// </summary>
        public int Detonate(Point[] tileArray, int damageAmount)
        {
            buildingDmgIndex = 0;
            int humans = 0;
            int zombies = 0;

            for (int i = 0; i < tileArray.Length; i++)
            {
                int checkPosX = tileArray[i].X;
                int checkPosY = tileArray[i].Y;

                if (checkPosX < 0 || checkPosX > Width - 1 ||
                    checkPosY < 0 || checkPosY > Height - 1)
                    continue;

                int tempHumans;
                int tempZombies;
                KillPeople(checkPosX, checkPosY, out tempHumans, out tempZombies);
                humans += tempHumans;
                zombies += tempZombies;

                DamageBuilding(checkPosX, checkPosY, damageAmount);
            }

            if (humans + zombies >= SQUISHSOUND_THRESHOLD)
                Assets.screenManager.audiomanager.PlaySound("gore");

            return zombies;
        }

        private void KillPeople(int x, int y, out int humansKilled, out int zombiesKilled)
        {
            humansKilled = 0;
            zombiesKilled = 0;
            int maxPersonsOnTile = personTile[x, y].maxIndex;

            if (maxPersonsOnTile <= 0) return;

            for (int i = 0; i < maxPersonsOnTile; i++)
            {
                // Each character is classified before Kill is called, so the counts reflect the
                // state at the moment of the blast.
                if (persons[personTile[x, y].characterIndex[i]].IsZombie == true)
                    zombiesKilled++;
                else
                    humansKilled++;
                persons[personTile[x, y].characterIndex[i]].Kill(this);
            }
        }

        private void DamageBuilding(int checkPosX, int checkPosY, int damageAmount)
        {
            // Only blocked tiles can belong to a building; free tiles and tiles mapped to -1 are
            // skipped.
            if (!worldBlocked[checkPosX, checkPosY])
                return;

            int buildingIndex = buildingTiles[checkPosX, checkPosY];
            if (buildingIndex < 0)
                return;
            for (int i = 0; i < buildingDmgIndex; i++)//redundant damage checker
            {
                if (buildingDmgMemory[i] == buildingIndex)
                    return;
            }
            // True from Damage means the building was destroyed; the handler gets its index in
            // int01.
            if (buildings[buildingIndex].Damage(this, damageAmount) == true)
            {
                GenericArgs args = new GenericArgs();
                args.int01 = buildingIndex;
                onBuildingDestroyed(this, args);
            }

            // When the memory is full, further buildings go unrecorded, so later tiles of the same
            // blast can damage them again.
            if (buildingDmgIndex > buildingDmgMemory.Length - 1) return;
            buildingDmgMemory[buildingDmgIndex] = buildingIndex;
            buildingDmgIndex++;
        }

        public void Draw(float elapsedTime, ControlBox controlBox, CityScape.CityScapeState cityState, Color skyColor, float skyTransition, BirdManager birdManager, WeatherManager weatherManager, CityScape city)
        {
            // The first pass batches opaque geometry as GL_QUADS: floor, table, every tile, the
            // buildings and the people.
            Gl.glDisable(Gl.GL_BLEND);//shd be faster than drawing alpha transparent 
            Gl.glBegin(Gl.GL_QUADS);
            Assets.screenManager.drawmanager.DrawFloor(skyColor, skyTransition);
            Assets.screenManager.drawmanager.DrawTable(Width, Height, Constants.TILESIZE * 2, Sprites.cityWood, Sprites.cityWoodCorner);
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Assets.screenManager.drawmanager.DrawTile(new Point(x, y), GetTexture(x, y), GetDirection(x, y));
                }
            }

            for (int i = 0; i < Buildings.Count; i++)
            {
                Buildings[i].Draw(elapsedTime);
            }

            for (int i = 0; i < persons.Count; i++)
            {
                persons[i].Draw3D(elapsedTime);
            }
            Gl.glEnd();

            Gl.glLineWidth(2.0f);
            // Lines need their own glBegin, because the primitive type cannot change inside a
            // begin/end block.
            Gl.glBegin(Gl.GL_LINES);
            controlBox.DrawLines();
            city.DrawLines(elapsedTime);
            Gl.glEnd();

            Gl.glEnable(Gl.GL_BLEND);
            // The third pass blends translucent overlays with depth writes off, so they do not
            // hide one another; depth writes are turned back on at the end.
            Gl.glDepthMask(0);
            Gl.glBegin(Gl.GL_QUADS);

            for (int i = 0; i < Buildings.Count; i++)
            {
                Buildings[i].DrawDamage();
            }

            decalManager.Draw();

            controlBox.Draw3D(cityState);
            Assets.screenManager.particlemanager.Draw();

            animManager.Draw();
            // The bird and weather managers may be null; they are then skipped.
            if (birdManager != null) birdManager.Draw3D();
            if (weatherManager != null) weatherManager.Draw3D();
            city.Draw3D(elapsedTime);

            Gl.glEnd();
            Gl.glDepthMask(1);
        }
    }
}
