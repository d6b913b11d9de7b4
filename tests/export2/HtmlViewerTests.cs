using cytanor.report.renderer.html;
using cytanor.report.renderer.html.tree;
using cytanor.report.renderer.html.viewer;
using ikvm.@internal;
using Xunit;

namespace tests.export2
{
    // The HTML viewer: the group tree the export writes (0.js) and the page and scripts the viewer
    // page is put together from.
    public class HtmlViewerTests
    {
        // Groups nest by level, the first level seen being the top; each group gets an anchor
        // name from its position and a link to its page, which the viewer's group tree follows
        // (keys node, link.page, link.section, childs). A level below 1 is refused.
        [Fact]
        public void GroupTreeNestsGroupsByLevelWithPageLinks()
        {
            IHtmlTagWriter tree = new GroupTreeBuilder();
            Assert.Equal("G1", tree.ResolveStyle(2, "1", "Europe", ""));
            Assert.Equal("G1-1", tree.ResolveStyle(3, "1", "France", "&g=fr"));
            Assert.Equal("G1-2", tree.ResolveStyle(3, "2", "Spain", null));
            Assert.Equal("G2", tree.ResolveStyle(2, "3", "Asia", ""));
            Assert.Equal(
                "[{\"node\":\"Europe\",\"link\":{\"page\":\"1\",\"section\":\"G1\"},\"url\":\"\",\"childs\":["
                + "{\"node\":\"France\",\"link\":{\"page\":\"1\",\"section\":\"G1-1\"},\"url\":\"&g=fr\",\"childs\":[]},"
                + "{\"node\":\"Spain\",\"link\":{\"page\":\"2\",\"section\":\"G1-2\"},\"url\":\"\",\"childs\":[]}]},"
                + "{\"node\":\"Asia\",\"link\":{\"page\":\"3\",\"section\":\"G2\"},\"url\":\"\",\"childs\":[]}]",
                tree.GetTextContent());
            Assert.Throws<java.lang.IllegalArgumentException>(() => tree.ResolveStyle(0, "1", "x", ""));
        }

        // A group at a level above the first one seen (level 2, then 1) becomes a top node too, and the groups below it
        // nest under it.
        [Fact]
        public void GroupTreeTakesALevelAboveTheFirst()
        {
            IHtmlTagWriter tree = new GroupTreeBuilder();
            Assert.Equal("G1", tree.ResolveStyle(2, "1", "Intro", ""));
            Assert.Equal("G2", tree.ResolveStyle(1, "2", "East", ""));
            Assert.Equal("G2-1", tree.ResolveStyle(2, "2", "Widget", ""));
        }

        // The viewer page (viewer/viewer.html beside HtmlDocumentWriter) takes the theme, the
        // report's parameters and the combined script at its placeholders; every script the
        // combined file lists is found beside HTMLViewer, and addI18n, which the server appends
        // after them, is defined by one of them.
        [Fact]
        public void ViewerPageAndScriptsShipWithTheProduct()
        {
            string page = HtmlExportTests.Read(ClassLiteral<CellBox>.Value.getResource("viewer/viewer.html"));
            Assert.Contains("$CSS", page);
            Assert.Contains("$PROMPT", page);
            Assert.Contains("$SCRIPT", page);
            Assert.NotNull(ClassLiteral<CellBox>.Value.getResource("viewer/css/corporatedesign.css"));
            java.lang.Class viewer = ClassLiteral<HTMLViewer>.Value;
            string[] scripts =
            {
                "stacktrace.js", "helper/events.js", "helper/prototype.array.js", "helper/prototype.element.js",
                "helper/prototype.string.js", "helper/functions.js", "helper/generator.js", "helper/jstorage.js",
                "modules/keylistener.js", "modules/print.js", "modules/search.js", "modules/export.js",
                "modules/grouptree.js", "modules/tapbar.js", "modules/menubar.js", "modules/popup.js",
                "modules/prompts.js", "modules/pagecount.js", "modules/serverping.js", "script.js",
            };
            var all = new System.Text.StringBuilder();
            foreach (string script in scripts)
            {
                all.Append(HtmlExportTests.Read(viewer.getResource(script)));
            }
            Assert.Contains("function addI18n(", all.ToString());
            Assert.DoesNotContain("$CSS", all.ToString());
        }
    }
}
