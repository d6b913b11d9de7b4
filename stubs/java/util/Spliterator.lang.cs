// Stand-in piece (lang group) for java.util.Spliterator until the util group's lands: what Iterable.spliterator returns.
namespace java.util
{
    public partial interface Spliterator
    {
        bool tryAdvance(java.util.function.Consumer action);
        Spliterator trySplit();
        long estimateSize();
        int characteristics();
    }
}
