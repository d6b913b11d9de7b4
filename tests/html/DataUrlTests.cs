/*
 * Checks that opening a data: URL gives its payload as the connection's stream and its media type
 * as the Content-Type header, with the base64 marker cut from the type and a missing comma
 * reported as an IOException. The static constructor sets the handler property before any test
 * builds a URL, and Read drains each connection's stream.
 */
using java.io;
using java.net;
using Xunit;

namespace tests.html
{
    // data: URLs (RFC 2397) read through java.net.URL, found by the handler-package convention that
    // SolrivikHtmlEditorKit and SolrivikTextPane register ("cytanor.protocol").
    public class DataUrlTests
    {
        /// <summary>
        /// Appends the package only when it is absent, joined with "|" so packages already listed
        /// stay in force; running twice leaves the property as it was.
        /// </summary>
        static DataUrlTests()
        {
            string pkgs = java.lang.System.getProperty("java.protocol.handler.pkgs", "");
            if (pkgs.IndexOf("cytanor.protocol") < 0)
                java.lang.System.setProperty("java.protocol.handler.pkgs", pkgs.Length > 0 ? pkgs + "|cytanor.protocol" : "cytanor.protocol");
        }

        /// <summary>
        /// Each byte becomes one char, which matches the text only for ASCII payloads; read returns
        /// -1 at the end, which stops the loop.
        /// </summary>
        private static string Read(URLConnection c)
        {
            InputStream input = c.getInputStream();
            var text = new System.Text.StringBuilder();
            for (int b; (b = input.read()) >= 0;) text.Append((char)b);
            return text.ToString();
        }

        [Fact]
        public void Base64PayloadIsDecodedAndItsMarkerCutFromTheType()
        {
            URLConnection c = new URL("data:text/html;base64,PGI+aGk8L2I+").openConnection();
            Assert.Equal("<b>hi</b>", Read(c));
            Assert.Equal("text/html", c.getHeaderField("Content-Type"));
        }

        [Fact]
        public void PlainPayloadKeepsItsTypeParametersAndDefaultsToTextPlain()
        {
            URLConnection c = new URL("data:text/plain;charset=ISO-8859-1,a b").openConnection();
            Assert.Equal("a b", Read(c));
            // The header is asked for in lower case here and in mixed case above, and both must
            // find it; a bare "data:,x" with no type falls back to text/plain.
            Assert.Equal("text/plain;charset=ISO-8859-1", c.getHeaderField("content-type"));
            Assert.Equal("text/plain", new URL("data:,x").openConnection().getHeaderField("content-type"));
        }

        [Fact]
        public void Base64PayloadAfterATypeParameterIsDecoded()
        {
            // The charset parameter stays in the type while the base64 marker after it is removed.
            URLConnection c = new URL("data:text/plain;charset=US-ASCII;base64,aGk=").openConnection();
            Assert.Equal("hi", Read(c));
            Assert.Equal("text/plain;charset=US-ASCII", c.getHeaderField("Content-Type"));
        }

        [Fact]
        public void MissingCommaIsAnError()
        {
            // Opening the connection is not what fails here; the IOException is expected once the
            // stream is asked for.
            Assert.Throws<IOException>(() => new URL("data:text/plain").openConnection().getInputStream());
        }
    }
}
