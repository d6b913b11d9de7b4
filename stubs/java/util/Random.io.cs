// Stand-in for java.util.Random: the members java.security.SecureRandom overrides, until the util group's Random lands.
namespace java.util
{
    public partial class Random : java.lang.Object
    {
        private global::System.Random r = new global::System.Random();
        public Random() { }
        public virtual void setSeed(long seed) => r = new global::System.Random((int)(seed ^ (seed >> 32)));
        protected virtual int next(int bits) => (int)((uint)r.Next(int.MinValue, int.MaxValue) >> (32 - bits));
        public virtual void nextBytes(byte[] bytes) => r.NextBytes(bytes);
        public virtual int nextInt() => next(32);
    }
}
