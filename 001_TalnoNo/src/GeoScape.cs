using System;
using System.Collections.Generic;
using SFML.Graphics;
using Tao.OpenGl;

namespace TalnoNo
{
    /// <summary>
    /// The campaign's strategy map: the territories and their regions, the player, the date,
    /// the camera, the month's phases in turn, the zeppelins and the top bar, and saving.
    /// A null CampaignData starts a new campaign.
    /// A month runs: event card (the month changes here from the second month on), outbreaks,
    /// research, supplies, mercenaries, llama bombs, zeppelin orders (the mission), scoring.
    /// </summary>
    public class GeoScape : Screen
    {
        /// <summary>
        /// Size of a new map in tiles, and how many territories it holds.
        /// </summary>
        public const int MAPWIDTH = 48;
        public const int MAPHEIGHT = 30;
        public const int TERRITORYCOUNT = 14;
        /// <summary>
        /// Capitals lie at least this many tiles apart where the map allows it.
        /// </summary>
        const int CAPITALSPACING = 7;
        const int MAPMARGIN = 2;
        /// <summary>
        /// Shares of the territories that have a research lab or an artillery site.
        /// </summary>
        const double LABCHANCE = 0.4;
        const double ARTYCHANCE = 0.3;

        private Territory[] territories;
        private Player player;
        private int hoverTerritory = -1;
        private int dateMonth;
        private int dateYear;
        private int[,] regions;

        public int currentAssaultTerritory = -1;
        public GeoCamera camera1;
        public HelpSystem helpsystem;

        FilterWindow filterwindow;
        string savefile;
        string modName;
        bool hoverDraw;
        bool hoverDrawTerritory = true;
        bool isDormant;
        bool isLoadedGame;

        ControlMode currentMode;
        CardMode cardMode;
        ZombieMode zombieMode;
        ResearchMode researchMode;
        SupplyMode supplyMode;
        MercsMode mercsMode;
        LLamaMode llamaMode;
        ZeppelinMode zeppelinMode;
        TerritoryScoring territoryScoring;
        /// <summary>
        /// The month's phases in turn; a save keeps the index of the one running.
        /// </summary>
        ControlMode[] phases;
        int loadedPhase;

        public GeoScape(CampaignData data, int victoryPoints, bool[] modifiers)
        {
            transitionOnTime = 0.5f;
            transitionOffTime = 0.3f;
            camera1 = new GeoCamera();
            helpsystem = new HelpSystem();

            if (data == null)
                NewCampaign(victoryPoints, modifiers);
            else
                LoadCampaign(data);

            camera1.SetMapSize(Width, Height);

            filterwindow = new FilterWindow(player, AutosaveGame, null, null);
            filterwindow.SetGeoscape(this);

            cardMode = new CardMode(this, OnCardModeDone);
            zombieMode = new ZombieMode(this, OnZombieModeDone);
            researchMode = new ResearchMode(this, OnResearchModeDone);
            supplyMode = new SupplyMode(this, OnSupplyModeDone);
            mercsMode = new MercsMode(this, OnMercsModeDone);
            llamaMode = new LLamaMode(this, OnLlamaModeDone);
            zeppelinMode = new ZeppelinMode(player, this, OnZeppelinModeDone);
            territoryScoring = new TerritoryScoring(this, OnScoringDone);
            phases = new ControlMode[] { cardMode, zombieMode, researchMode, supplyMode, mercsMode, llamaMode, zeppelinMode, territoryScoring };
            for (int i = 0; i < phases.Length; i++)
                phases[i].SetGeoscape(this);
        }

        public Territory[] Territories { get { return territories; } }
        public Player player1 { get { return player; } }
        public int HoverTerritory { get { return hoverTerritory; } }
        public int DateMonth { get { return dateMonth; } }
        public int DateYear { get { return dateYear; } }
        public int[,] Regions { get { return regions; } }
        /// <summary>
        /// Map size in tiles.
        /// </summary>
        public int Width { get { return regions.GetLength(0); } }
        public int Height { get { return regions.GetLength(1); } }
        /// <summary>
        /// The phase running now.
        /// </summary>
        public ControlMode CurrentMode { get { return currentMode; } }

        #region New and loaded campaigns

        void NewCampaign(int victoryPoints, bool[] modifiers)
        {
            player = new Player(modifiers ?? new bool[Constants.MAXMODIFIERS]);
            player.SetVictoryPoints(victoryPoints);
            if (Constants.profileData != null)
                player.Name = Constants.profileData.name;
            player.cards = player.GenerateCards();
            player.cardIndex = 0;
            player.SetActiveCard(player.cards[0]);
            savefile = string.Format("Campaign {0:yyyy-MM-dd HH.mm.ss}", DateTime.Now);
            GenerateMap();
        }

