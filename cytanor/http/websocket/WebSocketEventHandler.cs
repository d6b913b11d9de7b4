/*
 * Routes websocket messages to event handlers supplied by plugins and keeps a registry of open
 * connections keyed by polling ID. A message arrives either as a JSON envelope read from a Reader
 * or as a newline-ended event name followed by a payload on an InputStream. Both paths look the
 * handler up in a lazily built name map, run it through callEvent, and answer any failure with an
 * "error" event. Connection listeners hear about opens and closes. The outbound sendEvent methods
 * find the logged-in account through the session's login processor, then run the caller's event
 * factory inside a user account scope with the connection's locale, restoring the thread locale
 * afterwards.
 */
using System;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.http.servlet;
using cytanor.id;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.plugin;
using cytanor.permissions;
using cytanor.usersandgroups.api.user;
using java.io;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.function;
using javax.servlet.http;
using javax.websocket;

namespace cytanor.http.websocket {
    /// <summary>
    /// getInstance hands out a shared instance, but the constructor is public, so other instances
    /// with their own path, connections and listeners can also exist.
    /// </summary>
    public class WebSocketEventHandler {
        public const String PATH = "/websocket";

        private static WebSocketEventHandler instance;

        private String path;
        /// <summary>
        /// Stays null until the first findEvent call, which fills it from the plugin manager.
        /// Nothing in this class rebuilds it, so it only holds the handlers returned at that first
        /// lookup.
        /// </summary>
        private Map events;
        /// <summary>
        /// A ConcurrentHashMap from polling ID to connection. Open/close callbacks write to it,
        /// while lookups and broadcasts read it from other threads.
        /// </summary>
        private Map connections;
        private WebSocketEventHandler.EventDataTypeResolver typeResolver;
        /// <summary>
        /// Copy-on-write. addConnectionListener swaps in a new, longer array, so a loop over a
        /// local copy of this field keeps a stable snapshot.
        /// </summary>
        private WebSocketConnectionListener[] listeners;

        /// <summary>
        /// Notifies every listener first. A listener that throws is logged and does not stop the
        /// rest. Only then is the connection removed and its registered closeables closed. For an
        /// unknown polling ID, listeners are still called and nothing is closed.
        /// </summary>
        public virtual void connectionClosed(String pollingID) {
            WebSocketConnectionListener[] webSocketConnectionListeners = this.listeners;
            Int32 count = webSocketConnectionListeners.Length;
            Int32 index = 0;
            while (index < count) {
                WebSocketConnectionListener webSocketConnectionListener = webSocketConnectionListeners[index];
                try {
                    webSocketConnectionListener.connectionClosed(pollingID);
                } catch (Exception exception) {
                    WebSocketServlet.LOGGER.error(exception);
                }
                index++;
            }
            // Removal comes after notification, so listeners can still reach the connection
            // through getConnection(pollingID) while handling the close.
            WebsocketConnection webSocketConnection = (WebsocketConnection)this.connections.remove(pollingID);
            if (webSocketConnection != null) {
                webSocketConnection.closeCloseables();
            }
        }

        /// <summary>
        /// The connection is stored before listeners run, so they can already look it up. A
        /// repeated polling ID replaces the earlier entry without closing it.
        /// </summary>
        public virtual void connectionOpened(String pollingID, WebsocketConnection connection) {
            this.connections.put(pollingID, connection);
            WebSocketConnectionListener[] webSocketConnectionListeners = this.listeners;
            Int32 count = webSocketConnectionListeners.Length;
            Int32 index = 0;
            while (index < count) {
                WebSocketConnectionListener webSocketConnectionListener = webSocketConnectionListeners[index];
                try {
                    webSocketConnectionListener.connectionOpened(pollingID);
                } catch (Exception exception) {
                    WebSocketServlet.LOGGER.error(exception);
                }
                index++;
            }
        }

        public virtual WebsocketConnection getConnection(String pollingID) {
            return (WebsocketConnection)this.connections.get(pollingID);
        }

        public virtual String getPath() {
            return this.path;
        }

