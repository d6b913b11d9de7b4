/*
 * Registers a help key under an error code as a named extension. The extension name is the decimal
 * code number, so the key can be found by code.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.plugin;
using java.lang;
using javax.annotation;

namespace cytanor.error
{
	[SourceFile("SourceFile")]
	public class ErrorCodeToHelpKey : java.lang.Object, NamedExtension
	{
		private int errorCode;

		private string helpKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 105, 104,
			104
		})]
		public ErrorCodeToHelpKey(int errorCode, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string helpKey)
		{
			this.errorCode = errorCode;
			this.helpKey = helpKey;
		}

		/// <summary>
		/// Delegates with the code's number, so a null errorCode throws before any field is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 112
		})]
		public ErrorCodeToHelpKey([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] ErrorCode errorCode, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string helpKey) : this(errorCode.getErrorCodeNumber(), helpKey)
		{
		}

		[LineNumberTable(45)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getHelpKey()
		{
			return this.helpKey;
		}

		/// <summary>
		/// Code 1042 gives the name "1042"; the help key itself plays no part in the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(54)]
		public virtual string getExtensionName()
		{
			return String.valueOf(this.errorCode);
		}
	}
}
