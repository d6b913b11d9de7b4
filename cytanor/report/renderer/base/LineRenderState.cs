/*
 * Holds one line's layout state as public fields that callers read and write directly, and lets
 * the object be serialized both as a Java-style Serializable and through .NET ISerializable. The
 * constructor sizes four per-element arrays and creates the formula store. Serialization in both
 * directions goes through the IKVM runtime helpers, which write the object's fields into the
 * SerializationInfo and read them back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.@base
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class LineRenderState : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		public bool IsBorderVisible;

		public int LineCount;

		public int CurrentLine;

		public int CurrentColumn;

		public int LineHeight;

		public int LineSpacing;

		public int MaxLineWidth;

		public int ElementCount;

		public bool IsJustified;

		public int ColumnCount;

		public AbstractLineElement[] LineElements;

		public int[] LineOffsetsX;

		public int[] LineOffsetsY;

		public global::cytanor.report.renderer.doc.controller.StartBox[] LineStyles;

		public bool IsUnderlined;

		public bool IsStrikethrough;

		public int PageIndex;

		internal global::cytanor.report.formula.SerializableStore FormulaEngine;

		[LineNumberTable(new byte[] { 159, 139, 130, 233, 87, 142, 142, 142, 238, 73 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LineRenderState()
		{
			// Each of the four arrays gets 20 slots and nothing in this class resizes them, so an
			// index of 20 or more throws IndexOutOfRangeException.
			LineElements = new AbstractLineElement[20];
			LineOffsetsX = new int[20];
			LineOffsetsY = new int[20];
			LineStyles = new global::cytanor.report.renderer.doc.controller.StartBox[20];
			FormulaEngine = new global::cytanor.report.formula.SerializableStore();
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(LineRenderState state)
		{
			global::java.io.Serializable serializable = default(global::java.io.Serializable);
			serializable.__ref__ = state;
			return serializable;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected LineRenderState(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not chain to the parameterless one, so the 20-slot arrays and
			// the formula store are not created here; their values come only from what readObject
			// restores.
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public global::cytanor.report.formula.SerializableStore Formula
		{
			[HideFromJava]
			get
			{
				return FormulaEngine;
			}
			[HideFromJava]
			private set
			{
				FormulaEngine = value;
			}
		}
	}
}
