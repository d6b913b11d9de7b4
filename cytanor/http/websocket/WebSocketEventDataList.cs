/*
 * JSON-serialisable wrapper that holds a list of WebSocketEventData, so that several events can be
 * serialised as one object.
 */
using System.Runtime.CompilerServices;
using cytanor.http.websocket;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using Object = java.lang.Object;

namespace cytanor.http.websocket
{
	[SourceFile("SourceFile")]
	[cytanor.annotations.JsonData]
	public class WebSocketEventDataList : Object
	{		
		/// <summary>
		/// Stored by reference, not copied, so any later change the caller makes to the list shows
		/// up through getEvents.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/http/websocket/WebSocketEventData;>;")]
		private global::java.util.ArrayList events;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 105, 104
		})]
		[Signature("(Ljava/util/ArrayList<Lcom/solrivik/http/websocket/WebSocketEventData;>;)V")]
		public WebSocketEventDataList(global::java.util.ArrayList events)
		{
			this.events = events;
		}
		
		/// <summary>
		/// Private parameterless constructor that leaves events null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 105
		})]
		private WebSocketEventDataList()
		{
		}
		
		[LineNumberTable(35)]
		[Signature("()Ljava/util/ArrayList<Lcom/solrivik/http/websocket/WebSocketEventData;>;")]
		public virtual global::java.util.ArrayList getEvents()
		{
			return this.events;
		}
	}
}
