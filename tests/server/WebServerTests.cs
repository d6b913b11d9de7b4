using System.Net.Http;
using Xunit;

namespace tests.server
{
    // The server core as the start joins it: the plugin manager loads the built-in plugin and plugins/webserver.zip,
    // whose plugin starts the servlet container with the dispatcher servlet; HTTP gets the server's own answers.
    public class WebServerTests
    {
        [Fact]
        public void PluginManagerStartsTheWebServerPluginWhichServesHttp()
        {
            int port = ServerSetup.Port;
            ServerSetup.Start();
            var manager = cytanor.plugin.ServerPluginManager.getInstance();
            Assert.True(manager.isPluginLoaded("webserver"));

            using var http = new HttpClient();
            string url = "http://127.0.0.1:" + port;
            var login = http.GetAsync(url + "/LoginServlet").Result;
            Assert.Equal(200, (int)login.StatusCode);
            Assert.Contains("<entry key=\"application_context\">", login.Content.ReadAsStringAsync().Result);
            Assert.Equal(404, (int)http.GetAsync(url + "/robots.txt").Result.StatusCode);
        }
    }
}