        /// <summary>
        /// Parses one JSON envelope into WebSocketEventData. typeResolver makes the data field
        /// deserialise straight into the handler's payload type. A null reader is ignored. Every
        /// exception, including an unknown event name, ends in the catch below.
        /// </summary>
        public virtual void handleEvent(Reader input, WebsocketConnection websocketConnection) {
            if (input == null) {
                return;
            }
            // Declared outside the try so the catch can name the event when parsing got far enough
            // to read it.
            String @event = null;
            try {
                EncodedReader encodedReader = new EncodedReader(input);
                try {
                    WebSocketEventData webSocketEventDatum = (WebSocketEventData)new Json().fromJson(encodedReader, typeof(WebSocketEventData), this.typeResolver);
                    @event = webSocketEventDatum.getEvent();
                    // The access-style log line is built only at info level and only when a
                    // session exists. Remote address and user agent come from the HTTP session,
                    // and print as null when there is none.
                    if (WebSocketServlet.LOGGER.isInfo() && websocketConnection != null) {
                        Session session = websocketConnection.getSession();
                        if (session != null) {
                            URI requestURI = session.getRequestURI();
                            HttpSession activeHttpSession = websocketConnection.getActiveHttpSession();
                            String message = new java.lang.StringBuilder()
                                .append(activeHttpSession?.getAttribute("RemoteAddr"))
                                .append(" \"WSIN ")
                                .append(@event)
                                .append("@")
                                .append(requestURI.getPath())
                                .append(" ")
                                .append(requestURI.getScheme().ToUpper())
                                .append("/")
                                .append(websocketConnection.getSession().getProtocolVersion())
                                .append("\" -1 -1 \"")
                                .append(websocketConnection.getPollingID())
                                .append("\" \"")
                                .append(activeHttpSession?.getAttribute("user-agent"))
                                .append("\"")
                                .toString();
                            WebSocketServlet.LOGGER.info(message);
                        }
                    }
                    // An unknown name, or a null one when the envelope lacks it, becomes an
                    // exception here. The catch then reports it to the client.
                    WebSocketEvent webSocketEvent = this.findEvent(@event);
                    if (webSocketEvent == null) {
                        throw new java.lang.IllegalArgumentException("No event handler found for websocket event '" + @event + "'.");
                    }
                    this.callEvent(websocketConnection, webSocketEvent, webSocketEventDatum.getData());
                } finally {
                    // Closed in finally so the reader is released whether parsing or the handler
                    // fails.
                    encodedReader.close();
                }
            } catch (Exception exception) {
                if (@event != null) {
                    WebSocketServlet.LOGGER.error("Error handling event '" + @event + "'");
                }
                WebSocketServlet.LOGGER.error(exception);
                // With no connection there is nobody to tell, so the error is only logged.
                if (websocketConnection != null) {
                    websocketConnection.sendEvent("error", StringFunctions.getUserFriendlyErrorMessage(exception));
                }
            }
        }

        /// <summary>
        /// Double-checked creation under a lock on the class object. The instance always uses PATH.
        /// </summary>
        public static WebSocketEventHandler getInstance() {
            if (WebSocketEventHandler.instance == null) {
                lock ((java.lang.Class)typeof(WebSocketEventHandler)) {
                    if (WebSocketEventHandler.instance == null) {
                        WebSocketEventHandler.instance = new WebSocketEventHandler(PATH);
                    }
                }
            }
            return WebSocketEventHandler.instance;
        }

        /// <summary>
        /// events is left null here so the plugin lookup is deferred until the first message needs
        /// it.
        /// </summary>
        public WebSocketEventHandler(String path) {
            this.connections = new ConcurrentHashMap();
            this.listeners = new WebSocketConnectionListener[0];
            this.path = path;
            // The resolver keeps a reference to this handler so it can call findEvent while JSON
            // is being parsed.
            this.typeResolver = new WebSocketEventHandler.EventDataTypeResolver(this);
        }

