// Stand-in for the game servers' storage: everything the stand-in receives is kept as files in its
// data folder (mods/, ratings.txt, newsletter/, metrics/, mail/, telemetry.log) and served from there;
// sites/<host>/<path> holds the pages the operator publishes (news, notes, changelog, patch files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace StandInServer
{
    public class Store
    {
        public readonly string Root;
        public readonly string Version;
        private readonly object gate = new object();

        public Store(string root, string version)
        {
            Root = Path.GetFullPath(root);
            Version = version;
            Directory.CreateDirectory(Root);
        }

        public string PathOf(params string[] parts)
        {
            string path = Root;
            foreach (string part in parts)
                path = Path.Combine(path, part);
            return path;
        }

        /// <summary>
        /// A name that can be a file or folder name: letters, digits, '_', '-', '.' (not leading).
        /// </summary>
        public static string CleanName(string name)
        {
            StringBuilder clean = new StringBuilder();
            foreach (char c in (name ?? "").Trim())
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || (c == '.' && clean.Length > 0))
                    clean.Append(c);
            return clean.ToString();
        }

        public string Unique(string folder, string name)
        {
            Directory.CreateDirectory(PathOf(folder));
            string stamp = DateTime.UtcNow.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);
            lock (gate)
            {
                string path = PathOf(folder, stamp + "_" + name);
                for (int i = 1; File.Exists(path); i++)
                    path = PathOf(folder, stamp + "_" + i + "_" + name);
                File.WriteAllBytes(path, new byte[0]);
                return path;
            }
        }

        public void AppendLine(string file, string line)
        {
            lock (gate)
                File.AppendAllText(PathOf(file), line + "\n");
        }

        /// <summary>
        /// Ratings as "name up down" lines, in the order the mods were first rated.
        /// </summary>
        public string AddRating(string mod, int up, int down)
        {
            lock (gate)
            {
                List<string> lines = new List<string>(ReadLines("ratings.txt"));
                bool found = false;
                for (int i = 0; i < lines.Count; i++)
                {
                    string[] p = lines[i].Split(' ');
                    if (p.Length == 3 && string.Compare(p[0], mod, true) == 0)
                    {
                        lines[i] = p[0] + " " + (int.Parse(p[1]) + up) + " " + (int.Parse(p[2]) + down);
                        found = true;
                    }
                }
                if (!found)
                    lines.Add(mod + " " + up + " " + down);
                File.WriteAllText(PathOf("ratings.txt"), string.Join("\n", lines.ToArray()) + "\n");
                return string.Join("\n", lines.ToArray());
            }
        }

        public string[] ReadLines(string file)
        {
            lock (gate)
            {
                string path = PathOf(file);
                if (!File.Exists(path))
                    return new string[0];
                return File.ReadAllText(path).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// True when the address was not on the list yet (it is added).
        /// </summary>
        public bool Subscribe(string list, string email)
        {
            lock (gate)
            {
                Directory.CreateDirectory(PathOf("newsletter"));
                string file = Path.Combine("newsletter", CleanName(list) + ".txt");
                foreach (string line in ReadLines(file))
                    if (string.Compare(line.Trim(), email, true) == 0)
                        return false;
                File.AppendAllText(PathOf(file), email + "\n");
                return true;
            }
        }
    }
}
