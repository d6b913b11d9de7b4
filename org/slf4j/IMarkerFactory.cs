/*
 * Declares name-keyed lookup, existence checks and detaching for Marker objects.
 */
namespace org.slf4j
{
    public interface IMarkerFactory
    {
        Marker getMarker( string str );
        bool exists( string str );
        bool detachMarker( string str );
        Marker getDetachedMarker( string str );
    }
}
