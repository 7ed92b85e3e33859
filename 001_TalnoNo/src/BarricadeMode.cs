using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Barricade squad: in planning walls are put on free tiles, up to the squad's count. A wall
    /// blocks its tile for everyone, so Zed have to go round it.
    /// </summary>
    class BarricadeMode : ControlMode
    {
        private int maxBarricade;
        private List<Point> barricades = new List<Point>();
        private List<Point> savedBarricades;

        public void AddMaxBarricade(int amount)
        {
            maxBarricade += amount;
        }

        public BarricadeMode()
            : base()
        {
            name = Resources.barricadeName;
            modeColor = new Color(160, 120, 80);
            buttonColor = modeColor;
            modeType = ModeType.Fortification;
            associatedGoodie = new GdBarricade();
            hovertipDescription = "Defensive unit. Left-click on streets to build walls.\n\nNobody gets through a wall.";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Wall Count", 1f, new string[] { "Extra walls per", "mission." }, null, new string[] { "Left-click to upgrade", "wall count." }, "x"),
            };
        }

        public int MaxBarricades { get { return (int)(maxBarricade * upgradeables[0].GetCurrentValue()); } }
        public List<Point> Barricades { get { return barricades; } }

        public override void Reset()
        {
            base.Reset();
            barricades.Clear();
        }

        /// <summary>
        /// Takes the walls down again (a planning-phase clear of the squad).
        /// </summary>
        public override void ClearMode()
        {
            if (OwnerBox != null && OwnerBox.OwnerCity != null && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
            {
                for (int i = 0; i < barricades.Count; i++)
                    OwnerBox.OwnerCity.gameworld.MarkPosition(barricades[i].X, barricades[i].Y, false);
            }
            base.ClearMode();
        }

        public override void OnSavePositions() { savedBarricades = new List<Point>(barricades); }
        public override void OnRestorePositions()
        {
            if (savedBarricades == null) return;
            barricades = new List<Point>(savedBarricades);
            for (int i = 0; i < barricades.Count; i++)
                OwnerBox.OwnerCity.gameworld.MarkPosition(barricades[i].X, barricades[i].Y, true);
        }
        public override void OnClearSavePositions() { savedBarricades = null; }

        public override Point[] GetOccupiedTiles() { return barricades.ToArray(); }
        public override bool isPlaced() { return barricades.Count > 0; }
        public override int GetXP(GenericArgs e) { return e == null ? 0 : e.int01 / 10; }
        public override string GetXPString() { return Resources.xpGeneric; }

        public override string ReadyForAction()
        {
            if (!isAvailable || barricades.Count > 0)
                return null;
            return "Barricades";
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
            if (!world.PositionIsFree(cursorX, cursorY) || occupied[cursorX, cursorY] || barricades.Count >= MaxBarricades)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            barricades.Add(new Point(cursorX, cursorY));
            world.MarkPosition(cursorX, cursorY, true);
            Assets.screenManager.audiomanager.PlaySound("click");
            if (barricades.Count >= MaxBarricades)
                OwnerBox.DeselectAll(PlayerIndex);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < barricades.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(Constants.TILESIZE, barricades[i].X * Constants.TILESIZE, barricades[i].Y * Constants.TILESIZE, 0, 8, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline(string.Format("Left-click to build a wall ({0} left)", MaxBarricades - barricades.Count), ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (barricades.Count > 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
            Assets.screenManager.drawmanager.Draw(Sprites.Barricade.icon, new Vector2(PositionX, PositionY + offset), IsActive ? Color.White : Color.Black, 0, 1);
        }
    }
}
