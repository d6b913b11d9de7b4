/*
 * Extends javax.activation.DataSource for mail parts, adding a content id and an inlined flag.
 */
using System;

namespace cytanor.mail
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "javax.activation.DataSource" })]
	public interface MailDataSource : global::javax.activation.DataSource
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		global::System.String getCID();

		bool isInlined();

		// Deprecated and Obsolete; getCID returns the same value.
		[Obsolete]
		[global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		global::System.String getContentId();
			[global::IKVM.Attributes.HideFromJava]
		public static class __DefaultMethods
		{
			// The content id under its newer name.
			public static global::System.String getCID(MailDataSource self)
			{
#pragma warning disable 618
				return self.getContentId();
#pragma warning restore 618
			}
		}
	}
}