        /// <summary>
        /// getPayload and handle both run inside the try. An AccessDeniedException from either
        /// becomes an "authenticationrequired" event with null data. Any other exception propagates
        /// to the calling handleEvent's catch.
        /// </summary>
        private void callEvent(WebsocketConnection wc, WebSocketEvent wse, Object obj) {
            try {
                wse.handle(this, wc, wse.getPayload(obj));
            } catch (AccessDeniedException) {
                wc.sendEvent("authenticationrequired", null);
            }
        }

        /// <summary>
        /// Builds the name map on first use. If two plugins report the same event name, the one
        /// iterated later overwrites the earlier one. ConcurrentHashMap rejects a null key, so a
        /// null name throws here instead of returning null.
        /// </summary>
        private WebSocketEvent findEvent(String str) {
            if (this.events == null) {
                ConcurrentHashMap strs = new ConcurrentHashMap();
                List webSocketEvents = ServerPluginManager.getInstance().get(typeof(WebSocketEvent));
                Iterator iterator = webSocketEvents.iterator();
                while (iterator.hasNext()) {
                    WebSocketEvent webSocketEvent = (WebSocketEvent)iterator.next();
                    strs.put(webSocketEvent.getEventName(), webSocketEvent);
                }
                // Assigned only after the map is complete, so no reader sees a half-filled map.
                // Two threads racing here may each build one, and the last assignment wins.
                this.events = strs;
            }
            return (WebSocketEvent)this.events.get(str);
        }

        /// <summary>
        /// Copies the values into a HashSet first. The loop then runs over a snapshot, and a
        /// connection stored under several polling IDs is returned once. Connections without a
        /// session, login processor or account ID are skipped. Result order is not defined.
        /// </summary>
        public virtual List getConnectionsForUser(GUID accountID) {
            ArrayList webSocketConnections = new ArrayList();
            HashSet webSocketConnections1 = new HashSet(this.connections.values());
            Iterator iterator = webSocketConnections1.iterator();
            while (iterator.hasNext()) {
                WebsocketConnection webSocketConnection = (WebsocketConnection)iterator.next();
                HttpSession activeHttpSession = webSocketConnection.getActiveHttpSession();
                if (activeHttpSession == null) {
                    continue;
                }
                LoginProcessor loginProcessor = (LoginProcessor)LoginManager.getLoginProcessor(activeHttpSession);
                if (loginProcessor == null) {
                    continue;
                }
                GUID userAccountID = loginProcessor.getUserAccountID();
                if (userAccountID == null) {
                    continue;
                }
                if (!userAccountID.equals(accountID)) {
                    continue;
                }
                webSocketConnections.add(webSocketConnection);
            }
            return webSocketConnections;
        }

        /// <summary>
        /// Returns silently if the polling ID is unknown or its session has no logged-in account.
        /// The factory runs only after the scope and session locale are in place, so it can build
        /// user- and locale-specific data.
        /// </summary>
        public virtual void sendEvent(String pollingID, Supplier eventFactory) {
            WebsocketConnection item = (WebsocketConnection)this.connections.get(pollingID);
            if (item == null) {
                return;
            }
            HttpSession activeHttpSession = item.getActiveHttpSession();
            if (activeHttpSession == null) {
                return;
            }
            LoginProcessor loginProcessor = (LoginProcessor)LoginManager.getLoginProcessor(activeHttpSession);
            if (loginProcessor == null) {
                return;
            }
            GUID userAccountID = loginProcessor.getUserAccountID();
            if (userAccountID == null) {
                return;
            }
            // Saved before setSessionLocale changes the thread's locale, and restored in the outer
            // finally.
            Locale threadLocale = ClientLocale.getThreadLocale();
            try {
                UserAccountScope userAccountScope = new UserAccountScope(userAccountID, loginProcessor);
                try {
                    item.setSessionLocale();
                    WebSocketEventData @event = (WebSocketEventData)eventFactory.get();
                    if (@event == null) {
                        // A null event means nothing to send. This return still passes through
                        // both finally blocks, closing the scope and restoring the locale.
                        return;
                    }
                    item.sendEvent(@event.getEvent(), @event.getData());
                } finally {
                    // The scope is closed before the locale is restored, in the reverse order of
                    // setup.
                    userAccountScope.close();
                }
            } finally {
                ClientLocale.setThreadLocale(threadLocale);
            }
        }

