/*
 * Holds one JSON-RPC 2.0 call (version, method, params, id) and builds the responses tied to it.
 * result wraps data in a JsonRpcResultValue, and both error overloads wrap a code and message in a
 * JsonRpcResultError; each is given this request. The public constructor builds outgoing calls and
 * numbers them from a shared counter. The internal one leaves every field null for the JSON reader
 * to fill. getDeclaredFields lists the four serialized fields by name.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
namespace cytanor.report.jsonrpc
{
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class JsonRpcRequest : Object
	{
		private string jsonrpc;
		private string method;
		// Either a positional List or a named Map; getParam(int) and getParam(string) cast it to
		// one or the other.
		private object @params;
		private object id;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static AtomicInteger COUNTER = new AtomicInteger();
		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		public virtual object getId()
		{
			return id;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JsonRpcResult error(int errorCode, string errorMsg)
		{
			return new JsonRpcResultError(this, errorCode, errorMsg);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal JsonRpcRequest()
		{
			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JsonRpcRequest(string method, object @params)
		{
			this.jsonrpc = "2.0";
			this.method = method;
			this.@params = @params;
			// Boxed as an Integer because id is typed object, which also lets parsed requests
			// carry string ids.
			id = Integer.valueOf(COUNTER.getAndIncrement());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.lang.reflect.Field[] getDeclaredFields()
		{
			try
			{
				// Names must match the fields above exactly, with params written without the @
				// prefix; a missing name becomes an IllegalStateException.
				java.lang.reflect.Field[] fields = new java.lang.reflect.Field[4];
				int i = 0;
				fields[i++] = ClassLiteral<JsonRpcRequest>.Value.getDeclaredField("jsonrpc", GetCallerId());
				fields[i++] = ClassLiteral<JsonRpcRequest>.Value.getDeclaredField("method", GetCallerId());
				fields[i++] = ClassLiteral<JsonRpcRequest>.Value.getDeclaredField("params", GetCallerId());
				fields[i++] = ClassLiteral<JsonRpcRequest>.Value.getDeclaredField("id", GetCallerId());
				return fields;
			}
			catch (NoSuchFieldException ex)
			{
				throw new IllegalStateException(ex);
			}
		}
		
		public virtual string getMethod()
		{
			return method;
		}
		
		public virtual object getParams()
		{
			return @params;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getParam(int idx)
		{
			if (@params != null)
			{
				// Throws ClassCastException if params arrived as a named object, and an index past
				// the end throws from List.get.
				return ((List)@params).get(idx);
			}
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getParam(string name)
		{
			if (@params != null)
			{
				// Throws ClassCastException if params arrived as a positional array; an absent
				// name yields null, as does a null params.
				return ((Map)@params).get(name);
			}
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JsonRpcResult result(object data)
		{
			return new JsonRpcResultValue(this, data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JsonRpcResult error(string error)
		{
			// Code 0 stands in when the caller gives only a message.
			return this.error(0, error);
		}
		
		internal static CallerID GetCallerId()
		{
			// Created on first use and reused for every field lookup afterwards.
			if (callerId == null)
			{
				callerId = new ResultCallerIdentity();
			}
			return callerId;
		}
		
		private sealed class ResultCallerIdentity : CallerID
		{
			internal ResultCallerIdentity()
			{
				
			}
		}
	}
}
