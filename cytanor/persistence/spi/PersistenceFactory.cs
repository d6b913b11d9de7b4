using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.persistence.spi
{
    /// <summary>
    /// A <see cref="cytanor.persistence.spi.PersistenceFactory" /> creates a new <see cref="cytanor.persistence.Persistence" />.
    /// </summary>
    [SourceFile("SourceFile")]
    public interface PersistenceFactory
    {
        /// <summary>
        /// Creates a new <see cref="cytanor.persistence.Persistence" /> from a configuration string.
        /// </summary>
        /// <param name="str">
        /// the configuration string.
        /// </param>
        /// <returns> an plugin providing an implementation of a persistence.
        /// </returns>
        /// <exception cref="java.lang.Throwable">
        /// is thrown when the creation has not worked.
        /// </exception>
        [Throws(new string[] { "java.lang.Throwable" })]
        Persistence createPersistence(string str);
    }
}
