/*
 * Callback contract told, by a string, when a WebSocket connection opens or closes.
 */
using System;
namespace cytanor.http.websocket
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface WebSocketConnectionListener
	{
		void connectionClosed(global::System.String str);

		void connectionOpened(global::System.String str);
	}
}
