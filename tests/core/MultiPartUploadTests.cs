/*
 * Starts a servlet host on a free loopback port with the upload-limit filter and then the
 * multipart filter. It posts a form holding one text field and one file, then checks what the
 * servlet received. The echo servlet writes four values joined by '|': the title parameter, the
 * file field's parameter (its file name), the byte length of the file attribute and the
 * query-string parameter.
 */
using System.Net.Http;
using cytanor.http.servlet;
using cytanor.http.servlet.multipart;
using javax.servlet.http;
using Xunit;

namespace tests.core
{
    // A form upload reaches the servlets through the front controller's first filters (upload
    // limit, then multipart): text fields become parameters, a file's content a request attribute.
    public class MultiPartUploadTests
    {
        private sealed class EchoServlet : HttpServlet
        {
            public override void service(HttpServletRequest req, HttpServletResponse res)
            {
                byte[] file = (byte[])req.getAttribute("report");
                res.setContentType("text/plain");
                // The value -1 marks a missing attribute, so a file that never reached the
                // attribute cannot pass as an empty one.
                res.getWriter().write(req.getParameter("title") + "|" + req.getParameter("report") + "|" + (file == null ? -1 : file.Length) + "|" + req.getParameter("q"));
            }
        }

        [Fact]
        public void FormFieldsAndFilesBecomeParameters()
        {
            // Binding a listener to port 0 lets the OS pick a free port, which is read back and
            // released for the host to bind.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var host = new stubs.host.ServletHost("127.0.0.1", port);
            host.addFilter("limit", new UploadLimitFilter());
            host.addFilter("multipart", new MultiPartFilter());
            host.setServlet("echo", new EchoServlet());
            host.start();
            try
            {
                using var client = new HttpClient();
                var form = new MultipartFormDataContent();
                form.Add(new StringContent("Q3 sales"), "title");
                form.Add(new ByteArrayContent(new byte[] { 1, 2, 3, 4, 5 }), "report", "sales.rpt");
                // The expected trailing "1" comes from the query string, which shows that URL
                // parameters still reach the servlet alongside the multipart fields.
                string body = client.PostAsync("http://127.0.0.1:" + port + "/upload?q=1", form).Result.Content.ReadAsStringAsync().Result;
                Assert.Equal("Q3 sales|sales.rpt|5|1", body);
            }
            finally
            {
                host.stop();
            }
        }
    }
}
