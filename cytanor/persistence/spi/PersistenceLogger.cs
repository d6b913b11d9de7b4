/*
 * Exposes one shared logger named "Persistence", created when the class loads.
 */
using cytanor.logging;

namespace cytanor.persistence.spi
{
	public class PersistenceLogger : java.lang.Object
    {
		internal static Logger logger = LogManager.getLogger("Persistence");

		public PersistenceLogger()
		{
		}

		public static Logger LOGGER
		{
			get
			{
				return PersistenceLogger.logger;
			}
		}
	}
}