        /// <summary>
        /// What a save does not hold is rebuilt here: each territory's centre, colour, labs,
        /// artillery and research factor (from its seed), the artillery's volley, the zeppelins'
        /// names and a deck of cards.
        /// </summary>
        void LoadCampaign(CampaignData data)
        {
            isLoadedGame = true;
            player = data.player;
            territories = data.territories;
            regions = data.regions;
            dateMonth = data.dateMonth;
            dateYear = data.dateYear;
            currentAssaultTerritory = data.currentAssaultTerritory;
            loadedPhase = data.currentPhase;
            savefile = data.savefile;
            modName = data.modName;

            player.LoadPlayerData();
            if (player.cards == null || player.cards.Length <= 0)
            {
                player.cards = player.GenerateCards();
                player.cardIndex = 0;
            }
            if (player.ActiveCard == null)
                player.SetActiveCard(player.cards[Math.Min(player.cardIndex, player.cards.Length - 1)]);

            for (int i = 0; i < territories.Length; i++)
            {
                territories[i].Initialize(regions, i);
                territories[i].SetPopulation(territories[i].Population);
                if (territories[i].Neighbors == null)
                    territories[i].SetNeighbors(new int[0]);
                SetupTerritory(territories[i]);
            }
            // The artillery's volley: one shell per artillery site held, as at each capture.
            player.SetMaxBombs(this);

            // A campaign played with a mod goes on with it (loaded as ModManager does).
            if (!string.IsNullOrEmpty(modName) && modName != Constants.loadedModName && Constants.GetManifestDictionary(StorageManager.GetModFullPath(modName)))
            {
                Constants.InitializeVariables();
                Constants.loadedModName = modName;
                Constants.loadedModPath = StorageManager.GetModFullPath(modName);
            }
        }

        /// <summary>
        /// Lays out a new map: capitals spread over it, every tile belonging to the nearest
        /// capital, neighbours where regions touch, and the human base on the territory whose
        /// capital is nearest the middle.
        /// </summary>
        void GenerateMap()
        {
            regions = new int[MAPWIDTH, MAPHEIGHT];
            List<Point> capitals = PlaceCapitals(MAPWIDTH, MAPHEIGHT, TERRITORYCOUNT);
            BuildRegions(regions, capitals);

            territories = new Territory[capitals.Count];
            for (int i = 0; i < territories.Length; i++)
            {
                territories[i] = new Territory(capitals[i], i);
                territories[i].Initialize(regions, i);
                // Nobody's yet (a new Territory's owner is the enum's first value).
                territories[i].SetOwner(Faction.none);
            }
            int[][] neighbors = FindNeighbors(regions, territories.Length);
            for (int i = 0; i < territories.Length; i++)
                territories[i].SetNeighbors(neighbors[i]);

            int baseIndex = 0;
            int bestDistance = int.MaxValue;
            for (int i = 0; i < territories.Length; i++)
            {
                int d = Helpers.GetDistanceSquared(capitals[i].X, capitals[i].Y, MAPWIDTH / 2, MAPHEIGHT / 2);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    baseIndex = i;
                }
            }
            territories[baseIndex].SetHumanBase(true);
            territories[baseIndex].SetOwner(Faction.human);
            // The base offers the first mercenary (the pool puts an offensive one first): with the
            // helicopter alone no city could be cleared of Zed and captured.
            GiveGoodie(baseIndex);

            for (int i = 0; i < territories.Length; i++)
                SetupTerritory(territories[i]);
        }

        /// <summary>
        /// Random capitals inside the margin, each at least CAPITALSPACING tiles from the others;
        /// the spacing shrinks when the map is too crowded for it.
        /// </summary>
        public static List<Point> PlaceCapitals(int width, int height, int count)
        {
            List<Point> capitals = new List<Point>();
            int spacing = CAPITALSPACING;
            int tries = 0;
            while (capitals.Count < count)
            {
                Point p = new Point(Helpers.RandInt(MAPMARGIN, width - MAPMARGIN), Helpers.RandInt(MAPMARGIN, height - MAPMARGIN));
                bool free = true;
                for (int i = 0; i < capitals.Count; i++)
                {
                    if (Helpers.GetDistanceSquared(p.X, p.Y, capitals[i].X, capitals[i].Y) < spacing * spacing)
                    {
                        free = false;
                        break;
                    }
                }
                if (free)
                    capitals.Add(p);
                if (++tries > 500 && spacing > 1)
                {
                    spacing--;
                    tries = 0;
                }
            }
            return capitals;
        }

