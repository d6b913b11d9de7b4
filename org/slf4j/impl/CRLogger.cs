/*
 * Turns SLF4J-style logging calls into calls on a cytanor.logging.Logger, doing the {} placeholder
 * substitution itself so the wrapped logger receives a finished string. A public overload picks a
 * level helper. The helper builds the text through getMessage and fillAnchors, logs it, and then
 * passes any exception in a second call at the same level. Enabled checks are answered straight
 * from the wrapped logger's is* methods. CRLoggerFactory creates the instances and caches one per
 * wrapped logger.
 */
using cytanor.logging;
using System;

namespace org.slf4j.impl
{
    /// <summary>
    /// Adapts the SLF4J Logger interface to a cytanor.logging.Logger. Trace goes out at debug
    /// level, markers are ignored, and every overload funnels into one of the five to* helpers.
    /// </summary>
    public class CRLogger : java.lang.Object, global::org.slf4j.Logger
    {
        /// <summary>
        /// The wrapped logger, fixed at construction; all output and every enabled check go through
        /// it.
        /// </summary>
        private readonly cytanor.logging.Logger logger;
        /// <summary>
        /// Builds the text to log: a null msg becomes the literal "null", and anchors are filled
        /// only when at least one argument is present. If filling throws a java.lang.Exception, str
        /// keeps the unfilled template, so such a failure logs the raw text instead of propagating.
        /// </summary>
        private static string getMessage( string msg, params object[] arg1 )
        {
            string str = "null";
            if( msg != null )
            {
                str = msg;
            }
            // With no arguments (an empty or null array) braces are left alone, so debug("a {}")
            // logs "a {}" exactly as written.
            if( arg1 != null && arg1.Length > 0 )
            {
                try
                {
                    // SLF4J anchors are filled in order: "a {} b {}" with ("x", 2) gives "a x b 2".
                    // Single quotes are kept as written.
                    str = fillAnchors( str, arg1 );
                }
                catch( java.lang.Exception _ )
                {
                }
            }
            return str;
        }

        /// <summary>
        /// Replaces "{}" anchors left to right with successive arguments, stopping when either runs
        /// out. Extra arguments are dropped and extra anchors stay literal: "{}-{}" with ("x")
        /// gives "x-{}", and with ("x","y","z") gives "x-y". A backslash before the braces gets no
        /// special treatment.
        /// </summary>
        private static string fillAnchors( string str, object[] args )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // pos marks the start of text not yet copied; i is the next argument to use.
            int pos = 0;
            int i = 0;
            while( i < args.Length )
            {
                // Ordinal search, so culture rules play no part in matching the two brace
                // characters.
                int idx = str.IndexOf( "{}", pos, StringComparison.Ordinal );
                if( idx < 0 )
                {
                    break;
                }
                // Copy the literal text between the previous anchor and this one.
                sb.Append( str, pos, idx - pos );
                object a = args[i++];
                // A null argument prints as "null"; any other uses its own ToString.
                sb.Append( a == null ? "null" : a.ToString() );
                // Resume after the two-character anchor so the braces themselves are not copied.
                pos = idx + 2;
            }
            // Copy everything after the last filled anchor, unmatched anchors included.
            sb.Append( str, pos, str.Length - pos );
            return sb.ToString();
        }

        /// <summary>
        /// Formats and logs at debug, then passes the exception in a separate call at the same
        /// level. There is no enabled check here, so the message is formatted on each call even
        /// when debug is off; callers who want to avoid that cost can test isDebugEnabled first.
        /// </summary>
        private void toDebug( System.Exception th, string msg, params object[] arg1 )
        {
            logger.debug( getMessage( msg, arg1 ) );
            if( th != null )
            {
                logger.debug( th );
            }
        }

        /// <summary>
        /// Same two-step pattern at error level: formatted message first, then the exception, if
        /// any, in its own call.
        /// </summary>
        private void toError( System.Exception th, string msg, params object[] arg1 )
        {
            logger.error( getMessage( msg, arg1 ) );
            if( th != null )
            {
                logger.error( th );
            }
        }

        /// <summary>
        /// Same pattern at info level.
        /// </summary>
        private void toInfo( System.Exception th, string msg, params object[] arg1 )
        {
            logger.info( getMessage( msg, arg1 ) );
            if( th != null )
            {
                logger.info( th );
            }
        }

