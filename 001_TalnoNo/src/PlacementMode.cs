/*
 * Lets a squad click tiles during planning to drop up to MaxCount points, which other code reads
 * through Points and GetOccupiedTiles. Each accepted click adds a point and runs the OnPlaced hook
 * for subclasses. When the cap is reached, the squad is deselected. OnSavePositions keeps a copy
 * of the list, OnRestorePositions copies it back, and OnClearSavePositions forgets it. Reset
 * empties only the live list.
 */
using System.Collections.Generic;

namespace TalnoNo
{
    /// <summary>
    /// A squad that in planning puts points on tiles no squad holds, up to its count (the count
    /// times its first upgrade). The points go through the save and restore of positions and are
    /// dropped by a reset.
    /// </summary>
    class PlacementMode : ControlMode
    {
        protected int maxCount;
        protected List<Point> points = new List<Point>();
        protected List<Point> savedPoints;
        /// <summary>
        /// When true, a click also needs world.PositionIsFree; subclasses can clear it so that any
        /// tile not marked in the owner's occupied grid is allowed.
        /// </summary>
        protected bool freeTilesOnly = true;
        protected string readyName, helpline;

        /// <summary>
        /// The cast truncates, so a base of 3 with an upgrade value of 1.5 gives 4, not 4.5.
        /// </summary>
        public int MaxCount { get { return (int)(maxCount * upgradeables[0].GetCurrentValue()); } }
        /// <summary>
        /// The count before upgrades, as the hire set it; the campaign save keeps it.
        /// </summary>
        public int BaseCount { get { return maxCount; } set { maxCount = value; } }
        public List<Point> Points { get { return points; } }

        public override void Reset()
        {
            base.Reset();
            points.Clear();
        }

        public override void OnSavePositions() { savedPoints = new List<Point>(points); }
        /// <summary>
        /// Copies again so clicks after a restore leave the saved list intact for the next restore;
        /// with no save, the current points are kept.
        /// </summary>
        public override void OnRestorePositions() { if (savedPoints != null) points = new List<Point>(savedPoints); }
        public override void OnClearSavePositions() { savedPoints = null; }

        public override Point[] GetOccupiedTiles() { return points.ToArray(); }
        public override bool isPlaced() { return points.Count > 0; }

        public override string ReadyForAction()
        {
            // A squad that is unavailable or already has a point is not reported as waiting to be
            // placed.
            if (!isAvailable || points.Count > 0)
                return null;
            return readyName;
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
            // Refuses the click when the tile is not free (if required), is marked in the owner's
            // occupied grid, or the cap is already reached.
            if ((freeTilesOnly && !world.PositionIsFree(cursorX, cursorY)) || occupied[cursorX, cursorY] || points.Count >= MaxCount)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            points.Add(new Point(cursorX, cursorY));
            OnPlaced(world, cursorX, cursorY);
            Assets.screenManager.audiomanager.PlaySound("click");
            // Reaching the cap deselects the squad, which ends its placing for this player.
            if (points.Count >= MaxCount)
                OwnerBox.DeselectAll(PlayerIndex);
        }

        protected virtual void OnPlaced(World world, int x, int y) { }

        public override void Draw(float elapsedTime)
        {
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline(string.Format(helpline, MaxCount - points.Count), ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (points.Count > 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
        }
    }
}
