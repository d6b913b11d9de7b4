/*
 * A test handler for the command "calc" answers a "sum" call with the sum of its params and any
 * other method with error -32601. Call runs a request body through the handler's reader-and-writer
 * entry point and returns the written text. The facts check that the result and the request's id
 * come back, with no error on success, and that an unknown method yields code, message and id.
 */
using cytanor.report.jsonrpc;
using Xunit;

namespace tests.reportservices
{
    // A JSON-RPC packet handler as a plugin registers it for /jsonrpc/<command>: the request body is
    // parsed into a JsonRpcRequest, the handler answers it, the answer is written as JSON.
    public class JsonRpcTests
    {
        private sealed class SumHandler : AbstractJsonRpcPacketHandler
        {
            public SumHandler() : base(null)
            {
            }

            public override string getCommand() => "calc";

            protected internal override JsonRpcResult handle(javax.servlet.http.HttpServletRequest request, JsonRpcRequest call)
            {
                if (call.getMethod() != "sum")
                {
                    return call.error(-32601, "Method not found: " + call.getMethod());
                }
                long total = 0;
                // Params must be a JSON array of numbers: another shape fails the casts. For
                // [1,2,4] the loop gives 1+2+4 = 7, the result the first fact expects.
                var values = (java.util.List)call.getParams();
                for (int i = 0; i < values.size(); i++)
                {
                    total += ((java.lang.Number)values.get(i)).longValue();
                }
                return call.result(java.lang.Long.valueOf(total));
            }
        }

        private static string Call(string body)
        {
            var output = new java.io.StringWriter();
            // The inherited overload reads the body from the reader and writes the answer into
            // output. The HTTP request is null, which this handler's handle never reads.
            new SumHandler().handle(null, new java.io.StringReader(body), output);
            return output.toString();
        }

        [Fact]
        public void AnswersWithResultAndTheRequestId()
        {
            string answer = Call("{\"jsonrpc\":\"2.0\",\"method\":\"sum\",\"params\":[1,2,4],\"id\":7}");
            Assert.Contains("\"result\":7", answer);
            Assert.Contains("\"id\":7", answer);
            // A successful answer carries no error member.
            Assert.DoesNotContain("\"error\"", answer);
        }

        [Fact]
        public void UnknownMethodGivesAnErrorWithCodeAndMessage()
        {
            string answer = Call("{\"jsonrpc\":\"2.0\",\"method\":\"nope\",\"params\":[],\"id\":\"a\"}");
            Assert.Contains("\"code\":-32601", answer);
            Assert.Contains("Method not found: nope", answer);
            Assert.Contains("\"id\":\"a\"", answer);
        }
    }
}
