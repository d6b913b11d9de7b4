// Stand-in for java.sql.SQLException and its subclasses (SQLState, vendor code, chained next exceptions).
namespace java.sql
{
    public partial class SQLException : java.lang.Exception, java.lang.Iterable
    {
        private readonly string sqlState;
        private readonly int vendorCode;
        private volatile SQLException next;

        public SQLException() { }
        public SQLException(string reason) : base(reason) { }
        public SQLException(global::System.Exception cause) : base(cause) { }
        public SQLException(string reason, global::System.Exception cause) : base(reason, cause) { }
        public SQLException(string reason, string sqlState) : base(reason) { this.sqlState = sqlState; }
        public SQLException(string reason, string sqlState, global::System.Exception cause) : base(reason, cause) { this.sqlState = sqlState; }
        public SQLException(string reason, string sqlState, int vendorCode) : base(reason) { this.sqlState = sqlState; this.vendorCode = vendorCode; }
        public SQLException(string reason, string sqlState, int vendorCode, global::System.Exception cause) : base(reason, cause) { this.sqlState = sqlState; this.vendorCode = vendorCode; }

        public virtual string getSQLState() => sqlState;
        public virtual int getErrorCode() => vendorCode;
        public virtual SQLException getNextException() => next;

        /// <summary>
        /// Appends ex at the end of the chain with a plain walk and store, unlike Java, which
        /// appends through a compare-and-set loop on the next field.
        /// </summary>
        public virtual void setNextException(SQLException ex)
        {
            SQLException current = this;
            while (current.next != null) current = current.next;
            current.next = ex;
        }

        public virtual java.util.Iterator iterator() => new ChainIterator(this);
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            for (java.util.Iterator it = iterator(); it.hasNext();) yield return it.next();
        }

        // Walks each exception with its causes, then the next exception and its causes, as Java's iterator does.
        private sealed class ChainIterator : java.lang.Object, java.util.Iterator
        {
            private SQLException firstException;
            private SQLException currentException;
            private global::System.Exception cause;

            internal ChainIterator(SQLException first) { firstException = first; currentException = first; cause = first; }

            public bool hasNext() => cause != null || (currentException != null && currentException.getNextException() != null);

            public object next()
            {
                if (cause != null)
                {
                    global::System.Exception ret = cause;
                    cause = java.lang.Throwable.instancehelper_getCause(cause);
                    return ret;
                }
                if (currentException == null || (currentException = currentException.getNextException()) == null)
                    throw new java.util.NoSuchElementException();
                global::System.Exception r = currentException;
                cause = java.lang.Throwable.instancehelper_getCause(currentException);
                return r;
            }

            public void remove() => throw new java.lang.UnsupportedOperationException();
        }
    }

    public partial class SQLWarning : SQLException
    {
        public SQLWarning() { }
        public SQLWarning(string reason) : base(reason) { }
        public SQLWarning(string reason, string sqlState) : base(reason, sqlState) { }
        public SQLWarning(string reason, string sqlState, int vendorCode) : base(reason, sqlState, vendorCode) { }
        public SQLWarning(global::System.Exception cause) : base(cause) { }
        public SQLWarning(string reason, global::System.Exception cause) : base(reason, cause) { }

        /// <summary>
        /// A next exception that is not an SQLWarning gives null in this stub, unlike Java, which
        /// throws an Error saying the chain holds a value that is not a SQLWarning.
        /// </summary>
        public virtual SQLWarning getNextWarning() => getNextException() as SQLWarning;
        public virtual void setNextWarning(SQLWarning w) => setNextException(w);
    }

    public partial class SQLNonTransientException : SQLException
    {
        public SQLNonTransientException() { }
        public SQLNonTransientException(string reason) : base(reason) { }
        public SQLNonTransientException(string reason, string sqlState) : base(reason, sqlState) { }
        public SQLNonTransientException(string reason, string sqlState, int vendorCode) : base(reason, sqlState, vendorCode) { }
        public SQLNonTransientException(string reason, global::System.Exception cause) : base(reason, cause) { }
        public SQLNonTransientException(global::System.Exception cause) : base(cause) { }
    }

    public partial class SQLFeatureNotSupportedException : SQLNonTransientException
    {
        public SQLFeatureNotSupportedException() { }
        public SQLFeatureNotSupportedException(string reason) : base(reason) { }
        public SQLFeatureNotSupportedException(string reason, string sqlState) : base(reason, sqlState) { }
        public SQLFeatureNotSupportedException(string reason, global::System.Exception cause) : base(reason, cause) { }
        public SQLFeatureNotSupportedException(global::System.Exception cause) : base(cause) { }
    }

    public partial class SQLSyntaxErrorException : SQLNonTransientException
    {
        public SQLSyntaxErrorException() { }
        public SQLSyntaxErrorException(string reason) : base(reason) { }
        public SQLSyntaxErrorException(string reason, string sqlState, int vendorCode) : base(reason, sqlState, vendorCode) { }
        public SQLSyntaxErrorException(string reason, global::System.Exception cause) : base(reason, cause) { }
    }

    public partial class SQLNonTransientConnectionException : SQLNonTransientException
    {
        public SQLNonTransientConnectionException() { }
        public SQLNonTransientConnectionException(string reason) : base(reason) { }
        public SQLNonTransientConnectionException(string reason, string sqlState) : base(reason, sqlState) { }
        public SQLNonTransientConnectionException(string reason, string sqlState, int vendorCode) : base(reason, sqlState, vendorCode) { }
        public SQLNonTransientConnectionException(string reason, global::System.Exception cause) : base(reason, cause) { }
    }

    public partial class SQLTransientException : SQLException
    {
        public SQLTransientException() { }
        public SQLTransientException(string reason) : base(reason) { }
        public SQLTransientException(string reason, string sqlState, int vendorCode) : base(reason, sqlState, vendorCode) { }
        public SQLTransientException(string reason, global::System.Exception cause) : base(reason, cause) { }
    }

    public partial class SQLTimeoutException : SQLTransientException
    {
        public SQLTimeoutException() { }
        public SQLTimeoutException(string reason) : base(reason) { }
        public SQLTimeoutException(string reason, global::System.Exception cause) : base(reason, cause) { }
    }
}
