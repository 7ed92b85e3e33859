using System;
using System.Net;

namespace TalnoNo
{
    /// <summary>
    /// Anonymous usage counts (screens viewed, campaign results, play time), sent to the studio's
    /// metrics server in the background when Constants.telemetry is on. Nothing is sent before Init.
    /// </summary>
    public static class TelemetryManager
    {
        private const string SERVER = "http://metrics.studio.example/atomzombiesmasher/telemetry.php";
        private static DateTime startTime;
        private static bool initialized;

        public static void Init()
        {
            startTime = DateTime.Now;
            initialized = true;
            Send("event=start&version=" + Resources.version.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void Generic(string eventName)
        {
            Send("event=" + Uri.EscapeDataString(eventName));
        }

        public static void Endgame(int missions, int humanScore, int zombieScore)
        {
            Send(string.Format("event=endgame&missions={0}&human={1}&zombie={2}", missions, humanScore, zombieScore));
        }

        /// <summary>
        /// Minutes since Init; sent when the game closes.
        /// </summary>
        public static void Playtime()
        {
            Send("event=playtime&minutes=" + (int)(DateTime.Now - startTime).TotalMinutes);
        }

        private static void Send(string query)
        {
            if (!initialized || !Constants.telemetry || !Helpers.IsNetworkAvailable())
                return;
            try
            {
                new WebClient().DownloadStringAsync(new Uri(SERVER + "?" + query));
            }
            catch
            {
            }
        }
    }
}
