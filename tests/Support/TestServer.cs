/*
 * Starts a PosServer.Server on a loopback port with its own temporary database file and runs
 * server.Wait on a background thread, so tests reach it through Url. Dispose stops the server,
 * waits up to five seconds for the thread and deletes the file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Zenbenia.POS.Tests
{
    /// <summary>The server replacement on a free loopback port, with a fresh database from seed.sql.</summary>
    public sealed class TestServer : IDisposable
    {
        private readonly PosServer.Server server;
        private readonly Thread thread;
        private readonly string dbFile;

        public string Url { get; private set; }

        public TestServer()
        {
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // the server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            dbFile = Path.Combine(Path.GetTempPath(), "posserver-" + Guid.NewGuid().ToString("N") + ".db");
            Url = "http://127.0.0.1:" + port;
            server = new PosServer.Server(Url + "/", dbFile);
            server.Start();
            // A background thread does not keep the test process alive if Wait never returns.
            thread = new Thread(server.Wait);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            server.Stop();
            thread.Join(5000);
            try { File.Delete(dbFile); }
            catch (IOException) { }
        }
    }
}
