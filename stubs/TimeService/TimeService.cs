// Stand-in for the time service that NetworkTime asks: answers "0=" + milliseconds since 1970 (UTC), read from this machine's clock.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeService
{
    static readonly object gate = new object();
    static HttpListener listener;
    static string url;

    // Starts the service on 127.0.0.1 (port 0 picks a free one) and returns its base url; later calls return the same url.
    public static string Start(int port = 0)
    {
        lock (gate)
        {
            if (url != null) return url;
            for (int tries = 0; ; tries++)
            {
                int p = port;
                if (p == 0) { var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start(); p = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && tries < 5) { l.Close(); continue; }
                listener = l;
                new Thread(Serve) { IsBackground = true, Name = "TimeService" }.Start();
                return url = "http://127.0.0.1:" + p + "/";
            }
        }
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch { return; }
            byte[] body = Encoding.ASCII.GetBytes("0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            try { c.Response.ContentType = "text/plain"; c.Response.ContentLength64 = body.Length; c.Response.OutputStream.Write(body, 0, body.Length); c.Response.Close(); }
            catch { }
        }
    }
}
