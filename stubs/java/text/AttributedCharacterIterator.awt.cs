// Stand-in for java.text.AttributedCharacterIterator (minimum for the awt group).
namespace java.text
{
    public partial interface AttributedCharacterIterator { }
}
