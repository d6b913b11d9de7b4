using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace tests.server
{
    // Cancelling a session in the thread pool ends its works that are still queued, so a thread that joins one of
    // them goes on.
    public class ThreadPoolTests
    {
        private sealed class Waiter : java.lang.Object, java.lang.Runnable
        {
            private readonly CountdownEvent started;
            private readonly ManualResetEventSlim release;

            internal Waiter(CountdownEvent started, ManualResetEventSlim release) { this.started = started; this.release = release; }

            public void run()
            {
                started?.Signal();
                release?.Wait();
            }
        }

        [Fact]
        public void JoinReturnsForAQueuedWorkOfACancelledSession()
        {
            ServerSetup.Start();
            int max = ((java.lang.Integer)cytanor.thread.job.manager.JobManager.THREAD_POOL_MAX_SIZE.get()).intValue();
            var pool = new cytanor.thread.ThreadPool();
            var started = new CountdownEvent(max);
            var release = new ManualResetEventSlim();
            try
            {
                // Every main thread the pool may start is busy, so the next main work waits in the queue.
                for (int i = 0; i < max; i++)
                    pool.startMainThread(new Waiter(started, release), new cytanor.thread.BaseRunnableSession());
                Assert.True(started.Wait(10000));
                var session = new cytanor.thread.BaseRunnableSession();
                var queued = pool.startMainThread(new Waiter(null, null), session);
                Assert.Equal(1, pool.getMainQueueSize());

                pool.cancel(session);

                Assert.True(Task.Run(() => queued.join()).Wait(5000));
            }
            finally
            {
                release.Set();
            }
        }
    }
}
