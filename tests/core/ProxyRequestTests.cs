/*
 * Starts a servlet host on a free loopback port, sends one request carrying forwarded proto, host
 * and port headers, and checks that the URL the servlet writes back uses all three. The servlet
 * and the test share only the response body text.
 */
using System.Net.Http;
using cytanor.shared.servlet;
using javax.servlet.http;
using Xunit;

namespace tests.core
{
    // Behind a proxy that sends the host without a port and the port in its own header, the request's URL (which
    // redirects and links are built from) names the proxy's port.
    public class ProxyRequestTests
    {
        private sealed class UrlServlet : HttpServlet
        {
            public override void service(HttpServletRequest req, HttpServletResponse res)
            {
                res.setContentType("text/plain");
                res.getWriter().write(ProxyHttpServletRequest.wrapRequestIfNeeded(req).getRequestURL().toString());
            }
        }

        [Fact]
        public void TheForwardedPortIsInTheRequestUrl()
        {
            // Binding to port 0 makes the system pick a free port; the listener is stopped so the
            // servlet host can bind that port.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var host = new stubs.host.ServletHost("127.0.0.1", port);
            host.setServlet("url", new UrlServlet());
            host.start();
            try
            {
                using var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:" + port + "/report");
                request.Headers.Add("X-Forwarded-Proto", "https");
                request.Headers.Add("X-Forwarded-Host", "reports.example.org");
                request.Headers.Add("X-Forwarded-Port", "8443");
                string url = client.Send(request).Content.ReadAsStringAsync().Result;
                Assert.Equal("https://reports.example.org:8443/report", url);
            }
            finally
            {
                // Stopping in finally releases the port even when the request or assertion fails.
                host.stop();
            }
        }
    }
}
