/*
 * Records one area-covered metrics event and converts it to and from a single text line. The line
 * holds seven fields separated by a comma and a space: type name, time, player position, area,
 * percentage, total percentage and score. Loading rejects lines with another field count or type
 * name, and otherwise fills every field, parsing floats through MetricsHelper.
 */
using System;
using Microsoft.Xna.Framework;


namespace Logic.Metrics
{
    public class AreaCoveredEvent : IMetricsEvent
    {
        private float time = 0;
        private Vector2 pos = new Vector2(0, 0);
        private float area;
        private float percentage;
        private float totalPercentage;
        private int score;

        public AreaCoveredEvent() {}
        public AreaCoveredEvent(float time, Player p, float area,
            float percentage, float totalPercentage, int score)
        {
            this.time = time;
            this.pos = p.ActorPos;
            this.area = area;
            // Fractions become percentages: 0.25 is stored as 25.
            this.percentage = 100 * percentage;
            this.totalPercentage = 100 * totalPercentage;
            this.score = score;
        }

        public virtual MetricsEventType Type
        {
            get { return MetricsEventType.AreaCovered; }
        }
        public virtual float Time
        {
            get { return time; }
            set { time = value; }
        }
        public virtual Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        public virtual string SaveToString()
        {
            string line = string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}",
                Type.ToString(), Time.ToString(), pos, area, percentage, totalPercentage, score);
            return line;
        }
        public override string ToString() { return SaveToString(); }
        public virtual bool LoadFromString(string line)
        {
            string[] words = line.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 7 || words[0] != "AreaCovered")
                return false;
            time = MetricsHelper.FloatFromString(words[1]);
            pos = MetricsHelper.Vector2FromString(words[2]);
            area = MetricsHelper.FloatFromString(words[3]);
            percentage = MetricsHelper.FloatFromString(words[4]);
            totalPercentage = MetricsHelper.FloatFromString(words[5]);
            // A score that fails to parse becomes 0, and the line is still accepted.
            int.TryParse(words[6], out score);
            return true;
        }
    }
}
