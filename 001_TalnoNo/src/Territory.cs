/*
 * Holds one map territory's state: its name, capital tile, population, owner faction, zombie
 * level, research factor, lab and artillery points, optional goodie, and the timers that drive its
 * animations. Update advances a hover fade, a looping glow, and an optional zombify transition
 * that blends colour and zombie level from start to target values and then settles the owner.
 * Initialize must run before SetArtyLocation(), because it computes the centre point that overload
 * uses. GetObjectData and the serialization constructor round-trip only a subset of fields through
 * matching keys. All drawing goes through Assets.screenManager.drawmanager and scales tile
 * coordinates by Constants.TILESIZE.
 */
#region

using System;
using System.Globalization;
using System.Runtime.Serialization;
using SFML.Graphics;

#endregion

namespace TalnoNo
{
    [Serializable]
    public class Territory : ISerializable
    {
        /// <summary>
        /// Duration argument given to Helpers.GetDelta in Update to size each frame's step of
        /// stateTransition.
        /// </summary>
        private const float ZOMBIFYTIME = 1.5f;

        /// <summary>
        /// In normal, Update leaves colour and zombie level alone; in zombifying, it advances
        /// stateTransition and blends toward the targets until progress reaches 1.
        /// </summary>
        private enum TerritoryState
        {
            normal,
            zombifying
        }

        /// <summary>
        /// Endpoints of the zombie level blend, captured by Zombify or Zombify_Clear and read only
        /// while the state is zombifying.
        /// </summary>
        private int startZombielevel;
        private int targetZombielevel;

        /// <summary>
        /// Colour endpoints of the same blend; Update writes the blended result into landColor
        /// every frame of the transition.
        /// </summary>
        private Color startColor;
        private Color targetColor;
        private TerritoryState territoryState;
        /// <summary>
        /// Transition progress, read from 0 toward 1; Update resets it to 0 when a transition
        /// completes.
        /// </summary>
        private float stateTransition;
        private Goodie goodie;
        private string name;
        private bool isHumanBase;
        private bool isZombieBase;
        private Point[] artyLocations;
        private Point[] labLocations;
        private float researchFactor;
        /// <summary>
        /// Kept within 0..GAME_MAXZOMBIELEVEL by IncreaseZombieLevel's clamp; SetZombieLevel writes
        /// whatever it is given.
        /// </summary>
        private int zombieLevel = 0;
        private int territorySeed;


        private Color landColor;
        private Point capitalPosition;
        /// <summary>
        /// Indices of adjacent territories; SetNeighbors stores the caller's array reference rather
        /// than a copy.
        /// </summary>
        private int[] neighbors;
        private Faction owner;


        /// <summary>
        /// Cell value that marks this territory in the regions grid for the GetLongestX/GetLongestY
        /// scans; Initialize compares against its own parameter instead.
        /// </summary>
        private int territoryIndex;
        private float hoverTransition;
        private Point centerPoint;
        private int population;
        private int scientistCount;
        /// <summary>
        /// Starts at a random value so territories do not pulse in step; Update wraps it back to 0
        /// each time it reaches 1.
        /// </summary>
        private float glowTransition;

        /// <summary>
        /// Assignment order matters: population must be set before GenerateColor, which derives
        /// landColor from it.
        /// </summary>
        public Territory(Point capPos, int thisIndex)
        {
            territoryIndex = thisIndex;
            name = Assets.screenManager.namegenerator.GenerateCityName();
            capitalPosition = capPos;
            population = Helpers.RandInt(Constants.GAME_POPULATIONMIN, Constants.GAME_POPULATIONMAX);
            // Rounds population down to a multiple of ten, e.g. 437 has remainder 7 and becomes
            // 430.
            var remainder = population % 10;
            population -= remainder;
            territorySeed = Helpers.RandInt(Int32.MinValue, Int32.MaxValue);
            GenerateColor(Constants.GEOUNCLAIMEDCOLOR, 0.2f);
            glowTransition = Helpers.RandFloat();
        }

