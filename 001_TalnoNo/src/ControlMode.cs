/*
 * A base for units and fortifications on the mode bar: each one holds its bar position, owner box
 * and geoscape, squad stats (level, XP, kills, mission count, upgrade points), and draws its bar
 * button, hover tip and name badge. Its virtual methods do nothing by default, and subclasses
 * override them to place, draw and handle input. Per frame, UpdateBaseInput works out hover state
 * and then hands input to the virtual UpdateInput, whose override may call HandleInput to split it
 * by planning or action city state. SetOwner and SetPosition must run before Initialize, hover
 * tests or drawing, since those read ownerBox and positionX/positionY.
 */
using System;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{

    public class ControlMode
    {
        /// <summary>
        /// Raised by Activate every time the mode is selected, after the select sound plays.
        /// </summary>
        public event EventHandler<EventArgs> OnSelect;



        /// <summary>
        /// Used both as the wrap width for the description and as the width of the tip's black text
        /// box.
        /// </summary>
        const int HOVERTIPWIDTH = 256;
        /// <summary>
        /// Added to the wrapped description's height so the box also fits the squad name and level
        /// lines above the description, which starts 44 pixels down.
        /// </summary>
        const int HOVERTIPHEADERHEIGHT = 55;

        /// <summary>
        /// Sets the width of the button shadow and the right edge of the highlight in
        /// DrawBarButton.
        /// </summary>
        const int BARBUTTONWIDTH = 96;
        const int BARBUTTONHEIGHT = 72;

        /// <summary>
        /// Set from outside this class. At 0 or below, the hover circle and name badge are skipped.
        /// Between 0 and 1 it drives the circle's scale and the badge's fade.
        /// </summary>
        public float hoverTransition;
        protected string hovertipDescription;
        /// <summary>
        /// Stays 0 until InitializeHovertip runs with a non-null description, and the tip box is
        /// then only as tall as this value.
        /// </summary>
        int hovertipHeight;

        /// <summary>
        /// The matching property hands out this reference directly.
        /// </summary>
        protected Goodie associatedGoodie;
        public Goodie AssociatedGoodie { get { return associatedGoodie; } }

        GeoScape ownerGeoscape;
        public GeoScape OwnerGeoscape { get { return ownerGeoscape; } }

        ControlBox ownerBox;
        public ControlBox OwnerBox { get { return ownerBox; } }

        protected bool isAvailable = true;
        public bool IsAvailable { get { return isAvailable; } }

        /// <summary>
        /// Is ControlMode a fortification or an action unit. This is a bit mask, and etiher or both bits can be set.
        /// </summary>
        [Flags]
        public enum ModeType
        {
            /// <summary>
            /// Both flags can be set at once, and then isPlanningMode and isActionMode are both
            /// true.
            /// </summary>
            Fortification = 1,
            Useable = 2
        }

        public int BenchTime;
        protected ModeType modeType;
        public ModeType modetype { get { return modeType; } }

        public int hotkeyNumber;

        public void DoDebugKills() {
            missionKills = 126;
        }
        protected int missionKills;
        public int MissionKills { get { return missionKills; } }

        /// <summary>
        /// Returns 1 plus the index of the first milestone the XP is below, or the milestone count
        /// once the last one is reached. With milestones [100, 300, 600]: xp 50 gives 1, xp 150
        /// gives 2, xp 450 gives 3, and xp 600 or more also gives 3.
        /// </summary>
        public int Level {
            get {
                // Checked first so XP at or past the final milestone returns straight away,
                // without the loop.
                if (xp >= Constants.LEVELMILESTONES[Constants.LEVELMILESTONES.Length - 1])
                {
                    return Constants.LEVELMILESTONES.Length;
                }
                for (int i = 0; i < Constants.LEVELMILESTONES.Length; i++)
                {
                    if (xp < Constants.LEVELMILESTONES[i])
                    {
                        return i + 1;
                    }
                }

                // Reached only when the loop finds no milestone above xp, which the check before
                // it has already ruled out for a non-empty table.
                return 1;
            }
        }

        protected int xp;
        public int Xp { get { return xp; } }


        protected MissionType missionFilters = MissionType.scorchedEarth;
        public MissionType missionfilters { get { return missionFilters; } }

        protected int availableUpgradePoints;
        public int AvailableUpgradePoints { get { return availableUpgradePoints; } }



        /// <summary>
        /// Controls which unit gets what upgrades.
        /// </summary>
        protected Upgradeable[] upgradeables;
        /// <summary>
        /// Controls which unit gets what upgrades.
        /// </summary>
        public Upgradeable[] Upgradeables { get { return upgradeables; } }

        /// <summary>
        /// True if the planning mode flag is set.
        /// </summary>
        public bool isPlanningMode { get { return (modeType & ModeType.Fortification) == ModeType.Fortification; } }
        /// <summary>        
        /// True if the action mode flag is set
        /// </summary>
        public bool isActionMode { get { return (modeType & ModeType.Useable) == ModeType.Useable; } }

        /// <summary>
        /// Base colour of the name badge fill, which DrawGenericBadge darkens toward black and
        /// fades in with hoverTransition.
        /// </summary>
        protected Color modeColor;

        int positionX;
        public int PositionX { get { return positionX; } }
        int positionY;
        public int PositionY { get { return positionY; } }

        protected string name;
        public string Name { get { return name; } }

        protected string squadName = "";
        public string SquadName { get { return squadName; } }

        int missionCount;
        public int MissionCount { get { return missionCount; } }

        protected bool isDead;
        public bool IsDead { get { return isDead; } }

        int playerIndex;
        public int PlayerIndex { get { return playerIndex; } }

        /// <summary>
        /// Set by UpdateBaseInput and read by the draw methods. The IsActive property does not read
        /// it, and asks the owner box instead.
        /// </summary>
        bool isActive;
        public bool IsActive
        {
            get
            {
                if (ownerBox == null)
                    return false;
                if (ownerBox.isModeActive(this))
                    return true;
                return false;
            }
        }

        float activateTransition;
        public float ActivateTransition { get { return activateTransition; } }

        /// <summary>
        /// True when any player's cursor is over the button, not only the player whose input is
        /// being handled.
        /// </summary>
        bool isHovering;
        public bool IsHovering { get { return isHovering; } }
        public virtual void OnSavePositions()
        {
        }
        public virtual void OnRestorePositions()
        {
        }
        public virtual void OnClearSavePositions()
        {
        }
        public virtual void OnLostFocus() { }

        protected Color buttonColor;

        /// <summary>
        /// When false, AdvanceMissionCount only counts the mission and grants no upgrade points.
        /// </summary>
        protected bool hasUpgradePoints = true;


        /// <summary>
        /// -1 and the null tile array from GetOccupiedTiles mean the mode occupies nothing until a
        /// subclass overrides them.
        /// </summary>
        public virtual int GetOccupiedBuilding()
        {
            return -1;
        }

        public virtual Point[] GetOccupiedTiles()
        {
            return null;
        }

        /// <summary>
        /// If used to deposit catbirdpoints, this function will allow for updating the ui.
        /// </summary>
        /// <param name="amount"></param>
        public virtual void OnAddCatbirdpoints(int amount)
        {
            return;
        }

        /// <summary>
        /// Some action buttons (such as the ones on Defensive towers) allow the player to take an action.
        /// To make clicking over said actions easier, a larger button blob graphic can be used.
        /// </summary>
        protected ActionButton[] actionButtons;

        /// <summary>
        /// Must run after a subclass sets hovertipDescription. It replaces the text with a copy
        /// wrapped to HOVERTIPWIDTH at scale 0.6, and sets hovertipHeight to the wrapped height
        /// plus the header height.
        /// </summary>
        protected void InitializeHovertip()
        {
            if (hovertipDescription == null)
                return;
            hovertipDescription = Assets.screenManager.drawmanager.StringWrap(hovertipDescription, HOVERTIPWIDTH, Assets.Fonts.share018, .6f);
            hovertipHeight = (int)Assets.screenManager.drawmanager.GetStringHeight(hovertipDescription,Assets.Fonts.share018,.6f);
            hovertipHeight += HOVERTIPHEADERHEIGHT;
        }

        public virtual void VictoryCleanup()
        {
            return;
        }

        public virtual void PositionMenuItems()
        {

        }
        public virtual string ReadyForAction()
        {
            return null;
        }

        /// <summary>
        /// Needs upgradeables to be non-null and upgradeIndex to be within its bounds.
        /// </summary>
        public void SetUpgradeablePoints(int upgradeIndex, int upgradeLevel)
        {
            upgradeables[upgradeIndex].SetCurrentLevel(upgradeLevel);
        }

        public virtual int GetXP(GenericArgs e)
        {
            return 0;
        }
        public virtual string GetXPString()
        {
            return String.Empty;
        }

        public virtual String[] GetUpgradeText()
        {
            return null;
        }
        
        public void SetAvailable(bool value)
        {
            isAvailable = value;
        }

        /// <summary>
        /// Adds the amount with no cap. AdvanceMissionCount is the path that limits points to the
        /// levels still open.
        /// </summary>
        public void AddAvailableUpgradePoints(int amount)
        {
            availableUpgradePoints += amount;
        }

        public void SetOwner(ControlBox controlBox)
        {
            ownerBox = controlBox;
        }


        public void SetGeoscape(GeoScape geoscape)
        {
            ownerGeoscape = geoscape;
        }

        public void SetSquadName(String str)
        {
            squadName = str;
        }
        public void SetMissionCount(int amount)
        {
            missionCount = amount;
        }

        /// <summary>
        /// Clears only kills and the dead flag. XP, mission count and upgrade points are kept, and
        /// subclasses extend this to clear their placement.
        /// </summary>
        public virtual void Reset()
        {
            missionKills = 0;
            isDead = false;
        }

        /// <summary>
        /// playerIndex is 0 until Activate sets it, so ownerBox must already be set or DeselectAll
        /// cannot be reached.
        /// </summary>
        public void OnDeath()
        {
            isDead = true;
            if (playerIndex >= 0)
            {
                ownerBox.DeselectAll(playerIndex);
            }
        }

        //Clear out an already placed action mode.
        public virtual void ClearMode()
        {
            // Does nothing without an owner box or city, and only works while the city is in
            // planning state.
            if (ownerBox == null)
                return;
            if (ownerBox.OwnerCity == null)
                return;
            if (ownerBox.OwnerCity.cityState != CityScape.CityScapeState.planning)
            {
                return; //Can't do this in action mode.
            }
            // Reset is virtual, so a subclass's override does the actual clearing of its placed
            // mode.
            Assets.screenManager.audiomanager.PlaySound("minedelete");
            Reset();
        }

        /// <summary>
        /// Records which player selected the mode and restarts activateTransition at 0, which
        /// Update then ramps back up.
        /// </summary>
        public virtual void Activate(int player, GenericArgs e)
        {
            playerIndex = player;
            activateTransition = 0.0f;
            Assets.screenManager.audiomanager.PlaySound("clickselect");
            if (OnSelect != null)
                OnSelect(this, new EventArgs());
        }

        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// The mission count always goes up by one. Points are then granted only up to the upgrade
        /// levels still open, and when none are open the stored points are set to 0.
        /// </summary>
        public void AdvanceMissionCount(int howManyUpgradePoints)
        {
            missionCount++;

            if (!hasUpgradePoints)
                return;

            int max = GetRemainingUpgradeablePoints();
            if (max <= 0)
            {
                availableUpgradePoints = 0;
                return;
            }
            // Example: with 3 open levels and howManyUpgradePoints 5, only 3 points are added.
            availableUpgradePoints += Math.Min(howManyUpgradePoints, max);
        }

        public void SetXP(int amount)
        {
            xp = amount;
        }

        /// <summary>
        /// Sums MaxLevel minus CurrentLevel over upgrades below their max. Levels 1/3 and 3/3 give
        /// 2, and a null array gives 0.
        /// </summary>
        int GetRemainingUpgradeablePoints()
        {
            if (upgradeables == null)
                return 0;
            int total = 0;
            for (int i = 0; i < upgradeables.Length; i++)
            {
                if (upgradeables[i].CurrentLevel < upgradeables[i].MaxLevel)
                {
                    total += (upgradeables[i].MaxLevel - upgradeables[i].CurrentLevel);
                }
            }
            return total;
        }

        /// <summary>
        /// What action modes are going to be available in action mode as buttons. See ActionMode class
        /// for more info.
        /// </summary>
        public void Initialize()
        {
            if (actionButtons == null || actionButtons.Length <= 0)
                return;
            // Action buttons are laid out leftward from 80 pixels left of the box's button start,
            // on the mode's own row, each one Constants.ACTIONBUTTONGAP further left than the one
            // before.
            int x = ownerBox.buttonStartX() - 80;
            int y = positionY;
            for (int i = 0; i < actionButtons.Length; i++)
            {
                actionButtons[i].SetPosition(x, y);
                x -= Constants.ACTIONBUTTONGAP;
            }
        }

        public virtual bool isCurrentlyPlacing()
        {
            return false;
        }
        public virtual void BuildingDestroyed(int buildingIndex)
        {
            //Optional overrideable function for what to do if all of the building's tiles are destroyed.
            return;
        }
        public virtual bool isPlaced()
        {
            return false;
        }

        /// <summary>
        /// When overridden to return false, hover tests report no hover and DrawBarButton keeps the
        /// full dark overlay on the button.
        /// </summary>
        protected virtual bool isBarButtonClickable()
        {
            return true;
        }

        public void SetPosition(int x, int y)
        {
            positionX = x;
            positionY = y;
        }

        /// <summary>
        /// Advances activateTransition toward its clamped maximum after Activate resets it.
        /// DrawBarButton treats 1 as fully faded in.
        /// </summary>
        public virtual void Update(float elapsedTime,float gameTime, World world)
        {
            activateTransition = Helpers.Clamp(activateTransition + Helpers.GetDelta(elapsedTime, 0.15f));
        }

        /// <summary>
        /// Hit test for a single player's cursor against a box the size of the modeframe sprite,
        /// centred on the mode's position.
        /// </summary>
        bool PlayerHoveringOverButton(InputManager inputManager, int index)
        {
            int mouseX, mouseY;
            mouseX = inputManager.GetMousePos(index).X;
            mouseY = inputManager.GetMousePos(index).Y;

            // Strict comparisons, so a cursor exactly on the frame edge does not count. For a
            // 96-wide frame at x 200, only x from 153 to 247 hits.
            if (mouseX > positionX - (Sprites.menu.modeframe.rectangle.Width / 2) && mouseX < positionX + (Sprites.menu.modeframe.rectangle.Width / 2) &&
                mouseY > positionY - (Sprites.menu.modeframe.rectangle.Height / 2) && mouseY < positionY + (Sprites.menu.modeframe.rectangle.Height / 2))
            {          
                //Check for bar.
                if (isBarButtonClickable() == false)
                    return false;
                return true;
                
            }
            return false;
        }

        /// <summary>
        /// Same test as PlayerHoveringOverButton, repeated for each control type, and it stops at
        /// the first cursor that hits.
        /// </summary>
        bool AnyoneHoveringOverButton(InputManager inputManager)
        {
            for (int i = 0; i < Assets.screenManager.inputmanager.GetControltypeCount; i++)
            {
                int mouseX, mouseY;
                mouseX = inputManager.GetMousePos(i).X;
                mouseY = inputManager.GetMousePos(i).Y;

                if (mouseX > positionX - (Sprites.menu.modeframe.rectangle.Width / 2) && mouseX < positionX + (Sprites.menu.modeframe.rectangle.Width / 2) &&
                    mouseY > positionY - (Sprites.menu.modeframe.rectangle.Height / 2) && mouseY < positionY + (Sprites.menu.modeframe.rectangle.Height / 2))
                {
                    if (isBarButtonClickable() == false)
                        return false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This function should be called if the control mode is active, and allows the control mode to accept input.
        /// </summary>
        /// <param name="elapsedTime"></param>
        /// <param name="active"></param>
        /// <param name="inputManager"></param>
        /// <param name="cursorX"></param>
        /// <param name="cursorY"></param>
        /// <param name="world"></param>
        public bool UpdateBaseInput(float elapsedTime, bool active, InputManager inputManager, int cursorX, int cursorY, World world, int index)
        {
            bool handled = false;
            // handled reflects only this player's cursor and is returned even when the mode is
            // inactive, so callers can treat the click as taken by the bar.
            handled = PlayerHoveringOverButton(inputManager, index);
            isHovering = AnyoneHoveringOverButton(inputManager);
            // An inactive mode updates hover state but does no further input work.
            if (!active)//Only takes input from modes considered active.
            {
                isActive = false;
                return handled;                
            }
            isActive = true;
            // Action buttons take input only in action state, and only for the active mode.
            if (actionButtons != null && ownerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                //Update these actionbuttons.

                for (int i = 0; i < actionButtons.Length; i++)
                {
                    actionButtons[i].UpdateBaseInput(inputManager);
                }
            }
            // Runs after the action buttons have had their input for this frame.
            UpdateInput(elapsedTime, inputManager, cursorX, cursorY, world);
            return handled;
        }

        protected virtual void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
        }
        /// <summary>
        /// Subclasses call this from UpdateInput to send input to the planning or action handler.
        /// Any other city state gets no input.
        /// </summary>
        protected void HandleInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (ownerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
            {
                UpdateInputPlanning(elapsedTime, inputManager, cursorX, cursorY, world);
            }
            else if (ownerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                UpdateInputAction(elapsedTime, inputManager, cursorX, cursorY, world);
            }
        }


        protected virtual void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            return;
        }

        protected virtual void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            return;
        }

        /// <summary>
        /// Use this override if you have to draw 3D-style metamodes (usually the icosahedron panels for a fortification.)
        /// Models will only be drawn if OwnerBox.OwnerCity.cityState == CityScapeState.Planning.
        /// </summary>
        public virtual void Draw3D()
        {
            return;
        }

        public virtual void DrawLines()
        {
            return;
        }
        public virtual void Draw(float elapsedTime)
        {
            return;
        }

        /// <summary>
        /// The largest int by default, which sorts after any real distance.
        /// </summary>
        public virtual int GetDistanceTo(int x, int y)
        {
            return Int32.MaxValue;
        }

        /// <summary>
        /// Shows hotkeyNumber as 1-based. An active mode gets yellow text on a solid black circle,
        /// an inactive one white text on a 160-alpha shadow.
        /// </summary>
        public virtual void DrawSquadHotkey(Vector2 position)
        {
            string hotkeyString = String.Format("{0}", hotkeyNumber + 1);
            Color fontColor = isActive ? new Color(255, 220, 0) : Color.White;
            Color shadowColor = isActive ? Color.Black : new Color(0, 0, 0, 160);
            //Background circle
            Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position + new Vector2(0, 4), shadowColor, 0.0f, .9f);
            //Text
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, hotkeyString, position, fontColor, 0f, TextAlign.CenterCenter, .8f);
        }


        /// <summary>
        /// Draws in layers: frame, coloured button (grey when dead), shadow, highlight, fade
        /// overlay, action buttons, icon, skull, and last the hover tip so it sits on top.
        /// </summary>
        public virtual void DrawBarButton(float offset, int itemIndex)
        {
            //Frame drawing
            Assets.screenManager.drawmanager.Draw(Sprites.menu.modeframe,
                new Vector2(this.PositionX, this.PositionY + offset), Color.White, 0f, 1.0f);

            //The button icon. (Tablet, cybit, etc.)
            Assets.screenManager.drawmanager.Draw(Sprites.menu.modebutton,
                new Vector2(this.PositionX, this.PositionY + offset), !isDead ? buttonColor : Constants.UI_DISABLEDBUTTONCOLOR, 0f, 1.0f);

            //Shadow and highlight.
            int shadowWidth = BARBUTTONWIDTH;
            int shadowHeight = 48;
            // The shadow's bottom-left corner is anchored to the left edge of the button, using a
            // fixed shadow height of 48.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.buttonShadow,
                new Vector2(this.PositionX - (shadowWidth / 2), this.PositionY + (shadowHeight / 2) - 1+ offset), new Color(0, 0, 0, 128), 0f, 1.0f,
                TextAlign.leftBottom, new Vector2(0, 0));
            
            Assets.screenManager.drawmanager.Draw(Sprites.menu.buttonHighlight,
                new Vector2(this.PositionX + (BARBUTTONWIDTH / 2), this.PositionY - ( shadowHeight / 2) + 1 + offset), new Color(255, 255, 255), 0f, 1.0f,
                TextAlign.RightTop, new Vector2(0, 0));
            
            // The overlay goes from alpha 160 at transition 0 to clear at 1. A non-clickable
            // button keeps transition forced to 0, so it stays fully dimmed.
            if (activateTransition < 1.0f || !isBarButtonClickable())
            {
                float transition = isBarButtonClickable() ? activateTransition : 0f;

                Color activeColor = Helpers.Lerp(new Color(0, 0, 0, 160), new Color(0, 0, 0, 0), transition);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.modebutton, new Vector2(this.PositionX, this.PositionY + offset),
                    activeColor, 0f, 1.0f);
            }

            //Draw the icon for the action unit if in action mode (or planning.)
            if (isActive && actionButtons != null && ownerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                // Drawn only for the active mode while the city is in action state, which matches
                // where UpdateBaseInput gives them input.
                for (int i = 0; i < actionButtons.Length; i++)
                {
                    actionButtons[i].Draw();
                }
            }

            //This is overwritten for some things, such as creeper, but the default is to load button.xxx, where xxx is the name of the mode.
            DrawButtonIcon(offset);

            if (isDead)
            {
                //Dead!
                Assets.screenManager.drawmanager.Draw(Sprites.menu.skull,
                    new Vector2(this.positionX - 36, this.positionY - 11 + offset), Color.White, 0f, 1.0f);
            }

            // The tip is drawn last so it is not covered by the button's own layers.
            if (isHovering)
            {
                DrawHoverTip(itemIndex);
            }
        }

        /// <summary>
        /// Draws three nested boxes (a glow border 320 wide, a grey frame 260 wide, and a black box
        /// 256 wide) holding the squad name, 1-based hotkey, level line and wrapped description.
        /// </summary>
        protected void DrawHoverTip(int itemIndex)
        {
            if (!this.isHovering)
            {
                return;
            }

            int squadNameLength = (int)Assets.screenManager.drawmanager.GetStringWidth(squadName, Assets.Fonts.share018,.6f);
            squadNameLength = Math.Max(squadNameLength, 85);
            
            // The tip sits 20 pixels above the top of the bar, so a taller description pushes the
            // box further up.
            Vector2 tipPosition = new Vector2(positionX - 48, positionY - (Constants.BARHEIGHT / 2) - (hovertipHeight) -20);
            //Highlight around it is black - more of a border.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, tipPosition+new Vector2(-32,-32), Color.Black, 0f, new Vector2(0,0), new Vector2(320,hovertipHeight+64));
            //Next is a like grayish box.
            Assets.screenManager.drawmanager.Draw(Sprites.blank, tipPosition + new Vector2(-2, -2), new Color(212, 212, 212), 0f, new Vector2(0,0), new Vector2(260, hovertipHeight + 4));         
            //Finally is a black box, which has the text.
            Assets.screenManager.drawmanager.Draw(Sprites.blank, tipPosition, Color.Black, 0f, new Vector2(0, 0), new Vector2(256, hovertipHeight));

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, squadName, tipPosition + new Vector2(5, 1), new Color(255, 200, 0), 0f, TextAlign.leftTop, .6f);

            string squadNum = String.Format("hotkey: [{0}]", itemIndex + 1);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, squadNum, tipPosition + new Vector2(254, 18), new Color(128, 128, 128), 0f, TextAlign.RightTop, .6f);




            // Level is recomputed from xp each time the tip is drawn.
            string squadLevel = String.Format("Level {0} {1}", Level, name);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, squadLevel, tipPosition + new Vector2(5, 18), new Color(160, 125, 0), 0f, TextAlign.leftTop, .6f);

            //Regular text...
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, hovertipDescription, tipPosition + new Vector2(5, 44), new Color(224, 224, 224), 0f, TextAlign.leftTop, .6f);
        }


        //Draw the little arrow graphic...
        public void DrawButtonUnplacedIcon()
        {
            // Shown only in planning state, and only once the bar has finished sliding in. Pulse
            // makes the arrow bob above the button.
            if (ownerBox.OwnerCity.cityState != CityScape.CityScapeState.planning)
                return;//Don't need arrow.
            if (ownerBox.BarTransition < 1.0f)//Not at the right position yet.
                return;
            Vector2 pos = new Vector2(positionX, positionY - 37);
            pos.Y += Helpers.Pulse(3, 2f);
            Assets.screenManager.drawmanager.DrawArrowCircle(pos, 1.57f);
        }
        /// <summary>
        /// Checkmark placed left of and above the base point, moved down by the given offset. It is
        /// drawn only in planning state.
        /// </summary>
        protected void DrawButtonPlacedIcon(float baseX, float baseY, float offset)
        {
            //If already make a mode for this mode type, draw a yellow checkmark.
            if (ownerBox.OwnerCity.cityState != CityScape.CityScapeState.planning)
                return;
            Vector2 checkPosition = new Vector2(baseX - 40, baseY - 16);
            //This slide maneuver is just to the checkmark icon is as close to the center of the mode icon as possible.
            checkPosition.Y += offset;
            Assets.screenManager.drawmanager.Draw(Sprites.menu.checkmark, checkPosition, new Color(255, 200, 0), 0f, 1.0f);
        }


        /// <summary>
        /// Every coordinate is -1 by default, which DrawHoverCircle treats as having no world
        /// position.
        /// </summary>
        public virtual void GetPosition(out float x, out float y, out float z)
        {
            x = -1;
            y = -1;
            z = -1;
        }

        /// <summary>
        /// If hoverTransition is greater than 0, and player is not active, this mode's location will get a special 
        /// highlight around it on screen to make it easier to see.
        /// </summary>
        public virtual void DrawHoverCircle()
        {
            if (hoverTransition <= 0.0f)
                return;

            if (IsActive)
                return; //Don't need to hover if active already.

            float x, y, z;
            GetPosition(out x, out y, out z);
            // A negative coordinate means the mode has no world position, so the base class never
            // draws a circle.
            if (x < 0 || y < 0 || z < 0)
            {
                return;
            }

            Vector2 position = Helpers.GetCoordsFromWorld(x, y, z, true);

            // The circle shrinks from scale 1.5 to 0.7 as hoverTransition rises from 0 to 1, and
            // spins backward with the world timer.
            float scale = Helpers.Lerp(1.5f, 0.7f, hoverTransition);
            
            Assets.screenManager.drawmanager.Draw(Sprites.menu.hoverCircle,
                position, new Color(255, 255, 255, 255), Constants.worldTimer * -0.5f, scale, BlendMode.Add);  
        }

        public virtual void DrawButtonIcon(float offset){
            

        }

        public virtual void DrawMouseCursor(float elapsedTime)
        {
        }

        /// <summary>
        /// Shown only for inactive modes being hovered. It is placed 33 pixels below the given
        /// player's cursor, with mission stars 31 pixels below the badge.
        /// </summary>
        public virtual void DrawNameBadge(int playerIndex)
        {
            if (isActive) //If the mode is selected, don't need a popup.
                return;
            if (hoverTransition <= 0.0f)
                return;//Only display this if the mouse is hovering over the planning mode.

            //Need mouse position for this player....

            Point p = Assets.screenManager.inputmanager.GetMousePos(playerIndex);
            Vector2 mousePos = new Vector2((int)p.X, (int)p.Y);
            mousePos.Y += 33;
            DrawGenericBadge(mousePos, squadName, 0.6f);

            Assets.screenManager.drawmanager.DrawMissionStars(mousePos + new Vector2(0, 31), missionCount, Color.White, true);
        }

        /// <summary>
        /// Does nothing for null or empty text. Everything except the label's darkening fades with
        /// hoverTransition.
        /// </summary>
        void DrawGenericBadge(Vector2 basePosition, string text, float darkenAmount)
        {
            if (text == null || text.Length <= 0)
                return;
            //Text badge with name of unit.
            float textScale = .6f;
            Assets.Fonts font = Assets.Fonts.share018;
            float textWidth = Assets.screenManager.drawmanager.GetStringWidth(text, font, textScale);
            // Centres the text on basePosition, then moves it 7 pixels right.
            basePosition.X -= textWidth / 2f;
            basePosition.X += 7f;
            // With darkenAmount 0.6 the label is 60% of the way from modeColor to black. Its alpha
            // is hoverTransition scaled to 0–255.
            Color labelColor = Helpers.Lerp(modeColor, Color.Black, darkenAmount);
            labelColor.A = (byte)Helpers.Lerp(0f, 255f, hoverTransition);
            Color textColor = Helpers.fadeColor(Color.White, hoverTransition);

            int sizeX = 32;
            Color shadowColor = Helpers.fadeColor(Color.Black, hoverTransition);
            // The glow is padded by sizeX on all sides of the 1-pixel white border box drawn next.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, basePosition+new Vector2(-3,-1) + new Vector2(-sizeX / 2, -sizeX / 2), shadowColor, 0f, new Vector2(0, 0), new Vector2(textWidth+ 6+ sizeX, 22 + sizeX));

            Assets.screenManager.drawmanager.Draw(Sprites.blank, basePosition + new Vector2(-3, -1), textColor, 0f, new Vector2(0, 0), new Vector2(textWidth + 6, 22));
            Assets.screenManager.drawmanager.Draw(Sprites.blank, basePosition + new Vector2(-2, 0), labelColor, 0f, new Vector2(0, 0), new Vector2(textWidth + 4, 20));
            Assets.screenManager.drawmanager.DrawString(font, text, basePosition + new Vector2(0, -2), textColor, 0f, TextAlign.leftTop, textScale);
        }
    }
}
