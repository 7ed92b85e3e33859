using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Dynamite squad: in planning charges are set on tiles (streets or buildings), up to the
    /// squad's count; in action the squad's Detonate button (or a click while it is selected)
    /// sets them all off, wrecking what stands around them.
    /// </summary>
    class DynamiteMode : ControlMode
    {
        const int DYNAMITEDAMAGE = 100;
        private int maxDynamite;
        private List<Point> charges = new List<Point>();
        private List<Point> savedCharges;

        public void AddMaxDynamite(int amount)
        {
            maxDynamite += amount;
        }

        public DynamiteMode()
            : base()
        {
            name = Resources.dynamiteName;
            modeColor = new Color(255, 100, 60);
            buttonColor = modeColor;
            modeType = ModeType.Fortification | ModeType.Useable;
            associatedGoodie = new GdDynamite();
            hovertipDescription = "Explosive unit. Left-click to set charges.\n\nDuring the action phase, press Detonate to blow them all.";
            InitializeHovertip();
            ActionButton button = new ActionButton(new string[] { "Detonate", "Blow all the charges." }, "D");
            button.Selected += new EventHandler<EventArgs>(OnDetonate);
            button.SetSprite(Sprites.menu.bombIcon);
            actionButtons = new ActionButton[] { button };
            upgradeables = new Upgradeable[] {
                new Upgradeable("Charge Count", 1f, new string[] { "Extra charges per", "mission." }, null, new string[] { "Left-click to upgrade", "charge count." }, "x"),
            };
        }

        public int MaxDynamite { get { return (int)(maxDynamite * upgradeables[0].GetCurrentValue()); } }
        public List<Point> Charges { get { return charges; } }

        public override void Reset()
        {
            base.Reset();
            charges.Clear();
        }

        public override void OnSavePositions() { savedCharges = new List<Point>(charges); }
        public override void OnRestorePositions() { if (savedCharges != null) charges = new List<Point>(savedCharges); }
        public override void OnClearSavePositions() { savedCharges = null; }

        public override Point[] GetOccupiedTiles() { return charges.ToArray(); }
        public override bool isPlaced() { return charges.Count > 0; }
        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }

        public override string ReadyForAction()
        {
            if (!isAvailable || charges.Count > 0)
                return null;
            return "Dynamite";
        }

        public override bool isCurrentlyPlacing()
        {
            return IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning;
        }

        void OnDetonate(object sender, EventArgs e)
        {
            Detonate(OwnerBox.OwnerCity.gameworld);
        }

        /// <summary>
        /// Sets off every charge; the kills count for the squad.
        /// </summary>
        public void Detonate(World world)
        {
            if (charges.Count <= 0 || OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.action)
                return;
            for (int i = 0; i < charges.Count; i++)
            {
                Assets.screenManager.particlemanager.DoBombExplosion(charges[i].X * Constants.TILESIZE, charges[i].Y * Constants.TILESIZE, 4);
                missionKills += world.Detonate(charges[i].X, charges[i].Y, Helpers.Get5x5Circle, DYNAMITEDAMAGE);
                world.decalmanager.AddCrater(charges[i].X, charges[i].Y);
            }
            Assets.screenManager.audiomanager.PlaySound("explosion");
            charges.Clear();
            if (actionButtons != null) actionButtons[0].SetActive(false);
            OwnerBox.DeselectAll(PlayerIndex);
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
            if (occupied[cursorX, cursorY] || charges.Count >= MaxDynamite)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            charges.Add(new Point(cursorX, cursorY));
            Assets.screenManager.audiomanager.PlaySound("click");
            if (charges.Count >= MaxDynamite)
                OwnerBox.DeselectAll(PlayerIndex);
        }

        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (inputManager.ActionPress(PlayerIndex) && !Helpers.MouseOnControlBar(PlayerIndex) && !OwnerBox.OwnerCity.filterwindow.isActive)
                Detonate(world);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < charges.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(5, charges[i].X * Constants.TILESIZE, charges[i].Y * Constants.TILESIZE, 0, 3, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            if (!IsActive || Helpers.MouseOnControlBar(PlayerIndex))
                return;
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline(string.Format("Left-click to set a charge ({0} left)", MaxDynamite - charges.Count), ActivateTransition);
            else if (charges.Count > 0)
                Assets.screenManager.drawmanager.DrawHelpline("Left-click to detonate", ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (charges.Count > 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
        }
    }
}