        /// <summary>
        /// Restores only the keys GetObjectData writes; territoryIndex, landColor, goodie, lab and
        /// artillery points, researchFactor and isZombieBase stay at their defaults until set
        /// again.
        /// </summary>
        public Territory(SerializationInfo info, StreamingContext ctxt)
        {
            zombieLevel = (int) info.GetValue("zombieLevel", typeof (int));
            name = (string) info.GetValue("name", typeof (string));
            var x = (int) info.GetValue("capitalX", typeof (int));
            var y = (int) info.GetValue("capitalY", typeof (int));
            capitalPosition = new Point(x, y);
            population = (int) info.GetValue("population", typeof (int));
            owner = (Faction) info.GetValue("owner", typeof (int));
            isHumanBase = (bool) info.GetValue("isHumanBase", typeof (bool));
            scientistCount = (int) info.GetValue("scientistCount", typeof (int));
            neighbors = (int[]) info.GetValue("neighbors", typeof (int[]));
            territorySeed = (int) info.GetValue("territorySeed", typeof (int));
        }


        /// <summary>
        /// Returns null when no goodie is assigned or after ClearGoodie.
        /// </summary>
        public Goodie goodie1
        {
            get { return goodie; }
        }

        public string Name
        {
            get { return name; }
        }

        public Point[] ArtyLocations
        {
            get { return artyLocations; }
        }

        public Point[] LabLocations
        {
            get { return labLocations; }
        }

        public float ResearchFactor
        {
            get { return researchFactor; }
        }

        public int ZombieLevel
        {
            get { return zombieLevel; }
        }

        public int TerritorySeed
        {
            get { return territorySeed; }
        }

        public Color LandColor
        {
            get { return landColor; }
        }

        public Point CapitalPosition
        {
            get { return capitalPosition; }
        }

        public Faction Owner
        {
            get { return owner; }
        }

        public float HoverTransition
        {
            get { return hoverTransition; }
        }

        public int Population
        {
            get { return population; }
        }

        public int ScientistCount
        {
            get { return scientistCount; }
        }

        public bool IsHumanBase
        {
            get { return isHumanBase; }
        }

        public bool IsZombieBase
        {
            get { return isZombieBase; }
        }

        public int[] Neighbors
        {
            get { return neighbors; }
        }

        public int TerritoryIndex
        {
            get { return territoryIndex; }
        }

        /// <summary>
        /// Key names here must match those read by the serialization constructor, or restoring the
        /// territory fails.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("zombieLevel", zombieLevel);
            info.AddValue("name", name);
            info.AddValue("capitalX", capitalPosition.X);
            info.AddValue("capitalY", capitalPosition.Y);
            info.AddValue("population", population);
            info.AddValue("owner", owner);
            info.AddValue("isHumanBase", isHumanBase);
            info.AddValue("scientistCount", scientistCount);
            info.AddValue("neighbors", neighbors);
            info.AddValue("territorySeed", territorySeed);
        }

        /// <summary>
        /// Tries every starting column in row y and keeps the longest run of cells equal to
        /// territoryIndex; a strictly greater test means ties keep the earliest run. For row
        /// [1,1,0,1,1,1] and index 1, start 0 gives length 2 and start 3 gives length 3, so the
        /// result is 3 starting at column 3.
        /// </summary>
        private int GetLongestX(int[,] regions, int y, out int startX, out int endX)
        {
            var output = 0;
            startX = 0;
            endX = 0;
            for (var x = 0; x < regions.GetLength(0); x++)
            {
                int segmentStartX, segmentEndX;
                var segment = GetLongestX(regions, x, y, out segmentStartX, out segmentEndX);
                if (segment > output)
                {
                    output = segment;
                    startX = segmentStartX;
                    endX = segmentEndX;
                }
            }
            return output;
        }

        /// <summary>
        /// Skips cells until the first match at or after startX, then counts consecutive matches.
        /// segmentEndX is the first non-matching cell after the run; when the run reaches the row's
        /// end the loop exits without a break and segmentEndX stays 0.
        /// </summary>
        private int GetLongestX(int[,] regions, int startX, int y, out int segmentStartX, out int segmentEndX)
        {
            var count = 0;
            segmentStartX = 0;
            segmentEndX = 0;

            for (var x = startX; x < regions.GetLength(0); x++)
            {
                if (regions[x, y] == territoryIndex)
                {
                    if (count <= 0)
                        segmentStartX = x;
                    count++;
                }
                else if (count > 0)
                {
                    segmentEndX = x;
                    break;
                }
            }
            return count;
        }

