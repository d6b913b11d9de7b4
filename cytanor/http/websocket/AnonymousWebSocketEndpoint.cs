/*
 * Adapts the container's endpoint configuration for the anonymous endpoint so the shared base
 * endpoint sees the same path as the non-public endpoint. onOpen wraps the incoming config in
 * PublicEndpointConfig and hands it to the base class. Every getter forwards to the wrapped
 * config, and only getPath changes its value. The server-specific getters cast the wrapped config
 * to ServerEndpointConfig, so they fail if the container passed any other config type.
 */
using javax.websocket;
using java.util;
using javax.websocket.server;

namespace cytanor.http.websocket
{
	public class AnonymousWebSocketEndpoint : WebSocketEndpoint
	{
		/// <summary>
		/// Forwards every call to the config it wraps, except getPath, which removes the "/public"
		/// prefix.
		/// </summary>
		internal class PublicEndpointConfig : java.lang.Object, ServerEndpointConfig, EndpointConfig
		{
			internal readonly EndpointConfig wrapped;

			internal PublicEndpointConfig(EndpointConfig ec)
			{
				wrapped = ec;
			}

			public virtual Map getUserProperties()
			{
				return wrapped.getUserProperties();
			}

			public virtual List getEncoders()
			{
				return wrapped.getEncoders();
			}

			public virtual List getDecoders()
			{
				return wrapped.getDecoders();
			}

			public virtual List getSubprotocols()
			{
				return ((ServerEndpointConfig)wrapped).getSubprotocols();
			}

			public virtual string getPath()
			{
				// For example, "/public/ws" becomes "/ws". Substring throws if the path is shorter
				// than seven characters.
				string path = ((ServerEndpointConfig)wrapped).getPath();
				// strips the leading "/public"
				return path.Substring(7);
			}

			public virtual List getExtensions()
			{
				return ((ServerEndpointConfig)wrapped).getExtensions();
			}

			public virtual java.lang.Class getEndpointClass()
			{
				return ((ServerEndpointConfig)wrapped).getEndpointClass();
			}

			public virtual ServerEndpointConfig.Configurator getConfigurator()
			{
				return ((ServerEndpointConfig)wrapped).getConfigurator();
			}
		}

		public AnonymousWebSocketEndpoint()
		{
		}

		public override void onOpen(Session session, EndpointConfig config)
		{
			PublicEndpointConfig endpointConfig = new PublicEndpointConfig(config);
			base.onOpen(session, endpointConfig);
		}
	}
}
