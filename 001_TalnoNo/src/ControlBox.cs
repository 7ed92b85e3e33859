using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The mission's bottom control bar: holds the squads' mode buttons, knows which mode each
    /// player has selected and which tiles the placed units cover. A click on a button (or its
    /// number key) selects the squad; the selected squad takes the player's input on the map.
    /// </summary>
    public class ControlBox
    {
        const int BUTTONSPACING = 112;
        const float BARTIME = 0.5f;
        const int MAPHOVERDISTANCE = 24;

        private CityScape ownerCity;
        private float barTransition;
        private ControlMode[] modes;
        /// <summary>
        /// Per player, the index in modes of the selected squad; -1 for none.
        /// </summary>
        private int[] selected;

        public ControlBox(CityScape city)
        {
            ownerCity = city;
            modes = new ControlMode[0];
            selected = new int[Constants.MAXPLAYERS];
            for (int i = 0; i < selected.Length; i++)
                selected[i] = -1;
        }

        public CityScape OwnerCity { get { return ownerCity; } }
        public float BarTransition { get { return barTransition; } }
        public ControlMode[] Modes { get { return modes; } }

        /// <summary>
        /// Takes the squads for this mission: the available ones whose mission filter fits.
        /// </summary>
        public void SetModes(ControlMode[] playerModes, MissionType missionType, GeoScape geoscape)
        {
            List<ControlMode> list = new List<ControlMode>();
            for (int i = 0; i < playerModes.Length; i++)
            {
                if (!playerModes[i].IsAvailable)
                    continue;
                if (!Helpers.MissionCompare(playerModes[i].missionfilters, missionType))
                    continue;
                list.Add(playerModes[i]);
            }
            if (geoscape != null && geoscape.player1.ActiveCard != null && geoscape.player1.ActiveCard.SuperArty)
                list.Add(new SuperBombMode());
            modes = list.ToArray();
            for (int i = 0; i < modes.Length; i++)
            {
                modes[i].SetOwner(this);
                modes[i].SetGeoscape(geoscape);
                modes[i].hotkeyNumber = i;
            }
            PositionMenuItems();
            for (int i = 0; i < modes.Length; i++)
                modes[i].Initialize();
        }

        public void PositionMenuItems()
        {
            int y = Constants.optionsData.VideoHeight - Constants.BARHEIGHT / 2;
            for (int i = 0; i < modes.Length; i++)
                modes[i].SetPosition(buttonStartX() + i * BUTTONSPACING, y);
        }

        public void DeselectAll(int playerIndex)
        {
            if (playerIndex < 0 || playerIndex >= selected.Length)
                return;
            selected[playerIndex] = -1;
        }

        public void DeselectAll()
        {
            for (int i = 0; i < selected.Length; i++)
                selected[i] = -1;
        }

        public bool isModeActive(ControlMode mode)
        {
            for (int i = 0; i < selected.Length; i++)
            {
                if (selected[i] >= 0 && selected[i] < modes.Length && modes[selected[i]] == mode)
                    return true;
            }
            return false;
        }

        public ControlMode GetSelectedMode(int playerIndex)
        {
            int index = selected[playerIndex];
            return index >= 0 && index < modes.Length ? modes[index] : null;
        }

        /// <summary>
        /// Centre of the first squad button: the buttons sit in the middle of the bar.
        /// </summary>
        public int buttonStartX()
        {
            int total = Math.Max(0, modes.Length - 1) * BUTTONSPACING;
            return Constants.optionsData.VideoWidth / 2 - total / 2;
        }

        /// <summary>
        /// The tiles the squads' placed units cover (landing zone, cannon, mines...), except
        /// extraTiles, the asking squad's own, so it can be put back where it stands.
        /// </summary>
        public bool[,] GetOccupiedTiles(Point[] extraTiles)
        {
            World world = ownerCity.gameworld;
            bool[,] occupied = new bool[world.Width, world.Height];
            for (int i = 0; i < modes.Length; i++)
            {
                Point[] tiles = modes[i].GetOccupiedTiles();
                if (tiles == null)
                    continue;
                for (int j = 0; j < tiles.Length; j++)
                {
                    if (tiles[j] == null || tiles[j].X < 0 || tiles[j].Y < 0 || tiles[j].X >= world.Width || tiles[j].Y >= world.Height)
                        continue;
                    occupied[tiles[j].X, tiles[j].Y] = true;
                }
            }
            if (extraTiles != null)
            {
                for (int j = 0; j < extraTiles.Length; j++)
                {
                    if (extraTiles[j] == null || extraTiles[j].X < 0 || extraTiles[j].Y < 0 || extraTiles[j].X >= world.Width || extraTiles[j].Y >= world.Height)
                        continue;
                    occupied[extraTiles[j].X, extraTiles[j].Y] = false;
                }
            }
            return occupied;
        }

        /// <summary>
        /// Selects the squad for the player (a second select of the same squad deselects it).
        /// Dead and unplaced-in-action squads cannot be selected.
        /// </summary>
        public void SelectMode(int playerIndex, int modeIndex)
        {
            if (modeIndex < 0 || modeIndex >= modes.Length)
                return;
            ControlMode mode = modes[modeIndex];
            if (mode.IsDead)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            if (ownerCity.cityState == CityScape.CityScapeState.planning && !mode.isPlanningMode)
                return;
            if (ownerCity.cityState == CityScape.CityScapeState.action && !mode.isActionMode)
                return;
            int current = selected[playerIndex];
            CancelSelection(playerIndex);
            if (current == modeIndex)
                return;
            selected[playerIndex] = modeIndex;
            GenericArgs args = new GenericArgs();
            args.int01 = modeIndex;
            mode.Activate(playerIndex, args);
        }

        /// <summary>
        /// Drops the player's selection; a squad still being placed gives up the placement.
        /// </summary>
        public void CancelSelection(int playerIndex)
        {
            ControlMode mode = GetSelectedMode(playerIndex);
            if (mode == null)
                return;
            if (mode.isCurrentlyPlacing())
                mode.Deactivate();
            selected[playerIndex] = -1;
        }

        public void Update(float elapsedTime, float gameTime, World world)
        {
            barTransition = Helpers.Clamp(barTransition + Helpers.GetDelta(elapsedTime, BARTIME));
            int mapHovered = GetMapHoveredMode(0);
            for (int i = 0; i < modes.Length; i++)
            {
                modes[i].Update(elapsedTime, gameTime, world);
                bool hovered = modes[i].IsHovering || i == mapHovered;
                modes[i].hoverTransition = Helpers.Clamp(modes[i].hoverTransition + (hovered ? 1 : -1) * Helpers.GetDelta(elapsedTime, 0.2f));
            }
        }

        /// <summary>
        /// The placed squad nearest the player's cursor on the map, within MAPHOVERDISTANCE
        /// pixels; -1 for none (or with the cursor on the bar).
        /// </summary>
        public int GetMapHoveredMode(int playerIndex)
        {
            if (Helpers.MouseOnControlBar(playerIndex))
                return -1;
            Point mouse = Assets.screenManager.inputmanager.GetMousePos(playerIndex);
            int best = -1;
            int bestDistance = MAPHOVERDISTANCE * MAPHOVERDISTANCE;
            for (int i = 0; i < modes.Length; i++)
            {
                int distance = modes[i].GetDistanceTo(mouse.X, mouse.Y);
                if (distance < bestDistance)
                {
                    best = i;
                    bestDistance = distance;
                }
            }
            return best;
        }

        /// <summary>
        /// Bar buttons and number keys select squads; the map input goes to each player's
        /// selected squad at the cursor's tile.
        /// </summary>
        public void UpdateInput(float elapsedTime, InputManager inputManager, World world)
        {
            bool[] numberKeys = { inputManager.Press1, inputManager.Press2, inputManager.Press3, inputManager.Press4, inputManager.Press5, inputManager.Press6, inputManager.Press7, inputManager.Press8, inputManager.Press9 };
            for (int k = 0; k < numberKeys.Length; k++)
            {
                if (numberKeys[k])
                    SelectMode(0, k);
            }

            for (int p = 0; p < inputManager.GetControltypeCount; p++)
            {
                int cursorX, cursorY;
                GetCursorTile(inputManager, p, world, out cursorX, out cursorY);
                int clickedButton = -1;
                int clickedDistance = int.MaxValue;
                // The selection is read once so a squad selected in this frame takes input from
                // the next click on. Where button frames overlap, the nearest button takes the
                // click.
                int active = selected[p];
                for (int i = 0; i < modes.Length; i++)
                {
                    bool handled = modes[i].UpdateBaseInput(elapsedTime, i == active, inputManager, cursorX, cursorY, world, p);
                    int distance = Math.Abs(inputManager.GetMousePos(p).X - modes[i].PositionX);
                    if (handled && inputManager.OnSelectPress(p) && distance < clickedDistance)
                    {
                        clickedButton = i;
                        clickedDistance = distance;
                    }
                }
                // A click on a placed squad on the map selects it, when none is selected.
                if (clickedButton < 0 && active < 0 && inputManager.OnSelectPress(p))
                    clickedButton = GetMapHoveredMode(p);
                if (clickedButton >= 0)
                    SelectMode(p, clickedButton);
            }

            if (inputManager.MouseRightClick && ownerCity.cityState == CityScape.CityScapeState.planning)
            {
                // A right-click on a squad's button takes its placed units back; elsewhere it
                // drops the selection.
                ControlMode cleared = null;
                for (int i = 0; i < modes.Length; i++)
                {
                    if (modes[i].IsHovering && (cleared == null || Math.Abs(inputManager.MousePos.X - modes[i].PositionX) < Math.Abs(inputManager.MousePos.X - cleared.PositionX)))
                        cleared = modes[i];
                }
                CancelSelection(0);
                if (cleared != null)
                    cleared.ClearMode();
            }
            else if (inputManager.PressEsc)
                CancelSelection(0);
        }

        /// <summary>
        /// The tile under the player's cursor, clamped into the map.
        /// </summary>
        public static void GetCursorTile(InputManager inputManager, int player, World world, out int tileX, out int tileY)
        {
            Point mouse = inputManager.GetMousePos(player);
            double worldX, worldY;
            Helpers.GetWorldFromMouse(mouse.X, mouse.Y, out worldX, out worldY);
            if (double.IsNaN(worldX) || double.IsNaN(worldY))
            {
                worldX = 0;
                worldY = 0;
            }
            tileX = Helpers.Clamp((int)Math.Round(worldX / Constants.TILESIZE), 0, world.Width - 1);
            tileY = Helpers.Clamp((int)Math.Round(worldY / Constants.TILESIZE), 0, world.Height - 1);
        }

        public void DrawLines()
        {
            for (int i = 0; i < modes.Length; i++)
                modes[i].DrawLines();
        }

        public void Draw3D(CityScape.CityScapeState cityState)
        {
            for (int i = 0; i < modes.Length; i++)
                modes[i].Draw3D();
        }

        /// <summary>
        /// The bar along the bottom with the squad buttons, and the squads' map markers.
        /// </summary>
        public void Draw(float elapsedTime)
        {
            float offset = Helpers.Lerp(Constants.BARHEIGHT, 0, barTransition);
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(0, Constants.optionsData.VideoHeight - Constants.BARHEIGHT + offset), new Color(0, 0, 0, 200), 0, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoWidth, Constants.BARHEIGHT));
            for (int i = 0; i < modes.Length; i++)
                modes[i].Draw(elapsedTime);
            for (int i = 0; i < modes.Length; i++)
                modes[i].DrawBarButton(offset, i);
            for (int i = 0; i < modes.Length; i++)
                modes[i].DrawNameBadge(0);
        }

        public void DrawMouseCursor(float elapsedTime)
        {
            for (int i = 0; i < modes.Length; i++)
            {
                if (modes[i].IsActive)
                    modes[i].DrawMouseCursor(elapsedTime);
            }
        }

        public void VictoryCleanup()
        {
            DeselectAll();
            for (int i = 0; i < modes.Length; i++)
                modes[i].VictoryCleanup();
        }
    }
}
