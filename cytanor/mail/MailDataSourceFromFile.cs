/*
 * Presents a file as a mail attachment source, adding an optional content id that makes it count
 * as inline.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.mail
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.mail.MailDataSource" })]
	public class MailDataSourceFromFile : javax.activation.FileDataSource, MailDataSource, javax.activation.DataSource
	{
		// Null when the one-argument constructor is used; isInlined reports whether it was set.
		private string contentId;

		[LineNumberTable(new byte[] { 159, 136, 98, 106, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailDataSourceFromFile(java.io.File @file, string contentId) : base(@file)
		{
			// Passing null here gives the same result as the single-argument constructor.
			this.contentId = contentId;
		}

		[LineNumberTable(new byte[] { 159, 134, 130, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailDataSourceFromFile(java.io.File @file) : base(@file)
		{
		}

		[LineNumberTable(42)]
		public virtual string getContentId()
		{
			return contentId;
		}

		[LineNumberTable(50)]
		public virtual bool isInlined()
		{
			// Inline status depends only on whether a content id is present, not on the file
			// itself.
			return contentId != null;
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual string getCID()
		{
			// Shares the interface's default body with the byte-array variant.
			return MailDataSource.__DefaultMethods.getCID(this);
		}

		// These explicit DataSource members forward to the inherited FileDataSource methods.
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
