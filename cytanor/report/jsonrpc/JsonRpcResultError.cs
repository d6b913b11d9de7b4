/*
 * Builds a JSON-RPC error response whose error map carries an Integer code and a message, with a
 * null result. Its getDeclaredFields lists the jsonrpc, error and id fields of JsonRpcResult,
 * leaving result out, and looks them up with a caller id created on first use.
 */
using cytanor.annotations;
using java.lang;
using java.util;
using String=System.String;
using System.Runtime.CompilerServices;

namespace cytanor.report.jsonrpc
{

    [JsonData]
    public class JsonRpcResultError : JsonRpcResult {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HashMap getError (int errorCode, String errorMsg)
        {
            // The keys code and message are the ones JsonRpcResult.getError and getErrorCode read
            // back.
            HashMap error = new HashMap();
            error.put("code", Integer.valueOf(errorCode));
            error.put("message", errorMsg);
            return error;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JsonRpcResultError ()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JsonRpcResultError (JsonRpcRequest request, int errorCode, String errorMsg) : base(request, null, getError(errorCode, errorMsg))
        {}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.lang.reflect.Field[] getDeclaredFields ()
        {
            try
            {
                // The array size must match the three lookups below; a missing field name surfaces
                // as an IllegalStateException rather than a checked exception.
                java.lang.reflect.Field[] fields = new java.lang.reflect.Field[3];
                var i = 0;
                fields[i++] = ikvm.@internal.ClassLiteral<JsonRpcResult>.Value.getDeclaredField("jsonrpc", GetCallerId());
                fields[i++] = ikvm.@internal.ClassLiteral<JsonRpcResult>.Value.getDeclaredField("error", GetCallerId());
                fields[i++] = ikvm.@internal.ClassLiteral<JsonRpcResult>.Value.getDeclaredField("id", GetCallerId());
                return fields;
            }
            catch (NoSuchFieldException ex)
            {
                throw new IllegalStateException(ex);
            }
        }

        internal static ikvm.@internal.CallerID GetCallerId()
        {
            // Created on first use and reused afterwards.
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }
            return callerId;
        }

        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// An empty caller identity passed to getDeclaredField.
        /// </summary>
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
