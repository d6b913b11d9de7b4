/*
 * Builds report pages byte by byte in the viewer's packet format, hands them out through a
 * fixed-array RenderData, and checks the archive code against them. Int and Str encode values,
 * Token frames an id with its data, and Packet wraps tokens in a marker, a length and a checksum.
 * Rendered serves those packets and two font blobs by 1-based number, so the tests can save and
 * reopen them, print a page, or see prompting, corrupt and empty input refused. The last test
 * sends the same failing read through the viewer's load progress and its host's error callback.
 */
using System.Collections.Generic;
using cytanor.viewer;
using cytanor.viewer.archive;
using Xunit;

namespace tests.viewer
{
    // A rendered report's pages saved as a .jra archive and opened again, as the viewer's
    // "save"/"open" actions and the server's jra export do it.
    public class ArchiveTests
    {
        // Packets in the viewer's token format: marker, length, tokens (id, size, data), Adler-32.
        internal static void Int(List<byte> b, int v)
        {
            // Negative values become a single 0 byte, and 0 to 127 become one byte with the high
            // bit set (13 gives 0x8D). Larger values take two bytes with the high part tagged by
            // 0x40, so 1500 (0x5DC) gives 0x45, 0xDC.
            if (v < 0) b.Add(0);
            else if (v < 0x80) b.Add((byte)(0x80 | v));
            else { b.Add((byte)(0x40 | (v >> 8))); b.Add((byte)v); }
        }

        internal static void Str(List<byte> b, string s)
        {
            Int(b, s.Length);
            // The length counts characters, not bytes, and each char follows as its two UTF-16
            // bytes, high byte first, so "2.1" is Int 3 and then six bytes.
            foreach (char c in s) { b.Add((byte)(c >> 8)); b.Add((byte)c); }
        }

        internal static void Token(List<byte> b, int id, List<byte> data)
        {
            Int(b, id);
            Int(b, data.Count);
            b.AddRange(data);
        }

        internal static byte[] Packet(params (int id, List<byte> data)[] tokens)
        {
            // Four fixed marker bytes come first, then four zero bytes that hold the place of the
            // length until the tokens are appended.
            var b = new List<byte> { 26, 88, 77, 76, 0, 0, 0, 0 };
            foreach (var t in tokens) Token(b, t.id, t.data);
            // The length counts the whole packet, including the four checksum bytes appended
            // below, and is stored high byte first in bytes 4 to 7.
            int length = b.Count + 4;
            b[4] = (byte)(length >> 24); b[5] = (byte)(length >> 16); b[6] = (byte)(length >> 8); b[7] = (byte)length;
            // The Adler-32 sum covers the marker, the length and the tokens, so the length has to
            // be patched in before the sum is taken.
            var adler = new java.util.zip.Adler32();
            adler.update(b.ToArray(), 0, b.Count);
            // getValue returns the sum as a long, and the cast keeps its low 32 bits, which are
            // appended high byte first.
            int sum = (int)adler.getValue();
            b.AddRange(new[] { (byte)(sum >> 24), (byte)(sum >> 16), (byte)(sum >> 8), (byte)sum });
            return b.ToArray();
        }

        /// <summary>
        /// This is token 0's data, two strings in Str's encoding, and each test page except the
        /// prompt page puts it first.
        /// </summary>
        internal static List<byte> Version()
        {
            var d = new List<byte>();
            Str(d, "19.2.0");
            Str(d, "2.1");
            return d;
        }

        // Token 10: one text run naming an embedded font by number.
        internal static List<byte> Runs(int fontId)
        {
            var run = new List<byte>();
            Str(run, "DejaVu Sans"); Int(run, 0); Int(run, 10); Int(run, fontId); Int(run, 3);
            var d = new List<byte>();
            // The run goes in behind an Int 13 and the run's own byte count.
            Int(d, 13); Int(d, run.Count); d.AddRange(run);
            return d;
        }

