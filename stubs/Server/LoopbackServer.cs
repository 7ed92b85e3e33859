// Part of the game-server stand-in: the loopback listener that the HTTP and SMTP servers share; it
// accepts connections on 127.0.0.1 and serves each on its own thread.
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandInServer
{
    public abstract class LoopbackServer
    {
        private readonly TcpListener listener;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        protected LoopbackServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Starts listening; the subclass calls it once it is ready to serve.</summary>
        protected void Start(string name)
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = name }.Start();
        }

        protected abstract void Serve(TcpClient client);

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
    }
}