        /// <summary>
        /// Column counterpart of the row scan: tries every starting row in column x and keeps the
        /// longest matching run, earliest on ties.
        /// </summary>
        private int GetLongestY(int[,] regions, int x, out int startY, out int endY)
        {
            var output = 0;
            startY = 0;
            endY = 0;
            for (var y = 0; y < regions.GetLength(1); y++)
            {
                int segmentStartY, segmentEndY;
                // The segment overload takes the start row before the column, so the argument
                // order here is (y, x).
                var segment = GetLongestY(regions, y, x, out segmentStartY, out segmentEndY);
                if (segment > output)
                {
                    output = segment;
                    startY = segmentStartY;
                    endY = segmentEndY;
                }
            }
            return output;
        }

        /// <summary>
        /// Same counting rule as the row version, walking down column x; segmentEndY is the first
        /// non-matching row, or 0 if the run reaches the bottom.
        /// </summary>
        private int GetLongestY(int[,] regions, int startY, int x, out int segmentStartY, out int segmentEndY)
        {
            var count = 0;
            segmentStartY = 0;
            segmentEndY = 0;

            for (var y = startY; y < regions.GetLength(1); y++)
            {
                if (regions[x, y] == territoryIndex)
                {
                    if (count <= 0)
                        segmentStartY = y;
                    count++;
                }
                else if (count > 0)
                {
                    segmentEndY = y;
                    break;
                }
            }
            return count;
        }

        /// <summary>
        /// Shown to the player as researchFactor + 1, so 0 displays as 1x and 0.5 as 1.5x.
        /// </summary>
        public void SetResearchFactor(float amount)
        {
            researchFactor = amount;
        }

        /// <summary>
        /// Replaces any earlier lab, so a territory holds at most one lab point.
        /// </summary>
        public void SetResearchLab(int x, int y)
        {
            labLocations = new[] {new Point(x, y)};
        }

        public void SetNeighbors(int[] neighb)
        {
            neighbors = neighb;
        }

        /// <summary>
        /// Starts a blend from the current colour and level toward zombie colour and maximum level;
        /// ownership changes only when Update finishes it. stateTransition is not reset here, so a
        /// call during a running transition keeps the current progress.
        /// </summary>
        public void Zombify()
        {
            territoryState = TerritoryState.zombifying;
            startColor = landColor;
            targetColor = Constants.ZOMBIECOLOR;
            startZombielevel = zombieLevel;
            targetZombielevel = Constants.GAME_MAXZOMBIELEVEL;
        }

        /// <summary>
        /// Runs the transition backwards, from zombie colour and maximum level to landColor and
        /// zero. When it ends, Update returns the territory to unclaimed and keeps the cleared
        /// colour and level.
        /// </summary>
        public void Zombify_Clear()
        {
            territoryState = TerritoryState.zombifying;
            startColor = Constants.ZOMBIECOLOR;
            targetColor = landColor;
            startZombielevel = Constants.GAME_MAXZOMBIELEVEL;
            targetZombielevel = 0;
        }

        /// <summary>
        /// Zeroes population whether isBase is true or false.
        /// </summary>
        public void SetZombieBase(bool isBase)
        {
            isZombieBase = isBase;
            population = 0;
        }

        /// <summary>
        /// Sets the home population whether isBase is true or false and leaves landColor as it is.
        /// </summary>
        public void SetHumanBase(bool isBase)
        {
            isHumanBase = isBase;
            population = Constants.GAME_HOMEPOPULATION;
        }

        /// <summary>
        /// Places the single artillery point at centerPoint, so Initialize must have run for this
        /// to land inside the territory.
        /// </summary>
        public void SetArtyLocation()
        {
            artyLocations = new Point[1];
            artyLocations[0] = new Point(centerPoint.X, centerPoint.Y);
        }

        public void SetArtyLocation(int x, int y)
        {
            artyLocations = new Point[1];
            artyLocations[0] = new Point(x, y);
        }

        public void ClearGoodie()
        {
            goodie = null;
        }

