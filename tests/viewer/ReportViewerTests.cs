using System;
using System.Collections.Generic;
using System.Linq;
using cytanor.report;
using cytanor.viewer;
using Xunit;

namespace tests.viewer
{
    // The embeddable viewer as a host program uses it: a report of 60 rows rendered behind the licence gate
    // (tests/ReportRun.cs) shown in SwingReportViewer, paged, searched, exported to csv and txt, and closed.
    public class ReportViewerTests
    {
        // The sales report of tests/render with 60 rows, "Row 1" ... "Row 60", the amount being the row number.
        static Engine Rows60(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Sales report");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("name", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(table.getDatabaseField("name"), 0, 0, 3000, 300);
            detail.addFieldElement(table.getDatabaseField("amount"), 3200, 0, 2000, 300);
            engine.setData(new[] { "Sales.name", "Sales.amount" },
                Enumerable.Range(1, 60).Select(i => new object[] { "Row " + i, java.lang.Integer.valueOf(i) }).ToArray());
            return ReportRun.Render(engine);
        }

        // EngineRenderData whose engines (one per format: java for the pages, csv and txt for the exports) are
        // rendered by the test helper instead of Engine.execute, which refuses without a licence.
        class Rendered : EngineRenderData
        {
            readonly Dictionary<string, Engine> engines;
            internal Rendered(Dictionary<string, Engine> engines) : base("report=rows60") { this.engines = engines; }
            public override RenderData getCopy() => new Rendered(engines);
            protected internal override Engine checkEngine(java.util.Properties props)
            {
                lock (engines)
                {
                    string format = props.getProperty("export_fmt");
                    if (!engines.TryGetValue(format, out var engine)) engines[format] = engine = Rows60(format);
                    return engine;
                }
            }
        }

        // The report as a server still rendering it serves it: a search waits for the pages until it is stopped.
        sealed class StillRendering : Rendered
        {
            internal StillRendering() : base(new Dictionary<string, Engine>()) { }
            public override byte[] search(string phrase, int startPage, int flags)
            {
                java.lang.Thread.sleep(60000);
                return null;
            }
        }

        // The host's context: errors the viewer would show in a dialog are kept here.
        sealed class Host : SwingViewerContext
        {
            internal readonly List<Exception> errors = new List<Exception>();
            internal Host() : base((SwingReportViewer)null) { }
            public override void showError(Exception e, object source) { lock (errors) errors.Add(e); }
        }

        sealed class Nothing : java.lang.Object, java.lang.Runnable { public void run() { } }

