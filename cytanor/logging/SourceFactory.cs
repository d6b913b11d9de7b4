/*
 * Returns no source description by default; logMessage then asks the next factory.
 */
using java.lang;

namespace cytanor.logging
{

    public class SourceFactory : java.lang.Object
    {
        public virtual cytanor.logging.SourceDescription getSourceDescription()
        {
            return null;
        }
    }
}
