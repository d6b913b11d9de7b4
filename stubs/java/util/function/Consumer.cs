// Stand-in for java.util.function.Consumer.
namespace java.util.function
{
    public partial interface Consumer
    {
        void accept(object t);
    }
}
