/*
 * JSON-serialisable envelope that pairs an event name with its payload;
 * WebsocketConnection.sendEvent builds one for each outgoing message. getDeclaredFields returns
 * the event and data fields, looked up by reflection in that order.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.http.websocket;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using Object = java.lang.Object;

namespace cytanor.http.websocket
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class WebSocketEventData : Object
	{		
		/// <summary>
		/// Event name, for example "error" when sendEvent reports a serialisation failure.
		/// </summary>
		private string @event;
		
		private object data;
		
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerIDCache;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 105, 104, 104
		})]
		public WebSocketEventData(string @event, object data)
		{
			this.@event = @event;
			this.data = data;
		}

		[LineNumberTable(41)]
		public virtual object getData()
		{
			return this.data;
		}
		
		[LineNumberTable(49)]
		public virtual string getEvent()
		{
			return this.@event;
		}
		
		/// <summary>
		/// Private parameterless constructor that leaves both fields null; the class has no
		/// setters.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private WebSocketEventData()
		{
		}

		
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 135, 124, byte.MaxValue, 27, 69,
			227, 60, 98, 172, 3, 99, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.reflect.Field[] getDeclaredFields()
		{
			// Both lookups share one try block. If the "event" lookup fails, the error is logged,
			// "data" is never looked up, and the result is an empty array. If only "data" fails,
			// the array holds one field.
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			try
			{				
				arrayList.@add(ClassLiteral<WebSocketEventData>.Value.getDeclaredField("event", WebSocketEventData.callerID()));				
				arrayList.@add(ClassLiteral<WebSocketEventData>.Value.getDeclaredField("data", WebSocketEventData.callerID()));
			}
			catch (global::java.lang.NoSuchFieldException ex)
			{
				WebSocketServlet.LOGGER.error(ex);
			}
			catch (global::java.lang.SecurityException ex)
			{
				WebSocketServlet.LOGGER.error(ex);
			}
			// Passing an array of exactly the right size yields a Field[] rather than an Object[].
			return (global::java.lang.reflect.Field[])arrayList.toArray(new global::java.lang.reflect.Field[arrayList.size()]);
		}

		/// <summary>
		/// Lazily creates a single LocalCallerID and returns it for the reflective field lookups.
		/// </summary>
		internal static CallerID callerID()
		{
			if (WebSocketEventData.callerIDCache == null)
				WebSocketEventData.callerIDCache = new LocalCallerID();
			return WebSocketEventData.callerIDCache;
		}

		private sealed class LocalCallerID : CallerID
		{
			
			internal LocalCallerID()
			{
			}
		}
	}
}
