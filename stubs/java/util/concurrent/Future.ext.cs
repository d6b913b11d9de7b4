// Stand-in for java.util.concurrent.Future (ext group's minimum until the util group's version lands).
namespace java.util.concurrent
{
    public partial interface Future
    {
        bool cancel(bool mayInterruptIfRunning);
        bool isCancelled();
        bool isDone();
        object get();
    }
}
