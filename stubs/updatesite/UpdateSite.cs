// Stand-in for the maker's update site, which UpdateWizard reads at its fixed URL: a small HTTP
// server on 127.0.0.1 that serves the files of a folder (by default "site" beside it). A run
// points WebClient at it with the http_proxy environment variable, which Mono honours; a request
// for http://any.host/Downloads/x is then answered with <folder>/Downloads/x.
//     mono updatesite.exe <port> [folder]      (port 0 takes a free port)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class UpdateSite
{
    static void Main(string[] args)
    {
        string strRoot = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
        TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 0);

        listener.Start();
        Console.WriteLine("Listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(delegate () { Serve(client, strRoot); }).Start();
        }
    }

    static void Serve(TcpClient client, string strRoot)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            // The request names an absolute URL through a proxy, or a path when asked directly.
            string strPath = request.Length > 1 ? request[1] : "/";
            if (strPath.StartsWith("http://"))
            {
                strPath = new Uri(strPath).AbsolutePath;
            }
            string strFile = Path.GetFullPath(Path.Combine(strRoot, Uri.UnescapeDataString(strPath).TrimStart('/')));
            bool bFound = strFile.StartsWith(Path.GetFullPath(strRoot)) && File.Exists(strFile);
            byte[] body = bFound ? File.ReadAllBytes(strFile) : Encoding.ASCII.GetBytes("Not found");
            string strHead = (bFound ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") +
                "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] head = Encoding.ASCII.GetBytes(strHead);

            Console.WriteLine(request[0] + " " + strPath + (bFound ? " 200" : " 404"));
            stream.Write(head, 0, head.Length);
            if (request[0] != "HEAD")
            {
                stream.Write(body, 0, body.Length);
            }
        }
    }
}
