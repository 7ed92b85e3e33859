using System;
using System.Linq;
using System.Text;

namespace Shared.Utils
{
    public class FilenameUtils
    {
        public FilenameUtils()
        {
        }

        /// <summary>
        /// Assumes one separator follows the directory prefix and drops it, so "C:\game" and
        /// "C:\game\a.txt" give "a.txt"; a prefix with a trailing slash is also accepted.
        /// </summary>
        public static string ConvertToLocal(string filename, string localDir)
        {
            if (filename.StartsWith(localDir))
            {
                if (localDir.Length > 0 && (localDir[localDir.Length - 1] == '/' || localDir[localDir.Length - 1] == '\\'))
                    return filename.Substring(localDir.Length);
                if (filename.Length > localDir.Length && (filename[localDir.Length] == '/' || filename[localDir.Length] == '\\'))
                    return filename.Substring(localDir.Length + 1);
            }
            return filename;
        }
        public static string ConvertToGlobal(string filename, string localDir)
        {
            StringBuilder sb = new StringBuilder();
            // A colon marks a drive-qualified path, which is returned as is apart from the slash
            // style.
            if (filename.IndexOf(':') >= 0)
            {
                sb.Append(filename.Replace('/', '\\'));
                return sb.ToString();
            }
            else
            {
                // determine if the local dir ends with a slash and filename begins with a slash
                // if so, we remove it from one of them
                // also if not we use a backslash to separate them
                bool endsWithSlash = localDir[localDir.Length - 1] == '/' || localDir[localDir.Length - 1] == '\\';
                bool beginsWithSlash = filename[0] == '/' || filename[0] == '\\';
                // Exactly one separator ends up between the parts, e.g. "data/" and "/a.png" give
                // "data\a.png".
                if (beginsWithSlash && endsWithSlash)
                {
                    sb.Append(localDir);
                    sb.Append(filename.Substring(1));
                }                    
                else if (!beginsWithSlash && !endsWithSlash)
                {
                    sb.Append(localDir);           
                    sb.Append("\\");           
                    sb.Append(filename);
                }
                else
                {
                    sb.Append(localDir);
                    sb.Append(filename);
                }
                return SwitchToBackwardSlash(sb.ToString());
            }
        }

        public static string SwitchToBackwardSlash(string filename)
        {
            return filename.Replace('/', '\\');
        }

        public static string SwitchToForwardSlash(string filename)
        {
            return filename.Replace('\\', '/');
        }

        /// <summary>
        /// Returns -1 when the name has neither kind of slash.
        /// </summary>
        public static int FindLastSlash(string filename)
        {
            int i = filename.LastIndexOf('/');
            int j = filename.LastIndexOf('\\');
            return System.Math.Max(i, j);
        }
    }
}
