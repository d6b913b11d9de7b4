// Stand-in for java.nio.ByteBuffer (ext group's minimum until the nio owner's version lands).
namespace java.nio
{
    public abstract partial class ByteBuffer : java.lang.Object
    {
        public abstract byte get();
        public abstract bool hasRemaining();
    }
}
