/*
 * Builds a zip package in memory, opens it with RFReader and drives ReportXmlHandler with Recorder
 * parsers that log every callback into one shared list, so each test checks the exact order of
 * calls. The handler also takes a caller's parameter map and must throw when the content it is
 * given is missing.
 */
using System.Collections.Generic;
using cytanor.report.parser;
using Xunit;

namespace tests.report
{
    // Loading a zipped report package as Engine.LoadReport does it: RFReader unpacks the archive
    // (mimetype, content.xml), and ReportXmlHandler walks content.xml, handing each element to the
    // node parser on top of its stack (the end of a name the format does not know is not passed on),
    // the property blocks as the enclosing group, text elements
    // to parseText, and a DOM parser's whole subtree as one node.
    public class ReportPackageLoadTests
    {
        /// <summary>
        /// Appends one line per callback, prefixed with its name; the expected log shows that
        /// returning null from parseElement leaves the same parser receiving the nested elements.
        /// </summary>
        private sealed class Recorder : java.lang.Object, NodeParser
        {
            private readonly string name;
            private readonly List<string> log;
            private readonly bool dom;

            public Recorder(string name, List<string> log, bool dom = false)
            {
                this.name = name;
                this.log = log;
                this.dom = dom;
            }

            public NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
            {
                // Logged as name>tag(group)value: the group is empty outside a property block and
                // the value comes from a value attribute, present only on Width.
                log.Add(name + ">" + tag + "(" + (group == null ? "" : group.name()) + ")" + (atts.getValue("value") ?? ""));
                if (tag == "Section") return new Recorder("section", log);
                // A Picture gets a DOM parser, so its whole subtree arrives in one parseDOM call
                // with no parseElement for Data or Pixel.
                if (tag == "Picture") return new Recorder("dom", log, true);
                return null;
            }

            public void parseText(string text, java.util.Map parserMap) => log.Add(name + " text:" + text);

            public void parseEndElement(XMLTag group, string tag, java.util.Map parserMap) => log.Add(name + "</" + tag);

            public bool isDOMParser() => dom;

            public void parseDOM(org.w3c.dom.Node node, java.util.Map parserMap)
                => log.Add(name + " dom:" + node.getNodeName() + "/" + node.getFirstChild().getNodeName());
        }

        /// <summary>
        /// Writes the mimetype entry first in ASCII, then content.xml in UTF-8.
        /// </summary>
        private static byte[] Package(string content)
        {
            var bytes = new java.io.ByteArrayOutputStream();
            var zip = new java.util.zip.ZipOutputStream(bytes);
            zip.putNextEntry(new java.util.zip.ZipEntry("mimetype"));
            zip.write(System.Text.Encoding.ASCII.GetBytes("application/x-report-package"));
            zip.closeEntry();
            zip.putNextEntry(new java.util.zip.ZipEntry("content.xml"));
            zip.write(System.Text.Encoding.UTF8.GetBytes(content));
            zip.closeEntry();
            zip.close();
            return bytes.toByteArray();
        }

        [Fact]
        public void PackageContentReachesTheNodeParsers()
        {
            // Of the two eqm elements one is plain and one flagged base64; the base64 one reaches
            // parseText decoded, as the expected log shows.
            var reader = new RFReader(new java.io.ByteArrayInputStream(Package(
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Report><Section>"
                + "<CommonProperties><Width value=\"120\"/></CommonProperties>"
                + "<eqm>plain</eqm><eqm base64=\"true\">aMOkbGxv</eqm>"
                + "<Picture><Data><Pixel/></Data></Picture></Section></Report>")));
            Assert.Equal("application/x-report-package", reader.getMimetype());

            var log = new List<string>();
            ReportXmlHandler.Create().Parse(new Recorder("root", log), XMLTag.Report, reader.getContent());

            Assert.Equal(new[]
            {
                "root>Report()",
                "root>Section()",
                "section>CommonProperties()",
                "section>Width(CommonProperties)120",
                "section</CommonProperties",
                "section text:plain",
                "section text:hällo",
                "section>Picture()",
                "dom dom:Picture/Data",
                "section</Section",
                "root</Report",
            }, log);
        }

        // The parameters the caller hands the handler (here the package reader) are still there after a parse.
        [Fact]
        public void CallersParametersOutlastTheParse()
        {
            var reader = new RFReader(new java.io.ByteArrayInputStream(Package("<Report/>")));
            var parameters = new java.util.HashMap();
            parameters.put("KEY_RF_READER", reader);
            // The reader is handed in under KEY_RF_READER through the handler's constructor, and
            // the same instance must still be in the map afterwards.
            new ReportXmlHandler(parameters).Parse(new Recorder("root", new List<string>()), XMLTag.Report, reader.getContent());
            Assert.Same(reader, parameters.get("KEY_RF_READER"));
        }

        [Fact]
        public void MissingContentIsAFatalParserError()
        {
            var reader = new RFReader(new java.io.ByteArrayInputStream(Package("<Report/>")));
            // The package holds no Sub_1/content.xml entry; parsing what getContent(1) yields must
            // throw FatalParserException.
            Assert.Null(reader.getEntryBuffer("Sub_1/content.xml"));
            Assert.Throws<FatalParserException>(() => ReportXmlHandler.Create().Parse(new Recorder("root", new List<string>()), XMLTag.Report, reader.getContent(1)));
        }
    }
}
