using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using cytanor.report;

namespace tests
{
    // Runs a report as Engine.execute does from the line after its licence check (no licence is installed here and
    // none is made, so execute itself refuses): the same steps, in a session as the request's thread has one, then
    // waits for the render job to finish. Tests of the render jobs read the pages it leaves in the engine's output.
    internal static class ReportRun
    {
        internal static Engine Render(Engine engine)
        {
            cytanor.thread.ThreadPool.executeImmediate(new Steps(engine), new cytanor.thread.BaseRunnableSession());
            engine.getPageCount(); // waits for the render job and throws its error
            return engine;
        }

        // The texts of a page in the viewer's java format (token 31: one text run at x, y), in drawing order.
        internal static List<(int x, int y, string text)> Texts(byte[] page)
        {
            var reader = new TextRuns { page = page };
            reader.Read();
            return reader.runs;
        }

        // The page size in twips (token 6: page number, printable width and height, left, right, top and bottom margin).
        internal static (int width, int height) PageSize(byte[] page)
        {
            var reader = new TextRuns { page = page };
            reader.Read();
            return reader.size;
        }

        // A file format's output (pdf, ps): its parts, in order, are the file.
        internal static string File(Engine engine)
        {
            var file = new MemoryStream();
            for (int part = 1; part <= engine.getPageCount(); part++) file.Write(engine.getPageData(part));
            return Encoding.Latin1.GetString(file.ToArray());
        }

        // The texts the first page's content stream of a pdf shows: literal strings, or (in an embedded font) glyph
        // codes read back through the font's ToUnicode map.
        internal static List<string> PdfTexts(string pdf)
        {
            string Obj(string within, string key) =>
                pdf.Substring(Regex.Match(pdf, "(?m)^" + Regex.Match(within, key + @" (\d+) 0 R").Groups[1].Value + " 0 obj").Index).Split("endobj")[0];
            string Inflate(string obj)
            {
                int length = int.Parse(Regex.Match(obj, @"/Length (\d+)").Groups[1].Value), start = obj.IndexOf("stream\n") + 7;
                using var inflater = new ZLibStream(new MemoryStream(Encoding.Latin1.GetBytes(obj.Substring(start, length))), CompressionMode.Decompress);
                return new StreamReader(inflater, Encoding.Latin1).ReadToEnd();
            }
            string Shown(string font, string text)
            {
                if (text[0] == '(') return text.Substring(1, text.Length - 2);
                var ranges = Regex.Matches(Inflate(Obj(Obj(pdf, "/" + font), "/ToUnicode")), @"<(\w+)><(\w+)><(\w+)>")
                    .Select(m => m.Groups.Values.Skip(1).Select(g => System.Convert.ToInt32(g.Value, 16)).ToArray()).ToList();
                return string.Concat(Regex.Matches(text, @"\w{4}").Select(m => System.Convert.ToInt32(m.Value, 16))
                    .Select(code => (char)ranges.Where(r => r[0] <= code && code <= r[1]).Select(r => r[2] + code - r[0]).First()));
            }
            return Regex.Matches(Inflate(Obj(pdf, "/Contents")), @"/(F\d+) [\d.]+ Tf[^(<]*(\(.*?\)|<\w*>) Tj")
                .Select(m => Shown(m.Groups[1].Value, m.Groups[2].Value)).ToList();
        }

        internal static string AllTexts(Engine engine)
        {
            var texts = new List<string>();
            for (int page = 1; page <= engine.getPageCount(); page++)
                foreach (var run in Texts(engine.getPageData(page))) texts.Add(run.text);
            return string.Join("|", texts);
        }

        private sealed class TextRuns : cytanor.viewer.TokenReader
        {
            internal byte[] page;
            internal readonly List<(int, int, string)> runs = new List<(int, int, string)>();
            internal (int, int) size;

            internal void Read()
            {
                data = page;
                readTokens();
            }

            protected internal override bool load(int token)
            {
                if (token == 6)
                {
                    readInt();
                    int width = readInt(), height = readInt();
                    size = (width + readInt() + readInt(), height + readInt() + readInt());
                }
                if (token != 31) return token == 0 || base.load(token);
                int x = readTwip(), y = readTwip();
                readInt(); readInt(); readTwip(); readTwip();
                runs.Add((x, y, readString()));
                return true;
            }
        }

        private static object Call(Engine engine, string method, params object[] args)
        {
            try
            {
                return typeof(Engine).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(engine, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object Get(Engine engine, string field) =>
            typeof(Engine).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(engine);

        private sealed class Steps : java.lang.Object, java.lang.Runnable
        {
            private readonly Engine engine;

            internal Steps(Engine engine) { this.engine = engine; }

            public void run()
            {
                engine.AllowWait = true;
                try
                {
                    engine.EnsureLoaded();
                    if ((ReportRuntimeSupport.GetLicenseLevel() & 3) != 0) return;
                    cytanor.report.permissions.PermissionChecker.checkExecuteRight(engine.getReportFile());
                    Call(engine, "ValidateExportFormat");
                    var userProperties = (java.util.Properties)Get(engine, "userProperties");
                    PromptRefresh.ValidatePromptValues(engine.ReportModel, userProperties, true);
                    if (cytanor.report.database.coredata.CoreDirectory.GetLogDataEnabled())
                        DatabaseCore.PrepareCoreData(engine, userProperties);
                    if (engine.ReportModel.GetReportDate() == null)
                        ((ReportBase)engine.ReportModel).SetReportDate(new java.util.Date());
                    try
                    {
                        Call(engine, "EnsureDatasourceConnections", engine);
                        for (int i = 0; i < engine.getSubReportCount(); i++)
                            Call(engine, "EnsureDatasourceConnections", engine.getSubReport(i));
                    }
                    catch (java.lang.Exception e)
                    {
                        BaseUtils.printStackTrace(e);
                    }
                    cytanor.report.statistic.Accumulator.incRenderedReports();
                    try
                    {
                        Call(engine, "FireEngineStarted", engine.getReportFile());
                        engine.ReportModel.RunInThread();
                    }
                    finally
                    {
                        cytanor.report.statistic.Accumulator.decRenderedReports();
                    }
                }
                catch (System.Exception e)
                {
                    if (engine.LastException == null) engine.LastException = e;
                    engine.ReleaseRendering();
                    throw;
                }
            }
        }
    }
}
