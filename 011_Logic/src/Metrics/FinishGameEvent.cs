/*
 * Records the end of a game, with time, position, result, score and lives left, and converts it to
 * and from one line of six fields separated by a comma and a space. Loading accepts only six-field
 * lines whose first field is "FinishGame".
 */
using System;
using Microsoft.Xna.Framework;


namespace Logic.Metrics
{
    public class FinishGameEvent : IMetricsEvent
    {
        private float time = 0;
        private Vector2 pos = new Vector2(0, 0);
        private bool win;
        private int score;
        private int numLivesLeft;

        public FinishGameEvent() { }
        public FinishGameEvent(float time, Vector2 pos, bool win, int score, int livesLeft)
        {
            this.time = time;
            this.pos = pos;
            this.win = win;
            this.score = score;
            this.numLivesLeft = livesLeft;
        }

        public virtual MetricsEventType Type
        {
            get { return MetricsEventType.FinishGame; }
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
        public bool Win
        {
            get { return win; }
        }
        public int Score
        {
            get { return score; }
        }
        public int NumLivesLeft
        {
            get { return numLivesLeft; }
        }

        public virtual string SaveToString()
        {
            string line = string.Format("{0}, {1}, {2}, {3}, {4}, {5}",
                Type.ToString(), Time.ToString(), pos, win, score, numLivesLeft);
            return line;
        }
        public override string ToString() { return SaveToString(); }
        public virtual bool LoadFromString(string line)
        {
            string[] words = line.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 6 || words[0] != "FinishGame")
                return false;
            time = MetricsHelper.FloatFromString(words[1]);
            pos = MetricsHelper.Vector2FromString(words[2]);
            win = words[3].ToLower() == "true";
            // An unparsable score or lives count becomes 0, and the line is still accepted.
            int.TryParse(words[4], out score);
            int.TryParse(words[5], out numLivesLeft);
            return true;
        }
    }
}
