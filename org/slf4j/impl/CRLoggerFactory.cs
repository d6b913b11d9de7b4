/*
 * Hands out CRLogger wrappers around cytanor loggers looked up by name, reusing one wrapper per
 * cytanor logger.
 */
using cytanor.logging;

using System;

using Map = java.util.Map;
using WeakHashMap = java.util.WeakHashMap;
using Collections = java.util.Collections;

namespace org.slf4j.impl
{
    public class CRLoggerFactory : java.lang.Object, ILoggerFactory
    {
        /// <summary>
        /// Keys are held weakly; the synchronized wrapper makes each get and put atomic, but not
        /// the pair.
        /// </summary>
        private Map loggers = Collections.synchronizedMap( new WeakHashMap() );

        public virtual Logger getLogger( string name )
        {
            var logger = LogManager.getLogger( name );
            CRLogger sl = (CRLogger)loggers.get( logger );
            if( sl == null )
            {
                sl = new CRLogger( logger );
                loggers.put( logger, sl );
            }
            return sl;
        }
    }
}
