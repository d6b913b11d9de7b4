/*
 * Watches the Swing event dispatch thread for hangs and writes a dump of every thread's stack when
 * it stops responding. A monitor thread runs MonitorTask, which on each cycle takes a new request
 * number, posts an EventQueueProbe carrying it to the AWT event queue, sleeps for the detector
 * interval and then compares the last number the probe reported with the last number issued. If
 * they differ, printThreadDump writes all stack traces to a file or to standard error. The two
 * counters and the running flag are shared between the monitor thread, the dispatch thread and
 * callers of stop. startMonitoring stops and joins any earlier monitor before resetting and
 * starting a new one.
 */
using System.Runtime.CompilerServices;
using java.awt;
using java.io;
using java.lang;
using java.text;
using java.util;
using javax.swing;

namespace cytanor.lib.util {

    /// <summary>
    /// If you use this DeadLockDetector please add the following code to the startup of the application,
    /// this code starts the DeadLockDetector with a initial delay of one minute. There fore it is not printing a
    /// thread dump when the applicatione still starting, but the GUI is aleady open.
    /// 
    /// DeadLockDetector.startMonitoring( 60000 );
    /// </summary>
    public class DeadLockDetector : Object {

        /// <summary>
        /// Dump files are named with this prefix, the current time in milliseconds and ".txt", for
        /// example thread_dump_12345.txt.
        /// </summary>
        public const string THREAD_DUMP_PREFIX = "thread_dump_";

        /// <summary>
        /// Shared static instance of DeadLockDetector.
        /// </summary>
        private static DeadLockDetector defaultInstance;

        /// <summary>
        /// Time to call the EventQueue to check if it is running.
        /// </summary>
        private int detectorInterval;

        /// <summary>
        /// Directory for dump files; when null, dumps go to standard error.
        /// </summary>
        private string outputDirectory;

        /// <summary>
        /// Thread running the MonitorTask; stop interrupts it and startMonitoring joins it.
        /// </summary>
        private Thread monitorThread;

        /// <summary>
        /// Loop condition of the monitor; cleared by stop and by any interruption of the monitor's
        /// sleeps, set again by reset.
        /// </summary>
        private bool running;

        /// <summary>
        /// Number of the most recent probe posted; it only grows between resets.
        /// </summary>
        private long requestCount;

        /// <summary>
        /// Number of the last probe the dispatch thread has run; it equals requestCount once the
        /// newest probe has been handled.
        /// </summary>
        private long responseCount;

        public virtual int getDetectorInterval(){
            return detectorInterval;
        }

        /// <summary>
        /// The interrupt ends whichever sleep the monitor is in, so it leaves its loop without
        /// waiting out the interval.
        /// </summary>
        public virtual void stop(){
            running = false;
            if ( monitorThread != null ){
                monitorThread.interrupt();
            }
        }

        /// <summary>
        /// Dumps go to the temp directory, or to standard error when getTempDirectory returns null.
        /// </summary>
        private DeadLockDetector()
            : this( getTempDirectory() ){
        }

        /// <summary>
        /// Both counters start at zero, the interval at 10000 ms, and the detector counts as
        /// running.
        /// </summary>
        private DeadLockDetector( string outputDir ){
            requestCount = 0L;
            responseCount = 0L;
            outputDirectory = null;
            detectorInterval = 10000;
            running = true;
            outputDirectory = outputDir;
        }

        /// <summary>
        /// Returns java.io.tmpdir only if that directory exists and is writable; returns null if
        /// the property is missing, unusable or unreadable under a SecurityException.
        /// </summary>
        private static string getTempDirectory(){
            try{
                string property = java.lang.System.getProperty( "java.io.tmpdir" );
                if ( property != null ){
                    var file = new File( property );
                    if ( !file.exists() || !file.canWrite() ){
                        property = null;
                    }
                }
                return property;
            }
            catch ( SecurityException ) {
            }
            return null;
        }

        /// <summary>
        /// Synchronized so that the write from the dispatch thread and the increments on the
        /// monitor thread use the same lock.
        /// </summary>
        [MethodImpl( MethodImplOptions.Synchronized )]
        private void setResponseCount( long l ){
            responseCount = l;
        }

