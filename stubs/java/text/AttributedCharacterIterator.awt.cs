// Stand-in for java.text.AttributedCharacterIterator (minimum for the awt group).
namespace java.text
{
    public partial interface AttributedCharacterIterator
    {
        char first();
        char next();
        char current();
        char setIndex(int position);
        int getBeginIndex();
        int getEndIndex();
        int getIndex();
        java.util.Map getAttributes();
    }
}

namespace java.text
{
    public abstract partial class BreakIterator : java.lang.Object { }
}
