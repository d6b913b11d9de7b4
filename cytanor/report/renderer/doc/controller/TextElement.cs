/*
 * Carries a text item together with a boxed boolean and a format key. The base class keeps the
 * text, font and size. When visited by a value formatter, it passes all five values to
 * FormatBoolean.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using cytanor.font.layout;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	internal class TextElement : TextBase
	{
		/// <summary>
		/// The text, font and size go to the base class. Only the boolean and the key are stored
		/// here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			110,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextElement(java.lang.Boolean booleanValue, string text, IntKey formatKey, FontLayout font, int size) : base(text, font, size)
		{
			this.booleanValue = booleanValue;
			this.formatKey = formatKey;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			127,
			8
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Accept(IValueFormatter formatter)
		{
			// Text, font and size are read back through the base class getters, so this call sees
			// whatever the base class currently returns for them.
			formatter.FormatBoolean(booleanValue, GetText(), formatKey, GetFont(), GetSize());
		}

		[HideFromJava]
		protected TextElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IntKey formatKey;

		/// <summary>
		/// This is a boxed java.lang.Boolean, not a bool, and it is passed to the formatter exactly
		/// as it was given.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.Boolean booleanValue;
	}
}
