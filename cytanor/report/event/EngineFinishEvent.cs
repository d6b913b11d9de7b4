/*
 * Immutable data handed to engine finish listeners: the engine, a URL and an execution time, each
 * set once in the constructor.
 */
using java.net;

namespace cytanor.report.@event
{

    public class EngineFinishEvent : java.lang.Object
    {

        private readonly Engine engine;

        private readonly URL url;

        private readonly long executionTime;

        /// <summary>
        /// Stores each argument as given, without null checks.
        /// </summary>
        public EngineFinishEvent(Engine engine, URL url, long executionTime)
        {
            this.engine = engine;

            this.url = url;

            this.executionTime = executionTime;
        }

        public virtual Engine getEngine()
        {
            return engine;
        }

        public virtual URL getUrl()
        {
            return url;
        }

        public virtual long getExecutionTime()
        {
            return executionTime;
        }

    }

}
