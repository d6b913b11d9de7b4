// Stand-in servlet container: the javax.websocket ServerContainer, upgrading requests through .NET's WebSockets.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using javax.websocket;
using javax.websocket.server;

namespace stubs.host
{
    internal sealed class HostServerContainer : java.lang.Object, ServerContainer
    {
        private readonly ServletHost host;
        private readonly ConcurrentDictionary<string, ServerEndpointConfig> endpoints = new();
        internal readonly ConcurrentDictionary<string, HostWsSession> open = new();
        private long asyncSendTimeout = -1, maxIdle; private int maxText = 8192, maxBinary = 8192;
        public HostServerContainer(ServletHost host) { this.host = host; }

        /// <summary>
        /// Always throws here, while a javax.websocket container deploys annotated endpoint classes
        /// from their annotations.
        /// </summary>
        public void addEndpoint(java.lang.Class endpointClass) =>
            throw new DeploymentException("Annotated endpoint " + endpointClass.getName() + " is not supported; register a ServerEndpointConfig");
        public void addEndpoint(ServerEndpointConfig cfg)
        {
            string path = cfg.getPath();
            if (path == null || !path.StartsWith("/")) throw new DeploymentException("Invalid endpoint path: " + path);
            if (!endpoints.TryAdd(path, cfg)) throw new DeploymentException("Multiple endpoints with the same path [" + path + "]");
        }
        /// <summary>
        /// Paths are matched exactly, so URI templates with {name} segments are not resolved and
        /// getPathParameters always returns an empty map, unlike a javax.websocket container.
        /// </summary>
        internal ServerEndpointConfig Find(string path) => endpoints.TryGetValue(path, out var c) ? c : null;

        public long getDefaultAsyncSendTimeout() => asyncSendTimeout;
        public void setAsyncSendTimeout(long t) => asyncSendTimeout = t;
        public long getDefaultMaxSessionIdleTimeout() => maxIdle;
        public void setDefaultMaxSessionIdleTimeout(long t) => maxIdle = t;
        public int getDefaultMaxTextMessageBufferSize() => maxText;
        public void setDefaultMaxTextMessageBufferSize(int m) => maxText = m;
        public int getDefaultMaxBinaryMessageBufferSize() => maxBinary;
        public void setDefaultMaxBinaryMessageBufferSize(int m) => maxBinary = m;

        internal void CloseAll() { foreach (var s in open.Values.ToList()) { try { s.close(); } catch { } } }

        internal async Task Upgrade(HttpListenerContext ctx, HostRequest req, ServerEndpointConfig cfg)
        {
            var configurator = cfg.getConfigurator() ?? new ServerEndpointConfig.Configurator();
            if (!configurator.checkOrigin(ctx.Request.Headers["Origin"])) { ctx.Response.StatusCode = 403; ctx.Response.Close(); return; }
            var hreq = new HandshakeReq(req);
            var hres = new HandshakeRes();
            configurator.modifyHandshake(cfg, hreq, hres);
            var endpoint = (Endpoint)configurator.getEndpointInstance(java.lang.Class.forType(cfg.getEndpointClass().getType()));
            string[] offered = (ctx.Request.Headers["Sec-WebSocket-Protocol"] ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            string sub = null;
            if (offered.Length > 0 && cfg.getSubprotocols() != null)
                sub = configurator.getNegotiatedSubprotocol(cfg.getSubprotocols(), JavaUtil.NewList(offered));
            HttpListenerWebSocketContext wsctx;
            try { wsctx = await ctx.AcceptWebSocketAsync(string.IsNullOrEmpty(sub) ? null : sub); }
            catch (Exception e) { host.context.log("WebSocket upgrade failed", e); return; }
            var session = new HostWsSession(this, wsctx.WebSocket, req, cfg, sub);
            session.setMaxIdleTimeout(maxIdle);
            open[session.getId()] = session;
            try
            {
                try { endpoint.onOpen(session, cfg); }
                catch (Exception e) { endpoint.onError(session, e); }
                await session.Receive(endpoint);
            }
            finally { open.TryRemove(session.getId(), out _); }
        }

        private sealed class HandshakeReq : java.lang.Object, HandshakeRequest
        {
            private readonly HostRequest req;
            public HandshakeReq(HostRequest req) { this.req = req; }
            public java.util.Map getHeaders()
            {
                var m = JavaUtil.NewMap();
                var h = req.ctx.Request.Headers;
                foreach (string k in h.AllKeys) m.put(k, JavaUtil.NewList(h.GetValues(k)));
                return m;
            }
            public java.security.Principal getUserPrincipal() => req.getUserPrincipal();
            public java.net.URI getRequestURI() => HostWsSession.MakeUri(req);
            public bool isUserInRole(string role) => req.isUserInRole(role);
            public object getHttpSession() => req.getSession(false);
            public java.util.Map getParameterMap() => HostWsSession.ParamMap(req);
            public string getQueryString() => req.getQueryString();
        }

        private sealed class HandshakeRes : java.lang.Object, HandshakeResponse
        {
            private readonly java.util.Map headers = JavaUtil.NewMap();
            public java.util.Map getHeaders() => headers;
        }
    }

