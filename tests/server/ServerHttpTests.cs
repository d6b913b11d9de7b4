using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using Xunit;

namespace tests.server
{
    // What a new user meets over HTTP: the error pages of a missing report (filled from the shipped templates, every
    // time), the websocket endpoint (the handshake passes the web application's request listeners), and a stop of the
    // first process (the server process runs its shutdown to the end: event log, search index).
    public class ServerHttpTests
    {
        private static string Receive(ClientWebSocket socket)
        {
            var buffer = new byte[8192];
            var result = socket.ReceiveAsync(buffer, default).Result;
            var reader = new cytanor.lib.json.EncodedReader(new java.io.ByteArrayInputStream(buffer.Take(result.Count).ToArray()));
            var text = new StringBuilder();
            for (int c; (c = reader.read()) != -1;) text.Append((char)c);
            return text.ToString();
        }

        [Fact]
        public void TheWebSocketAnswersPingWithPongAndAnUnknownEventWithTheError()
        {
            ServerSetup.Start();
            string server = "127.0.0.1:" + ServerSetup.Port;
            foreach (string path in new[] { "/websocket", "/public/websocket" })
            {
                using var socket = new ClientWebSocket();
                socket.ConnectAsync(new System.Uri("ws://" + server + path), default).Wait();
                Assert.Equal(WebSocketState.Open, socket.State);
                socket.SendAsync(Encoding.UTF8.GetBytes("{\"event\":\"ping\"}"), WebSocketMessageType.Text, true, default).Wait();
                Assert.Contains("\"event\":\"pong\"", Receive(socket));
                socket.SendAsync(Encoding.UTF8.GetBytes("{\"event\":\"nosuch\"}"), WebSocketMessageType.Text, true, default).Wait();
                string error = Receive(socket);
                Assert.Contains("\"event\":\"error\"", error);
                Assert.Contains("No event handler found for websocket event 'nosuch'", error);
            }
        }

        // A page of this server opens the websocket with the server's own Origin; a page of another site, whose
        // websocket would carry the user's session cookie, is refused.
        [Fact]
        public void TheWebSocketOpensForThisServersPageButNotForAnotherSites()
        {
            ServerSetup.Start();
            string server = "127.0.0.1:" + ServerSetup.Port;
            using var own = new ClientWebSocket();
            own.Options.SetRequestHeader("Origin", "http://" + server);
            own.ConnectAsync(new System.Uri("ws://" + server + "/websocket"), default).Wait();
            Assert.Equal(WebSocketState.Open, own.State);
            using var foreign = new ClientWebSocket();
            foreign.Options.SetRequestHeader("Origin", "http://other.example");
            Assert.ThrowsAny<System.Exception>(() => foreign.ConnectAsync(new System.Uri("ws://" + server + "/websocket"), default).Wait());
            Assert.NotEqual(WebSocketState.Open, foreign.State);
        }

        // The error page a request for a missing report gets (as the servlets send it) shows the request's values as
        // text: the format, and the report's name in the stack trace.
        [Fact]
        public void TheErrorPageShowsTheRequestsValuesAsText()
        {
            ServerSetup.Start();
            var parameters = new java.util.Properties();
            parameters.setProperty("report", "file:/no&such.rpt");
            parameters.setProperty("format", "x<y & z");

            string page = Encoding.UTF8.GetString(cytanor.report.util.RuntimeUtilities.getErrorData(new java.io.FileNotFoundException("/no&such.rpt"), parameters));

            Assert.Contains("<td>x&lt;y &amp; z</td>", page);
            Assert.Contains("FileNotFoundException: /no&amp;such.rpt", page);
            Assert.DoesNotContain("&such", page);
        }

        // An archive (jra) of a report whose rendering failed ends as a failed report, as its rendering did, and does
        // not keep the requests that wait for it until their timeout.
        [Fact]
        public void AnArchiveOfAFailedReportEndsAsFailed()
        {
            ServerSetup.Start();
            var props = new java.util.Properties();
            props.put("report", "orders-archive.rpt");
            props.put("init", "jra");
            cytanor.report.ReportRuntimeSupport.ResolveExportFormat(props);
            var cache = cytanor.report.cache.Cache.getCache();
            // The java rendering the archive is written from, started as ReportOutputCache.StartEngine starts it
            // (ReportRun in place of Engine.execute); its JSON data file does not exist, so it fails.
            var source = (java.util.Properties)props.clone();
            source.put("export_fmt", "java");
            var sourceKey = cache.createKey(source, null, null);
            var engine = cytanor.report.RenderDataCache.createEmptyEngine("java");
            var dsc = new cytanor.report.config.datasource.DataSourceConfiguration("archive-test");
            dsc.setDatabaseClassname("cytanor.report.database.xml.JsonDataFactory");
            dsc.addProperty("file", "/nonexistent/orders.json");
            var ds = engine.getDatabaseTables().createDatasource(null);
            ds.setDataSourceConfiguration(dsc);
            var table = ds.createTableSource("json.order");
            table.addColumn("item", cytanor.report.Field.STRING);
            engine.getArea(cytanor.report.Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField(0), 0, 0, 1000, 200);
            var output = new cytanor.report.cache.store.CachedOutput(sourceKey, engine);
            engine.setDocumentOutput(output);
            Assert.ThrowsAny<cytanor.report.ReportException>(() => tests.ReportRun.Render(engine));
            cytanor.report.cache.store.ReportOutputCache.GetReportStore().put(sourceKey, output);

            var key = cache.getKey(props, null, cytanor.report.cache.Cache.getEngineFactory(), null);
            cache.getPageCountAndWait(key, 10000);
            Assert.True(cache.isFailedReport(key));
        }

