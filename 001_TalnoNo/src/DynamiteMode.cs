/*
 * A placeable squad whose charges are stored as points during planning and all go off together in
 * the action phase. Detonate is reached from the Detonate action button or from a click during
 * action input. Each charge makes an explosion effect, damages a 5x5 circle through the world,
 * adds the kills to missionKills and leaves a crater. After that the charges are cleared and the
 * squad is deselected. Bought charges raise maxCount through AddMaxDynamite.
 */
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
    class DynamiteMode : PlacementMode
    {
        const int DYNAMITEDAMAGE = 100;

        public void AddMaxDynamite(int amount)
        {
            maxCount += amount;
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
            readyName = "Dynamite";
            helpline = "Left-click to set a charge ({0} left)";
            // Charges may go on occupied tiles, not only on free ones.
            freeTilesOnly = false;
            InitializeHovertip();
            ActionButton button = new ActionButton(new string[] { "Detonate", "Blow all the charges." }, "D");
            // The button's Selected event goes to OnDetonate, which detonates in the owning city's
            // world.
            button.Selected += new EventHandler<EventArgs>(OnDetonate);
            button.SetSprite(Sprites.menu.bombIcon);
            actionButtons = new ActionButton[] { button };
            upgradeables = new Upgradeable[] {
                new Upgradeable("Charge Count", 1f, new string[] { "Extra charges per", "mission." }, null, new string[] { "Left-click to upgrade", "charge count." }, "x"),
            };
        }

        /// <summary>
        /// Experience for this squad is the kill count that Detonate gathers.
        /// </summary>
        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }

        void OnDetonate(object sender, EventArgs e)
        {
            Detonate(OwnerBox.OwnerCity.gameworld);
        }

        /// <summary>
        /// Sets off every charge; the kills count for the squad.
        /// </summary>
        public void Detonate(World world)
        {
            // Nothing happens when no charges are set or outside the action phase, so a press
            // during planning keeps the charges.
            if (points.Count <= 0 || OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.action)
                return;
            for (int i = 0; i < points.Count; i++)
            {
                Assets.screenManager.particlemanager.DoBombExplosion(points[i].X * Constants.TILESIZE, points[i].Y * Constants.TILESIZE, 4);
                // world.Detonate returns a count that is added to missionKills. Each charge uses
                // the 5x5 circle shape and DYNAMITEDAMAGE.
                missionKills += world.Detonate(points[i].X, points[i].Y, Helpers.Get5x5Circle, DYNAMITEDAMAGE);
                world.decalmanager.AddCrater(points[i].X, points[i].Y);
            }
            // The sound plays once after the loop, however many charges went off.
            Assets.screenManager.audiomanager.PlaySound("explosion");
            // Clearing the points makes any later press stop at the empty-charges guard above.
            points.Clear();
            if (actionButtons != null) actionButtons[0].SetActive(false);
            OwnerBox.DeselectAll(PlayerIndex);
        }

        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // A click detonates only when it is off the control bar and the filter window is
            // closed.
            if (inputManager.ActionPress(PlayerIndex) && !Helpers.MouseOnControlBar(PlayerIndex) && !OwnerBox.OwnerCity.filterwindow.isActive)
                Detonate(world);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < points.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(5, points[i].X * Constants.TILESIZE, points[i].Y * Constants.TILESIZE, 0, 3, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            base.Draw(elapsedTime);
            // The hint shows only while charges remain and the city is outside planning.
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.planning && points.Count > 0)
                Assets.screenManager.drawmanager.DrawHelpline("Left-click to detonate", ActivateTransition);
        }
    }
}
