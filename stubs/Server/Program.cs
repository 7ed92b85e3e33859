// Stand-in for the game servers TalnoNo and AlviTra call (version check and patch, mod share,
// ratings, news, newsletter, telemetry, metrics upload, bug-report mail): one loopback program.
// Programs reach it as their HTTP proxy (http_proxy=http://127.0.0.1:<port>) and as their SMTP host.
using System;
using System.Globalization;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        /// <summary>
        /// Server [--port 8085] [--smtp-port 2525] [--data server-data] [--version 1.954]
        /// Runs until killed. Port 0 picks a free port; the chosen ports are printed.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 8085, smtpPort = 2525;
            string data = "server-data", version = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--smtp-port": smtpPort = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--data": data = args[i + 1]; break;
                    case "--version": version = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Store store = new Store(data, version);
            HttpServer http = new HttpServer(port, new Sites(store));
            SmtpServer smtp = new SmtpServer(smtpPort, store);
            Console.WriteLine("http {0} smtp {1} data {2} version {3}", http.Port, smtp.Port, store.Root, version ?? "(none)");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
