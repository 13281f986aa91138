// Stand-in for the maker's device agent program (the pipe's server reached over TCP/IP),
// which is not available here: serves StandIn.Agent.AgentServer on 127.0.0.1.
//   mono agent.exe <port> [root folder] [device name]
// Port 0 takes a free port. It prints "Listening on 127.0.0.1:<port>" when ready. Each
// connection is one client with its own server state; a message is an int32 little-endian
// length and the payload.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using StandIn.Agent;

namespace StandIn.AgentProgram
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: agent.exe <port> [root folder] [device name]");
                return 2;
            }
            string strRoot = args.Length > 1 ? args[1] : null;
            string strDevice = args.Length > 2 ? args[2] : "";
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => Serve(client, new AgentServer(strRoot, strDevice)));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void Serve(TcpClient client, AgentServer server)
        {
            using (client)
            using (server)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] length = ReadExactly(stream, 4);
                        if (length == null)
                        {
                            return;
                        }
                        byte[] request = ReadExactly(stream, BitConverter.ToInt32(length, 0));
                        if (request == null)
                        {
                            return;
                        }
                        byte[] reply = server.Handle(request);
                        stream.Write(BitConverter.GetBytes(reply.Length), 0, 4);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>Reads exactly count bytes; null when the connection ends first.</summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0; done < count; )
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0)
                {
                    return null;
                }
                done += read;
            }
            return buffer;
        }
    }
}
