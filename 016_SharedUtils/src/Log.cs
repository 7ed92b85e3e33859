/*
 * Forwards text to System.Diagnostics.Debug output, which is only emitted in builds defining
 * DEBUG; the log file methods do nothing, IsLogFileOpened always returns false and LogToFile is
 * not read here.
 */
using System.Diagnostics;

namespace Shared.Utils
{
    public class Log
    {
        public static bool LogToFile = true;

        public static void OpenLogFile(string path)
        {            
        }

        public static void CloseLogFile()
        {
        }

        public static bool IsLogFileOpened()
        {
            return false;
        }

        public static void Write(string info)
        {
            Debug.Write(info);
        }

        public static void WriteLine(string line)
        {
            Debug.WriteLine(line);
        }

        public static void WriteLine()
        {
            Debug.WriteLine("");
        }

        public static void Print(string info)
        {
            Write(info);
        }
    }
}
