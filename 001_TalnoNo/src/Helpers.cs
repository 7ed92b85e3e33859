using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Shared helpers: maths, colours, screen and world coordinates, text and files, mods and the
    /// network.
    /// </summary>
    public static class Helpers
    {
        public static Random random = new Random();

        /// <summary>
        /// The full game. Nothing switches it.
        /// </summary>
        public static readonly bool isDemo = false;

        public static FileIO io = new FileIO();

        public static Point[] Get3x3Cross = { new Point(0, -1), new Point(1, 0), new Point(0, 1), new Point(-1, 0) };
        public static Point[] Get5x5Footprint = GetSquare(2, false);
        public static Point[] Get5x5Circle = GetSquare(2, true);

        private static Point[] GetSquare(int r, bool cutCorners)
        {
            List<Point> points = new List<Point>();
            for (int y = -r; y <= r; y++)
                for (int x = -r; x <= r; x++)
                    if (!cutCorners || Math.Abs(x) != r || Math.Abs(y) != r)
                        points.Add(new Point(x, y));
            return points.ToArray();
        }

        /// <summary>
        /// Reads and lists the files of the content and settings folders.
        /// </summary>
        public class FileIO
        {
            /// <summary>
            /// Null when the file is missing or unreadable.
            /// </summary>
            public string GetFileContents(string path)
            {
                try
                {
                    return File.ReadAllText(path);
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Names (with extension, no folder) of the files in dir ending in "." + ext, sorted.
            /// </summary>
            public string[] GetFileNames(string dir, string ext)
            {
                string[] files = GetFiles(dir, ext);
                for (int i = 0; i < files.Length; i++)
                    files[i] = Path.GetFileName(files[i]);
                return files;
            }

            public string[] GetFiles(string dir, string ext)
            {
                if (!Directory.Exists(dir))
                    return new string[0];
                string[] files = Directory.GetFiles(dir, "*." + ext);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                return files;
            }

            public string RemoveEmptyLines(string text)
            {
                string[] lines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                List<string> kept = new List<string>();
                foreach (string line in lines)
                    if (line.Trim().Length > 0)
                        kept.Add(line);
                return string.Join("\n", kept.ToArray());
            }
        }

        #region Maths

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            return new Color((byte)Lerp(a.R, b.R, t), (byte)Lerp(a.G, b.G, t), (byte)Lerp(a.B, b.B, t), (byte)Lerp(a.A, b.A, t));
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(Lerp(a.X, b.X, t), Lerp(a.Y, b.Y, t));
        }

        public static float Clamp(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static int Clamp(int value, float min, int max)
        {
            return Clamp(value, (int)min, max);
        }

        /// <summary>
        /// The share of a transition that passes in elapsedTime when the whole one takes time seconds.
        /// </summary>
        public static float GetDelta(float elapsedTime, float time)
        {
            return elapsedTime / time;
        }

        /// <summary>
        /// Moves value towards 1 (positive time) or 0 (negative time); |time| seconds for the whole way.
        /// </summary>
        public static float Transition(float elapsedTime, float value, float time)
        {
            return Clamp(value + GetDelta(elapsedTime, time));
        }

        public static float Pulse(float amount, float speed)
        {
            return Pulse(amount, speed, 0f);
        }

        public static float Pulse(float amount, float speed, float offset)
        {
            return amount * (float)Math.Sin(Constants.worldTimer * speed + offset);
        }

        /// <summary>
        /// Goes from start to peak over the first half of t, then settles from peak to end.
        /// </summary>
        public static float PopLerp(float start, float peak, float end, float t)
        {
            if (t < 0.5f)
                return Lerp(start, peak, smoothstep(t * 2));
            return Lerp(peak, end, smoothstep((t - 0.5f) * 2));
        }

        public static float smoothstep(float t)
        {
            t = Clamp(t);
            return t * t * (3 - 2 * t);
        }

        public static float RandFloat()
        {
            return (float)random.NextDouble();
        }

        public static float RandFloat(float min, float max)
        {
            return Lerp(min, max, RandFloat());
        }

        /// <summary>
        /// max is exclusive, as in Random.Next.
        /// </summary>
        public static int RandInt(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float RadianToDegree(float radians)
        {
            return radians * 180f / (float)Math.PI;
        }

        public static Vector2 GetAngledVector(float distance, float angle)
        {
            return new Vector2((float)Math.Cos(angle) * distance, (float)Math.Sin(angle) * distance);
        }

        public static float GetVectorAngle(Vector2 from, Vector2 to)
        {
            return (float)Math.Atan2(to.Y - from.Y, to.X - from.X);
        }

        /// <summary>
        /// The signed turn from angle to target, between -PI and PI.
        /// </summary>
        public static float GetAngleDifference(float angle, float target)
        {
            float diff = (target - angle) % (2 * (float)Math.PI);
            if (diff > Math.PI)
                diff -= 2 * (float)Math.PI;
            if (diff < -Math.PI)
                diff += 2 * (float)Math.PI;
            return diff;
        }

        /// <summary>
        /// Turns angle towards target by at most maxTurn radians.
        /// </summary>
        public static float TurnToFaceAngle(float angle, float target, float maxTurn)
        {
            return angle + Clamp(GetAngleDifference(angle, target), -maxTurn, maxTurn);
        }

        /// <summary>
        /// The angle a share t of the way from start to target, the short way round.
        /// </summary>
        public static float TurnToFaceTransition(float start, float target, float t)
        {
            return start + GetAngleDifference(start, target) * t;
        }

        public static float GetDistanceActual(int x1, int y1, int x2, int y2)
        {
            return (float)Math.Sqrt(GetDistanceSquared(x1, y1, x2, y2));
        }

        public static float GetDistanceActual(int x1, int y1, int z1, int x2, int y2, int z2)
        {
            return (float)Math.Sqrt(GetDistanceSquared(x1, y1, x2, y2) + (double)(z2 - z1) * (z2 - z1));
        }

        public static int GetDistanceSquared(int x1, int y1, int x2, int y2)
        {
            return (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
        }

        /// <summary>
        /// Squared screen distance from the mouse to where the mode stands in the world;
        /// int.MaxValue while it stands nowhere.
        /// </summary>
        public static int GetScreenDistanceSquared(ControlMode mode, int mouseX, int mouseY)
        {
            float x, y, z;
            mode.GetPosition(out x, out y, out z);
            if (x < 0 || y < 0)
                return int.MaxValue;
            Vector2 screen = GetCoordsFromWorld(x, y, z, false);
            return GetDistanceSquared(mouseX, mouseY, (int)screen.X, (int)screen.Y);
        }

        /// <summary>
        /// True when the points are at most distance apart on both axes.
        /// </summary>
        public static bool GetDistanceCheap(int x1, int y1, int x2, int y2, int distance)
        {
            return Math.Abs(x2 - x1) <= distance && Math.Abs(y2 - y1) <= distance;
        }

        public static bool IsPointInBox(int minX, int maxX, int minY, int maxY, int x, int y)
        {
            return x >= minX && x <= maxX && y >= minY && y <= maxY;
        }

        public static int GetPercentile(float amount, float total)
        {
            if (total <= 0)
                return 100;
            return (int)(amount / total * 100);
        }

        #endregion

        #region Colour, screen and world

        public static Color fadeColor(Color color)
        {
            return fadeColor(color, 0f);
        }

        /// <summary>
        /// The colour with its alpha scaled by transition (0 = clear).
        /// </summary>
        public static Color fadeColor(Color color, float transition)
        {
            return new Color(color.R, color.G, color.B, (byte)(color.A * Clamp(transition)));
        }

        public static Vector2 GetScreenCenter()
        {
            return new Vector2(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2);
        }

        public static Vector2 GetMouseCenter()
        {
            Point mouse = Assets.screenManager.inputmanager.MousePos;
            return new Vector2(mouse.X, mouse.Y);
        }

        /// <summary>
        /// The four neighbours of a tile: 0 north, 1 east, 2 south, 3 west.
        /// </summary>
        public static Point surrounding(int index)
        {
            Point p = Get3x3Cross[index % 4];
            return new Point(p.X, p.Y);
        }

        /// <summary>
        /// The origin that puts the given point of a box of this size at the draw position.
        /// </summary>
        public static Vector2 GetAlignment(TextAlign align, Vector2 size)
        {
            switch (align)
            {
                case TextAlign.leftTop: return new Vector2(0, 0);
                case TextAlign.leftCenter: return new Vector2(0, size.Y / 2);
                case TextAlign.leftBottom: return new Vector2(0, size.Y);
                case TextAlign.CenterTop: return new Vector2(size.X / 2, 0);
                case TextAlign.CenterBottom: return new Vector2(size.X / 2, size.Y);
                case TextAlign.RightTop: return new Vector2(size.X, 0);
                case TextAlign.RightCenter: return new Vector2(size.X, size.Y / 2);
                case TextAlign.RightBottom: return new Vector2(size.X, size.Y);
                default: return new Vector2(size.X / 2, size.Y / 2);
            }
        }

        public static Vector2 GetCoordsFromWorld(float x, float y)
        {
            return GetCoordsFromWorld(x, y, 0f, false);
        }

        public static Vector2 GetCoordsFromWorld(float x, float y, bool clampToScreen)
        {
            return GetCoordsFromWorld(x, y, 0f, clampToScreen);
        }

        public static Vector2 GetCoordsFromWorld(float x, float y, float z)
        {
            return GetCoordsFromWorld(x, y, z, false);
        }

        /// <summary>
        /// Projects a world point through the current GL matrices to window pixels (top left 0,0);
        /// clampToScreen keeps the result inside the window.
        /// </summary>
        public static Vector2 GetCoordsFromWorld(float x, float y, float z, bool clampToScreen)
        {
            OpenTK.Matrix4 modelview, projection;
            OpenTK.Graphics.OpenGL.GL.GetFloat(OpenTK.Graphics.OpenGL.GetPName.ModelviewMatrix, out modelview);
            OpenTK.Graphics.OpenGL.GL.GetFloat(OpenTK.Graphics.OpenGL.GetPName.ProjectionMatrix, out projection);
            OpenTK.Vector4 clip = OpenTK.Vector4.Transform(OpenTK.Vector4.Transform(new OpenTK.Vector4(x, y, z, 1), modelview), projection);
            if (clip.W == 0)
                return new Vector2(0, 0);
            float w = Constants.optionsData.VideoWidth, h = Constants.optionsData.VideoHeight;
            Vector2 result = new Vector2((clip.X / clip.W + 1) / 2 * w, (1 - clip.Y / clip.W) / 2 * h);
            if (clampToScreen)
                result = new Vector2(Clamp(result.X, 0, w), Clamp(result.Y, 0, h));
            return result;
        }

        /// <summary>
        /// The point on the ground plane (z = 0) under the given window pixel.
        /// </summary>
        public static void GetWorldFromMouse(int mouseX, int mouseY, out double worldX, out double worldY)
        {
            OpenTK.Matrix4 modelview, projection;
            OpenTK.Graphics.OpenGL.GL.GetFloat(OpenTK.Graphics.OpenGL.GetPName.ModelviewMatrix, out modelview);
            OpenTK.Graphics.OpenGL.GL.GetFloat(OpenTK.Graphics.OpenGL.GetPName.ProjectionMatrix, out projection);
            worldX = worldY = 0;
            if ((modelview * projection).Determinant == 0)
                return; // no GL context (the window was closed this frame): nothing to unproject, as gluUnProject fails
            OpenTK.Matrix4 inverse = OpenTK.Matrix4.Invert(modelview * projection);
            float nx = 2f * mouseX / Constants.optionsData.VideoWidth - 1, ny = 1 - 2f * mouseY / Constants.optionsData.VideoHeight;
            OpenTK.Vector4 near = OpenTK.Vector4.Transform(new OpenTK.Vector4(nx, ny, -1, 1), inverse);
            OpenTK.Vector4 far = OpenTK.Vector4.Transform(new OpenTK.Vector4(nx, ny, 1, 1), inverse);
            OpenTK.Vector3 a = near.Xyz / near.W, b = far.Xyz / far.W;
            float t = (b.Z == a.Z) ? 0 : a.Z / (a.Z - b.Z);
            worldX = a.X + (b.X - a.X) * t;
            worldY = a.Y + (b.Y - a.Y) * t;
        }

        /// <summary>
        /// The length on screen of a world distance at the middle of the view.
        /// </summary>
        public static float GetScreenDistance(float worldDistance)
        {
            double x, y;
            GetWorldFromMouse(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2, out x, out y);
            Vector2 a = GetCoordsFromWorld((float)x, (float)y);
            Vector2 b = GetCoordsFromWorld((float)x + worldDistance, (float)y);
            return Math.Abs(b.X - a.X);
        }

        /// <summary>
        /// True when the player's cursor is on the unit bar along the bottom of the screen.
        /// </summary>
        public static bool MouseOnControlBar(int playerIndex)
        {
            return Assets.screenManager.inputmanager.GetMousePos(playerIndex).Y > Constants.optionsData.VideoHeight - Constants.BARHEIGHT;
        }

        /// <summary>
        /// The middle of the territories' capitals, in tiles.
        /// </summary>
        public static Point GetTerritoriesCenter(int[] territories, GeoScape geoscape)
        {
            int x = 0, y = 0;
            for (int i = 0; i < territories.Length; i++)
            {
                x += geoscape.Territories[territories[i]].CapitalPosition.X;
                y += geoscape.Territories[territories[i]].CapitalPosition.Y;
            }
            return new Point(x / Math.Max(1, territories.Length), y / Math.Max(1, territories.Length));
        }

        /// <summary>
        /// The four corners of a building of width x height pixels centred on (x, y), each pushed
        /// outwards by offset.
        /// </summary>
        public static Point[] GetBuildingCorners(int width, int height, int x, int y, int offset)
        {
            int w = width / 2 + offset, h = height / 2 + offset;
            return new Point[] { new Point(x - w, y - h), new Point(x + w, y - h), new Point(x + w, y + h), new Point(x - w, y + h) };
        }

        /// <summary>
        /// The free tile nearest to (x, y) that is not occupied; null when there is none.
        /// </summary>
        public static Point GetClosestValidSpot(int x, int y, World world, bool[,] occupied)
        {
            Point best = null;
            int bestDistance = int.MaxValue;
            for (int tx = 0; tx < occupied.GetLength(0); tx++)
                for (int ty = 0; ty < occupied.GetLength(1); ty++)
                {
                    int distance = GetDistanceSquared(x, y, tx, ty);
                    if (distance < bestDistance && !occupied[tx, ty] && world.PositionIsFree(tx, ty))
                    {
                        best = new Point(tx, ty);
                        bestDistance = distance;
                    }
                }
            return best;
        }

        /// <summary>
        /// True when no blocked tile lies on the straight line between the two tiles.
        /// </summary>
        public static bool LineOfSight(int x1, int y1, int x2, int y2, World world)
        {
            int steps = Math.Max(Math.Abs(x2 - x1), Math.Abs(y2 - y1));
            for (int i = 1; i < steps; i++)
            {
                int x = (int)Math.Round(Lerp(x1, x2, (float)i / steps));
                int y = (int)Math.Round(Lerp(y1, y2, (float)i / steps));
                if (!world.PositionIsFree(x, y))
                    return false;
            }
            return true;
        }

        public static Cardinal GetRandomCardinal()
        {
            return (Cardinal)(1 << random.Next(4));
        }

        #endregion

        #region Game

        public static bool GameFlag(CampaignModifier modifier, bool[] modifiers)
        {
            return modifiers != null && (int)modifier < modifiers.Length && modifiers[(int)modifier];
        }

        /// <summary>
        /// Whether a unit made for missionFilter serves in a mission of this type: rescue units
        /// only in rescues, the others everywhere.
        /// </summary>
        public static bool MissionCompare(MissionType missionFilter, MissionType missionType)
        {
            return missionFilter == MissionType.scorchedEarth || missionFilter == missionType;
        }

        /// <summary>
        /// Months left at speed (progress per month), e.g. "3 months".
        /// </summary>
        public static string GetTimeRemaining(float speed, float progress, float timeRequired)
        {
            if (speed <= 0)
                return "---";
            int months = (int)Math.Ceiling((timeRequired - progress) / speed);
            return string.Format(months == 1 ? "{0} month" : "{0} months", Math.Max(0, months));
        }

        private static readonly string[] monthNames = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        /// <summary>
        /// month counts from 0 (January).
        /// </summary>
        public static string GetMonthName(int month)
        {
            return monthNames[((month % 12) + 12) % 12];
        }

        /// <summary>
        /// A calendar month (1 = January, as DateTime.Month), in three letters.
        /// </summary>
        public static string GetMonthNameShort(int month)
        {
            return GetMonthName(month - 1).Substring(0, 3);
        }

        private static readonly string[] numerals = { "zeroth", "first", "second", "third", "fourth", "fifth", "sixth", "seventh", "eighth", "ninth", "tenth" };

        public static string GetNumeralString(int number)
        {
            if (number >= 0 && number < numerals.Length)
                return numerals[number];
            return number + "th";
        }

        public static string GetSentenceCase(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return text.Substring(0, 1).ToUpper() + text.Substring(1).ToLower();
        }

        /// <summary>
        /// The entry name written in a Zedpedia page's first field; null when the page is missing.
        /// </summary>
        public static string GetProperZedpediaName(string pageName)
        {
            if (pageName == null)
                return null;
            string contents = io.GetFileContents(ContentPath("content", "zedpedia", pageName + ".zep"));
            if (contents == null || contents.IndexOf('{') < 0 || contents.IndexOf('}') < contents.IndexOf('{'))
                return null;
            string[] fields = CommentStrip(contents.Substring(contents.IndexOf('{') + 1, contents.IndexOf('}') - contents.IndexOf('{') - 1));
            return fields.Length > 0 ? fields[0] : null;
        }

        /// <summary>
        /// The zombie picture that sees a finished campaign off, over the credits.
        /// </summary>
        public static void ShowAtomDevZombie()
        {
            ImagePopup popup = new ImagePopup("THE END", "Thanks for playing. From all of us, zombies included.");
            popup.SetImage(Sprites.Photos.zed);
            Assets.screenManager.AddScreen(popup);
        }

        #endregion

        #region Text and files

        /// <summary>
        /// The lines of text without "//" comments, trimmed, empty ones left out.
        /// </summary>
        public static string[] CommentStrip(string text)
        {
            List<string> lines = new List<string>();
            foreach (string raw in text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                string line = raw;
                int comment = line.IndexOf("//", StringComparison.Ordinal);
                if (comment >= 0)
                    line = line.Substring(0, comment);
                line = line.Trim();
                if (line.Length > 0)
                    lines.Add(line);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// -1 when the key (or the dictionary) is missing.
        /// </summary>
        public static int GetDictionaryIndex(string key, Dictionary<string, int> dictionary)
        {
            int index;
            if (key == null || dictionary == null || !dictionary.TryGetValue(key, out index))
                return -1;
            return index;
        }

        /// <summary>
        /// Shortens text with "..." until it is at most width pixels wide in the font.
        /// </summary>
        public static string StringDisplayTruncate(string text, int width, Assets.Fonts font, float size)
        {
            if (string.IsNullOrEmpty(text) || Assets.screenManager.drawmanager.GetStringWidth(text, font, size) <= width)
                return text;
            for (int length = text.Length - 1; length > 0; length--)
            {
                string shorter = text.Substring(0, length) + "...";
                if (Assets.screenManager.drawmanager.GetStringWidth(shorter, font, size) <= width)
                    return shorter;
            }
            return "...";
        }

        public static string StringLineLimit(string text, int maxLines)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            string[] lines = text.Split('\n');
            if (lines.Length <= maxLines)
                return text;
            return string.Join("\n", lines, 0, maxLines);
        }

        public static string ContentPath(params string[] parts)
        {
            return Path.Combine(parts);
        }

        public static bool WriteTextFile(string text, string path)
        {
            try
            {
                File.WriteAllText(path, text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Finds "key value" among the arguments (key case-insensitive); false when absent or not a number.
        /// </summary>
        public static bool ParseCommandline(string[] args, string key, out int value)
        {
            value = 0;
            if (args == null)
                return false;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (string.Compare(args[i], key, true) == 0)
                    return int.TryParse(args[i + 1], out value);
            }
            return false;
        }

        #endregion

        #region Mods and network

        public static bool LoadModDataFile(string modFolder, out string author, out string modName, out string description)
        {
            string raw = io.GetFileContents(Path.Combine(modFolder, StorageManager.MODFILE));
            return LoadModDataRaw(raw, out description, out modName, out author);
        }

        /// <summary>
        /// Reads a manifest's {description} block and its NAME and AUTHOR lines; false when the text
        /// has no NAME line.
        /// </summary>
        public static bool LoadModDataRaw(string raw, out string description, out string modName, out string author)
        {
            description = modName = author = null;
            if (string.IsNullOrEmpty(raw))
                return false;
            int open = raw.IndexOf('{'), close = raw.IndexOf('}');
            if (open >= 0 && close > open)
            {
                description = raw.Substring(open + 1, close - open - 1).Trim();
                raw = raw.Remove(open, close - open + 1);
            }
            foreach (string line in CommentStrip(raw))
            {
                string[] pair = line.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length < 2)
                    continue;
                if (pair[0] == "NAME" && modName == null)
                    modName = pair[1].Trim();
                if (pair[0] == "AUTHOR" && author == null)
                    author = pair[1].Trim();
            }
            return modName != null;
        }

        /// <summary>
        /// Writes the mod's own folder name and the author into a new mod's manifest.
        /// </summary>
        public static bool ModifyModFile(string modName, string author)
        {
            string path = Path.Combine(StorageManager.GetModFullPath(modName), StorageManager.MODFILE);
            string raw = io.GetFileContents(path);
            if (raw == null)
                return false;
            List<string> lines = new List<string>(raw.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None));
            lines.RemoveAll(l => l.StartsWith("NAME ") || l.StartsWith("AUTHOR "));
            lines.Insert(0, "AUTHOR " + author);
            lines.Insert(0, "NAME " + modName);
            return WriteTextFile(string.Join("\n", lines.ToArray()), path);
        }

        /// <summary>
        /// A name that can be a folder: letters, digits, '_' and '-' only.
        /// </summary>
        public static string GetCleanModName(string name)
        {
            if (name == null)
                return null;
            System.Text.StringBuilder clean = new System.Text.StringBuilder();
            foreach (char c in name.Trim())
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-')
                    clean.Append(c);
            return clean.ToString();
        }

        /// <summary>
        /// Ratings come as lines "modname up down"; each entry gets the counts of its name.
        /// </summary>
        public static ModEntry[] ParseModRatings(string data, ModEntry[] entries)
        {
            foreach (string line in CommentStrip(data))
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int up, down;
                if (parts.Length < 3 || !int.TryParse(parts[1], out up) || !int.TryParse(parts[2], out down))
                    continue;
                for (int i = 0; i < entries.Length; i++)
                {
                    if (string.Compare(GetCleanModName(entries[i].name), GetCleanModName(parts[0]), true) != 0)
                        continue;
                    entries[i].ratingsUp = up;
                    entries[i].ratingsDown = down;
                }
            }
            return entries;
        }

        /// <summary>
        /// The server's mod list: one mod name a line.
        /// </summary>
        public static string[] ParseServerModList(string data)
        {
            if (data == null)
                return null;
            return CommentStrip(data);
        }

        public static bool UploadMod(string modName, string manifestPath)
        {
            if (!IsNetworkAvailable())
                return false;
            try
            {
                new WebClient().UploadFile("http://modshare.example/atomzombiesmasher/upload.php?modname=" + Uri.EscapeDataString(modName), manifestPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool FileExistsOnServer(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsNetworkAvailable()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Sends the feedback mail in the background; false when it cannot be started. The mail
        /// server is the studio's unless the exe's .config names another
        /// (system.net/mailSettings/smtp/network host and port).
        /// </summary>
        public static bool SendEmail(string subject, string message, AsyncCompletedEventHandler onSent)
        {
            if (!IsNetworkAvailable())
                return false;
            try
            {
                System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();
                if (string.IsNullOrEmpty(client.Host))
                    client.Host = "mail.studio.example";
                client.SendCompleted += (s, e) => onSent(s, e);
                client.SendAsync("game@studio.example", "feedback@studio.example", subject, message, null);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool OpenBrowser(string url)
        {
            return OpenBrowser(url, false);
        }

        /// <summary>
        /// Opens the address with the system's browser; leaveFullscreen first switches to a window.
        /// </summary>
        public static bool OpenBrowser(string url, bool leaveFullscreen)
        {
            if (leaveFullscreen && Constants.optionsData.fullscreen)
            {
                Constants.optionsData.fullscreen = false;
                Assets.screenManager.ChangeAppWindow(false, null);
            }
            try
            {
                Process.Start(url);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void OnBuyGame()
        {
            OpenBrowser(Resources.TeltavelSite, true);
        }

        public static void ErrorReport(string message)
        {
            Console.Error.WriteLine(message);
            if (Assets.screenManager != null)
                Assets.screenManager.console.AddMessage(message);
        }

        #endregion
    }
}
