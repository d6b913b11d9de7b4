/*
 * Base class for websocket events that carry a typed payload: subclasses implement handle and
 * getEventName. The constructor uses reflection to find the payload type in the generic superclass
 * of the subclass. getPayload returns the data unchanged unless a subclass overrides it.
 */
using IKVM.Attributes;
using java.lang.reflect;

namespace cytanor.http.websocket
{
	[Signature("<INPUT:Ljava/lang/Object;>Ljava/lang/Object;"), SourceFile("WebSocketEvent.java"), Modifiers(Modifiers.Public | Modifiers.Abstract | Modifiers.Super)]
	public abstract class WebSocketEvent : global::java.lang.Object
	{
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("(Lcom/solrivik/http/websocket/WebSocketEventHandler;Lcom/solrivik/http/websocket/WebsocketConnection;TINPUT;)V")]
		public abstract void handle(WebSocketEventHandler wseh, WebsocketConnection wc, object obj);

		public abstract string getEventName();

		[LineNumberTable(new byte[] { 
			159, 137, 130, 105, 136, 104, 104, 142, 109, 105, 
			107
		})]
		public WebSocketEvent()
		{
			// Walks up from the runtime class until a superclass carries type arguments. For Foo
			// extends WebSocketEvent<String>, the first step gives WebSocketEvent<String>, so the
			// payload type is String. If no superclass carries type arguments, the walk passes
			// Object, reaches null and throws a NullPointerException.
			global::java.lang.reflect.Type type = global::java.lang.Object.instancehelper_getClass(this);
			for (;;)
			{
				global::java.lang.Class @class = (global::java.lang.Class)type;
				type = @class.getGenericSuperclass();
				if (type is ParameterizedType)
				{
					break;
				}
			}
			ParameterizedType parameterizedType = (ParameterizedType)type;
			global::java.lang.reflect.Type[] actualTypeArguments = parameterizedType.getActualTypeArguments();
			// Only the first type argument is kept; it becomes the value that getPayloadType
			// returns.
			this.payloadType = actualTypeArguments[0];
		}

		[LineNumberTable(39)]
		internal virtual global::java.lang.reflect.Type getPayloadType()
		{
			return this.payloadType;
		}

		[Signature("(Ljava/lang/Object;)TINPUT;"), LineNumberTable(64)]
		public virtual object getPayload(object data)
		{
			return data;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::java.lang.reflect.Type payloadType;
	}
}
