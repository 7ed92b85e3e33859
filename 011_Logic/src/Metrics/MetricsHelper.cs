/*
 * Parses the text fields written by the metrics events back into vectors, floats and kill reasons,
 * returning a default value when a field cannot be read.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Logic.Metrics
{
    class MetricsHelper
    {
        public MetricsHelper()
        {
        }

        /// <summary>
        /// Deserializes any position/vector2 from its string
        /// </summary>
        public static Vector2 Vector2FromString(string str)
        {
            Vector2 ret = new Vector2(0, 0);
            // Expects the braced "{X:3 Y:-2}" form of Vector2.ToString, which gives (3, -2); a
            // string without the braces returns (0, 0). The string must not be empty.
            if (str[0] != '{' || str[str.Length - 1] != '}')
                return ret;
            string s = str.Substring(1, str.Length - 2);
            string[] tokens = s.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            // Substring(2) drops the "X:" and "Y:" prefixes; if either number fails to parse, both
            // are discarded and (0, 0) is returned.
            bool good = float.TryParse(tokens[0].Substring(2), out x);
            good = float.TryParse(tokens[1].Substring(2), out y) && good;
            if (good)
                ret = new Vector2(x, y);
            return ret;
        }

        /// <summary>
        /// Deserializes a kill reason from its toString() string
        /// </summary>
        public static Player.KillReason KillReasonFromString(string str)
        {
            Player.KillReason ret = Player.KillReason.NotKilled;
            switch (str)
            {
                case "EnemyHitPlayer": ret = Player.KillReason.EnemyHitPlayer; break;
                case "EnemyHitPlayerOnInside": ret = Player.KillReason.EnemyHitPlayerOnInside; break;
                case "EnemyHitThread": ret = Player.KillReason.EnemyHitThread; break;
                case "EnemyCoveredByOtherPlayer": ret = Player.KillReason.EnemyCoveredByOtherPlayer; break;
                case "NotKilled": ret = Player.KillReason.NotKilled; break;
                // Unknown text trips the debug assertion and yields NotKilled.
                default: System.Diagnostics.Debug.Assert(false, "Invalid kill reason!"); break;
            }
            return ret;
        }

        /// <summary>
        /// Deals with localized strings when dealing with floats (, instead of .)
        /// </summary>
        public static float FloatFromString(string str)
        {
            float ret;
            // A time written with a decimal comma, such as "1,5", reads back as 1.5; a string that
            // still fails to parse gives -1.
            string s = str.Replace(',', '.');
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out ret))
                return ret;
            return -1;
        }
    }
}