        /// <summary>
        /// Calls the factory once per connection, each under that connection's locale and scope, so
        /// every client can get differently localised data. The scope uses the given accountID
        /// rather than re-reading it from the session.
        /// </summary>
        public virtual void sendEvent(GUID accountID, Supplier eventFactory) {
            Iterator iterator = this.getConnectionsForUser(accountID).iterator();
            while (iterator.hasNext()) {
                WebsocketConnection connectionsForUser = (WebsocketConnection)iterator.next();
                // Connections skipped by the checks below never change the locale, so restoring it
                // is only needed on the try path.
                Locale threadLocale = ClientLocale.getThreadLocale();
                HttpSession activeHttpSession = connectionsForUser.getActiveHttpSession();
                if (activeHttpSession == null) {
                    continue;
                }
                LoginProcessor loginProcessor = (LoginProcessor)LoginManager.getLoginProcessor(activeHttpSession);
                if (loginProcessor == null) {
                    continue;
                }
                try {
                    UserAccountScope userAccountScope = new UserAccountScope(accountID, loginProcessor);
                    try {
                        connectionsForUser.setSessionLocale();
                        WebSocketEventData webSocketEventDatum = (WebSocketEventData)eventFactory.get();
                        if (webSocketEventDatum == null) {
                            // This return leaves the whole method, not just this iteration. A null
                            // from the factory stops delivery to all remaining connections of the
                            // user.
                            return;
                        }
                        connectionsForUser.sendEvent(webSocketEventDatum.getEvent(), webSocketEventDatum.getData());
                    } finally {
                        userAccountScope.close();
                    }
                } finally {
                    ClientLocale.setThreadLocale(threadLocale);
                }
            }
        }

        /// <summary>
        /// Walks the live connection values, so concurrent opens and closes may or may not show up.
        /// The set holds each account once, even when the user has several connections.
        /// </summary>
        public virtual Set getAllConnectedUserIDs() {
            HashSet gUIDs = new HashSet();
            Iterator iterator = this.connections.values().iterator();
            while (iterator.hasNext()) {
                WebsocketConnection value = (WebsocketConnection)iterator.next();
                HttpSession activeHttpSession = value.getActiveHttpSession();
                if (activeHttpSession == null) {
                    continue;
                }
                LoginProcessor loginProcessor = (LoginProcessor)LoginManager.getLoginProcessor(activeHttpSession);
                if (loginProcessor == null) {
                    continue;
                }
                GUID userAccountID = loginProcessor.getUserAccountID();
                if (userAccountID == null) {
                    continue;
                }
                gUIDs.add(userAccountID);
            }
            return gUIDs;
        }

