/*
 * Forwards each log call to a list of child handlers, so one LogHandler reference can feed several
 * outputs. Children can be added and removed at run time. Every forwarding method and both list
 * edits take the same lock, so another thread cannot change the list while a message is being
 * delivered. Children receive each message in the order they were added.
 */
using cytanor.lib.core;
using java.lang;
using java.util;

namespace cytanor.lib.log
{
    public class ContainerLogHandler : Object, LogHandler
    {
        /// <summary>
        /// Private monitor used by every member. Because it is not the instance itself, outside
        /// code that locks on the handler object does not contend with logging.
        /// </summary>
        private object lockObject;
        private List handlers;

        public ContainerLogHandler()
        {
            this.lockObject = new object();
            this.handlers = new ArrayList();
        }

        /// <summary>
        /// Throws IllegalArgumentException for null, for a child already in the list, and for the
        /// container itself. Adding itself would make every message forward back into the same
        /// container without end.
        /// </summary>
        public virtual void addLogHandler(LogHandler newchild)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                if (this.handlers.contains(newchild) || newchild == this || newchild == null)
                {
                    throw new IllegalArgumentException();
                }

                this.handlers.add(newchild);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        /// <summary>
        /// Throws IllegalArgumentException when the child is not in the list, so removing the same
        /// child a second time fails instead of passing silently.
        /// </summary>
        public virtual void removeLogHandler(LogHandler oldchild)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                if (!this.handlers.contains(oldchild))
                {
                    throw new IllegalArgumentException();
                }

                this.handlers.remove(oldchild);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        /// <summary>
        /// Calls each child in list order while holding the lock. If a child throws, later children
        /// miss the message, the exception reaches the caller, and the finally block still releases
        /// the lock. The error, info, warn and reset methods follow the same pattern.
        /// </summary>
        public virtual void debug(string msg)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                for (int index = 0; index < this.handlers.size(); ++index)
                    ((LogHandler) this.handlers.get(index)).debug(msg);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        public virtual void error(string msg)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                for (int index = 0; index < this.handlers.size(); ++index)
                    ((LogHandler) this.handlers.get(index)).error(msg);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        public virtual void info(string msg)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                for (int index = 0; index < this.handlers.size(); ++index)
                    ((LogHandler) this.handlers.get(index)).info(msg);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        public virtual void warn(string msg)
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                for (int index = 0; index < this.handlers.size(); ++index)
                    ((LogHandler) this.handlers.get(index)).warn(msg);
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        public virtual void reset()
        {
            object obj;
            System.Threading.Monitor.Enter(obj = this.lockObject);
            try
            {
                for (int index = 0; index < this.handlers.size(); ++index)
                    ((LogHandler) this.handlers.get(index)).reset();
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }
    }
}