    internal sealed class HostWsSession : java.lang.Object, Session
    {
        private readonly HostServerContainer container;
        private readonly WebSocket ws;
        private readonly HostRequest req;
        private readonly ServerEndpointConfig cfg;
        private readonly string subprotocol;
        private readonly string id = Guid.NewGuid().ToString("N");
        private readonly List<MessageHandler> handlers = new();
        private readonly java.util.Map userProperties;
        private readonly SemaphoreSlim sendLock = new(1, 1);
        private long idleTimeout; private int maxText, maxBinary;
        private CloseReason closeReason;
        private readonly java.net.URI uri;
        private readonly java.util.Map parameters;

        public HostWsSession(HostServerContainer container, WebSocket ws, HostRequest req, ServerEndpointConfig cfg, string sub)
        {
            this.container = container; this.ws = ws; this.req = req; this.cfg = cfg; subprotocol = sub;
            userProperties = JavaUtil.NewMap();
            var up = cfg.getUserProperties();
            if (up != null) userProperties.putAll(up);
            maxText = container.getDefaultMaxTextMessageBufferSize(); maxBinary = container.getDefaultMaxBinaryMessageBufferSize();
            uri = MakeUri(req);
            parameters = ParamMap(req);
        }

        internal static java.net.URI MakeUri(HostRequest req)
        {
            string s = req.getRequestURI() + (req.getQueryString() == null ? "" : "?" + req.getQueryString());
            return new java.net.URI(s);
        }

        internal static java.util.Map ParamMap(HostRequest req)
        {
            var m = JavaUtil.NewMap();
            var names = req.getParameterNames();
            while (names.hasMoreElements()) { var n = (string)names.nextElement(); m.put(n, JavaUtil.NewList(req.getParameterValues(n))); }
            return m;
        }

