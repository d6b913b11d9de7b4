/*
 * Wraps an HTTP servlet response so that NTLM authentication challenges added through addHeader
 * are silently dropped, while every other header goes on to the wrapped response unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j = java.lang;
using javax.servlet.http;

namespace cytanor.http.servlet
{
    [SourceFile("SourceFile")]
    public class DisabledNtlmServletResponse : HttpServletResponseWrapper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 106 })]
        public DisabledNtlmServletResponse(HttpServletResponse response)
            : base(response)
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 66, 123, 130, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void addHeader(string name, string value)
        {
            // Both checks are case-sensitive. The name must equal WWW-Authenticate exactly, and
            // the value must begin with NTLM; a value such as Negotiate or Basic still passes
            // through. A null name compares unequal, so that header is forwarded.
            if (j.String.instancehelper_equals("WWW-Authenticate", name) && j.String.instancehelper_startsWith(value, "NTLM"))
            {
                return;
            }

            base.addHeader(name, value);
        }
    }
}
