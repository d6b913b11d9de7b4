/*
 * Contract for error-page handlers: each is asked for a priority for a given request, response and
 * exception, and can write an error page for them.
 */
using System;
namespace cytanor.http.error
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface ServletErrorHandlerProvider
	{
		/// <summary>
		/// All three arguments are Nonnull here, whereas sendErrorPage carries no such annotations.
		/// </summary>
		int priority([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::javax.servlet.http.HttpServletRequest request, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::javax.servlet.http.HttpServletResponse response, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.Exception t);

		void sendErrorPage(global::javax.servlet.http.HttpServletRequest request, global::javax.servlet.http.HttpServletResponse response, global::System.Exception t);
	}
}
