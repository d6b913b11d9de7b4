/*
 * A Swing plain-text document that caps its total length at the limit given to its constructor.
 * Inserts that fit pass through unchanged; inserts that would overflow are cut to the remaining
 * room, and the default toolkit beeps whenever text is cut or refused.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j = global::java;

#pragma warning disable 1591

namespace cytanor.report.config.datasource.swing
{
	
	[Serializable]
	[SourceFile("SourceFile")]
	public class LengthLimitedDocument : global::javax.swing.text.PlainDocument
	{
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private readonly int maxLength;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeTypeData()
        {
        }

        [LineNumberTable(new byte[] { 159, 137, 66, 105, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LengthLimitedDocument(int limit)
		{
			// The limit is fixed here and checked on every insert.
			maxLength = limit;
		}

        [LineNumberTable(new byte[] { 159, 136, 130, 104, 113, 140, 138, 152, 141 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "javax.swing.text.BadLocationException" })]
        public override void insertString(int offset, string s, global::javax.swing.text.AttributeSet a)
		{
            int l;

            l = this.getLength();
			// Example: length 8, limit 10, inserting "abcd" gives 12, which is over 10, so only
			// "ab" goes in and a beep follows.
			if (l + j.lang.String.instancehelper_length(s) <= this.maxLength)
			{
				base.insertString(offset, s, a);
			}
			else
			{
				// At or past the limit nothing is inserted, but the beep still sounds.
				if (l < this.maxLength)
				{
					base.insertString(offset, j.lang.String.instancehelper_substring(s, 0, this.maxLength - l), a);
				}
				global::java.awt.Toolkit.getDefaultToolkit().beep();
			}
			return;
		}

		[HideFromJava]
        protected LengthLimitedDocument(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
