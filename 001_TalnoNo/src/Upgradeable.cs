using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One upgradeable stat of a squad (e.g. the helicopter's load time): its name, base value,
    /// texts and current level, and its row on the upgrade screen. The level is kept here; the
    /// value per level and the row are written by the missions issue.
    /// </summary>
    public class Upgradeable
    {
        private string name;
        private float baseValue;
        private string[] description;
        private string[] levelText;
        private string[] clickText;
        private string unit;
        private int currentLevel;
        private ControlMode ownerControlmode;
        private Vector2 uiPosition;

        public Upgradeable(string name, float value, string[] description, string[] levelText, string[] clickText, string unit)
        {
            this.name = name;
            this.baseValue = value;
            this.description = description;
            this.levelText = levelText;
            this.clickText = clickText;
            this.unit = unit;
        }

        public int CurrentLevel { get { return currentLevel; } }

        public int MaxLevel
        {
            get { throw new NotImplementedException(); }
        }

        public void SetCurrentLevel(int level)
        {
            currentLevel = level;
        }

        public float GetCurrentValue()
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void DoAnimation()
        {
            throw new NotImplementedException();
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            throw new NotImplementedException();
        }

        public void Draw(float offset)
        {
            throw new NotImplementedException();
        }

        public void DrawMouseCursor()
        {
            throw new NotImplementedException();
        }
    }
}
