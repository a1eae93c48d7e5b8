// Licence-server stand-in: an HTTP server on this machine that refuses every request.
// The program reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:<port>), so the service
// address in the code stays as written. Every answer is "::ERROR::1::" (key not validated).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class LicenseServer
{
    public const string Refusal = "::ERROR::1::";

    /// <summary>Listens on 127.0.0.1:port (0 picks a free port) and answers on a background thread.</summary>
    public static TcpListener Start(int port, TextWriter log)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() => Serve(listener, log)) { IsBackground = true };
        thread.Start();
        return listener;
    }

    private static void Serve(TcpListener listener, TextWriter log)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
                if (log != null) log.WriteLine("licence-server stand-in: " + requestLine + " -> " + Refusal);
                byte[] body = Encoding.ASCII.GetBytes(Refusal);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8931;
        Start(port, Console.Out);
        Console.WriteLine("licence-server stand-in listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }
}