        /// <summary>
        /// Pages and fonts are numbered from 1, so page n is pages[n - 1]. getCopy returns this
        /// same instance, and the export, search and property members answer with nothing.
        /// </summary>
        internal sealed class Rendered : java.lang.Object, RenderData
        {
            internal byte[][] pages;
            internal byte[] tree = { 1, 2, 3 };
            internal byte[][] fonts = { new byte[] { 10, 11 }, new byte[] { 20, 21, 22 } };
            public byte[] getPageData(int page) => pages[page - 1];
            public byte[] refreshPageData(int page) => pages[page - 1];
            public int getPageCount() => pages.Length;
            public bool isPageLimitExceeded() => false;
            public byte[] getNextExportChunk() => null;
            public int getExportChunkCount(java.util.Properties p) => 0;
            public byte[] getGroupTree() => tree;
            public string getReportTitle() => "t";
            public string getReportLocation() => "t.rpt";
            public void setReportTitle(string title) { }
            public string getReportProperty(string key) => null;
            public void setReportProperty(string key, string value) { }
            public java.util.Properties getProperties() => new java.util.Properties();
            public RenderData getCopy() => this;
            public void stop() { }
            public byte[] search(string phrase, int startPage, int flags) => null;
            /// <summary>
            /// Font 3 lies past the two arrays and gives null, and the round-trip test expects that
            /// null to survive saving and opening.
            /// </summary>
            public byte[] getFontData(int id) => id <= fonts.Length ? fonts[id - 1] : null;
            public void resetServerCacheTimeout() { }
            public bool isPromptOnRefresh() => false;
            public void setPromptOnRefresh(bool b) { }
        }

        /// <summary>
        /// Page 1 names font 1 and page 2 names font 2, so both font blobs are referenced by a
        /// page.
        /// </summary>
        static Rendered TwoPages() => new Rendered
        {
            pages = new[] { Packet((0, Version()), (10, Runs(1))), Packet((0, Version()), (10, Runs(2))) }
        };

        [Fact]
        public void SavedArchiveOpensWithPagesGroupTreeAndFonts()
        {
            Rendered report = TwoPages();
            // The test runs once with the plain archive writer and once with the jar writer, and
            // both archives must read back the same pages, group tree and fonts.
            foreach (bool withViewer in new[] { false, true })
            {
                var saved = new java.io.ByteArrayOutputStream();
                if (withViewer) ArchiveVersionInfo.WriteJarArchive(saved, report); else ArchiveVersionInfo.WriteArchive(saved, report);
                RenderData opened = ArchiveVersionInfo.ReadArchive(new java.io.ByteArrayInputStream(saved.toByteArray()));
                Assert.Equal(2, opened.getPageCount());
                Assert.Equal(report.pages[1], opened.getPageData(2));
                // Past the last page, and past the last font, the opened archive answers null just
                // as the source report does.
                Assert.Null(opened.getPageData(3));
                Assert.Equal(report.tree, opened.getGroupTree());
                Assert.Equal(report.fonts[1], opened.getFontData(2));
                Assert.Null(opened.getFontData(3));
            }
        }

        // An archive's page printed (as the image exports print theirs): an image of 6000 x 4500 twips at 1500, 1500 is
        // drawn inside its insets, left 150, top 300, right 600 and bottom 900 (15 twips a pixel).
        [Fact]
        public void PrintedImageKeepsInsideItsInsets()
        {
            var red = new java.awt.image.BufferedImage(4, 4, java.awt.image.BufferedImage.TYPE_INT_RGB);
            var graphics = red.createGraphics();
            graphics.setColor(java.awt.Color.RED);
            graphics.fillRect(0, 0, 4, 4);
            var png = new java.io.ByteArrayOutputStream();
            javax.imageio.ImageIO.write(red, "png", png);
            var image = new List<byte>();
            // These are the position 1500, 1500, the size 6000 x 4500, the left, top, right and
            // bottom insets, and a 0, each in Int's encoding, followed by the PNG's length and
            // bytes.
            foreach (int v in new[] { 1500, 1500, 6000, 4500, 150, 300, 600, 900, 0 }) Int(image, v);
            Int(image, png.size());
            image.AddRange(png.toByteArray());
            var report = new Rendered { pages = new[] { Packet((0, Version()), (36, image)) } };

            var page = new java.awt.image.BufferedImage(612, 792, java.awt.image.BufferedImage.TYPE_INT_ARGB);
            var printing = new PrinterJobProgress(null, null, new javax.print.attribute.HashPrintRequestAttributeSet(), report);
            // print returns 0 when page index 0 exists and has been drawn.
            Assert.Equal(0, printing.print(page.getGraphics(), new java.awt.print.PageFormat(), 0));
            int left = 612, top = 792, right = 0, bottom = 0;
            // The scan finds the bounding box of the opaque red pixels, with right and bottom set
            // one past the last red pixel so that they are exclusive edges.
            for (int y = 0; y < 792; y++)
                for (int x = 0; x < 612; x++)
                    if (page.getRGB(x, y) == unchecked((int)0xffff0000))
                    {
                        left = System.Math.Min(left, x); top = System.Math.Min(top, y);
                        right = System.Math.Max(right, x + 1); bottom = System.Math.Max(bottom, y + 1);
                    }
            // Traced: left is (1500 + 150) / 15 = 110, top is (1500 + 300) / 15 = 120, right is
            // (1500 + 6000 - 600) / 15 = 460, and bottom is (1500 + 4500 - 900) / 15 = 340.
            Assert.Equal((1650 / 15, 1800 / 15, 6900 / 15, 5100 / 15), (left, top, right, bottom));
        }

