/*
 * Stores a base value and a level from 0 to MAXLEVEL, and derives the shown value from both. Each
 * frame UpdateInput advances the pop animation, hit-tests the row and, on a left click, calls
 * BuyLevel. BuyLevel needs an owner set by SetOwnerControlmode that has a spare point. Draw
 * records its horizontal offset, which the next UpdateInput uses so the hit box follows the drawn
 * row. It then paints the name, the value, one star per level, and a tooltip while the row is
 * hovered.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One upgradeable stat of a squad (e.g. the helicopter's load time): its name, base value,
    /// texts and current level, and its row on the upgrade screen. Each level improves the value
    /// by LEVELSTEP of the base: times (unit seconds) get shorter, other stats larger. Clicking
    /// the row spends one of the squad's upgrade points on the next level.
    /// </summary>
    public class Upgradeable
    {
        public const int MAXLEVEL = 3;
        /// <summary>
        /// Seconds shrink and every other unit grows. A 10-second base at level 2 gives 10 × (1 −
        /// 0.4) = 6, and a base of 10 in any other unit gives 10 × 1.4 = 14.
        /// </summary>
        public const float LEVELSTEP = 0.2f;
        const int ROWWIDTH = 360;
        /// <summary>
        /// The row's hit box is centred on uiPosition.Y: with 28 pixels it spans Y − 14 to Y + 14.
        /// </summary>
        const int ROWHEIGHT = 28;
        const float ANIMATIONTIME = 0.4f;

        private string name;
        private float baseValue;
        private string[] description;
        private string[] levelText;
        private string[] clickText;
        private string unit;
        private int currentLevel;
        private ControlMode ownerControlmode;
        private Vector2 uiPosition;
        private bool isHovering;
        /// <summary>
        /// Starts at 1 so a freshly shown row does not pop. DoAnimation sets it to 0 to replay the
        /// pop.
        /// </summary>
        private float animationTransition = 1f;
        private float drawOffset;

        public Upgradeable(string name, float value, string[] description, string[] levelText, string[] clickText, string unit)
        {
            this.name = name;
            this.baseValue = value;
            this.description = description;
            this.levelText = levelText;
            this.clickText = clickText;
            this.unit = unit;
        }

        public string Name { get { return name; } }
        public int CurrentLevel { get { return currentLevel; } }
        public bool IsHovering { get { return isHovering; } }

        public int MaxLevel
        {
            get { return MAXLEVEL; }
        }

        public void SetCurrentLevel(int level)
        {
            // Sets the level directly: no point is spent, no sound plays and the pop does not
            // restart.
            currentLevel = level;
        }

        public float GetCurrentValue()
        {
            // The unit string, compared with Resources.UNIT_SECONDS, decides whether levels
            // subtract or add.
            if (unit == Resources.UNIT_SECONDS)
                return baseValue * (1f - LEVELSTEP * currentLevel);
            return baseValue * (1f + LEVELSTEP * currentLevel);
        }

        public void SetOwnerControlmode(ControlMode mode)
        {
            ownerControlmode = mode;
        }

        public void SetUIPosition(Vector2 position)
        {
            uiPosition = position;
        }

        public void DoAnimationChime()
        {
            Assets.screenManager.audiomanager.PlaySound("chime");
        }

        public void DoAnimation()
        {
            animationTransition = 0f;
        }

        /// <summary>
        /// A click on the row buys the next level with one of the owner's upgrade points.
        /// </summary>
        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            animationTransition = Helpers.Clamp(animationTransition + Helpers.GetDelta(elapsedTime, ANIMATIONTIME));
            Point mouse = inputManager.MousePos;
            int left = (int)(uiPosition.X + drawOffset);
            isHovering = Helpers.IsPointInBox(left, left + ROWWIDTH, (int)uiPosition.Y - ROWHEIGHT / 2, (int)uiPosition.Y + ROWHEIGHT / 2, mouse.X, mouse.Y);
            if (!isHovering || !inputManager.MouseLeftClick)
                return;
            BuyLevel();
        }

        /// <summary>
        /// True when a level was bought.
        /// </summary>
        public bool BuyLevel()
        {
            // Any one of three cases stops the purchase: no owner set, no points left, or the
            // level already at MAXLEVEL. Each case plays the error sound and buys nothing.
            if (ownerControlmode == null || ownerControlmode.AvailableUpgradePoints <= 0 || currentLevel >= MaxLevel)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return false;
            }
            currentLevel++;
            // Exactly one point is taken for each level bought.
            ownerControlmode.AddAvailableUpgradePoints(-1);
            DoAnimation();
            Assets.screenManager.audiomanager.PlaySound("upgrade");
            return true;
        }

        public void Draw(float offset)
        {
            drawOffset = offset;
            Vector2 pos = uiPosition + new Vector2(offset, 0);
            // Scale for the pop after a purchase. The name is drawn at no less than half of its
            // 0.6 size.
            float pop = Helpers.PopLerp(0f, 1.2f, 1f, animationTransition);
            Color textColor = isHovering ? Constants.UICOLOR : Color.White;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, name, pos, textColor, 0, TextAlign.leftCenter, 0.6f * Math.Max(0.5f, pop));
            string value = string.Format("{0} {1}", Math.Round(GetCurrentValue(), 2), unit);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, value, pos + new Vector2(160, 0), textColor, 0, TextAlign.leftCenter, 0.6f);
            for (int i = 0; i < MaxLevel; i++)
            {
                // At level 2 of 3, the first two stars use the UI colour and the third is grey.
                Color c = i < currentLevel ? Constants.UICOLOR : new Color(80, 80, 80);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.star, pos + new Vector2(260 + i * 24, 0), c, 0, 0.6f);
            }
            if (isHovering)
            {
                // Uses the same test as BuyLevel: the click text shows only when a click would buy
                // a level, otherwise the description shows.
                string[] tip = (ownerControlmode != null && ownerControlmode.AvailableUpgradePoints > 0 && currentLevel < MaxLevel) ? clickText : description;
                if (tip != null)
                    Assets.screenManager.drawmanager.DrawTooltip(tip);
            }
        }

        public void DrawMouseCursor()
        {
            if (isHovering)
                Assets.screenManager.ChangeCursor(ScreenManager.MouseCursor.finger, 0);
        }
    }
}