        /// <summary>
        /// Expects the event name as bytes up to a newline, then the payload. Each byte becomes one
        /// char, with no multi-byte decoding. For example "ping\n{...}" gives the name "ping", with
        /// the stream left just after the newline. The stream is registered as a closeable while in
        /// use, so closing the connection also closes it.
        /// </summary>
        public virtual void handleEvent(InputStream input, WebsocketConnection websocketConnection) {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            websocketConnection.addCloseable(input);
            try {
                try {
                    while (true) {
                        Int32 character = input.read();
                        if (character == -1) {
                            // End of stream before a newline raises an EOFException whose message
                            // is the partial name. The catch below reports it.
                            throw new EOFException(stringBuilder.toString());
                        }
                        if (character == 10) {
                            break;
                        }
                        stringBuilder.append((Char)character);
                        // A 255-char name is accepted; the 256th char throws. The error is worded
                        // as an unknown handler, since no registered name can be that long.
                        if (stringBuilder.length() > 255) {
                            throw new java.lang.IllegalArgumentException("No event handler found for websocket event '" + stringBuilder.toString() + "'.");
                        }
                    }
                    if (WebSocketServlet.LOGGER.isInfo()) {
                        URI requestURI = websocketConnection.getSession().getRequestURI();
                        HttpSession activeHttpSession = websocketConnection.getActiveHttpSession();
                        String message = new java.lang.StringBuilder()
                            .append(activeHttpSession?.getAttribute("RemoteAddr"))
                            .append(" \"WSIN ")
                            .append(stringBuilder.toString())
                            .append("@")
                            .append(requestURI.getPath())
                            .append(" ")
                            .append(requestURI.getScheme().ToUpper())
                            .append("/")
                            .append(websocketConnection.getSession().getProtocolVersion())
                            .append("\" -1 -1 \"")
                            .append(websocketConnection.getPollingID())
                            .append("\" \"")
                            .append(activeHttpSession?.getAttribute("user-agent"))
                            .append("\"")
                            .toString();
                        WebSocketServlet.LOGGER.info(message);
                    }
                    WebSocketEvent webSocketEvent = this.findEvent(stringBuilder.toString());
                    if (webSocketEvent == null) {
                        throw new java.lang.IllegalArgumentException("No event handler found for websocket event '" + stringBuilder.toString() + "'.");
                    }
                    // If the handler asks for an InputStream payload, it gets the raw stream and
                    // reads the rest itself. Any other type is parsed as JSON from the remainder.
                    java.lang.reflect.Type type = webSocketEvent.getPayloadType();
                    Object payload;
                    if (type != (java.lang.Class)typeof(InputStream)) {
                        EncodedReader encodedReader = new EncodedReader(input);
                        try {
                            payload = new Json().fromJson(encodedReader, type);
                        } finally {
                            encodedReader.close();
                        }
                    } else {
                        payload = input;
                    }
                    this.callEvent(websocketConnection, webSocketEvent, payload);
                } catch (Exception exception) {
                    // If the failure came before any name char was read, the error is logged
                    // without a name.
                    if (stringBuilder.length() > 0) {
                        WebSocketServlet.LOGGER.error("Error handling event '" + stringBuilder.toString() + "'");
                    }
                    WebSocketServlet.LOGGER.error(exception);
                    // Unlike the Reader overload, this path needs a non-null connection.
                    // addCloseable already dereferences it before the try.
                    websocketConnection.sendEvent("error", StringFunctions.getUserFriendlyErrorMessage(exception));
                }
            } finally {
                // Deregistered only after the handler returns, so a handler reading the raw stream
                // stays covered by connection close the whole time.
                websocketConnection.removeCloseable(input);
            }
        }

        /// <summary>
        /// Appends by copying into a one-longer array and swapping the field. Loops already running
        /// keep their old array. Adding the same listener twice makes it get each notification
        /// twice.
        /// </summary>
        public virtual void addConnectionListener(WebSocketConnectionListener listener) {
            WebSocketConnectionListener[] webSocketConnectionListeners = (WebSocketConnectionListener[])Arrays.copyOf(this.listeners, this.listeners.Length + 1);
            webSocketConnectionListeners[this.listeners.Length] = listener;
            this.listeners = webSocketConnectionListeners;
        }

        /// <summary>
        /// Helps the JSON parser type the data field of WebSocketEventData, using the event name
        /// already read into the same object.
        /// </summary>
        internal class EventDataTypeResolver : JsonTypeResolver {
            private WebSocketEventHandler handler;

            public EventDataTypeResolver(WebSocketEventHandler handler) {
                this.handler = handler;
            }

            protected internal override java.lang.reflect.Type getGenericType(Object obj, java.lang.reflect.Field field) {
                // Matches any WebSocketEventData field whose name ends in "data". The event name
                // comes from the partly built object, so it is only known if the event field was
                // set first. An unrecognised name falls through to the default type resolution.
                if (field.getDeclaringClass() == (java.lang.Class)typeof(WebSocketEventData) && field.getName().EndsWith("data", StringComparison.Ordinal)) {
                    String @event = ((WebSocketEventData)obj).getEvent();
                    WebSocketEvent webSocketEvent = this.handler.findEvent(@event);
                    if (webSocketEvent != null) {
                        return webSocketEvent.getPayloadType();
                    }
                }
                return base.getGenericType(obj, field);
            }
        }
    }
}
