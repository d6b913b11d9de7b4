/*
 * Keeps the current HTTP request or WebSocket session in a SessionLocal slot, so that code deeper
 * in the call path can reach the request, its HttpSession and the client address without passing
 * them along. setHttpServletRequest or setWebSocketSession builds a fresh RequestData, resolves
 * the remote address once and stores the result. The getters read that stored object and return
 * null when nothing is stored. reset drops the request reference and detaches the slot through
 * removeThreadFromSession. For requests the HttpSession is looked up on the first getHttpSession
 * call; for WebSocket sessions it is taken from the user properties up front.
 */
namespace cytanor.http.servlet
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class SessionStore : java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Lcom/solrivik/thread/SessionLocal<Lcom/solrivik/http/servlet/SessionStore$a;>;")]
        private readonly static cytanor.thread.SessionLocal sessionData;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            131,
            98,
            113
        })]
        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nullable;"
        })]
        public static javax.servlet.http.HttpServletRequest getHttpServletRequest()
        {
            cytanor.http.servlet.SessionStore.RequestData data = (cytanor.http.servlet.SessionStore.RequestData)cytanor.http.servlet.SessionStore.sessionData.@get();
            // Null when nothing is stored. It is also null for WebSocket data, whose request field
            // is never set.
            return data == null ? null : cytanor.http.servlet.SessionStore.RequestData.getRequest(data);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            135,
            162,
            113,
            100,
            131
        })]
        public static javax.servlet.http.HttpSession getHttpSession()
        {
            cytanor.http.servlet.SessionStore.RequestData data = (cytanor.http.servlet.SessionStore.RequestData)cytanor.http.servlet.SessionStore.sessionData.@get();
            if (data == null) {
                return null;
            }
            // The first call for request data may create a session, because the Servlet API's
            // getSession() makes one when none exists; the result is then cached.
            return data.getSession();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            123,
            130,
            113,
            100,
            137,
            109
        })]
        public static void reset()
        {
            cytanor.http.servlet.SessionStore.RequestData data = (cytanor.http.servlet.SessionStore.RequestData)cytanor.http.servlet.SessionStore.sessionData.@get();
            if (data != null) {
                // Drops the request reference from the stored object before the slot is detached;
                // the cached session and address fields are left as they are.
                cytanor.http.servlet.SessionStore.RequestData.setRequest(data, null);
            }
            cytanor.http.servlet.SessionStore.sessionData.removeThreadFromSession();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            129,
            162,
            104,
            105,
            103,
            110
        })]
        public static void setHttpServletRequest(javax.servlet.http.HttpServletRequest request)
        {
            // A new object each time, so the session and address cached for a previous request
            // never carry over.
            cytanor.http.servlet.SessionStore.RequestData data = new cytanor.http.servlet.SessionStore.RequestData(null);
            cytanor.http.servlet.SessionStore.RequestData.setRequest(data, request);
            // The address is resolved once, here; getRemoteAddr afterwards only reads the stored
            // string.
            cytanor.http.servlet.SessionStore.RequestData.resolveRemoteAddr(data);
            cytanor.http.servlet.SessionStore.sessionData.@set(data);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(21)]
        public SessionStore() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            126,
            162,
            104,
            127,
            3,
            105,
            103,
            110
        })]
        public static void setWebSocketSession(javax.websocket.Session session)
        {
            cytanor.http.servlet.SessionStore.RequestData data = new cytanor.http.servlet.SessionStore.RequestData(null);
            // The HttpSession is expected in the WebSocket user properties under the key
            // javax.servlet.http.HttpSession. If that key is absent, null is stored and later
            // lookups find no session.
            cytanor.http.servlet.SessionStore.RequestData.setSession(data, (javax.servlet.http.HttpSession)session.getUserProperties().@get(global::ikvm.@internal.ClassLiteral<javax.servlet.http.HttpSession>.Value.getName()));
            // The WebSocket session must be set before resolveRemoteAddr runs, because that method
            // uses it to choose the session-attribute branch.
            cytanor.http.servlet.SessionStore.RequestData.setWebSocketSession(data, session);
            cytanor.http.servlet.SessionStore.RequestData.resolveRemoteAddr(data);
            cytanor.http.servlet.SessionStore.sessionData.@set(data);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            120,
            162,
            113,
            100,
            131
        })]
        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nullable;"
        })]
        public static string getRemoteAddr()
        {
            cytanor.http.servlet.SessionStore.RequestData data = (cytanor.http.servlet.SessionStore.RequestData)cytanor.http.servlet.SessionStore.sessionData.@get();
            if (data == null) {
                return null;
            }
            // Returns the address resolved when the data was stored, or null if none could be
            // found then.
            return cytanor.http.servlet.SessionStore.RequestData.getRemoteAddr(data);
        }

        [global::IKVM.Attributes.LineNumberTable(23)]
        static SessionStore()
        {
            cytanor.http.servlet.SessionStore.sessionData = new cytanor.thread.SessionLocal();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.EnclosingMethod(null, null, null)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
        internal class AccessTag : java.lang.Object
        {
            internal AccessTag() : base()
            {
            }
        }

        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class RequestData : java.lang.Object
        {
            private global::javax.servlet.http.HttpServletRequest request;
            private global::javax.servlet.http.HttpSession httpSession;
            private global::javax.websocket.Session webSocketSession;
            /// <summary>
            /// Filled once by resolveRemoteAddr and never recomputed.
            /// </summary>
            private string remoteAddr;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal RequestData(SessionStore.AccessTag tag) : this()
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                114,
                162,
                105,
                168,
                105,
                131,
                114
            })]
            internal virtual global::javax.servlet.http.HttpSession getSession()
            {
                // A cached session wins. With no cached session and no request, as for a WebSocket
                // session without an HttpSession, the result is null.
                if (this.httpSession != null) {
                    return this.httpSession;
                }
                if (this.request == null) {
                    return null;
                }
                // Caching means later calls do not go back to the request.
                this.httpSession = this.request.getSession();
                return this.httpSession;
            }

            /// <summary>
            /// Static accessors that let SessionStore read and write this object's private fields;
            /// each setter returns the value it stored.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static global::javax.servlet.http.HttpServletRequest getRequest(SessionStore.RequestData data)
            {
                return data.request;
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static global::javax.servlet.http.HttpServletRequest setRequest(SessionStore.RequestData data, global::javax.servlet.http.HttpServletRequest request)
            {
                data.request = request;
                return request;
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static global::javax.servlet.http.HttpSession setSession(SessionStore.RequestData data, global::javax.servlet.http.HttpSession session)
            {
                data.httpSession = session;
                return session;
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static global::javax.websocket.Session setWebSocketSession(SessionStore.RequestData data, global::javax.websocket.Session session)
            {
                data.webSocketSession = session;
                return session;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static void resolveRemoteAddr(SessionStore.RequestData data)
            {
                data.resolveRemoteAddr();
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            internal static string getRemoteAddr(SessionStore.RequestData data)
            {
                return data.remoteAddr;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(101)]
            private RequestData() : base()
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                110,
                130,
                105,
                114,
                100,
                141,
                136,
                235,
                71,
                104,
                100,
                153,
                136,
                99,
                136
            })]
            private void resolveRemoteAddr()
            {
                // Request data takes precedence. The X-Forwarded-For header is used as-is when
                // present, including any comma-separated list of addresses in it; otherwise the
                // peer address of the connection is used.
                if (this.request != null)
                {
                    string address = this.request.getHeader("X-Forwarded-For");
                    if (address == null) {
                        address = this.request.getRemoteAddr();
                    }
                    this.remoteAddr = address;
                }
                else if (this.webSocketSession != null)
                {
                    // For WebSocket data the address comes from the session attribute RemoteAddr;
                    // with no session it stays null.
                    javax.servlet.http.HttpSession session = this.getSession();
                    if (session != null) {
                        this.remoteAddr = (string)session.getAttribute("RemoteAddr");
                    } else {
                        this.remoteAddr = null;
                    }
                }
                else
                {
                    // When neither a request nor a WebSocket session is set, the address is null
                    // and getRemoteAddr returns null.
                    this.remoteAddr = null;
                }
            }
        }
    }
}