        /// <summary>
        /// Two blends: first base colour is pulled toward black by darkModifier, then that shade
        /// moves back toward the base by population / 700. With darkModifier 0.2 and population
        /// 350, the shade starts 20% of the way from black to base, and the result sits halfway
        /// between that shade and the base. Zero or negative population gives black.
        /// </summary>
        private void GenerateColor(Color baseColor, float darkModifier)
        {
            if (population <= 0)
            {
                landColor = Color.Black;
                return;
            }
            var maxpopulation = 700;
            var factor = (float) population/maxpopulation;
            var color = Helpers.Lerp(Color.Black, baseColor, darkModifier);
            landColor = Helpers.Lerp(color, baseColor, factor);
        }

        /// <summary>
        /// Call once per frame; elapsedTime feeds Helpers.GetDelta, so every animation here scales
        /// with frame time.
        /// </summary>
        public void Update(float elapsedTime, bool isHover)
        {
            //hover
            if (!isHover)
                hoverTransition = Helpers.Clamp(hoverTransition - Helpers.GetDelta(elapsedTime, 0.3f));
            else
                hoverTransition = Helpers.Clamp(hoverTransition + Helpers.GetDelta(elapsedTime, 0.3f));

            //glow
            glowTransition = Helpers.Clamp(glowTransition + Helpers.GetDelta(elapsedTime, 0.6f));
            // Creates a sawtooth: the glow climbs to 1 and then restarts at 0, which Draw3D uses
            // for its expanding ring.
            if (glowTransition >= 1)
                glowTransition = 0;

            //zombify
            if (territoryState == TerritoryState.zombifying)
            {
                // Progress accumulates per frame, and the colour and level below are both blended
                // with the same value so they stay in step.
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, ZOMBIFYTIME));
                landColor = Helpers.Lerp(startColor, targetColor, stateTransition);
                // Truncation drops the fraction, e.g. blending 0 to 10 at progress 0.55 gives 5.5
                // and stores 5.
                zombieLevel =
                    (int) Helpers.Lerp(startZombielevel, targetZombielevel, stateTransition);

