/*
 * Marks a JsonRpcResult as a successful answer. The internal constructor passes the request and
 * payload to the base with a null error. getDeclaredFields names jsonrpc, result and id as the
 * fields to serialize, so a success response carries no error member. The no-argument constructor
 * lets the JSON reader build an empty instance.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using ikvm.@internal;
using java.lang;
namespace cytanor.report.jsonrpc
{
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class JsonRpcResultValue : JsonRpcResult
	{
		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal JsonRpcResultValue()
		{
			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal JsonRpcResultValue(JsonRpcRequest request, object result) : base(request, result, null)
		{
			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.lang.reflect.Field[] getDeclaredFields()
		{
			try
			{
				java.lang.reflect.Field[] fields = new java.lang.reflect.Field[3];
				int i = 0;
				// Looked up on JsonRpcResult rather than this class, since getDeclaredField only
				// finds fields declared on that class. A renamed base field ends in
				// IllegalStateException.
				fields[i++] = ClassLiteral<JsonRpcResult>.Value.getDeclaredField("jsonrpc", GetCallerId());
				fields[i++] = ClassLiteral<JsonRpcResult>.Value.getDeclaredField("result", GetCallerId());
				fields[i++] = ClassLiteral<JsonRpcResult>.Value.getDeclaredField("id", GetCallerId());
				return fields;
			}
			catch (NoSuchFieldException ex)
			{
				throw new IllegalStateException(ex);
			}
		}

		internal static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				// Built once on first call and kept for every later lookup.
				callerId = new RequestCallerIdentity();
			}
			return callerId;
		}

		private sealed class RequestCallerIdentity : CallerID
		{
			internal RequestCallerIdentity()
			{
				
			}
		}
	}
}
