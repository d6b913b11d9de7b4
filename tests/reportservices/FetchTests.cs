using cytanor.report.database;
using cytanor.report.database.fetch;
using Xunit;

namespace tests.reportservices
{
    // Fetched rows handed on as a JDBC ResultSet (the form data factories give the engine), and the
    // join-cycle rule the fetch tree rests on.
    public class FetchTests
    {
        [Fact]
        public void ListResultSetReadsRowsByColumnNameAndConvertsText()
        {
            var rows = new java.util.ArrayList();
            rows.add(new object[] { "1", "Anna", null });
            rows.add(new object[] { "2", "Ben", "2.5" });
            var rs = new ListResultSet(new[] { "Id", "Name", "Amount" }, rows);

            Assert.Equal(2, rs.findColumn("name"));
            Assert.True(rs.next());
            Assert.Equal(1, rs.getInt(rs.findColumn("ID")));
            Assert.Equal("Anna", rs.getString(2));
            Assert.Null(rs.getString(3));
            Assert.Equal(0.0, rs.getDouble(3));
            Assert.Equal(1, rs.getRowCount());
            Assert.True(rs.next());
            Assert.Equal(2.5, rs.getDouble(3));
            Assert.False(rs.next());
        }

        [Fact]
        public void ListResultSetRejectsUnknownColumnAndReadsOutsideARow()
        {
            var rs = new ListResultSet(new[] { "A" }, new java.util.ArrayList());
            Assert.Throws<java.sql.SQLException>(() => rs.findColumn("B"));
            Assert.Throws<java.sql.SQLException>(() => rs.getObject(1));
        }

        // Edges are (source, target, unidirectional); a loop is a cycle only if it holds a one-way join.
        private sealed class JoinGraph : java.lang.Object, CycleDetector.Graph
        {
            private readonly java.util.ArrayList edges = new java.util.ArrayList();

            public JoinGraph Add(string from, string to, bool oneWay)
            {
                edges.add(new object[] { from, to, oneWay });
                return this;
            }

            public java.util.List getAllEdges() => edges;
            public object getSourceNode(object e) => ((object[])e)[0];
            public object getTargetNode(object e) => ((object[])e)[1];
            public bool isUnidirectional(object e) => (bool)((object[])e)[2];
        }

        [Fact]
        public void JoinCycleCountsOnlyWithAOneWayJoin()
        {
            Assert.False(CycleDetector.containsUnidirectionalCycle(new JoinGraph().Add("A", "B", true).Add("B", "C", true)));
            Assert.False(CycleDetector.containsUnidirectionalCycle(new JoinGraph().Add("A", "B", false).Add("B", "C", false).Add("C", "A", false)));
            Assert.True(CycleDetector.containsUnidirectionalCycle(new JoinGraph().Add("A", "B", false).Add("B", "C", true).Add("C", "A", false)));
        }

        // The render's timer credits the CPU time gathered so far to the sub execution total once: a second switch
        // before the next slice adds nothing.
        [Fact]
        public void SubExecutionTimeIsCreditedOnce()
        {
            var timer = new cytanor.report.renderer.@base.EngineTimer();
            for (var spin = System.Diagnostics.Stopwatch.StartNew(); spin.ElapsedMilliseconds < 50;) { }
            timer.SwitchExecutionPhase(false);
            long once = timer.getSubExecutionCpuTime();
            timer.SwitchExecutionPhase(false);
            Assert.True(once > 0);
            Assert.Equal(once, timer.getSubExecutionCpuTime());
        }

        // The CPU time of a thread whose timer stopped (a worker of the render) counts in the phase that a thread with
        // its own start mark ends.
        [Fact]
        public void WorkerCpuTimeCountsInThePhaseItRanIn()
        {
            var timer = new cytanor.report.renderer.@base.EngineTimer();
            var cpu = java.lang.management.ManagementFactory.getThreadMXBean();
            var worker = new System.Threading.Thread(() =>
            {
                timer.StartThreadTimer();
                for (long start = cpu.getCurrentThreadCpuTime(); cpu.getCurrentThreadCpuTime() - start < 100000000L;) { }
                timer.StopThreadTimer();
            });
            worker.Start();
            worker.Join();
            timer.MarkLoadingComplete();
            Assert.True(timer.getLoadingCpuTime() >= 100000000L);
        }
    }
}
