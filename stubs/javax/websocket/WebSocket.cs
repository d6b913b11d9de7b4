// Stand-in for the JSR-356 WebSocket API (javax.websocket): endpoints, sessions, handlers, remotes, close reasons.
namespace javax.websocket
{
    public abstract partial class Endpoint : java.lang.Object
    {
        public Endpoint() { }
        public abstract void onOpen(Session session, EndpointConfig config);
        public virtual void onClose(Session session, CloseReason closeReason) { }
        public virtual void onError(Session session, global::System.Exception thr) { }
    }

    public partial interface EndpointConfig
    {
        java.util.List getEncoders();
        java.util.List getDecoders();
        java.util.Map getUserProperties();
    }

    public partial interface MessageHandler
    {
        public partial interface Whole : MessageHandler { void onMessage(object message); }
        public partial interface Partial : MessageHandler { void onMessage(object partialMessage, bool last); }
    }

    public partial interface Session : java.io.Closeable
    {
        void addMessageHandler(MessageHandler handler);
        java.util.Set getMessageHandlers();
        void removeMessageHandler(MessageHandler handler);
        string getProtocolVersion();
        string getNegotiatedSubprotocol();
        bool isSecure();
        bool isOpen();
        long getMaxIdleTimeout();
        void setMaxIdleTimeout(long milliseconds);
        void setMaxBinaryMessageBufferSize(int length);
        int getMaxBinaryMessageBufferSize();
        void setMaxTextMessageBufferSize(int length);
        int getMaxTextMessageBufferSize();
        RemoteEndpoint.Async getAsyncRemote();
        RemoteEndpoint.Basic getBasicRemote();
        string getId();
        void close(CloseReason closeReason);
        java.net.URI getRequestURI();
        java.util.Map getRequestParameterMap();
        string getQueryString();
        java.util.Map getPathParameters();
        java.util.Map getUserProperties();
        java.security.Principal getUserPrincipal();
    }

    public partial interface RemoteEndpoint
    {
        void setBatchingAllowed(bool allowed);
        bool getBatchingAllowed();
        void flushBatch();
        void sendPing(java.nio.ByteBuffer applicationData);
        void sendPong(java.nio.ByteBuffer applicationData);

        public partial interface Basic : RemoteEndpoint
        {
            void sendText(string text);
            void sendBinary(java.nio.ByteBuffer data);
            void sendText(string partialMessage, bool isLast);
            void sendObject(object data);
        }

        public partial interface Async : RemoteEndpoint
        {
            long getSendTimeout();
            void setSendTimeout(long timeoutmillis);
            java.util.concurrent.Future sendText(string text);
            java.util.concurrent.Future sendBinary(java.nio.ByteBuffer data);
            java.util.concurrent.Future sendObject(object data);
        }
    }

    public partial class CloseReason : java.lang.Object
    {
        private readonly CloseCode closeCode;
        private readonly string reasonPhrase;
        public CloseReason(CloseCode closeCode, string reasonPhrase) { this.closeCode = closeCode; this.reasonPhrase = reasonPhrase; }
        public virtual CloseCode getCloseCode() => closeCode;
        public virtual string getReasonPhrase() => reasonPhrase ?? "";
        public override string toString() => "CloseReason[" + closeCode.getCode() + (reasonPhrase == null ? "" : "," + reasonPhrase) + "]";

        public partial interface CloseCode { int getCode(); }

        public sealed partial class CloseCodes : java.lang.Enum, CloseCode
        {
            private readonly int code;
            private CloseCodes(string name, int ordinal, int code) : base(name, ordinal) { this.code = code; }
            public int getCode() => code;
            public static readonly CloseCodes NORMAL_CLOSURE = new("NORMAL_CLOSURE", 0, 1000), GOING_AWAY = new("GOING_AWAY", 1, 1001),
                PROTOCOL_ERROR = new("PROTOCOL_ERROR", 2, 1002), CANNOT_ACCEPT = new("CANNOT_ACCEPT", 3, 1003), RESERVED = new("RESERVED", 4, 1004),
                NO_STATUS_CODE = new("NO_STATUS_CODE", 5, 1005), CLOSED_ABNORMALLY = new("CLOSED_ABNORMALLY", 6, 1006),
                NOT_CONSISTENT = new("NOT_CONSISTENT", 7, 1007), VIOLATED_POLICY = new("VIOLATED_POLICY", 8, 1008), TOO_BIG = new("TOO_BIG", 9, 1009),
                NO_EXTENSION = new("NO_EXTENSION", 10, 1010), UNEXPECTED_CONDITION = new("UNEXPECTED_CONDITION", 11, 1011),
                SERVICE_RESTART = new("SERVICE_RESTART", 12, 1012), TRY_AGAIN_LATER = new("TRY_AGAIN_LATER", 13, 1013), TLS_HANDSHAKE_FAILURE = new("TLS_HANDSHAKE_FAILURE", 14, 1015);
            private static readonly CloseCodes[] all = { NORMAL_CLOSURE, GOING_AWAY, PROTOCOL_ERROR, CANNOT_ACCEPT, RESERVED, NO_STATUS_CODE, CLOSED_ABNORMALLY,
                NOT_CONSISTENT, VIOLATED_POLICY, TOO_BIG, NO_EXTENSION, UNEXPECTED_CONDITION, SERVICE_RESTART, TRY_AGAIN_LATER, TLS_HANDSHAKE_FAILURE };
            public static CloseCodes[] values() => (CloseCodes[])all.Clone();
            public static CloseCode getCloseCode(int code)
            {
                foreach (var c in all) if (c.code == code) return c;
                // Any code from 1000 to 4999 that matches no constant, such as 1014 or 2000, gets
                // an Other here, while the javax.websocket API accepts unlisted codes only from
                // 3000 to 4999 and throws IllegalArgumentException for the rest.
                if (code < 1000 || code > 4999) throw new java.lang.IllegalArgumentException("Invalid close code: [" + code + "]");
                return new Other(code);
            }
            private sealed class Other : java.lang.Object, CloseCode { private readonly int c; public Other(int c) { this.c = c; } public int getCode() => c; }
        }
    }

    public partial class DeploymentException : java.lang.Exception
    {
        public DeploymentException(string message) : base(message) { }
        public DeploymentException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    public partial interface Extension { string getName(); java.util.List getParameters(); }
    public partial interface Decoder { void init(EndpointConfig config); void destroy(); }
    public partial interface Encoder { void init(EndpointConfig config); void destroy(); }

    public partial interface HandshakeResponse
    {
        java.util.Map getHeaders();
    }
}
