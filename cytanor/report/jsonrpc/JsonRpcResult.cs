/*
 * Represents a JSON-RPC 2.0 response: the version string, a result or an error map, and the id
 * copied from the request. getError and getErrorCode read the message and code entries of that
 * map, returning null or 0 when there is no error.
 */
using cytanor.annotations;
using java.lang;
using java.util;
using Object=System.Object;
using String=System.String;
using Exception=System.Exception;
using System.Runtime.CompilerServices;

namespace cytanor.report.jsonrpc
{

    [JsonData]
    public class JsonRpcResult : java.lang.Object {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JsonRpcResult ()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JsonRpcResult (JsonRpcRequest rq, Object result, HashMap error)
        {
            jsonrpc = "2.0";
            this.result = result;
            this.error = error;
            if (rq != null)
            {
                // A null request leaves id null.
                id = rq.getId();
            }
        }
        
        public static java.lang.reflect.Field[] getDeclaredFields ()
        {
            // Returns no fields; JsonRpcResultError declares its own list.
            return new java.lang.reflect.Field[0];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual String getError ()
        {
            if (error == null)
            {
                return null;
            }
            // Throws a cast exception if message holds a value that is not a string.
            return (String) ((Map) error).get("message");
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getErrorCode ()
        {
            if (error is Map)
            {
                try
                {
                    Object code = ((Map) error).get("code");
                    // A numeric code is narrowed with intValue; otherwise the code must be a
                    // decimal string, so "42" gives 42, while a null, non-numeric or non-string
                    // code throws and falls through to 0.
                    if (code is java.lang.Number)
                    {
                        return ((java.lang.Number) code).intValue();
                    }
                    return Integer.valueOf((String) code).intValue();
                }
                catch (Exception ex)
                {
                    //ignore
                }
            }
            return 0;
        }
        
        public virtual Object getResult()
        {
            return result;
        }

        private String jsonrpc;
        private Object result;
        private HashMap error;
        private Object id;
    }
}