        /// <summary>
        /// Every tile goes to its nearest capital (the first one on a tie).
        /// </summary>
        public static void BuildRegions(int[,] regions, List<Point> capitals)
        {
            for (int x = 0; x < regions.GetLength(0); x++)
            {
                for (int y = 0; y < regions.GetLength(1); y++)
                {
                    int best = 0;
                    int bestDistance = int.MaxValue;
                    for (int i = 0; i < capitals.Count; i++)
                    {
                        int d = Helpers.GetDistanceSquared(x, y, capitals[i].X, capitals[i].Y);
                        if (d < bestDistance)
                        {
                            bestDistance = d;
                            best = i;
                        }
                    }
                    regions[x, y] = best;
                }
            }
        }

        /// <summary>
        /// For each territory, the territories whose tiles touch its own side by side, in
        /// ascending order.
        /// </summary>
        public static int[][] FindNeighbors(int[,] regions, int territoryCount)
        {
            List<int>[] lists = new List<int>[territoryCount];
            for (int i = 0; i < territoryCount; i++)
                lists[i] = new List<int>();
            for (int x = 0; x < regions.GetLength(0); x++)
            {
                for (int y = 0; y < regions.GetLength(1); y++)
                {
                    int a = regions[x, y];
                    if (x + 1 < regions.GetLength(0))
                        AddNeighbors(lists, a, regions[x + 1, y]);
                    if (y + 1 < regions.GetLength(1))
                        AddNeighbors(lists, a, regions[x, y + 1]);
                }
            }
            int[][] neighbors = new int[territoryCount][];
            for (int i = 0; i < territoryCount; i++)
            {
                lists[i].Sort();
                neighbors[i] = lists[i].ToArray();
            }
            return neighbors;
        }

        static void AddNeighbors(List<int>[] lists, int a, int b)
        {
            if (a == b || a < 0 || b < 0 || a >= lists.Length || b >= lists.Length)
                return;
            if (!lists[a].Contains(b))
                lists[a].Add(b);
            if (!lists[b].Contains(a))
                lists[b].Add(a);
        }

        /// <summary>
        /// Research lab, research factor and artillery site, drawn from the territory's own seed so
        /// that a loaded campaign gets the same ones back (the save does not hold them). The human
        /// base has neither.
        /// </summary>
        void SetupTerritory(Territory territory)
        {
            if (territory.IsHumanBase)
                return;
            Random random = new Random(territory.TerritorySeed);
            if (random.NextDouble() < LABCHANCE)
            {
                int x = Math.Max(0, Math.Min(Width - 1, territory.CapitalPosition.X + random.Next(-1, 2)));
                int y = Math.Max(0, Math.Min(Height - 1, territory.CapitalPosition.Y + 1));
                territory.SetResearchLab(x, y);
                territory.SetResearchFactor(0.5f * random.Next(1, 4));
            }
            if (random.NextDouble() < ARTYCHANCE)
                territory.SetArtyLocation();
        }

        #endregion

        #region Screen

        public override void Initialize()
        {
            ScreenManager.audiomanager.PlayMusic(MusicTypes.geoscape);
            filterwindow.Activate();

            if (!isLoadedGame)
            {
                StartMode(cardMode, new GenericArgs());
                return;
            }

            // A save is made at the zeppelin orders, once a city is chosen, and from the menu in
            // any phase: a loaded campaign goes on in that phase, flying to the chosen city if there is one.
            if (phases[loadedPhase] != zeppelinMode)
            {
                StartMode(phases[loadedPhase], new GenericArgs());
                return;
            }
            StartMode(zeppelinMode, new GenericArgs());
            if (currentAssaultTerritory >= 0 && currentAssaultTerritory < territories.Length && player.Zeppelins.Length > 0)
            {
                AssaultZeppelin zeppelin = player.Zeppelins[0] as AssaultZeppelin;
                if (zeppelin != null)
                    zeppelin.GotoTerritory(currentAssaultTerritory);
            }
        }

        void StartMode(ControlMode mode, GenericArgs e)
        {
            // Set first: a phase with nothing to do hands on to the next one inside Activate.
            currentMode = mode;
            hoverDrawTerritory = true;
            if (mode is GeoControlMode)
                ((GeoControlMode)mode).ClearDarkTiles();
            ShowResearchLlamaButton(mode == zeppelinMode);
            // The event card takes Esc and Enter itself; the top bar (whose Esc opens the menu)
            // steps aside meanwhile.
            filterwindow.HideFilterWindow(mode == cardMode);
            mode.Activate(0, e ?? new GenericArgs());
        }