        sealed class OnEventThread : java.lang.Object, java.lang.Runnable
        {
            readonly Action action;
            internal OnEventThread(Action action) { this.action = action; }
            public void run() => action();
        }

        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) System.Threading.Thread.Sleep(50);
            javax.swing.SwingUtilities.invokeAndWait(new Nothing()); // what the event thread had queued has run
            Assert.True(done());
        }

        static java.awt.Component Named(java.awt.Container parent, string name) =>
            parent.getComponents().Select(c => c.getName() == name ? c : c is java.awt.Container k ? Named(k, name) : null).FirstOrDefault(c => c != null);

        static string Export(ReportView view, int format)
        {
            string file = System.IO.Path.GetTempFileName();
            var export = view.export(format, file);
            export.waitUntilFinished();
            Assert.Equal(Progress.STATUS_COMPLETED, export.getStatus());
            return System.IO.File.ReadAllText(file);
        }

        // The README's example with a display (java.awt.headless=false) and the default context: without a licence the
        // engine refuses the report, and that error is shown in the context's error dialog, the event thread running clean.
        [Fact]
        public void RefusalShowsInTheDefaultErrorDialog()
        {
            string report = System.IO.Path.GetTempFileName(), headless = java.lang.System.getProperty("java.awt.headless");
            RenderDataCache.saveEngine(new java.io.File(report), RenderDataCache.createEmptyEngine("java"));
            var stderr = Console.Error;
            var eventThread = new System.IO.StringWriter();
            java.lang.System.setProperty("java.awt.headless", "false");
            Console.SetError(eventThread); // where the event thread reports what its tasks throw
            try
            {
                var frame = new javax.swing.JFrame();
                var viewer = new SwingReportViewer();
                frame.getContentPane().add(viewer);
                viewer.addNewReportView(new EngineRenderData("report=file:" + report));
                JErrorDialog dialog = null;
                Until(() => (dialog = frame.getOwnedWindows().OfType<JErrorDialog>().FirstOrDefault()) != null);
                javax.swing.SwingUtilities.invokeAndWait(new Nothing()); // and what the dialog queued there has run
                string shown = ((javax.swing.JTextArea)JErrorDialog.GetMessageScroll(dialog).getViewport().getView()).getText();
                Assert.Contains("LicenseInvalid", shown);
                Assert.DoesNotContain("AWT-EventQueue", eventThread.ToString());
            }
            finally
            {
                Console.SetError(stderr);
                if (headless == null) java.lang.System.getProperties().remove("java.awt.headless");
                else java.lang.System.setProperty("java.awt.headless", headless);
            }
        }

        [Fact]
        public void ViewerPagesSearchesExportsAndCloses()
        {
            var host = new Host();
            var viewer = new SwingReportViewer(host);
            var view = viewer.addNewReportView(new Rendered(new Dictionary<string, Engine>()));
            Until(() => view.getTotalPages() == 2);

            view.nextPage();
            Until(() => view.getCurrentPage() == 2);
            view.prevPage();
            Until(() => view.getCurrentPage() == 1);
            // A host drives Swing on the event thread: the layout the jump to the last page queues there must not put
            // back the page the next jump goes to.
            for (int i = 0; i < 20; i++)
            {
                javax.swing.SwingUtilities.invokeAndWait(new OnEventThread(() => view.goToLastPage()));
                javax.swing.SwingUtilities.invokeAndWait(new OnEventThread(() => view.goToPage(1)));
                Until(() => view.getCurrentPage() == 1);
            }

            viewer.getActionPool().getViewerAction(15).actionPerformed(null); // the search tab
            var nav = (SwingNavigationView)view.getNavigationView();
            var search = (SearchPanel)nav.getNavigationTab(nav.getNavigationTabIndex(ActionPool.SearchLabel)).getComponent();
            ((javax.swing.JComboBox)Named(search, "Vtf_SearchInput")).getEditor().setItem("Row 57");
            SearchPanel.GetSearchButtonControl(search).doClick();
            var hits = (javax.swing.JList)Named(search, "Vli_resultList");
            Until(() => hits.getModel().getSize() == 1);
            Assert.Equal(2, ((SearchResult)hits.getModel().getElementAt(0)).pages[0].page);
            Assert.Equal(1, view.getCurrentPage());
            javax.swing.SwingUtilities.invokeAndWait(new OnEventThread(() => hits.setSelectedIndex(0))); // the hit's page is shown
            Until(() => view.getCurrentPage() == 2);

            string csv = Export(view, 4), txt = Export(view, 9);
            Assert.Contains("\"Row 57\",\"57\"", csv);
            Assert.Equal(61, csv.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Contains("Row 60", txt);

            viewer.closeReportView(view);
            Assert.Equal(0, viewer.getReportViewCount());
            Assert.Empty(host.errors);
        }

        // Cancelling a running search stops it as canceled, not failed, though the interrupt makes the report's search
        // throw.
        [Fact]
        public void CanceledSearchEndsAsCanceled()
        {
            var host = new Host();
            var viewer = new SwingReportViewer(host);
            var view = viewer.addNewReportView(new StillRendering());
            Until(() => view.getTotalPages() == 2);
            viewer.getActionPool().getViewerAction(15).actionPerformed(null); // the search tab
            var nav = (SwingNavigationView)view.getNavigationView();
            var search = (SearchPanel)nav.getNavigationTab(nav.getNavigationTabIndex(ActionPool.SearchLabel)).getComponent();
            ((javax.swing.JComboBox)Named(search, "Vtf_SearchInput")).getEditor().setItem("Row 57");
            SearchPanel.GetSearchButtonControl(search).doClick();
            Progress running = SearchPanel.GetCurrentSearch(search);
            running.cancel();
            running.worker.join(10000);
            Assert.Equal(Progress.STATUS_CANCELED, running.getStatus());
            Assert.Null(running.getErrorMessage());
            Assert.Empty(host.errors);
        }

        sealed class OnChange : java.lang.Object, java.beans.PropertyChangeListener
        {
            readonly Action<java.beans.PropertyChangeEvent> action;
            internal OnChange(Action<java.beans.PropertyChangeEvent> action) { this.action = action; }
            public void propertyChange(java.beans.PropertyChangeEvent e) => action(e);
        }

        // A host listening to the view's current page gets each change as the page left, then the page now shown: on
        // paging, and when the continuous view's new layout shows another page (page 1: the stand-in Swing keeps the
        // scroll bars at the top).
        [Fact]
        public void PageChangesReachTheHostAsOldThenNew()
        {
            var viewer = new SwingReportViewer(new Host());
            var view = viewer.addNewReportView(new Rendered(new Dictionary<string, Engine>()));
            var changes = new List<(int old, int now, int shown)>();
            ((java.awt.Component)view.getComponent()).addPropertyChangeListener("CurrentPage", new OnChange(e =>
            {
                lock (changes) changes.Add((((java.lang.Integer)e.getOldValue()).intValue(), ((java.lang.Integer)e.getNewValue()).intValue(), view.getCurrentPage()));
            }));
            Until(() => view.getTotalPages() == 2);
            view.nextPage();
            Until(() => view.getCurrentPage() == 2);
            int paged;
            lock (changes) paged = changes.Count;
            javax.swing.SwingUtilities.invokeAndWait(new OnEventThread(() => view.setViewMode(4)));
            Until(() => { lock (changes) return changes.Skip(paged).Any(c => c.shown == 1); });
            lock (changes) Assert.All(changes, c => Assert.Equal(c.shown, c.now));
        }

        // A report server's side of the viewer's requests: it keeps each request's command and answers with an error,
        // as the report server does for a viewer command it does not know.
        sealed class RefusingServer : javax.servlet.http.HttpServlet
        {
            internal readonly List<string> commands = new List<string>();
            public override void service(javax.servlet.http.HttpServletRequest req, javax.servlet.http.HttpServletResponse res)
            {
                lock (commands) commands.Add(req.getParameter("cmd"));
                res.sendError(500);
            }
        }

        // Cancelling a report that a server renders sends the server the stop command, and a refusal leaves the cancel
        // to finish.
        [Fact]
        public void StopIsSentToTheServer()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var host = new stubs.host.ServletHost("127.0.0.1", port);
            var server = new RefusingServer();
            host.setServlet("report", server);
            host.start();
            try
            {
                new URLRenderData("http://127.0.0.1:" + port + "/report?report=sales.rpt").stop();
                Assert.Contains("stop", server.commands);
            }
            finally
            {
                host.stop();
            }
        }
    }
}
