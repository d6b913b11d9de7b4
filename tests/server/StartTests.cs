using System.Diagnostics;
using System.IO;
using System.Net.Http;
using Xunit;

namespace tests.server
{
    // The start as the README runs it: StartupServer (the supervising process) starts the server process, whose
    // web server plugin answers HTTP; a /report request for a report file the test makes reaches the engine, whose
    // loader answers with its report error (the file is no report format it knows; a report it loads stops at the
    // licence check, error 308, since no licence is installed).
    public class StartTests
    {
        [Fact]
        public void StartupServerServesHttpAndAnswersAReportRequest()
        {
            string root = Directory.GetCurrentDirectory();
            while (!Directory.Exists(Path.Combine(root, "StartupServer"))) root = Path.GetDirectoryName(root);
            string dll = Path.Combine(root, "StartupServer", "bin", "Debug", "net10.0", "StartupServer.dll");
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string report = Path.Combine(Path.GetTempPath(), "start-test-" + port + ".rpt");
            File.WriteAllText(report, "<Report/>");
            string saved = Path.Combine(Path.GetTempPath(), "start-test-" + port + "-saved.rpt");
            var engine = cytanor.report.RenderDataCache.createEmptyEngine("pdf");
            engine.getArea(0).getSection(0).addText(0, 0, 4000, 400).addParagraph().addTextPart("Saved");
            cytanor.report.RenderDataCache.saveEngine(new java.io.File(saved), engine);

            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(dll) };
            start.ArgumentList.Add(dll);
            start.ArgumentList.Add("-Dcc:listener.port=" + port);
            using var server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            try
            {
                using var http = new HttpClient { Timeout = System.TimeSpan.FromSeconds(20) };
                string url = "http://127.0.0.1:" + port;
                HttpResponseMessage robots = null;
                for (int i = 0; i < 120 && robots == null; i++)
                {
                    try { robots = http.GetAsync(url + "/robots.txt").Result; }
                    catch (System.AggregateException) { System.Threading.Thread.Sleep(500); }
                }
                Assert.NotNull(robots);
                Assert.Equal(404, (int)robots.StatusCode);
                Assert.Contains("application_context", http.GetStringAsync(url + "/LoginServlet").Result);

                var answer = http.GetAsync(url + "/report?report=" + System.Uri.EscapeDataString(new System.Uri(report).AbsoluteUri) + "&format=txt").Result;
                Assert.Equal(500, (int)answer.StatusCode);
                Assert.Contains("Report Error [2040]", answer.Content.ReadAsStringAsync().Result);

                // A saved report loads and reaches Engine.execute, which refuses it: no licence is installed.
                answer = http.GetAsync(url + "/report?report=" + System.Uri.EscapeDataString(new System.Uri(saved).AbsoluteUri) + "&format=pdf").Result;
                Assert.Equal(500, (int)answer.StatusCode);
                Assert.Contains("Error 308</h1>", answer.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                server.Kill(true);
                File.Delete(report);
                File.Delete(saved);
            }
        }
    }
}