        /// <summary>
        /// Not synchronized; it is called before a new monitor thread is started.
        /// </summary>
        private void reset(){
            requestCount = 0L;
            responseCount = 0L;
            running = true;
        }

        [MethodImpl( MethodImplOptions.Synchronized )]
        private long nextRequest(){
            return ++requestCount;
        }

        /// <summary>
        /// Example: requestCount 5 and responseCount 4 mean probe 5 has not run within the
        /// interval, so a dump is written and true is returned.
        /// </summary>
        private bool checkForDeadLock(){
            if ( responseCount != requestCount ){
                printThreadDump();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Falls back to standard error when no directory is set or the file cannot be opened.
        /// </summary>
        private OutputStream createOutputStream(){
            if ( outputDirectory != null ){
                var file = new File( new File( outputDirectory ), "thread_dump_" + java.lang.System.currentTimeMillis() + ".txt" );
                try{
                    return new FileOutputStream( file );
                }
                catch ( FileNotFoundException ) {
                }
            }
            return java.lang.System.err;
        }

        /// <summary>
        /// The writer is closed at the end. When the target is standard error, it is only flushed
        /// so System.err stays open.
        /// </summary>
        private void printThreadDump(){
            var outputStream = createOutputStream();
            var printWriter = new PrintWriter( outputStream );
            // The stack traces are captured before the header is written, so the dump reflects
            // this moment.
            Map allStackTraces = Thread.getAllStackTraces();
            printWriter.println( "Begin of thread dump, time is " + DateFormat.getInstance().format( new Date() ) );
            // A SecurityException from reading the properties skips both system lines but the dump
            // continues.
            try{
                printWriter.println( "Operating System: " + java.lang.System.getProperty( "os.name" ) + " " + java.lang.System.getProperty( "os.version" ) );
                printWriter.println( "JVM Version     : " + java.lang.System.getProperty( "java.version" ) );
            }
            catch ( SecurityException ) {
            }
            printWriter.println();
            if ( allStackTraces != null ){
                // Each thread gets a line with its name and state, one tab-indented line per stack
                // frame, and a blank line.
                var iterator = allStackTraces.entrySet().iterator();
                while ( true ){
                    if ( iterator.hasNext() ){
                        var entry = (Map.Entry)iterator.next();
                        var thread = (Thread)entry.getKey();
                        var stackTraceElementArray = (StackTraceElement[])entry.getValue();
                        if ( thread != null ){
                            printWriter.println( "Thread: '" + thread.getName() + "', State is '" + thread.getState().toString() + "'" );
                        }
                        if ( stackTraceElementArray != null ){
                            for ( var index = 0; index < stackTraceElementArray.Length; ++index ){
                                var stackTraceElement = stackTraceElementArray[index];
                                printWriter.println( "\t" + stackTraceElement );
                            }
                        }
                        printWriter.println();
                    }
                    else{
                        break;
                    }
                }
            }
            printWriter.println( "End of thread dump" );
            if ( outputStream == java.lang.System.err ){
                printWriter.flush();
            }
            else{
                printWriter.close();
            }
        }

        /// <summary>
        /// Resets counters and the running flag, then launches a new monitor thread that waits
        /// initialDelay ms before its first probe.
        /// </summary>
        public virtual void start( long initialDelay ){
            reset();
            var runnable = new MonitorTask( this );
            runnable.setInitialDelay( initialDelay );
            monitorThread = new Thread( runnable );
            monitorThread.start();
        }

        /// <summary>
        /// Creates the shared instance on first use; otherwise stops and joins the old monitor so
        /// two monitors never run against the same counters. An interrupt during the join is
        /// restored on the caller's thread and the restart goes ahead.
        /// </summary>
        public static void startMonitoring( long initialDelay ){
            if ( defaultInstance == null ){
                defaultInstance = new DeadLockDetector();
            }
            else{
                defaultInstance.stop();
                if ( defaultInstance.monitorThread != null ){
                    try{
                        defaultInstance.monitorThread.join();
                    }
                    catch ( InterruptedException ) {
                        Thread.currentThread().interrupt();
                    }
                }
                defaultInstance.reset();
            }
            defaultInstance.start( initialDelay );
        }

        /// <summary>
        /// outputDir takes effect only if no shared instance exists yet; otherwise the existing
        /// instance is returned unchanged.
        /// </summary>
        public static DeadLockDetector getDefaultInstance( string outputDir ){
            if ( defaultInstance == null ){
                defaultInstance = new DeadLockDetector( outputDir );
            }
            return defaultInstance;
        }

        /// <summary>
        /// The monitor reads this value at every sleep, so a change applies from the next cycle.
        /// </summary>
        public virtual void setDetectorInterval( int detectorInterval ){
            this.detectorInterval = detectorInterval;
        }

        public static DeadLockDetector getDefaultInstance(){
            if ( defaultInstance == null ){
                defaultInstance = new DeadLockDetector();
            }
            return defaultInstance;
        }

        public virtual string getOutputDirectory(){
            return outputDirectory;
        }

        /// <summary>
        /// Runs in the event dispatch thread and confirms that it has worked on a request.
        /// </summary>
        private class EventQueueProbe : Object, Runnable {

            private readonly long count;

            /// <summary>
            /// int.MinValue marks that the probe has not yet run on the dispatch thread.
            /// </summary>
            private int priority;

            private readonly DeadLockDetector detector;

            internal EventQueueProbe( DeadLockDetector detector, long count ){
                this.detector = detector;
                priority = int.MinValue;
                this.count = count;
            }

            public virtual void run(){
                // Reports this probe's number first, then records the dispatch thread's priority
                // if it runs on that thread.
                detector.setResponseCount( count );
                if ( SwingUtilities.isEventDispatchThread() ){
                    priority = Thread.currentThread().getPriority();
                }
            }

            public virtual int getPriority(){
                return priority;
            }
        }

        /// <summary>
        /// Monitors the event dispatch thread and prints a thread dump if it does not respond.
        /// </summary>
        private class MonitorTask : Object, Runnable {

            private long initialDelay;

            private readonly DeadLockDetector detector;

            internal MonitorTask( DeadLockDetector detector ){
                this.detector = detector;
                // Default delay of 1000 ms when setInitialDelay is not called.
                initialDelay = 1000L;
            }

            public virtual void setInitialDelay( long l ){
                initialDelay = l;
            }

            public virtual void run(){
                Thread.currentThread().setName( "DeadLock Detector" );
                try{
                    // An interruption here clears running, so the loop below never runs.
                    Thread.sleep( initialDelay );
                }
                catch ( InterruptedException ) {
                    detector.running = false;
                }
                while ( detector.running ){
                    // Each cycle issues a new number and posts the probe before sleeping, so the
                    // probe has one full interval to run.
                    var probe = new EventQueueProbe( detector, detector.nextRequest() );
                    EventQueue.invokeLater( probe );
                    try{
                        Thread.sleep( detector.detectorInterval );
                    }
                    catch ( InterruptedException ) {
                        detector.running = false;
                    }
                    // Once the probe has run, the monitor thread takes on the dispatch thread's
                    // priority; a SecurityException leaves its priority unchanged.
                    if ( probe.getPriority() > int.MinValue ){
                        try{
                            if ( Thread.currentThread().getPriority() != probe.getPriority() ){
                                Thread.currentThread().setPriority( probe.getPriority() );
                            }
                        }
                        catch ( SecurityException ) {
                        }
                    }
                    // After a dump, the monitor waits one minute so an ongoing hang does not
                    // produce a dump every interval. A stopped monitor neither dumps nor waits, so
                    // startMonitoring's join returns at once.
                    if ( detector.running && detector.checkForDeadLock() ){
                        try{
                            Thread.sleep( 60000L );
                        }
                        catch ( InterruptedException ) {
                            detector.running = false;
                        }
                    }
                }
                detector.running = false;
            }
        }
    }
}
