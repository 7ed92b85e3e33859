using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Landmine squad: in planning mines are laid on free tiles, up to the squad's count; in
    /// action a mine goes off under the first Zed that steps on it, killing everyone next to it.
    /// </summary>
    class LandmineMode : ControlMode
    {
        private int maxMines;
        private List<Point> mines = new List<Point>();
        private List<Point> savedMines;

        public void AddMaxMines(int amount)
        {
            maxMines += amount;
        }

        public LandmineMode()
            : base()
        {
            name = Resources.landmine;
            modeColor = new Color(255, 200, 0);
            buttonColor = modeColor;
            modeType = ModeType.Fortification;
            associatedGoodie = new GdLandmine();
            hovertipDescription = "Explosive unit. Left-click on streets to lay mines.\n\nA mine goes off when Zed step on it.";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Mine Count", 1f, new string[] { "Extra mines per", "mission." }, null, new string[] { "Left-click to upgrade", "mine count." }, "x"),
            };
        }

        public int MaxMines { get { return (int)(maxMines * upgradeables[0].GetCurrentValue()); } }
        public List<Point> Mines { get { return mines; } }

        public override void Reset()
        {
            base.Reset();
            mines.Clear();
        }

        public override void OnSavePositions() { savedMines = new List<Point>(mines); }
        public override void OnRestorePositions() { if (savedMines != null) mines = new List<Point>(savedMines); }
        public override void OnClearSavePositions() { savedMines = null; }

        public override Point[] GetOccupiedTiles() { return mines.ToArray(); }
        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }
        public override bool isPlaced() { return mines.Count > 0; }

        public override string ReadyForAction()
        {
            if (!isAvailable || mines.Count > 0)
                return null;
            return "Landmines";
        }

        public override bool isCurrentlyPlacing()
        {
            return IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning;
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }

        protected override void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (!inputManager.OnSelectPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            bool[,] occupied = OwnerBox.GetOccupiedTiles(null);
            if (!world.PositionIsFree(cursorX, cursorY) || occupied[cursorX, cursorY] || mines.Count >= MaxMines)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            mines.Add(new Point(cursorX, cursorY));
            Assets.screenManager.audiomanager.PlaySound("click");
            if (mines.Count >= MaxMines)
                OwnerBox.DeselectAll(PlayerIndex);
        }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                for (int i = mines.Count - 1; i >= 0; i--)
                {
                    if (world.zombietile[mines[i].X, mines[i].Y].maxIndex <= 0)
                        continue;
                    Point mine = mines[i];
                    mines.RemoveAt(i);
                    Assets.screenManager.particlemanager.DoBombExplosion(mine.X * Constants.TILESIZE, mine.Y * Constants.TILESIZE, 2);
                    Assets.screenManager.audiomanager.PlaySound("explosion");
                    missionKills += world.Detonate(mine.X, mine.Y, Helpers.Get5x5Circle, 10);
                    world.decalmanager.AddCrater(mine.X, mine.Y);
                }
            }
            base.Update(elapsedTime, gameTime, world);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < mines.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(4, mines[i].X * Constants.TILESIZE, mines[i].Y * Constants.TILESIZE, 0, 1, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline(string.Format("Left-click to lay a mine ({0} left)", MaxMines - mines.Count), ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (mines.Count > 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
        }
    }
}
