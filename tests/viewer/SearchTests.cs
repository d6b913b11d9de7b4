using System.Collections.Generic;
using cytanor.viewer.archive.search;
using Xunit;

namespace tests.viewer
{
    // Searching a report's pages for a phrase, as the server does for archives and for reports
    // run in the same process: one hit record (token 50) per match with its page, then token 51
    // with the last page searched.
    public class SearchTests
    {
        // Token 10 (the font list, size 10), 16 (select it) and 31 (a text run at x, y) for each text, on one line.
        static byte[] Page(params string[] texts)
        {
            var select = new List<byte>();
            ArchiveTests.Int(select, 0);
            var tokens = new List<(int, List<byte>)> { (0, ArchiveTests.Version()), (10, ArchiveTests.Runs(1)), (16, select) };
            for (int i = 0; i < texts.Length; i++)
            {
                var run = new List<byte>();
                ArchiveTests.Int(run, 100 + 2000 * i); ArchiveTests.Int(run, 200); ArchiveTests.Int(run, 0); ArchiveTests.Int(run, 0);
                ArchiveTests.Int(run, 0); ArchiveTests.Int(run, 0); ArchiveTests.Str(run, texts[i]);
                tokens.Add((31, run));
            }
            return ArchiveTests.Packet(tokens.ToArray());
        }

        static int ReadInt(byte[] b, ref int at)
        {
            int first = b[at++];
            if (first == 0) return -1;
            if ((first & 0x80) != 0) return first & 0x7f;
            int value = ((first & 0x3f) << 8) | b[at++];
            return value;
        }

        // The pages of the hit records, in order, and the last page searched.
        static (List<int> hits, int last) Read(byte[] answer)
        {
            var hits = new List<int>();
            int last = -1, at = 8;
            while (at < answer.Length - 4)
            {
                int id = ReadInt(answer, ref at), size = ReadInt(answer, ref at), next = at + size;
                if (id == 50) hits.Add(ReadInt(answer, ref at));
                if (id == 51) last = ReadInt(answer, ref at);
                at = next;
            }
            return (hits, last);
        }

        [Fact]
        public void FindsThePhraseOnEveryPageFromTheStartPage()
        {
            var report = new ArchiveTests.Rendered { pages = new[] { Page("Quarterly sales report"), Page("Total costs"), Page("Sales 42") } };
            var (hits, last) = Read(new SearchHandler(report).search("SALES", 1, 0));
            Assert.Equal(new[] { 1, 3 }, hits);
            Assert.Equal(3, last);

            (hits, last) = Read(new SearchHandler(report).search("SALES", 2, 0));
            Assert.Equal(new[] { 3 }, hits);

            (hits, _) = Read(new SearchHandler(report).search("PROFIT", 1, 0));
            Assert.Empty(hits);
        }

        // A phrase found across runs, then again from the middle of its last run to the next: two hits.
        [Fact]
        public void FindsEachPhraseOnceAcrossRuns()
        {
            var report = new ArchiveTests.Rendered { pages = new[] { Page("Total", "sales and total", "sales") } };
            var (hits, _) = Read(new SearchHandler(report).search("total sales", 1, 0));
            Assert.Equal(new[] { 1, 1 }, hits);
        }

        // The context after a hit runs on into the next run, one space between words.
        [Fact]
        public void ContextAfterAHitReadsOnIntoTheNextRun()
        {
            var report = new ArchiveTests.Rendered { pages = new[] { Page("Total", "sales and costs") } };
            byte[] answer = new SearchHandler(report).search("total", 1, 0);
            int at = 8;
            for (int i = 0; i < 3; i++) ReadInt(answer, ref at);
            string text = null;
            for (int i = 0; i < 3; i++)
            {
                int n = ReadInt(answer, ref at);
                text = System.Text.Encoding.BigEndianUnicode.GetString(answer, at, 2 * n);
                at += 2 * n;
            }
            Assert.Equal("sales and costs", text);
        }
    }
}
