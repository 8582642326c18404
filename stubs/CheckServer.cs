// Stand-in for the check server that mypclXam.MyClass asks, which can't be had here: it answers
// every check with the url it was started with, on 127.0.0.1 at a free port.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace stubs
{
    public static class CheckServer
    {
        // The query of the last check, for tests.
        public static NameValueCollection Query { get; private set; }

        // Starts a server that answers every check with answer; returns its base address.
        public static string Start(string answer)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add(address + "/");
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    Query = context.Request.QueryString;
                    Console.WriteLine("check " + context.Request.RawUrl);
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return address;
        }
    }
}
