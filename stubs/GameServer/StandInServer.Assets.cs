// Part of the stand-in game server: the asset host the client's version check and resource update
// fetch from (GameUtil.AssetDomain, pointed here by the setting TANK_ASSET_DOMAIN): plain HTTP GET of
// the files of a folder on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        public int AssetPort { get; private set; }

        /// <summary>
        /// Serves the files under folder over HTTP on this port (0: any free port, read back from
        /// AssetPort): GET /android1.0.0/config/version.txt answers folder/android1.0.0/config/version.txt,
        /// a missing file 404. The query string is ignored.
        /// </summary>
        public void ServeAssets(string folder, int port)
        {
            string root = Path.GetFullPath(folder);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            m_listeners.Add(listener);
            AssetPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(() =>
            {
                while (!m_stopped)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => ServeFile(client, root));
                }
            });
            thread.IsBackground = true;
            thread.Name = "StandInServer assets " + AssetPort;
            thread.Start();
            Debug.Log(string.Format("StandInServer: assets of {0} on http://127.0.0.1:{1}/", root, AssetPort));
        }

        static void ServeFile(TcpClient client, string root)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    for (string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine())
                    {
                    }
                    string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]).TrimStart('/') : "";
                    string file = Path.GetFullPath(Path.Combine(root, path));
                    byte[] body = null;
                    if (request[0] == "GET" && file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
                    {
                        body = File.ReadAllBytes(file);
                    }
                    string head = body != null
                        ? "HTTP/1.0 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\n\r\n"
                        : "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    if (body != null)
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
