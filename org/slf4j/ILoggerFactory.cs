/*
 * Contract for getting a Logger by name; CRLoggerFactory implements it.
 */
namespace org.slf4j
{
    public interface ILoggerFactory
    {
        Logger getLogger( string str );
    }
}
