using System;
using System.Runtime.CompilerServices;
using cytanor.http.error;
using cytanor.shared.servlet;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using javax.servlet.http;

namespace cytanor.report.util;

[SourceFile("SourceFile")]
public class ServletErrorPageHandler : java.lang.Object, ServletErrorHandlerProvider
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(16)]
	public ServletErrorPageHandler()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 137, 162, 136 })]
	public virtual int priority(HttpServletRequest request, HttpServletResponse response, Exception th)
	{
		// All request parameters are gathered so the error kind can depend on them as well as on
		// the exception.
		Properties parameters = cytanor.shared.servlet.ServletUtils.getAllParameters(request);
		// Returns 0 when the error kind computed from the exception and request parameters is 3,
		// and 1000 for any other kind; e.g. kind 1 gives 1000.
		return RuntimeUtilities.GetErrorKind(th, parameters) != 3 ? 1000 : 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 134, 98, 107 })]
	public virtual void sendErrorPage(HttpServletRequest request, HttpServletResponse response, Exception th)
	{
		// Rendering is passed to WebUtils.sendErrorPage with the same three arguments; nothing
		// else is written here.
		WebUtils.sendErrorPage(request, response, th);
	}
}
