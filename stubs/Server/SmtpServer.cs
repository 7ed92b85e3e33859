// Stand-in for the studio's mail server that receives the bug reports: a minimal SMTP receiver on
// 127.0.0.1 that stores each message it accepts as mail/<time>_mail.eml in the data folder.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace StandInServer
{
    public class SmtpServer : LoopbackServer
    {
        private readonly Store store;

        public SmtpServer(int port, Store store) : base(port)
        {
            this.store = store;
            Start("smtp");
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost stand-in mail server");
                    StringBuilder envelope = new StringBuilder();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (command == "EHLO" || command == "HELO")
                            writer.WriteLine("250 localhost");
                        else if (command == "MAIL" || command == "RCPT")
                        {
                            // MAIL and RCPT are accepted in any order and their addresses are not
                            // checked, whereas an SMTP server answers 503 to RCPT before MAIL.
                            envelope.Append("X-Envelope-" + (command == "MAIL" ? "From: " : "To: ") + line.Substring(line.IndexOf(':') + 1).Trim() + "\r\n");
                            writer.WriteLine("250 OK");
                        }
                        else if (command == "DATA")
                        {
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            StringBuilder message = new StringBuilder(envelope.ToString());
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            string path = store.Unique("mail", "mail.eml");
                            File.WriteAllText(path, message.ToString());
                            Console.WriteLine("mail stored: " + path);
                            envelope.Length = 0;
                            writer.WriteLine("250 OK stored");
                        }
                        else if (command == "RSET" || command == "NOOP")
                        {
                            // NOOP clears the collected envelope just as RSET does, whereas SMTP's
                            // NOOP leaves the open transaction unchanged.
                            envelope.Length = 0;
                            writer.WriteLine("250 OK");
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            return;
                        }
                        else
                            writer.WriteLine("502 Command not implemented");
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("smtp error: " + e.Message);
                }
            }
        }
    }
}
