/*
 * Drives zombie spawning for one round. The constructor picks which map edges zombies enter from
 * according to the outbreak level, collects gate points along those edges, and applies the
 * player's active card, campaign modifiers and superzombie milestone. StartWaves either drops one
 * batch of zombies on free road tiles, when alternate spawning was chosen, or starts the timed
 * cycle. In that cycle Update moves from initializing through spawning to dormant and calls DoWave
 * once per wave. arrowDirections, glowTransition and superzombieGateArray share indices with
 * spawnPositions, and Draw uses them for a marker at each gate that uiTransition fades in and out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Manages spawning of zombies on the map for the zombie team player
    /// </summary>
    public class SpawnManager
    {
        /// <summary>
        /// preStart is the default value. Update does no spawning work in preStart or dormant, so
        /// nothing spawns until StartWaves runs.
        /// </summary>
        private enum SpawnManagerState { preStart, initializing, spawning, dormant}
        private SpawnManagerState spawnManagerState;

        // public spawn data
        private float INITIALDELAY = Constants.ZED_INITIALDELAY;
        private float waveTimeMax = Constants.ZED_SPAWNTIME; // wave time max
        /// <summary>
        /// The constructor can scale waveCountMax by the active card's wave modifier, and the cast
        /// truncates: 5 waves times 0.5 gives 2.
        /// </summary>
        private int waveCountMax = Constants.ZED_SPAWNWAVES; // number of waves per round
        private int wavePersonMax = Constants.ZED_SPAWNAMOUNT; // number spawned per wave

        // data
        int waveIndex = 0; // the number of waves this particular spawner has done this game, so that it can increase the difficulty over multiple rounds
        /// <summary>
        /// spawnPositions holds gate tiles; arrowDirections, glowTransition and
        /// superzombieGateArray share its indices and length.
        /// </summary>
        private Point[] spawnPositions;
        private int[] arrowDirections;
        private float uiTransition = 0.0f; // used to start/stop spawn ui
        float stateTimer = 0.0f; // timer
        float waveTimer = 0.0f;
        int waveCounter = 0; // how many waves done
        private float[] glowTransition;
        private float zombieMoveSpeedModifier;
        /// <summary>
        /// maxSuperZombies is the remaining superzombie budget, and each superzombie spawned by a
        /// wave or by alternate spawning decrements it.
        /// </summary>
        private int maxSuperZombies;
        /// <summary>
        /// The superzombie timer counts down by gameTime during spawning. A wave can only produce a
        /// superzombie once the timer reaches zero, and spawning one resets it to a value from 1 to
        /// 3.
        /// </summary>
        private float superzombieTimer = Constants.SUPERZOMBIE_TIMER;
        /// <summary>
        /// Marks gates that have already produced a superzombie, so each gate yields at most one
        /// per round.
        /// </summary>
        private bool[] superzombieGateArray;
        private Player ownerPlayer;
        private bool useAlternateSpawning; // spawn zombies within range of the player, instead of coming from the map edge
        public bool showLabel = false;
        /// <summary>
        /// Kept so AlternateSpawn can switch to the fixed epidemic amount.
        /// </summary>
        private float currentOutbreakLevel;

        /// <summary>
        /// Spawn positions are generated here from the world's border arrays, so those arrays must
        /// be filled before construction.
        /// </summary>
        public SpawnManager(float outbreakLevel, World world, Player player)
        {
            currentOutbreakLevel = outbreakLevel;

            ownerPlayer = player;

            // based on outbreak level, determine spawnpoint attributes
            Cardinal spawnDirections = GenerateSpawnDirections(outbreakLevel);
            GenerateSpawnPositions(spawnDirections, world, Constants.GAME_MAXSPAWNERS_PERSIDE);

            // determine zombie move speed mod
            if (player.ActiveCard != null)
            {
                // Only this branch sets zombieMoveSpeedModifier. With no active card it stays 0,
                // and the casual and hardcore adjustments are skipped as well.
                waveCountMax = (int)(waveCountMax * player.ActiveCard.ZombieWaveAmountModifier);
                zombieMoveSpeedModifier = player.ActiveCard.ZombieMoveSpeedModifier;

                // casual mod affects zombie move speed
                if (Helpers.GameFlag(CampaignModifier.casual, player.GameModifiers) == true)
                {
                    zombieMoveSpeedModifier += Constants.ZOMBIESPEED_CASUAL_MODIFIER;
                }
                if (Helpers.GameFlag(CampaignModifier.hardcore, player.GameModifiers) == true)
                {
                    zombieMoveSpeedModifier += Constants.ZOMBIESPEED_HARDCORE_MODIFIER;
                }
            }

            // determine max amount of superzombies
            if (player.MilestoneFlag(MilestoneTypes.VM_Superzombies) == true && Helpers.GameFlag(CampaignModifier.casual, player.GameModifiers) == false)
            {
                // The budget is a random value between 0 and the non-negative maximum. Casual
                // games and players without the milestone keep a budget of 0.
                int rand_maxsuperzeds = Math.Max(0, Constants.SUPERZOMBIE_MAX);
                this.maxSuperZombies = Helpers.RandInt(0, rand_maxsuperzeds);
            }
            // get alternate spawning
            if (AlternateSpawnCheck() == true || Helpers.GameFlag(CampaignModifier.altspawn, player.GameModifiers) == true)
            {
                // Either a random roll or the altspawn campaign flag switches the round to one
                // on-street batch instead of waves.
                useAlternateSpawning = true;
            }
        }

        public int WaveIndex { get { return waveIndex; } }

        /// <summary>
        /// Also true after Kill or after an alternate spawn, since both set dormant directly.
        /// </summary>
        public bool IsDoneSpawning { get { return (this.spawnManagerState == SpawnManagerState.dormant); } }

        /// <summary>
        /// True only when every bit of compareDir is set in dir; for dir north|west and compareDir
        /// west it returns true.
        /// </summary>
        private bool isDirectionValid(Cardinal dir, Cardinal compareDir)
        {
            if ((dir & compareDir) == compareDir)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the random budget that the constructor chose.
        /// </summary>
        public void SetSuperzombieMax(int value)
        {
            this.maxSuperZombies = value;
        }

        private bool AlternateSpawnCheck()
        {
            // A chance of zero or less disables alternate spawning without drawing a random
            // number.
            if (Constants.ALTERNATE_SPAWN_CHANCE <= 0.0f)
            {
                return false;
            }
            float test = Helpers.RandFloat();
            // Succeeds when the roll is at or below the chance, so a chance of 0.25 passes for
            // rolls up to 0.25.
            if (test > Constants.ALTERNATE_SPAWN_CHANCE)
            {
                return false;
            }
            return true;
        }

        public void Kill()
        {
            // Stops waves at once; Update skips both spawning phases and the markers fade out.
            spawnManagerState = SpawnManagerState.dormant;
        }

        private Cardinal GenerateSpawnDirections(float outbreakLevel)
        {
            // More sides open as the level rises: one random side up to level 1, two sides up to
            // 2, three up to 3, and all four above that.
            if (outbreakLevel <= 1)
            {
                return Helpers.GetRandomCardinal();
            }
            else if (outbreakLevel <= 2)
            {
                int rand = Helpers.RandInt(0, 5);
                switch(rand)
                {
                    case 0: { return Cardinal.north | Cardinal.west; }
                    case 1: { return Cardinal.north | Cardinal.east; }
                    case 2: { return Cardinal.east | Cardinal.south; }
                    case 3: { return Cardinal.east | Cardinal.west; }
                    default: { return Cardinal.west | Cardinal.south; }
                }
            }
            else if (outbreakLevel <= 3)
            {
                int rand = Helpers.RandInt(0, 4);
                switch(rand)
                {
                    case 0: { return Cardinal.north | Cardinal.west | Cardinal.south; }
                    case 1: { return Cardinal.north | Cardinal.east | Cardinal.west; }
                    case 2: { return Cardinal.north | Cardinal.west | Cardinal.south; }
                    default: { return Cardinal.east | Cardinal.west | Cardinal.south; }
                }
            }
            return Cardinal.north | Cardinal.east | Cardinal.west | Cardinal.south;
        }

        public void GenerateSpawnPositions(Cardinal spawnDirections, World world, int gatesPerSide)
        {
            List<Point> listPoints = new List<Point>();
            List<int> listArrowDirections = new List<int>();
            int numDirections = Enum.GetValues(typeof(Cardinal)).Length;
            for (int i = 0; i < numDirections; i++)
            {
                int dirInt = 0;
                // Indices are mapped to sides in the order north, west, east, south; sides not set
                // in spawnDirections are skipped.
                switch(i)
                {
                    case 0: { dirInt = (int)Cardinal.north; break; }
                    case 1: { dirInt = (int)Cardinal.west; break; }
                    case 2: { dirInt = (int)Cardinal.east; break; }
                    default: { dirInt = (int)Cardinal.south; break; }
                }
                if (isDirectionValid(spawnDirections, (Cardinal)dirInt) == false)
                {
                    continue;
                }

                Cardinal dir = (Cardinal)dirInt;
                Point[] dirBorderPoints;
                switch(dir)
                {
                    // Each side takes its gate candidates from the matching world border array, in
                    // that array's order.
                    case Cardinal.north: { dirBorderPoints = world.bordertop; break; }
                    case Cardinal.south: { dirBorderPoints = world.borderbottom; break; }
                    case Cardinal.west: { dirBorderPoints = world.borderleft; break; }
                    default: { dirBorderPoints = world.borderright; break; }
                }

                int countPoints = 0;
                for (int j = 0; j < dirBorderPoints.Length; j++)
                {
                    // At most gatesPerSide valid points are taken per side, and these are the
                    // first ones found in border order.
                    if (countPoints >= gatesPerSide) break;

                    // attempt to add the point
                    int arrowDir = 0;
                    if (isValidSpawnPoint(world, dirBorderPoints[j], out arrowDir) == true)
                    {
                        countPoints++;
                        listPoints.Add(dirBorderPoints[j]);
                        listArrowDirections.Add(arrowDir);
                    }
                }
            }
            // Converting both lists together keeps spawnPositions and arrowDirections aligned
            // index for index.
            spawnPositions = listPoints.ToArray();
            arrowDirections = listArrowDirections.ToArray();

            // generate glow transition array
            float tempTransition = 0.0f;
            // Glow phases are staggered by 0.3 per gate and wrap to 0 once they reach 1, giving 0,
            // 0.3, 0.6, 0.9, 0 and so on, so neighbouring markers pulse out of step.
            glowTransition = new float[spawnPositions.Length];
            for (int i = 0; i < glowTransition.Length; i++)
            {
                glowTransition[i] = tempTransition;
                tempTransition += 0.3f;
                if (tempTransition >= 1.0f)
                {
                    tempTransition = 0.0f;
                }
            }

            // Every gate starts without a superzombie.
            superzombieGateArray = new bool[spawnPositions.Length];
        }

        /// <summary>
        /// A point is valid only if it lies on or beyond the map edge. The arrow names the first
        /// edge matched, checked in the order top, bottom, left, right, so the corner 0,0 gets
        /// north.
        /// </summary>
        private bool isValidSpawnPoint(World world, Point spawnPoint, out int arrowDir)
        {
            arrowDir = 0;
            if (spawnPoint.Y > 0 && spawnPoint.Y < world.Height - 1 && spawnPoint.X > 0 && spawnPoint.X < world.Width - 1)
            {
                return false;
            }
            else
            {
                if (spawnPoint.Y <= 0) { arrowDir = (int)Cardinal.north; }
                else if (spawnPoint.Y >= world.Height - 1) { arrowDir = (int)Cardinal.south; }
                else if (spawnPoint.X <= 0) { arrowDir = (int)Cardinal.west; }
                else if (spawnPoint.X >= world.Width - 1) { arrowDir = (int)Cardinal.east; }
                return true;
            }
        }

        /// <summary>
        /// Alternate spawning finishes the round at once and leaves waveIndex and waveCounter
        /// unchanged. Otherwise the next Update starts the initial delay.
        /// </summary>
        public void StartWaves(World world)
        {
            if (useAlternateSpawning == true)
            {
                this.AlternateSpawn(world);
                return;
            }

            spawnManagerState = SpawnManagerState.initializing;
            waveCounter = 0;

            waveIndex++;
        }

        private bool AlternateSpawn(World world)
        {
            int amt_min = Constants.ALTERNATE_SPAWN_AMOUNT_MIN;
            int amt_max = Constants.ALTERNATE_SPAWN_AMOUNT_MAX;

            // The minimum is raised to at least 1 and the maximum to at least the minimum, so min
            // 0, max 0 becomes 1 to 1.
            amt_min = Math.Max(amt_min, 1);
            amt_max = Math.Max(amt_min, amt_max);

            // on epidemic level, a fixed amount of units is spawned
            if (currentOutbreakLevel >= Constants.GAME_MAXZOMBIELEVEL)
            {
                // At or above the top outbreak level, both bounds become the fixed epidemic
                // amount.
                amt_min = Constants.ALTERNATE_SPAWN_EPIDEMIC;
                amt_max = Constants.ALTERNATE_SPAWN_EPIDEMIC;
            }

            int amount = Helpers.RandInt(amt_min, amt_max + 1);
            // generate on random street tiles
            for (int i = 0; i < amount; i++)
            {
                // get random street tile
                Point point = this.GetRandomStreet(world);

                Person person;
                // Superzombies come first until the budget runs out, so a budget of 2 with 5
                // spawns makes the first two superzombies.
                if (maxSuperZombies > 0)
                {
                    person = new SuperZombie(point.X, point.Y);
                    maxSuperZombies--;
                    person.SetStats(ownerPlayer);
                }
                else
                {
                    person = new Person(point.X, point.Y);
                }
                // Same setup order as DoWave: random offset, conversion to zombie, speed modifier,
                // then add to the world.
                person.SetRandomOffset();
                person.MakeZombie(world);
                person.SetZombieMovespeedModifier(zombieMoveSpeedModifier);
                world.persons.Add(person);
            }
            this.spawnManagerState = SpawnManagerState.dormant;

            return true;
        }

        private Point GetRandomStreet(World world)
        {
            // Collects road tiles that PositionIsFree accepts; a tile whose check throws is
            // skipped like an occupied one.
            List<Point> validPoints = new List<Point>();
            for (int i = 0; i < world.roadTiles.Length; i++)
            {
                try
                {
                    if (world.PositionIsFree(world.roadTiles[i]) == false) { continue; } // point is occupied, dont use
                }
                catch { continue; }
                validPoints.Add(world.roadTiles[i]);
            }
            int rand = Helpers.RandInt(0, validPoints.Count);
            // If no road tile is free, it falls back to indexing the full road tile list.
            if (validPoints.Count > 0)
            {
                return validPoints[rand];
            }
            return world.roadTiles[rand];
        }

        private void UpdateUITransition(float elapsedTime)
        {
            // 0.8 and 0.5 are the durations handed to GetDelta. Markers fade in while the manager
            // is in any state other than dormant, and fade out once it is dormant.
            if (spawnManagerState != SpawnManagerState.dormant)
            {
                uiTransition = Helpers.Clamp(uiTransition + Helpers.GetDelta(elapsedTime, 0.8f));
            }
            else uiTransition = Helpers.Clamp(uiTransition - Helpers.GetDelta(elapsedTime, 0.5f));
        }

        public void Update(float elapsedTime, float gameTime, World world)
        {
            UpdateUITransition(elapsedTime);

            // Glow phases cycle with elapsedTime in every state and wrap to 0 at 1.
            for (int i = 0; i < glowTransition.Length; i++)
            {
                glowTransition[i] = Helpers.Clamp(glowTransition[i] + Helpers.GetDelta(elapsedTime, 1.0f));
                if (glowTransition[i] >= 1.0f)
                {
                    glowTransition[i] = 0;
                }
            }

            // initialize
            if (spawnManagerState == SpawnManagerState.initializing)
            {
                // The initial delay and wave timers advance with gameTime, while the UI fades
                // above use elapsedTime.
                stateTimer = Helpers.Clamp(stateTimer + Helpers.GetDelta(gameTime, INITIALDELAY));
                if (stateTimer >= 1.0f)
                {
                    this.spawnManagerState = SpawnManagerState.spawning;
                    stateTimer = 0.0f;
                }
                // Because of this return, the wave timer first advances on the frame after the
                // delay ends.
                return;
            }
            // spawning
            else if (spawnManagerState == SpawnManagerState.spawning)
            {
                waveTimer = Helpers.Clamp(waveTimer + Helpers.GetDelta(gameTime, waveTimeMax));
                // The superzombie cooldown only runs during the spawning phase.
                superzombieTimer -= gameTime;
                if (waveTimer >= 1.0f)
                {
                    waveTimer = 0.0f;

                    // do wave
                    DoWave(world);
                    waveCounter++;
                    // With waveCountMax 3, the third DoWave sets dormant. A value of 0 or less
                    // still gets one wave, because the check comes after the wave.
                    if (waveCounter >= waveCountMax)
                    {
                        spawnManagerState = SpawnManagerState.dormant;
                    }
                }
            }
        }

        /// <summary>
        /// Each gate gets wavePersonMax people per wave, so 4 gates with 5 per wave add 20 zombies.
        /// </summary>
        void DoWave(World world)
        {
            for (int j = 0; j < spawnPositions.Length; j++)
            {
                for (int k = 0; k < wavePersonMax; k++)
                {
                    Person person;

                    // create superzombie
                    if (this.maxSuperZombies > 0 && superzombieTimer <= 0.0f && superzombieGateArray[j] == false)
                    {
                        person = new SuperZombie(spawnPositions[j].X, spawnPositions[j].Y);
                        maxSuperZombies--;
                        superzombieTimer = Helpers.RandFloat(1.0f, 3.0f);
                        superzombieGateArray[j] = true;
                        person.SetStats(ownerPlayer);
                    }
                    // create normal person
                    else
                    {
                        person = new Person(spawnPositions[j].X, spawnPositions[j].Y);
                    }

                    // NOTE: create person
                    person.SetRandomOffset();
                    person.MakeZombie(world);
                    person.SetZombieMovespeedModifier(zombieMoveSpeedModifier);
                    world.persons.Add(person);
                }
            }
        }

        public void Draw(World world)
        {
            if (useAlternateSpawning == true) { return; } // dont draw when alternate spawning
            for (int i = 0; i < spawnPositions.Length; i++)
            {
                // arrowDirections and glowTransition are read at the gate's own index.
                DrawArrow(this.spawnPositions[i], this.arrowDirections[i], glowTransition[i]);
            }
        }

        private void DrawArrow(Point position, int arrowDir, float glowTrans)
        {
            // Nothing is drawn once the fade has fully gone out.
            if (uiTransition <= 0.0f) return;
            float angle = 0.0f;
            switch(arrowDir)
            {
                // Each edge maps to a fixed angle of about a quarter or half turn; any unmatched
                // value falls to the west case.
                case (int)Cardinal.north: { angle = 1.57f; break; }
                case (int)Cardinal.south: { angle = -1.57f; break; }
                case (int)Cardinal.east: { angle = 0.0f; break; }
                case (int)Cardinal.west: default: { angle = 3.14156f; break; }
            }

            Vector2 coords = Helpers.GetCoordsFromWorld(position.X * Constants.TILESIZE, position.Y * Constants.TILESIZE);
            // The marker bobs outward along the arrow angle by a pulsing amount.
            coords += Helpers.GetAngledVector(Helpers.Pulse(2.0f, 4.0f), angle);

            Vector2 offset1 = Helpers.GetAngledVector(20.0f, angle);
            float x = coords.X + offset1.X;
            float y = coords.Y + offset1.Y;

            // The second offset equals the first, so the skull sits 20 units farther out than the
            // arrow, 40 from the gate plus the bob.
            Vector2 offset2 = Helpers.GetAngledVector(20.0f, angle);

            float x2 = x + offset2.X;
            float y2 = y + offset2.Y;

            float skullScale = 0.8f;
            if (spawnManagerState == SpawnManagerState.spawning)
            {
                // The skull throbs only while waves are spawning.
                skullScale = 0.8f + Helpers.Pulse(0.1f, 16.0f);
            }
            else { skullScale = 0.8f; }

            // donut
            Color donutColor = Helpers.Lerp(Helpers.fadeColor(Constants.ZOMBIECOLOR, 0.75f), Helpers.fadeColor(Constants.ZOMBIECOLOR), glowTrans);
            // As glowTrans runs from 0 to 1, the donut grows from 0.5 to 2 and its color blends
            // between two fades of the zombie color. uiTransition then fades the result.
            donutColor = Helpers.fadeColor(donutColor, uiTransition);
            float donutScale = Helpers.Lerp(0.5f, 2.0f, glowTrans);
            Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, new Vector2(x2, y2), donutColor, 0.0f, donutScale, BlendMode.Add);

            Color arrowColor = Helpers.fadeColor(Constants.ZOMBIECOLOR, uiTransition);
            Color skullColor = Helpers.fadeColor(Color.White, uiTransition);

            // arrow
            Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, new Vector2(x, y), arrowColor, -angle, 1.0f);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, new Vector2(x2, y2), arrowColor, 0, 1.1f);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.skull, new Vector2(x2, y2), skullColor, 0, skullScale);

            // text
            if (this.showLabel == true)
            {
                // The label is drawn twice: a black copy offset by 2 units as a shadow, then the
                // outlined text on top.
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, "Zed", (new Vector2(x2, y2 + 20)) + new Vector2(2.0f, 2.0f), Color.Black, 0, TextAlign.CenterCenter, 0.9f);
                Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, "Zed", (new Vector2(x2, y2 + 20)), Helpers.Lerp(Constants.ZOMBIECOLOR, Color.White, 0.2f), Color.Black, 0, TextAlign.CenterCenter, 0.9f);
            }
        }
    }
}