        void OnCardModeDone(object sender, GenericArgs e)
        {
            StartMode(zombieMode, e);
        }

        void OnZombieModeDone(object sender, GenericArgs e)
        {
            StartMode(researchMode, null);
        }

        void OnResearchModeDone(object sender, EventArgs e)
        {
            StartMode(supplyMode, null);
        }

        void OnSupplyModeDone(object sender, EventArgs e)
        {
            StartMode(mercsMode, null);
        }

        void OnMercsModeDone(object sender, EventArgs e)
        {
            StartMode(llamaMode, null);
        }

        void OnLlamaModeDone(object sender, GenericArgs e)
        {
            StartMode(zeppelinMode, null);
        }

        void OnZeppelinModeDone(object sender, GenericArgs e)
        {
            currentAssaultTerritory = -1;
            StartMode(territoryScoring, null);
        }

        void OnScoringDone(object sender, GenericArgs e)
        {
            StartMode(cardMode, null);
        }

        /// <summary>
        /// Llama bombs bought from the top bar during the zeppelin orders: the llama phase runs
        /// with the bought bombs, then the orders start again.
        /// </summary>
        public void GotoLlamaMode()
        {
            player.ActiveCard.ForceLlama(true);
            StartMode(llamaMode, null);
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            // Back from a mission once the city screen above is gone.
            if (isDormant && ScreenManager != null && ScreenManager.IsTopScreen(this))
                SetDormant(false);
            if (isDormant)
                return;

            camera1.Update(elapsedTime);
            player.Update(elapsedTime);
            for (int i = 0; i < territories.Length; i++)
                territories[i].Update(elapsedTime, hoverDraw && i == hoverTerritory);
            if (currentMode != null)
                currentMode.Update(elapsedTime, 0, null);

            // The bought llamas and the store are offered only until the zeppelin sets off.
            if (currentMode == zeppelinMode && player.Zeppelins.Length > 0 && !player.Zeppelins[0].IsInOrderMode)
                ShowResearchLlamaButton(false);
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (isDormant)
                return;

            filterwindow.UpdateInput(elapsedTime, inputManager);
            helpsystem.UpdateInput(elapsedTime, inputManager, player);
            if (!ScreenManager.IsTopScreen(this))
                return;

            camera1.UpdateInput(elapsedTime, inputManager, Width, Height);
            hoverTerritory = filterwindow.isCurrentlyHovering() || helpsystem.HasHovering() ? -1 : GetTerritoryAt(inputManager.MousePos.X, inputManager.MousePos.Y);

            if (currentMode != null)
                currentMode.UpdateBaseInput(elapsedTime, true, inputManager, inputManager.MousePos.X, inputManager.MousePos.Y, null, 0);
        }

        /// <summary>
        /// The territory under a window pixel, -1 off the map.
        /// </summary>
        public int GetTerritoryAt(int mouseX, int mouseY)
        {
            double worldX, worldY;
            Helpers.GetWorldFromMouse(mouseX, mouseY, out worldX, out worldY);
            return GetTerritoryAtWorld((float)worldX, (float)worldY);
        }

        /// <summary>
        /// The territory at a world point (tiles are centred on multiples of TILESIZE).
        /// </summary>
        public int GetTerritoryAtWorld(float worldX, float worldY)
        {
            if (float.IsNaN(worldX) || float.IsNaN(worldY))
                return -1;
            int x = (int)Math.Round(worldX / Constants.TILESIZE);
            int y = (int)Math.Round(worldY / Constants.TILESIZE);
            if (x < 0 || y < 0 || x >= Width || y >= Height)
                return -1;
            int t = regions[x, y];
            return t >= 0 && t < territories.Length ? t : -1;
        }