        /// <summary>
        /// Identical to toDebug, so trace and debug output cannot be told apart in the wrapped
        /// logger; isTraceEnabled matches this by asking isDebug.
        /// </summary>
        private void toTrace( System.Exception th, string msg, params object[] arg1 )
        {
            logger.debug( getMessage( msg, arg1 ) );
            if( th != null )
            {
                logger.debug( th );
            }
        }

        /// <summary>
        /// Same pattern on the wrapped logger's warn; isWarnEnabled is answered by isWarning.
        /// </summary>
        private void toWarn( System.Exception th, string msg, params object[] arg1 )
        {
            logger.warn( getMessage( msg, arg1 ) );
            if( th != null )
            {
                logger.warn( th );
            }
        }

        /// <summary>
        /// Internal, so code outside the assembly gets instances through CRLoggerFactory.
        /// </summary>
        internal CRLogger( cytanor.logging.Logger logger )
        {
            this.logger = logger;
        }

        public virtual void debug( string msg )
        {
            toDebug( null, msg );
        }

        /// <summary>
        /// A single object is not an object[], so C# wraps it in a one-element params array; a null
        /// argument here becomes an array holding null and fills the first anchor with "null".
        /// </summary>
        public virtual void debug( string msg, object arg1 )
        {
            toDebug( null, msg, arg1 );
        }

        /// <summary>
        /// The array is passed on as the params array itself, so its elements become the arguments;
        /// a null array turns off filling entirely.
        /// </summary>
        public virtual void debug( string msg, object[] arg1 )
        {
            toDebug( null, msg, arg1 );
        }

        /// <summary>
        /// No arguments reach getMessage, so any {} in msg stays literal; the exception is logged
        /// after the text.
        /// </summary>
        public virtual void debug( string msg, System.Exception th )
        {
            toDebug( th, msg );
        }

        /// <summary>
        /// The marker is not used; output matches debug(msg).
        /// </summary>
        public virtual void debug( Marker arg0, string msg )
        {
            toDebug( null, msg );
        }

        public virtual void debug( string msg, object arg1, object arg2 )
        {
            toDebug( null, msg, arg1, arg2 );
        }

        public virtual void debug( Marker arg0, string msg, object arg2 )
        {
            toDebug( null, msg, arg2 );
        }

        public virtual void debug( Marker arg0, string msg, object[] arg2 )
        {
            toDebug( null, msg, arg2 );
        }

        public virtual void debug( Marker arg0, string msg, System.Exception th )
        {
            toDebug( th, msg );
        }

        public virtual void debug( Marker arg0, string msg, object arg2, object arg3 )
        {
            toDebug( null, msg, arg2, arg3 );
        }

        public virtual void error( string msg )
        {
            toError( null, msg );
        }

        public virtual void error( string msg, object arg1 )
        {
            toError( null, msg, arg1 );
        }

        public virtual void error( string msg, object[] arg1 )
        {
            toError( null, msg, arg1 );
        }

        public virtual void error( string msg, System.Exception th )
        {
            toError( th, msg );
        }

        public virtual void error( Marker arg0, string msg )
        {
            toError( null, msg );
        }

        public virtual void error( string msg, object arg1, object arg2 )
        {
            toError( null, msg, arg1, arg2 );
        }

        public virtual void error( Marker arg0, string msg, object arg2 )
        {
            toError( null, msg, arg2 );
        }

        public virtual void error( Marker arg0, string msg, object[] arg2 )
        {
            toError( null, msg, arg2 );
        }

        public virtual void error( Marker arg0, string msg, System.Exception th )
        {
            toError( th, msg );
        }

        public virtual void error( Marker arg0, string msg, object arg2, object arg3 )
        {
            toError( null, msg, arg2, arg3 );
        }

        /// <summary>
        /// Returns this class's full name, the same for every instance, not the name passed to
        /// CRLoggerFactory.getLogger.
        /// </summary>
        public virtual string getName()
        {
            return typeof( CRLogger ).FullName;
        }

        public virtual void info( string msg )
        {
            toInfo( null, msg );
        }

        public virtual void info( string msg, object arg1 )
        {
            toInfo( null, msg, arg1 );
        }

        public virtual void info( string msg, object[] arg1 )
        {
            toInfo( null, msg, arg1 );
        }

        public virtual void info( string msg, System.Exception th )
        {
            toInfo( th, msg );
        }

        public virtual void info( Marker arg0, string msg )
        {
            toInfo( null, msg );
        }