                // On completion a Zombify run reaches the maximum level and hands over through
                // SetOwner, which also forces zombie colour and level. A Zombify_Clear run sets
                // owner to none directly and keeps the blended colour and level.
                if (stateTransition >= 1)
                {
                    stateTransition = 0;
                    territoryState = TerritoryState.normal;
                    if (targetZombielevel >= Constants.GAME_MAXZOMBIELEVEL)
                        SetOwner(Faction.zombie);
                    else
                        owner = Faction.none;
                }
            }
        }

        /// <summary>
        /// Finds the bounding box of all cells equal to territoryIndex and stores its centre with
        /// integer halving, e.g. columns 10..15 give 10 + 5/2 = 12.
        /// </summary>
        public void Initialize(int[,] regions, int territoryIndex)
        {
            var minx = int.MaxValue;
            var miny = int.MaxValue;
            var maxx = 0;
            var maxy = 0;
            for (var y = 0; y < regions.GetLength(1); y++)
            {
                for (var x = 0; x < regions.GetLength(0); x++)
                {
                    if (regions[x, y] != territoryIndex) continue;
                    if (x < minx) minx = x;
                    if (x > maxx) maxx = x;
                    if (y < miny) miny = y;
                    if (y > maxy) maxy = y;
                }
            }
            centerPoint = new Point(minx + (maxx - minx)/2, miny + (maxy - miny)/2);
        }

        /// <summary>
        /// Goes through SetOwner so the human colour is applied, then plays the capture sound.
        /// </summary>
        public void HumanCapture()
        {
            SetOwner(Faction.human);
            Assets.screenManager.audiomanager.PlaySound("capture");
        }

        public void SetGoodie(Goodie item)
        {
            goodie = item;
        }

        /// <summary>
        /// Human sets human colour and leaves the zombie level unchanged; zombie sets zombie colour
        /// and maximum level; any other faction changes only the owner and keeps the current
        /// colour.
        /// </summary>
        public void SetOwner(Faction faction)
        {
            owner = faction;
            if (owner == Faction.human) landColor = Constants.GEOHUMANCOLOR;
            else if (owner == Faction.zombie)
            {
                landColor = Constants.ZOMBIECOLOR;
                zombieLevel = Constants.GAME_MAXZOMBIELEVEL;
            }
        }

        public void SetZombieLevel(int value)
        {
            zombieLevel = value;
        }

        /// <summary>
        /// Unlike Zombify_Clear this acts at once, with no transition. GenerateColor gets 0.3
        /// instead of the constructor's 0.2, so the unclaimed shade sits slightly closer to the
        /// base colour than a fresh territory's.
        /// </summary>
        public void ClearZombieLevel()
        {
            owner = Faction.none;
            zombieLevel = 0;
            GenerateColor(Constants.GEOUNCLAIMEDCOLOR, 0.3f);
        }

        /// <summary>
        /// Adds a float amount, clamps the sum to 0..maximum, then truncates. Level 3 plus 2.7
        /// gives 5.7, stored as 5; level 3 plus 0.9 stays at 3, so amounts below 1 never raise a
        /// whole level. Negative amounts lower it, but not below 0.
        /// </summary>
        public void IncreaseZombieLevel(float amount)
        {
            zombieLevel = (int) Helpers.Clamp(zombieLevel + amount, 0, Constants.GAME_MAXZOMBIELEVEL);
            // Reaching the maximum converts the territory immediately, with no blend, and empties
            // its population.
            if (zombieLevel >= Constants.GAME_MAXZOMBIELEVEL)
            {
                SetOwner(Faction.zombie);
                population = 0;
            }
        }

        /// <summary>
        /// Draws the world-space capital marker and, for a populated territory that is partly
        /// infected but not zombie-owned, an outbreak pulse behind it.
        /// </summary>
        public void Draw3D()
        {
            if (zombieLevel < Constants.GAME_MAXZOMBIELEVEL
                && zombieLevel > 0
                && owner != Faction.zombie && population > 0)
            {
                var fadeColor = Helpers.Lerp(
                    Constants.ZOMBIECOLOR,
                    Helpers.fadeColor(Constants.ZOMBIECOLOR),
                    glowTransition);

                // The ring widens from 16 to 1024 as glowTransition climbs while its colour fades,
                // then snaps back when the glow wraps to 0.
                var fadeSize = (int) Helpers.Lerp(16, 1024, glowTransition);
                Assets.screenManager.drawmanager.DrawPoly(capitalPosition.X*Constants.TILESIZE,
                    capitalPosition.Y*Constants.TILESIZE,
                    1,
                    0, 0,
                    fadeSize,
                    fadeSize,
                    0, Sprites.particles.lightdonut64,
                    Cardinal.north,
                    fadeColor);
            }


            var spriteData = Sprites.geoscape.city;
            var angle = 0.0f;
            // Human bases use a star that spins with the negated world timer; other capitals use
            // an unrotated city sprite.
            if (isHumanBase)
            {
                spriteData = Sprites.geoscape.star;
                angle = Constants.worldTimer*-1;
            }

            // Yellow marks a human base, white a populated capital, and grey one with no
            // population left.
            Color color;
            if (isHumanBase)
                color = Color.Yellow;
            else if (population > 0)
                color = Color.White;
            else
                color = new Color(96, 96, 96);

            var size = 72;
            Assets.screenManager.drawmanager.DrawPoly(capitalPosition.X*Constants.TILESIZE,
                capitalPosition.Y*Constants.TILESIZE, 2, 0, 0, size, size, angle, spriteData,
                Cardinal.north, color);
        }

        /// <summary>
        /// Screen-space overlays: the outbreak badge first, then lab icons.
        /// </summary>
        public void Draw()
        {
            DrawOutbreakLevel();
            DrawLabs();
        }


        /// <summary>
        /// Each lab pops up with hover through PopLerp and gets a shadow offset by 3,3 whose
        /// opacity follows hoverTransition.
        /// </summary>
        private void DrawLabs()
        {
            if (labLocations == null || labLocations.Length <= 0)
                return;

            for (var i = 0; i < labLocations.Length; i++)
            {
                var pos = Helpers.GetCoordsFromWorld(labLocations[i].X*Constants.TILESIZE,
                    labLocations[i].Y*Constants.TILESIZE);
                pos.X += Helpers.PopLerp(0, -5, -3, hoverTransition);
                pos.Y += Helpers.PopLerp(0, -5, -3, hoverTransition);

                var fadeColor = Helpers.fadeColor(new Color(0, 0, 0, 128), hoverTransition);

                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos + new Vector2(3, 3), fadeColor, 0.0f,
                    0.95f);

                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos, Color.White, 0.0f, 0.95f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos, Constants.RESEARCHCOLOR, 0.0f, 0.9f);
                Assets.screenManager.drawmanager.Draw(Sprites.scientistIcon, pos, Color.White, 0.0f, 0.8f);
            }
        }

        /// <summary>
        /// Shows nothing at level 0. The empty icon marks a capital with no population that is not
        /// yet fully zombified; otherwise the filled icon carries the level number.
        /// </summary>
        private void DrawOutbreakLevel()
        {
            if (zombieLevel <= 0)
                return;
            var coords = Helpers.GetCoordsFromWorld(capitalPosition.X*Constants.TILESIZE,
                capitalPosition.Y*Constants.TILESIZE);
            var iconsprite = population <= 0 && zombieLevel < Constants.GAME_MAXZOMBIELEVEL
                ? Sprites.geoscape.outbreakIconEmpty
                : Sprites.geoscape.outbreakIcon;
            Assets.screenManager.drawmanager.Draw(iconsprite, coords, Color.White, 0.0f, 1f);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid018, "" + zombieLevel, coords + new Vector2(0, -3),
                Color.White, 0.0f, TextAlign.CenterCenter, 0.7f);
        }

        /// <summary>
        /// Front and back colours swap as hoverTransition goes from 0 to 1, inverting the 34x18 tag
        /// that is centred 22 pixels above the capital.
        /// </summary>
        public void DrawPopulationTag()
        {
            var frontColor = Helpers.Lerp(new Color(255, 210, 0), Color.Black, hoverTransition);
            var backColor = Helpers.Lerp(Color.Black, new Color(255, 210, 0), hoverTransition);
            var pos = Helpers.GetCoordsFromWorld(capitalPosition.X*Constants.TILESIZE,
                capitalPosition.Y*Constants.TILESIZE);
            pos.X = (int) pos.X;
            pos.Y = (int) pos.Y - 22;

            var text = String.Format("{0}", population);
            Assets.screenManager.drawmanager.DrawBorder((int) pos.X - 17, (int) pos.Y - 9, 34, 18, frontColor);
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(pos.X - 17, pos.Y - 9), backColor, 0.0f,
                new Vector2(0, 0),
                new Vector2(34, 18));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, pos + new Vector2(0, -3),
                frontColor, 0.0f, TextAlign.CenterCenter, 0.6f);
        }

        /// <summary>
        /// Same tag layout as DrawPopulationTag, 22 pixels below the capital, showing
        /// researchFactor + 1, e.g. 0.5 prints as 1.5x.
        /// </summary>
        public void DrawResearchFactor()
        {
            var researchcolor = Helpers.Lerp(Constants.RESEARCHCOLOR, Color.Black, 0.3f);
            var frontColor = Helpers.Lerp(Color.White, researchcolor, hoverTransition);
            var backColor = Helpers.Lerp(researchcolor, Color.White, hoverTransition);
            var pos = Helpers.GetCoordsFromWorld(capitalPosition.X*Constants.TILESIZE,
                capitalPosition.Y*Constants.TILESIZE);
            pos.X = (int) pos.X;
            pos.Y = (int) pos.Y + 22;

            var text = String.Format("{0}x", researchFactor + 1);
            Assets.screenManager.drawmanager.DrawBorder((int) pos.X - 17, (int) pos.Y - 9, 34, 18, frontColor);
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(pos.X - 17, pos.Y - 9), backColor, 0.0f,
                new Vector2(0, 0),
                new Vector2(34, 18));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, pos + new Vector2(0, -3),
                frontColor, 0.0f, TextAlign.CenterCenter, 0.6f);
        }

        /// <summary>
        /// For each artillery point, draws three stacked layers: a red glow whose size is 96 plus a
        /// pulse, a white circle, and the red artillery sprite.
        /// </summary>
        private void DrawTurrets()
        {
            if (artyLocations == null)
                return;

            var intensity = 96 + (int) Helpers.Pulse(16, 8);
            for (var i = 0; i < artyLocations.Length; i++)
            {
                Assets.screenManager.drawmanager.DrawPoly(artyLocations[i].X*Constants.TILESIZE,
                    artyLocations[i].Y*Constants.TILESIZE,
                    3, 0, 0,
                    intensity,
                    intensity,
                    0,
                    Sprites.particles.glow16,
                    Cardinal.north,
                    Color.Red);
                Assets.screenManager.drawmanager.DrawPoly(artyLocations[i].X*Constants.TILESIZE,
                    artyLocations[i].Y*Constants.TILESIZE,
                    4, 0, 0,
                    70,
                    70,
                    0,
                    Sprites.menu.iconcircle,
                    Cardinal.north,
                    Color.White);
                Assets.screenManager.drawmanager.DrawPoly(artyLocations[i].X*Constants.TILESIZE,
                    artyLocations[i].Y*Constants.TILESIZE,
                    5, 0, 0,
                    96,
                    96,
                    0,
                    Sprites.geoscape.artillery, Cardinal.north, Color.Red);
            }
        }

        /// <summary>
        /// Recomputes landColor for the current owner; for unclaimed territory it uses the
        /// constructor's 0.2 modifier, so the shade tracks the new population.
        /// </summary>
        public void SetPopulation(int value)
        {
            population = value;
            if (owner == Faction.human) landColor = Constants.GEOHUMANCOLOR;
            else if (owner == Faction.zombie) landColor = Constants.ZOMBIECOLOR;
            else if (owner == Faction.none) GenerateColor(Constants.GEOUNCLAIMEDCOLOR, 0.2f);
        }

        public void SetScientists(int value)
        {
            scientistCount = value;
        }

        /// <summary>
        /// Tooltip anchored 20 right and 40 below the mouse. Width is the wider of the name and the
        /// goodie line (text plus 19 for the icon), at least 50, plus 10 padding; e.g. a 42-wide
        /// name with no goodie gives 60. Height is 88 with a goodie and 70 without.
        /// </summary>
        public void DrawInfoBox()
        {
            var fadeColor = Helpers.fadeColor(Color.White, hoverTransition);
            var fadeBlack = Helpers.fadeColor(new Color(0, 0, 0), hoverTransition);
            var fadeBlackTr = Helpers.fadeColor(new Color(0, 0, 0, 192), hoverTransition);
            var fadeYellow = Helpers.fadeColor(new Color(255, 200, 0), hoverTransition);
            var fadeBlue = Helpers.fadeColor(Constants.RESEARCHCOLOR, hoverTransition);

            var pos = new Vector2(Assets.screenManager.inputmanager.MousePos.X,
                Assets.screenManager.inputmanager.MousePos.Y);
            pos.X += 20;
            pos.Y += 40;


            var wid = Assets.screenManager.drawmanager.GetStringWidth(name, Assets.Fonts.accid018, 0.6f);
            var widGood = 0.0f;
            if (goodie != null)
            {
                widGood = Assets.screenManager.drawmanager.GetStringWidth(goodie.Name, Assets.Fonts.share018, 0.6f);
                widGood += 19; //icon width + margin
            }
            var longest = (int) Math.Max(wid, widGood);
            longest = Math.Max(longest, 50); //min width
            longest += 10;

            int height;
            if (goodie != null) height = 88;
            else height = 70;

            // check for world bounds
            if (pos.Y + height > Constants.optionsData.VideoHeight)
                pos.Y = Constants.optionsData.VideoHeight - height;
            // The box is shifted left or up so it stays inside the configured video size; only the
            // right and bottom edges are checked.
            if (pos.X + longest > Constants.optionsData.VideoWidth)
                pos.X = Constants.optionsData.VideoWidth - longest;


            // Highlight around the box
            Assets.screenManager.drawmanager.Draw(Sprites.menu.glowBox, pos + new Vector2(-16, -16), fadeBlackTr, 0.0f,
                new Vector2(0, 0), new Vector2(longest + 32, height + 32));

            // Background
            Assets.screenManager.drawmanager.Draw(Sprites.blank, pos, fadeBlack, 0.0f, new Vector2(0, 0),
                new Vector2(longest, height));

            // Border around Background
            Assets.screenManager.drawmanager.DrawBorder((int) pos.X, (int) pos.Y, longest, height, fadeColor);

            // City Name
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid018, name, pos + new Vector2(5, 0), fadeYellow,
                0.0f,
                TextAlign.leftTop, 0.6f);

            #region Population

            // Population
            var popHei = 35;
            Assets.screenManager.drawmanager.Draw(Sprites.civilianIcon, pos + new Vector2(12, popHei), fadeYellow, 0.0f,
                0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018,
                population.ToString(CultureInfo.InvariantCulture), pos + new Vector2(24, popHei - 3), fadeColor, 0.0f,
                TextAlign.leftCenter, 0.6f);

            #endregion

            #region Research Factor

            // Research
            var resHei = 55;
            Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos + new Vector2(12, resHei), fadeBlue, 0.0f,
                0.75f);
            Assets.screenManager.drawmanager.Draw(Sprites.scientistIcon, pos + new Vector2(12, resHei), fadeColor,
                0.0f, 0.7f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, researchFactor + 1 + "x",
                pos + new Vector2(24, resHei - 3),
                fadeColor, 0.0f, TextAlign.leftCenter, 0.6f);

            #endregion

            #region Goodie

            if (goodie != null)
            {
                var goodCol = Helpers.fadeColor(Constants.MERCSCOLOR, hoverTransition);
                var goodHei = 75;
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos + new Vector2(12, goodHei), goodCol,
                    0.0f,
                    0.75f);
                Assets.screenManager.drawmanager.Draw(goodie.iconimage, pos + new Vector2(12, goodHei), fadeColor,
                    0.0f,
                    0.5f);
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, goodie.Name,
                    pos + new Vector2(24, goodHei - 3), fadeColor, 0.0f, TextAlign.leftCenter, 0.6f);
            }

            #endregion
        }


        /// <summary>
        /// force draws the tag fully shown whatever the hover state; otherwise its opacity and pop
        /// offset follow hoverTransition. Background width is the scaled name width, at least 54.
        /// </summary>
        public void DrawNameTag(bool force)
        {
            var scale = 0.75f;
            var arrowTrans = force ? 1 : hoverTransition;
            var wid = Assets.screenManager.drawmanager.GetStringWidth(name, Assets.Fonts.accid027, scale);
            wid = Math.Max(wid, 54);
            var pos = Helpers.GetCoordsFromWorld(capitalPosition.X*Constants.TILESIZE,
                capitalPosition.Y*Constants.TILESIZE);
            pos.Y += Helpers.PopLerp(0, -64, -40, arrowTrans);

            var fadeBlackTr = Helpers.fadeColor(new Color(0, 0, 0, 128), arrowTrans);
            Assets.screenManager.drawmanager.DrawRoundRectangle(pos, (int) wid, fadeBlackTr, 40); //Background round box
            Assets.screenManager.drawmanager.Draw(Sprites.menu.roundArrow, pos + new Vector2(0, 20), fadeBlackTr, 0.0f, 1,
                TextAlign.CenterTop,
                new Vector2(0, 0)); //Arrow


            var fadeColor = Helpers.fadeColor(Color.White, arrowTrans);
            var fadeYellow = Helpers.fadeColor(new Color(255, 200, 0), arrowTrans);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, name, pos + new Vector2(0, -13),
                fadeColor, 0.0f,
                TextAlign.CenterCenter, scale); //Text
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, population.ToString(CultureInfo.InvariantCulture),
                pos + new Vector2(-14, 6),
                fadeYellow, 0.0f,
                TextAlign.leftCenter, 0.55f);
            Assets.screenManager.drawmanager.Draw(Sprites.civilianIcon, pos + new Vector2(-20, 8), fadeYellow, 0.0f,
                0.5f);
        }

        /// <summary>
        /// The goodie icon is hidden once the territory is human-owned.
        /// </summary>
        public void DrawGoodie()
        {
            if (goodie == null)
                return;
            if (owner == Faction.human) return;
            goodie.DrawTerritoryIcon(capitalPosition.X, capitalPosition.Y, hoverTransition, owner == Faction.human,
                zombieLevel);
        }

        /// <summary>
        /// Drawn only while the territory is at least partly hovered, has a goodie, and is not
        /// human-owned.
        /// </summary>
        public void DrawGoodieInfo()
        {
            if (hoverTransition <= 0)
                return;

            if (goodie == null)
                return;
            if (owner == Faction.human) return;
            goodie.DrawInfoBox(capitalPosition.X, capitalPosition.Y);
        }
    }
}
