/*
 * Answers a client's "ping" event by sending a "pong" event with no data back over the same
 * connection.
 */
namespace cytanor.http.websocket
{
	[IKVM.Attributes.Signature("Lcom/solrivik/http/websocket/WebSocketEvent<Ljava/lang/Void;>;")]
	public class PingWebSocketEvent : WebSocketEvent
	{
		public PingWebSocketEvent()
		{
		}

		public virtual void handle(WebSocketEventHandler eventHandler, WebsocketConnection websocketConnection, java.lang.Void payload)
		{
			websocketConnection.sendEvent("pong", null);
		}

		public override string getEventName()
		{
			return "ping";
		}

		/// <summary>
		/// Casts the untyped payload to java.lang.Void and forwards it to the typed overload.
		/// </summary>
		public override void handle(WebSocketEventHandler wseh, WebsocketConnection wc, object obj)
		{
			handle(wseh, wc, (java.lang.Void)obj);
		}
	}
}
