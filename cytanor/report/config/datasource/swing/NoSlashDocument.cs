/*
 * A text document that refuses any insertion containing a slash and beeps instead, while passing
 * other insertions, and the constructor's int argument, on to LengthLimitedDocument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt;
using javax.swing.text;

namespace cytanor.report.config.datasource.swing
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class NoSlashDocument : LengthLimitedDocument
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureTypeInitialized() {
		}

		[HideFromJava]
		static NoSlashDocument()
		{
			LengthLimitedDocument.InitializeTypeData();
		}

		[LineNumberTable(new byte[] {159, 138, 98, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoSlashDocument(int i)
			: base(i)
		{
		}

		[LineNumberTable(new byte[] {159, 137, 130, 108, 109, 130, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new[] { "javax.swing.text.BadLocationException" })]
		public override void insertString(int offset, string s, AttributeSet a)
		{
			// The whole string is rejected, not just the slash: pasting "a/b" beeps and inserts
			// nothing. s must not be null, since IndexOf is called on it.
			if (s.IndexOf('/') >= 0)
			{
				Toolkit.getDefaultToolkit().beep();
			}
			else
			{
				base.insertString(offset, s, a);
			}
		}

		[HideFromJava]
		protected NoSlashDocument(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
