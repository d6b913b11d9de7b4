// Stand-in for the JSR-356 server API (javax.websocket.server): ServerContainer, ServerEndpointConfig, HandshakeRequest.
namespace javax.websocket.server
{
    public partial interface ServerContainer
    {
        void addEndpoint(java.lang.Class endpointClass);
        void addEndpoint(ServerEndpointConfig serverConfig);
        long getDefaultAsyncSendTimeout();
        void setAsyncSendTimeout(long timeoutmillis);
        long getDefaultMaxSessionIdleTimeout();
        void setDefaultMaxSessionIdleTimeout(long timeout);
        int getDefaultMaxTextMessageBufferSize();
        void setDefaultMaxTextMessageBufferSize(int max);
        int getDefaultMaxBinaryMessageBufferSize();
        void setDefaultMaxBinaryMessageBufferSize(int max);
    }

    public partial interface HandshakeRequest
    {
        java.util.Map getHeaders();
        java.security.Principal getUserPrincipal();
        java.net.URI getRequestURI();
        bool isUserInRole(string role);
        object getHttpSession();
        java.util.Map getParameterMap();
        string getQueryString();
    }

    public partial interface ServerEndpointConfig : EndpointConfig
    {
        java.lang.Class getEndpointClass();
        string getPath();
        java.util.List getSubprotocols();
        java.util.List getExtensions();
        Configurator getConfigurator();

        public partial class Configurator : java.lang.Object
        {
            public Configurator() { }
            /// <summary>
            /// Returns null here; the javax.websocket default picks the first requested subprotocol
            /// that the endpoint supports, and gives an empty string when none match.
            /// </summary>
            public virtual string getNegotiatedSubprotocol(java.util.List supported, java.util.List requested) => null;
            /// <summary>
            /// Returns null here, whereas the javax.websocket default returns a list of the
            /// requested extensions that are installed.
            /// </summary>
            public virtual java.util.List getNegotiatedExtensions(java.util.List installed, java.util.List requested) => null;
            public virtual bool checkOrigin(string originHeaderValue) => true;
            public virtual void modifyHandshake(ServerEndpointConfig sec, HandshakeRequest request, HandshakeResponse response) { }
            public virtual object getEndpointInstance(java.lang.Class endpointClass)
            {
                try { return global::System.Activator.CreateInstance(endpointClass.getType()); }
                catch (global::System.Exception e) { throw new java.lang.InstantiationException(e.Message); }
            }
        }
    }
}
