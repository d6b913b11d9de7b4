namespace cytanor.lib.io
{
    /// <summary>
    /// The URL stream handler factory that URLProtocolManager installs: it hands out the handlers
    /// registered with URLProtocolManager.register, by protocol name, and null for every other
    /// protocol so the built-in handlers stay in use.
    /// </summary>
    public class URLProtocolManagerURLStreamHandlerProvider : global::java.lang.Object, global::java.net.URLStreamHandlerFactory
    {
        public URLProtocolManagerURLStreamHandlerProvider()
        {
        }

        public virtual global::java.net.URLStreamHandler createURLStreamHandler(string protocol)
        {
            return URLProtocolManager.getStreamHandlerStatic(protocol);
        }
    }
}