        public virtual void info( string msg, object arg1, object arg2 )
        {
            toInfo( null, msg, arg1, arg2 );
        }

        public virtual void info( Marker arg0, string msg, object arg2 )
        {
            toInfo( null, msg, arg2 );
        }

        public virtual void info( Marker arg0, string msg, object[] arg2 )
        {
            toInfo( null, msg, arg2 );
        }

        public virtual void info( Marker arg0, string msg, System.Exception th )
        {
            toInfo( th, msg );
        }

        public virtual void info( Marker arg0, string msg, object arg2, object arg3 )
        {
            toInfo( null, msg, arg2, arg3 );
        }

        /// <summary>
        /// Asked of the wrapped logger on each call; nothing is cached here.
        /// </summary>
        public virtual bool isDebugEnabled()
        {
            return logger.isDebug();
        }

        public virtual bool isDebugEnabled( Marker arg0 )
        {
            return logger.isDebug();
        }

        public virtual bool isErrorEnabled()
        {
            return logger.isError();
        }

        public virtual bool isErrorEnabled( Marker arg0 )
        {
            return logger.isError();
        }

        public virtual bool isInfoEnabled()
        {
            return logger.isInfo();
        }

        public virtual bool isInfoEnabled( Marker arg0 )
        {
            return logger.isInfo();
        }

        /// <summary>
        /// Trace counts as enabled exactly when debug does, in step with toTrace.
        /// </summary>
        public virtual bool isTraceEnabled()
        {
            return logger.isDebug();
        }

        public virtual bool isTraceEnabled( Marker arg0 )
        {
            return logger.isDebug();
        }

        /// <summary>
        /// Maps to isWarning on the wrapped logger.
        /// </summary>
        public virtual bool isWarnEnabled()
        {
            return logger.isWarning();
        }

        public virtual bool isWarnEnabled( Marker arg0 )
        {
            return logger.isWarning();
        }

        public virtual void trace( string msg )
        {
            toTrace( null, msg );
        }

        public virtual void trace( string msg, object arg1 )
        {
            toTrace( null, msg, arg1 );
        }

        public virtual void trace( string msg, object[] arg1 )
        {
            toTrace( null, msg, arg1 );
        }

        public virtual void trace( string msg, System.Exception th )
        {
            toTrace( th, msg );
        }

        public virtual void trace( Marker arg0, string msg )
        {
            toTrace( null, msg );
        }

        public virtual void trace( string msg, object arg1, object arg2 )
        {
            toTrace( null, msg, arg1, arg2 );
        }

        public virtual void trace( Marker arg0, string msg, object arg2 )
        {
            toTrace( null, msg, arg2 );
        }

        public virtual void trace( Marker arg0, string msg, object[] arg2 )
        {
            toTrace( null, msg, arg2 );
        }

        public virtual void trace( Marker arg0, string msg, System.Exception th )
        {
            toTrace( th, msg );
        }

        public virtual void trace( Marker arg0, string msg, object arg2, object arg3 )
        {
            toTrace( null, msg, arg2, arg3 );
        }

        public virtual void warn( string msg )
        {
            toWarn( null, msg );
        }

        public virtual void warn( string msg, object arg1 )
        {
            toWarn( null, msg, arg1 );
        }

        public virtual void warn( string msg, object[] arg1 )
        {
            toWarn( null, msg, arg1 );
        }

        public virtual void warn( string msg, System.Exception th )
        {
            toWarn( th, msg );
        }

        public virtual void warn( Marker arg0, string msg )
        {
            toWarn( null, msg );
        }

        public virtual void warn( string msg, object arg1, object arg2 )
        {
            toWarn( null, msg, arg1, arg2 );
        }

        public virtual void warn( Marker arg0, string msg, object arg2 )
        {
            toWarn( null, msg, arg2 );
        }

        public virtual void warn( Marker arg0, string msg, object[] arg2 )
        {
            toWarn( null, msg, arg2 );
        }

        public virtual void warn( Marker arg0, string msg, System.Exception th )
        {
            toWarn( th, msg );
        }

        /// <summary>
        /// The marker is dropped and the two values fill the first two anchors, as in the overload
        /// without a marker.
        /// </summary>
        public virtual void warn( Marker arg0, string msg, object arg2, object arg3 )
        {
            toWarn( null, msg, arg2, arg3 );
        }
    }
}
