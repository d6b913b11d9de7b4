/*
 * Turns an input stream into an in-memory mail attachment source whose optional content id marks
 * it for inline use.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.mail
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.mail.MailDataSource" })]
	public class MailDataSourceFromByteArray : javax.mail.util.ByteArrayDataSource, MailDataSource, javax.activation.DataSource
	{
		// Stays null unless the three-argument constructor sets it; isInlined and getContentId
		// both read it.
		private string contentId;

		// The base class reads the stream during construction, so read failures surface here as
		// IOException; contentId stays null.
		[LineNumberTable(new byte[] { 159, 135, 66, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public MailDataSourceFromByteArray(java.io.InputStream @is, string contentType) : base(@is, contentType)
		{
		}

		[LineNumberTable(new byte[] { 159, 132, 66, 107, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public MailDataSourceFromByteArray(java.io.InputStream @is, string contentType, string contentId) : this(@is, contentType)
		{
			// Runs after the base constructor has consumed the stream. A null contentId leaves the
			// source non-inline.
			this.contentId = contentId;
		}

		[LineNumberTable(49)]
		public virtual string getContentId()
		{
			return contentId;
		}

		[LineNumberTable(57)]
		public virtual bool isInlined()
		{
			return contentId != null;
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual string getCID()
		{
			// Delegates to the MailDataSource interface's shared default body, passing this
			// instance.
			return MailDataSource.__DefaultMethods.getCID(this);
		}

		// These explicit DataSource members forward to the inherited public methods of the same
		// name.
		java.io.InputStream javax.activation.DataSource.getInputStream()
		{
			return getInputStream();
		}

		java.io.OutputStream javax.activation.DataSource.getOutputStream()
		{
			return getOutputStream();
		}

		string javax.activation.DataSource.getContentType()
		{
			return getContentType();
		}

		string javax.activation.DataSource.getName()
		{
			return getName();
		}
	}
}
