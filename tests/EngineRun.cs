using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace ServerInspector.Tests
{
    /// <summary>
    /// Configures the one server (Host 127.0.0.1) with its checks, runs a check class once the
    /// way the engine's Worker does, and serves what the checks talk to on 127.0.0.1.
    /// </summary>
    static class EngineRun
    {
        /// <summary>A check of the type with its details; details left unset are empty, as the console writes them.</summary>
        public static Resource Check(Resource.ResourceType type, Resource details)
        {
            foreach (PropertyInfo property in details.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string) && property.CanWrite && property.GetValue(details) == null)
                    property.SetValue(details, string.Empty);
            }
            Resource check = new Resource { Id = Guid.NewGuid(), Name = type.ToString(), Description = "", ObjectType = type, Interval = 1 };
            check.ResourceDetails.Add(details);
            return check;
        }

        public static Servers Configure(params Resource[] checks)
        {
            Server server = new Server { Id = Guid.NewGuid(), Host = "127.0.0.1", Description = "lab", Username = "", Password = "", Domain = "" };
            server.Resources.AddRange(checks);
            Servers servers = new Servers();
            servers.Add(server);
            servers.WriteFile(true, "");
            return servers;
        }

        /// <summary>The check as Servers.Read gives it back from the configuration and status files (null while
        /// the files are being rewritten).</summary>
        public static Resource Read(Resource check)
        {
            Servers servers = new Servers();
            servers.Read();
            return servers.ServerList.Cast<Server>().SelectMany(s => s.Resources.Cast<Resource>()).SingleOrDefault(r => r.Id == check.Id);
        }

        /// <summary>
        /// Reads the configuration anew, runs the check class on the server's host as the Worker
        /// starts it, and returns the check as read back.
        /// </summary>
        public static Resource Pass(Resource check, Func<Server, Resource, Servers, Action> monitor)
        {
            Servers servers = new Servers();
            servers.Read();
            Server server = servers.ServerList.Cast<Server>().Single();
            monitor(server, server.Resources.Cast<Resource>().Single(r => r.Id == check.Id), servers)();
            return Read(check);
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>A TCP server that sends each client a greeting line and closes.</summary>
        public static int Greeter(Func<string> greeting)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            AsyncCallback next = null;
            next = result =>
            {
                using (TcpClient client = listener.EndAcceptTcpClient(result))
                {
                    listener.BeginAcceptTcpClient(next, null);
                    byte[] line = Encoding.ASCII.GetBytes(greeting() + "\r\n");
                    client.GetStream().Write(line, 0, line.Length);
                }
            };
            listener.BeginAcceptTcpClient(next, null);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public static int Greeter(string greeting)
        {
            return Greeter(() => greeting);
        }

        /// <summary>An HTTP server on 127.0.0.1 (port 0: a free one) answering each request.</summary>
        public static HttpListener Web(Action<HttpListenerContext> handle, int port = 0, AuthenticationSchemes schemes = AuthenticationSchemes.Anonymous)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (port == 0 ? FreePort() : port) + "/");
            listener.AuthenticationSchemes = schemes;
            listener.Start();
            AsyncCallback next = null;
            next = result =>
            {
                try
                {
                    HttpListenerContext context = listener.EndGetContext(result);
                    listener.BeginGetContext(next, null);
                    handle(context);
                }
                catch (Exception)
                {
                }
            };
            listener.BeginGetContext(next, null);
            return listener;
        }

        public static string Url(HttpListener listener)
        {
            return listener.Prefixes.First();
        }

        public static void Answer(HttpListenerContext context, int status, string body)
        {
            byte[] content = Encoding.ASCII.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.Close();
        }
    }
}