        [Fact]
        public void ReportsThatCannotBeArchivedAreRefused()
        {
            var prompts = new List<byte>();
            Int(prompts, 1); Int(prompts, 0); // one prompt, not used: a prompt request all the same
            var asking = new Rendered { pages = new[] { Packet((80, prompts)) } };
            Assert.Throws<ViewerException>(() => ArchiveVersionInfo.WriteArchive(new java.io.ByteArrayOutputStream(), asking));

            // TwoPages builds new arrays on each call, so flipping this page's last checksum byte
            // changes nothing outside this test.
            byte[] corrupt = TwoPages().pages[0];
            corrupt[corrupt.Length - 1] ^= 1;
            var broken = new Rendered { pages = new[] { corrupt } };
            Assert.Throws<ViewerException>(() => ArchiveVersionInfo.WriteArchive(new java.io.ByteArrayOutputStream(), broken));

            // The archive holds only an empty grouptree entry and no pages, and reading it must
            // throw.
            var empty = new java.io.ByteArrayOutputStream();
            var zip = new java.util.zip.ZipOutputStream(empty);
            zip.putNextEntry(new java.util.zip.ZipEntry("grouptree"));
            zip.closeEntry();
            zip.finish();
            Assert.Throws<ViewerException>(() => ArchiveVersionInfo.ReadArchive(new java.io.ByteArrayInputStream(empty.toByteArray())));
        }

        sealed class Host : SwingViewerContext
        {
            /// <summary>
            /// Each add is locked, since errors can reach the list from threads other than the
            /// test's.
            /// </summary>
            internal readonly List<System.Exception> errors = new List<System.Exception>();
            internal Host() : base((SwingReportViewer)null) { }
            public override void showError(System.Exception e, object source) { lock (errors) errors.Add(e); }
        }

        // The viewer's "open" action loads the file in a LoadReportProgress: an archive it can't read ends that
        // progress as failed, with the reason, and adds no view.
        [Fact]
        public void OpeningAnUnreadableArchiveEndsTheLoadAsFailed()
        {
            var empty = new java.io.ByteArrayOutputStream();
            var zip = new java.util.zip.ZipOutputStream(empty);
            zip.putNextEntry(new java.util.zip.ZipEntry("grouptree"));
            zip.closeEntry();
            zip.finish();
            // The archive goes through a temp file because the load reads from a java.io.File.
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(file, empty.toByteArray());
            var host = new Host();
            var viewer = new SwingReportViewer(host);
            var load = new LoadReportProgress(viewer, new java.io.File(file));
            load.setIndeterminate(true);
            load.startProgress();
            // The loop polls at most 300 times, 50 ms apart (about 15 seconds), so a load that
            // never finishes fails the status assertion instead of hanging the test.
            for (int i = 0; i < 300 && !load.isFinished(); i++) System.Threading.Thread.Sleep(50);
            Assert.Equal(Progress.STATUS_ERROR, load.getStatus());
            // Assert.Single also requires that exactly one error was shown, and its message must
            // be the one the progress reports.
            Assert.Equal(java.lang.Throwable.instancehelper_getMessage(Assert.Single(host.errors)), load.getErrorMessage());
            Assert.Equal(0, viewer.getReportViewCount());
        }
    }
}
