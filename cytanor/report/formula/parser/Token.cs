/*
 * Token holds one lexed unit: a type code, an offset and length into the formula text, a
 * zero-based row and column, and optional explicit content. The tokenizer's Add helpers build
 * tokens. The parser rules then read their types and turn them into source spans through
 * getPosition. GetText decides what text a token shows, and toString uses it for debugging output.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.formula.parser
{
	/// <summary>
	/// Position and text of one lexed unit; serializable so tokens can travel with parse results.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class Token : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private int row;

		private int rowColumn;

		private int length;

		private int index;

		private int type;

		private string formulaText;

		// Content is null for tokens made with the six-argument constructor, so GetText falls back
		// to slicing the formula text.
		private string content;

		[LineNumberTable(225)]
		public virtual int getType()
		{
			return type;
		}

		// Explicit content wins; otherwise the slice of the formula text. A negative length gives
		// "EOF", and a span past the text end gives "".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 84, 130, 105, 136, 123, 106, 159, 3, 167
		})]
		public virtual string GetText()
		{
			if (content != null)
			{
				return content;
			}
			// The span must end within the text, e.g. for "ab+cd", index 3 and length 2 give 5 <=
			// 5, so the result is "cd". A zero-length token, such as the end token, yields "".
			if (java.lang.String.instancehelper_length(formulaText) >= index + length)
			{
				if (length >= 0)
				{
					return java.lang.String.instancehelper_substring(formulaText, index, index + length);
				}
				return "EOF";
			}
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(253)]
		public virtual SourceSpan getPosition()
		{
			SourceSpan.InitializeStatics();
			// A new span is made on each call, and its argument order (row, column, length, index)
			// differs from the constructor's order.
			return new SourceSpan(row, rowColumn, length, index);
		}

		// Index and length are offsets into formulaText; row and rowCol are zero-based.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 101, 66, 105, 105, 105, 104, 104, 104, 105
		})]
		public Token(int type, int index, int length, string formulaText, int row, int rowCol)
		{
			this.row = row;
			rowColumn = rowCol;
			this.length = length;
			this.index = index;
			this.type = type;
			this.formulaText = formulaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 96, 66, 114, 105 })]
		public Token(int type, int index, int length, string formulaText, int row, int rowCol, string content)
			: this(type, index, length, formulaText, row, rowCol)
		{
			// The chained constructor sets all position fields before the content is attached.
			this.content = content;
		}

		[LineNumberTable(217)]
		public virtual int GetIndex()
		{
			return index;
		}

		[LineNumberTable(209)]
		public virtual int getLength()
		{
			return length;
		}

		[LineNumberTable(193)]
		public virtual int getRow()
		{
			return row;
		}

		[LineNumberTable(201)]
		public virtual int GetRowColumn()
		{
			return rowColumn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(261)]
		public override string toString()
		{
			// For example, a type 261 token at row 1, column 4 whose text is 12 prints as Token
			// 261@1:4='12'.
			return new java.lang.StringBuilder().append("Token ").append(type).append("@")
				.append(row)
				.append(":")
				.append(rowColumn)
				.append("='")
				.append(GetText())
				.append("'")
				.toString();
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing goes through the IKVM serialization helper, and the protected constructor
			// reads the data back with the matching helper.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected Token(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
