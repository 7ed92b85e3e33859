/*
 * Records the killing of an enemy, with time, player position, enemy name and enemy position, and
 * converts it to and from one text line. Fields are joined with a comma and a space, and loading
 * splits on the same separator, so exactly five fields must come back, with the first equal to
 * "EnemyKilled".
 */
using System;
using Microsoft.Xna.Framework;


namespace Logic.Metrics
{
    public class EnemyKilledEvent : IMetricsEvent
    {
        private float time = 0;
        private Vector2 pos = new Vector2(0, 0);
        private Vector2 enemyPos;
        private string enemyName;

        public EnemyKilledEvent() { }
        public EnemyKilledEvent(float time, Player p, BaseEnemy enemy)
        {
            this.time = time;
            this.pos = p.ActorPos;
            this.enemyPos = enemy.ActorPos;
            this.enemyName = enemy.Name;
        }

        public virtual MetricsEventType Type
        {
            get { return MetricsEventType.EnemyKilled; }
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
        public Vector2 EnemyPos
        {
            get { return enemyPos; }
        }
        public string EnemyName
        {
            get { return enemyName; }
        }

        public virtual string SaveToString()
        {
            // The name is written as is; a name containing a comma and a space yields more than
            // five fields, and LoadFromString then rejects the line.
            string line = string.Format("{0}, {1}, {2}, {3}, {4}",
                Type.ToString(), Time.ToString(), pos.ToString(), enemyName, enemyPos.ToString());
            return line;
        }
        public override string ToString() { return SaveToString(); }
        public virtual bool LoadFromString(string line)
        {
            string[] words = line.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 5 || words[0] != "EnemyKilled")
                return false;
            time = MetricsHelper.FloatFromString(words[1]);
            pos = MetricsHelper.Vector2FromString(words[2]);
            // Stored exactly as read.
            enemyName = words[3];
            enemyPos = MetricsHelper.Vector2FromString(words[4]);
            return true;
        }
    }
}