        // A request for a report by its export's name under the application's context (as the report servlet resolves
        // it) asks for the report of that name, without the context, in that export format.
        [Fact]
        public void AReportNamedByItsExportUnderTheContextIsFound()
        {
            var parameters = new java.util.Properties();
            parameters.setProperty("report", "/reports/sales.pdf");
            parameters.setProperty("application_context", "/reports");

            Assert.Equal("rpt", cytanor.report.servlets.ReportUrlResolver.ResolveReportName(parameters));
            Assert.Equal("sales.rpt", parameters.getProperty("report"));
            Assert.Equal("pdf", parameters.getProperty("init"));
        }

        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int signal);

        [Fact]
        public void TheServerGivesFullErrorPagesAndAStopEndsItAfterItsShutdown()
        {
            string root = Directory.GetCurrentDirectory();
            while (!Directory.Exists(Path.Combine(root, "StartupServer"))) root = Path.GetDirectoryName(root);
            string dll = Path.Combine(root, "StartupServer", "bin", "Debug", "net10.0", "StartupServer.dll");
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string home = Directory.CreateTempSubdirectory("server-stop-test").FullName;

            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(dll) };
            start.Environment["HOME"] = home;
            start.ArgumentList.Add(dll);
            start.ArgumentList.Add("-Dcc:listener.port=" + port);
            start.ArgumentList.Add("-Dcc:authentication.settings=[{'provider':'guest'}]");
            using var server = Process.Start(start);
            var output = new StringBuilder();
            server.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            try
            {
                using var http = new HttpClient { Timeout = System.TimeSpan.FromSeconds(20) };
                string url = "http://127.0.0.1:" + port + "/report?report=file:/nonexistent.rpt&format=pdf";
                HttpResponseMessage first = null;
                for (int i = 0; i < 120 && first == null; i++)
                {
                    try { first = http.GetAsync(url).Result; }
                    catch (System.AggregateException) { System.Threading.Thread.Sleep(500); }
                }
                Assert.Equal(500, (int)first.StatusCode);
                string page = first.Content.ReadAsStringAsync().Result;
                Assert.Contains("Error 2051</h1>", page);
                Assert.Contains("FileNotFoundException: /nonexistent.rpt", page);
                Assert.Equal(page, http.GetAsync(url).Result.Content.ReadAsStringAsync().Result);
                var json = http.GetAsync(url + "&cmd=export").Result;
                Assert.Equal("application/json", json.Content.Headers.ContentType.MediaType);
                using (var error = System.Text.Json.JsonDocument.Parse(json.Content.ReadAsStringAsync().Result))
                    Assert.Equal("2051", error.RootElement.GetProperty("errorCode").GetString());

                var guest = http.GetAsync("http://127.0.0.1:" + port + "/public/LoginServlet").Result;
                string user = guest.Headers.GetValues("X-User").Single();
                int child = Directory.GetDirectories("/proc/" + server.Id + "/task")
                    .SelectMany(t => File.ReadAllText(t + "/children").Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).Select(int.Parse).Single();

                Assert.Equal(0, kill(server.Id, 15));
                Assert.True(server.WaitForExit(60000));
                server.WaitForExit();  // the output read to its end
                Assert.Contains("Sub process stopped after", output.ToString());
                Assert.False(Directory.Exists("/proc/" + child));
                string data = Directory.GetDirectories(Path.Combine(home, ".solrivik software")).Single();
                Assert.EndsWith("\"ServerStopped\",\"$eventlog.ServerStopped$\",", File.ReadAllLines(Path.Combine(data, "eventlog", "system.csv")).Last());
                Assert.Contains(Directory.GetFiles(Path.Combine(data, "index", "usersearch"), "*.idx", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains(user));
            }
            finally
            {
                if (!server.HasExited) server.Kill(true);
                Directory.Delete(home, true);
            }
        }
    }
}