        internal async Task Receive(Endpoint endpoint)
        {
            var buf = new byte[16 * 1024];
            var msg = new System.IO.MemoryStream();
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    var cts = idleTimeout > 0 ? new CancellationTokenSource(TimeSpan.FromMilliseconds(idleTimeout)) : new CancellationTokenSource();
                    WebSocketReceiveResult r;
                    try { r = await ws.ReceiveAsync(new ArraySegment<byte>(buf), cts.Token); }
                    catch (OperationCanceledException) { closeReason = new CloseReason(CloseReason.CloseCodes.GOING_AWAY, "Idle timeout"); break; }
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        closeReason = new CloseReason(CloseReason.CloseCodes.getCloseCode((int)(r.CloseStatus ?? (WebSocketCloseStatus)1005)), r.CloseStatusDescription);
                        try { await ws.CloseOutputAsync(r.CloseStatus ?? WebSocketCloseStatus.NormalClosure, r.CloseStatusDescription, CancellationToken.None); } catch { }
                        break;
                    }
                    msg.Write(buf, 0, r.Count);
                    int limit = r.MessageType == WebSocketMessageType.Text ? maxText : maxBinary;
                    if (!r.EndOfMessage && limit > 0 && msg.Length > limit && !HasPartial())
                    {
                        close(new CloseReason(CloseReason.CloseCodes.TOO_BIG, "Message too big"));
                        break;
                    }
                    if (!r.EndOfMessage) continue;
                    var data = msg.ToArray();
                    msg.SetLength(0);
                    try { Deliver(r.MessageType == WebSocketMessageType.Text, data); }
                    catch (Exception e) { endpoint.onError(this, e); }
                }
            }
            catch (Exception e)
            {
                closeReason ??= new CloseReason(CloseReason.CloseCodes.CLOSED_ABNORMALLY, e.Message);
                try { endpoint.onError(this, e); } catch { }
            }
            finally
            {
                try { endpoint.onClose(this, closeReason ?? new CloseReason(CloseReason.CloseCodes.CLOSED_ABNORMALLY, null)); } catch { }
                ws.Dispose();
            }
        }

        private bool HasPartial() { lock (handlers) return handlers.Any(h => h is MessageHandler.Partial); }

        // The Java type argument of a raw handler comes from its IKVM Signature attribute ("...MessageHandler$Whole<Ljava/lang/String;>;").
        private static string MessageKind(MessageHandler h)
        {
            for (var t = h.GetType(); t != null; t = t.BaseType)
            {
                var sig = (IKVM.Attributes.SignatureAttribute)Attribute.GetCustomAttribute(t, typeof(IKVM.Attributes.SignatureAttribute), false);
                if (sig == null) continue;
                int i = sig.Signature.IndexOf("javax/websocket/MessageHandler$", StringComparison.Ordinal);
                if (i < 0) continue;
                int lt = sig.Signature.IndexOf('<', i);
                return lt < 0 ? null : sig.Signature.Substring(lt + 1).Split(';')[0];
            }
            return null;
        }

        private void Deliver(bool text, byte[] data)
        {
            List<MessageHandler> hs;
            lock (handlers) hs = handlers.ToList();
            foreach (var h in hs)
            {
                string kind = MessageKind(h);
                object payload;
                // Text goes only to String or untyped handlers, and binary only to InputStream,
                // byte array or untyped whole handlers; Reader handlers and types needing decoders
                // are skipped, and Partial handlers get the whole message with last set to true,
                // whereas a javax.websocket container decodes, streams and delivers message parts.
                if (text && (kind == null || kind == "Ljava/lang/String")) payload = Encoding.UTF8.GetString(data);
                else if (text && kind == "Ljava/io/Reader") continue;
                else if (!text && (kind == "Ljava/io/InputStream" || (kind == null && h is MessageHandler.Whole))) payload = new NetInputStream(new System.IO.MemoryStream(data));
                else if (!text && kind == "[B") payload = data;
                else continue;
                if (h is MessageHandler.Whole w) w.onMessage(payload);
                else if (h is MessageHandler.Partial p) p.onMessage(payload, true);
            }
        }

        internal Task Send(WebSocketMessageType type, byte[] data, bool last = true) => SendLocked(type, data, last);
        private async Task SendLocked(WebSocketMessageType type, byte[] data, bool last)
        {
            await sendLock.WaitAsync();
            try { await ws.SendAsync(new ArraySegment<byte>(data), type, last, CancellationToken.None); }
            finally { sendLock.Release(); }
        }

        public void addMessageHandler(MessageHandler handler)
        {
            if (handler == null) throw new java.lang.IllegalArgumentException("handler is null");
            lock (handlers) handlers.Add(handler);
        }
        public java.util.Set getMessageHandlers() { lock (handlers) return JavaUtil.NewSet(handlers.Cast<object>().ToList()); }
        public void removeMessageHandler(MessageHandler handler) { lock (handlers) handlers.Remove(handler); }
        public string getProtocolVersion() => "13";
        public string getNegotiatedSubprotocol() => subprotocol ?? "";
        public bool isSecure() => req.isSecure();
        public bool isOpen() => ws.State == WebSocketState.Open;
        public long getMaxIdleTimeout() => idleTimeout;
        public void setMaxIdleTimeout(long ms) => idleTimeout = ms;
        public void setMaxBinaryMessageBufferSize(int length) => maxBinary = length;
        public int getMaxBinaryMessageBufferSize() => maxBinary;
        public void setMaxTextMessageBufferSize(int length) => maxText = length;
        public int getMaxTextMessageBufferSize() => maxText;
        public RemoteEndpoint.Async getAsyncRemote() => new Remote(this);
        public RemoteEndpoint.Basic getBasicRemote() => new Remote(this);
        public string getId() => id;
        public void close() => close(new CloseReason(CloseReason.CloseCodes.NORMAL_CLOSURE, ""));
        void global::System.IDisposable.Dispose() => close();
        public void close(CloseReason reason)
        {
            closeReason ??= reason;
            if (ws.State != WebSocketState.Open) return;
            try { ws.CloseOutputAsync((WebSocketCloseStatus)reason.getCloseCode().getCode(), reason.getReasonPhrase(), CancellationToken.None).Wait(5000); }
            catch (Exception e) { throw new java.io.IOException(e.Message); }
        }
        public java.net.URI getRequestURI() => uri;
        public java.util.Map getRequestParameterMap() => parameters;
        public string getQueryString() => req.getQueryString();
        public java.util.Map getPathParameters() => JavaUtil.NewMap();
        public java.util.Map getUserProperties() => userProperties;
        public java.security.Principal getUserPrincipal() => req.getUserPrincipal();

        private static byte[] Drain(java.nio.ByteBuffer b)
        {
            var l = new List<byte>();
            while (b.hasRemaining()) l.Add(b.get());
            return l.ToArray();
        }

        private sealed class Remote : java.lang.Object, RemoteEndpoint.Async, RemoteEndpoint.Basic
        {
            private readonly HostWsSession s; private long timeout = -1; private bool batching;
            public Remote(HostWsSession s) { this.s = s; }
            /// <summary>
            /// Batching is only recorded: every send goes out at once, so flushBatch has nothing to
            /// do.
            /// </summary>
            public void setBatchingAllowed(bool allowed) => batching = allowed;
            public bool getBatchingAllowed() => batching;
            public void flushBatch() { }
            /// <summary>
            /// Pings and pongs consume the buffer but send no frame, unlike a javax.websocket
            /// container, which transmits a control frame carrying that payload.
            /// </summary>
            public void sendPing(java.nio.ByteBuffer d) { Drain(d); }
            public void sendPong(java.nio.ByteBuffer d) { Drain(d); }
            public long getSendTimeout() => timeout;
            /// <summary>
            /// The send timeout is stored but applied to no send, unlike a javax.websocket
            /// container, which fails sends that exceed it.
            /// </summary>
            public void setSendTimeout(long t) => timeout = t;
            java.util.concurrent.Future RemoteEndpoint.Async.sendText(string text) => new TaskFuture(s.Send(WebSocketMessageType.Text, Encoding.UTF8.GetBytes(text ?? throw new java.lang.IllegalArgumentException("null"))));
            java.util.concurrent.Future RemoteEndpoint.Async.sendBinary(java.nio.ByteBuffer data) => new TaskFuture(s.Send(WebSocketMessageType.Binary, Drain(data)));
            /// <summary>
            /// Objects are sent as their toString text, not through the endpoint's configured
            /// encoders as a javax.websocket container does.
            /// </summary>
            java.util.concurrent.Future RemoteEndpoint.Async.sendObject(object data) => new TaskFuture(s.Send(WebSocketMessageType.Text, Encoding.UTF8.GetBytes(java.lang.Object.instancehelper_toString(data))));
            void RemoteEndpoint.Basic.sendText(string text) => Wait(s.Send(WebSocketMessageType.Text, Encoding.UTF8.GetBytes(text)));
            void RemoteEndpoint.Basic.sendBinary(java.nio.ByteBuffer data) => Wait(s.Send(WebSocketMessageType.Binary, Drain(data)));
            void RemoteEndpoint.Basic.sendText(string part, bool last) => Wait(s.Send(WebSocketMessageType.Text, Encoding.UTF8.GetBytes(part), last));
            void RemoteEndpoint.Basic.sendObject(object data) => Wait(s.Send(WebSocketMessageType.Text, Encoding.UTF8.GetBytes(java.lang.Object.instancehelper_toString(data))));
            private static void Wait(Task t) { try { t.GetAwaiter().GetResult(); } catch (Exception e) { throw new java.io.IOException(e.Message); } }
        }

        private sealed class TaskFuture : java.lang.Object, java.util.concurrent.Future
        {
            private readonly Task t;
            public TaskFuture(Task t) { this.t = t; }
            public bool cancel(bool may) => false;
            public bool isCancelled() => t.IsCanceled;
            public bool isDone() => t.IsCompleted;
            public object get() { try { t.GetAwaiter().GetResult(); return null; } catch (Exception e) { throw new java.lang.RuntimeException(e.Message, e); } }
            public object get(long timeout, java.util.concurrent.TimeUnit unit)
            {
                if (!t.Wait(global::System.TimeSpan.FromMilliseconds(unit.toMillis(timeout)))) throw new java.util.concurrent.TimeoutException();
                return get();
            }
        }
    }
}
