/*
 * Programmatic server endpoint configuration for one path. It tells the container that
 * WebSocketEndpoint serves the path and that a GetHttpSessionConfigurator handles the handshakes.
 * No encoders, decoders, subprotocols or extensions are declared. The user properties map is where
 * the configurator's modifyHandshake puts the HttpSession and Locale when it is given this config.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.http.websocket;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.websocket;
using javax.websocket.server;
using Object = java.lang.Object;
using Throwable = java.lang.Throwable;

namespace cytanor.http.websocket
{
	
	[Implements(new string[]
	{
		"javax.websocket.server.ServerEndpointConfig"
	})]
	[SourceFile("SourceFile")]
	public class WebSocketServerEndpoint : Object, ServerEndpointConfig, EndpointConfig
	{
		
		private string path;
		
		private ServerEndpointConfig.Configurator configurator;
		
		// Created empty in the constructor and returned directly, so anything written through
		// getUserProperties changes this same map.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		private global::java.util.Map userProperties;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 233, 58, 236, 71, 104,
			108
		})]
		public WebSocketServerEndpoint(string path)
		{
			this.userProperties = new global::java.util.HashMap();
			this.path = path;
			// Each config gets its own configurator instance.
			this.configurator = new GetHttpSessionConfigurator();
		}


		[LineNumberTable(40)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Ljava/lang/Class<+Ljavax/websocket/Encoder;>;>;")]
		public virtual global::java.util.List getEncoders()
		{
			// Collections.EMPTY_LIST is immutable, so callers cannot add encoders through it.
			return global::java.util.Collections.EMPTY_LIST;
		}


		[Signature("()Ljava/util/List<Ljava/lang/Class<+Ljavax/websocket/Decoder;>;>;")]
		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List getDecoders()
		{
			return global::java.util.Collections.EMPTY_LIST;
		}


		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[LineNumberTable(57)]
		public virtual global::java.util.Map getUserProperties()
		{
			return this.userProperties;
		}
		
		[LineNumberTable(65)]
		[Signature("()Ljava/lang/Class<*>;")]
		public virtual global::java.lang.Class getEndpointClass()
		{
			// Always WebSocketEndpoint, whatever the path.
			return ClassLiteral<WebSocketEndpoint>.Value;
		}
		
		[LineNumberTable(73)]
		public virtual string getPath()
		{
			return this.path;
		}


		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List getSubprotocols()
		{
			return global::java.util.Collections.EMPTY_LIST;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(91)]
		[Signature("()Ljava/util/List<Ljavax/websocket/Extension;>;")]
		public virtual global::java.util.List getExtensions()
		{
			return global::java.util.Collections.EMPTY_LIST;
		}
		
		[LineNumberTable(99)]
		public virtual ServerEndpointConfig.Configurator getConfigurator()
		{
			return this.configurator;
		}
	}
}