        public override void Draw(float elapsedTime)
        {
            if (isDormant)
                return;
            DrawManager drawmanager = ScreenManager.drawmanager;

            drawmanager.Start3D();
            camera1.Apply();
            Gl.glBegin(Gl.GL_QUADS);
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    int t = regions[x, y];
                    if (t < 0 || t >= territories.Length)
                        continue;
                    Color color = territories[t].LandColor;
                    if (hoverDraw)
                        color = Helpers.Lerp(color, Color.White, territories[t].HoverTransition * 0.3f);
                    drawmanager.DrawTile(x * Constants.TILESIZE, y * Constants.TILESIZE, 0f, Sprites.blank, Cardinal.north, color);
                }
            }
            for (int i = 0; i < territories.Length; i++)
                territories[i].Draw3D();
            if (currentMode != null)
                currentMode.Draw3D();
            Gl.glEnd();
            Gl.glBegin(Gl.GL_LINES);
            if (currentMode != null)
                currentMode.DrawLines();
            Gl.glEnd();

            drawmanager.Start2D();
            for (int i = 0; i < territories.Length; i++)
                territories[i].Draw();
            if (hoverDraw)
            {
                for (int i = 0; i < territories.Length; i++)
                    territories[i].DrawNameTag(false);
                if (hoverDrawTerritory && hoverTerritory >= 0)
                {
                    territories[hoverTerritory].DrawInfoBox();
                    territories[hoverTerritory].DrawGoodieInfo();
                }
            }
            if (currentMode != null)
                currentMode.Draw(elapsedTime);

            filterwindow.Draw(CityScape.CityScapeState.viewingMap);
            drawmanager.DrawSupplies(player.DisplaySupplies);
            if (player.MilestoneFlag(MilestoneTypes.VM_Research))
                filterwindow.DrawScientistsRescued(player.Scientists);
            string date = string.Format("{0} {1}", Helpers.GetMonthName(dateMonth).ToUpper(), dateYear + Constants.START_YEAR);
            drawmanager.DrawString(Assets.Fonts.accid027, date, new Vector2(Constants.optionsData.VideoWidth / 2, 18), Color.White, 0, TextAlign.CenterCenter, 0.8f);
            helpsystem.Draw();
        }

        public override void PositionMenuItems()
        {
            filterwindow.PositionMenuItems();
            if (currentMode != null)
                currentMode.PositionMenuItems();
        }

        #endregion

        #region Members the phases call

        public void SetHoverDraw(bool value)
        {
            hoverDraw = value;
        }

        public void SetHoverDrawTerritory(bool value)
        {
            hoverDrawTerritory = value;
        }

        public void ShowResearchLlamaButton(bool value)
        {
            filterwindow.researchButtonAvailable = value;
            filterwindow.llamaButtonAvailable = value;
        }

        /// <summary>
        /// One month on; after December the year goes on.
        /// </summary>
        public void TimeAdvance()
        {
            dateMonth++;
            if (dateMonth > 11)
            {
                dateMonth = 0;
                dateYear++;
            }
        }

        /// <summary>
        /// The next mercenary of the pool waits in the territory to be hired (MercsScreen), unless
        /// one already does or the pool is empty.
        /// </summary>
        public void GiveGoodie(int territoryIndex)
        {
            if (territoryIndex < 0 || territoryIndex >= territories.Length)
                return;
            if (territories[territoryIndex].goodie1 != null || !player.IsGoodieAvailable())
                return;
            Goodie goodie = player.GetRandomGoodie();
            goodie.originTerritory = territoryIndex;
            territories[territoryIndex].SetGoodie(goodie);
        }

        /// <summary>
        /// Dormant while a mission runs: no drawing, no input. Waking up after the mission zooms
        /// back out; a captured city offers the next mercenary and its artillery site joins the
        /// artillery squad (as the engineering zeppelin's capture does).
        /// </summary>
        public void SetDormant(bool value)
        {
            bool wasDormant = isDormant;
            isDormant = value;
            filterwindow.HideFilterWindow(value);
            if (!wasDormant || value)
                return;

            ScreenManager.audiomanager.PlayMusic(MusicTypes.geoscape);
            camera1.ChoreoMoveTo(Width / 2 * Constants.TILESIZE, Height / 2 * Constants.TILESIZE, 0.7f, 1f, false);
            if (currentAssaultTerritory >= 0 && currentAssaultTerritory < territories.Length && territories[currentAssaultTerritory].Owner == Faction.human)
            {
                GiveGoodie(currentAssaultTerritory);
                player.SetMaxBombs(this);
            }
        }

        public void SetModName(string modName)
        {
            this.modName = modName;
        }

        #endregion

        #region Saving

        public CampaignData GetCampaignData()
        {
            CampaignData data = new CampaignData();
            data.modName = modName;
            data.savefile = savefile;
            data.dateMonth = dateMonth;
            data.dateYear = dateYear;
            data.territories = territories;
            data.regions = regions;
            data.player = player;
            data.currentAssaultTerritory = currentAssaultTerritory;
            data.currentPhase = Math.Max(0, Array.IndexOf(phases, currentMode));
            return data;
        }

        public void AutosaveGame(object sender, EventArgs e)
        {
            if (Constants.profileData == null)
                return;
            StorageManager.SaveCampaignData(GetCampaignData(), Constants.profileData.name);
        }

        #endregion
    }
}
