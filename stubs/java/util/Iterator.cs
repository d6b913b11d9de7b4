// Stand-in for the java.util core interfaces that java.lang needs (Iterator, Comparator).
namespace java.util
{
    public partial interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
    }

    public partial interface Comparator
    {
        int compare(object a, object b);
    }
}
