/*
 * Models one run of text inside a paragraph. Its text is kept in Label, and changing it through
 * setText tells the parent paragraph to reset. It takes its section and horizontal alignment from
 * the parent paragraph, writes itself as an XML Element node, and finds its own position among the
 * paragraph's elements.
 */
using System;

using System.Runtime.CompilerServices;

using System.Runtime.Serialization;

using IKVM.Attributes;

using java.lang;

using java.util;


namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class TextPart : AbstractFontElement
	{
		/// <summary>
		/// Null for parts made with the no-argument constructor. indexOf checks for null, but the
		/// alignment methods and paramString read this field without checking.
		/// </summary>
		internal Paragraph parentParagraph;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics7()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 108, 
			109, 104
		})]
		internal TextPart(Paragraph parent, ReportRendererBase renderer)
			: base(Element.TEXTPART, renderer)
		{
			// The part belongs to the same section as the paragraph that contains it.
			ParentSection = parent.ParentSection;
			parentParagraph = parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 104, 
			105, 142
		})]
		public virtual void setText(string newValue)
		{
			// Resetting the parent after each change lets the paragraph react to the new text; a
			// part without a parent only stores it.
			Label = newValue;
			if (parentParagraph != null)
			{
				ElementUtil.ResetParagraph(parentParagraph);
			}
		}

		[LineNumberTable(75)]
		public virtual string getText()
		{
			return Label;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 104, 
			134, 159, 43, 169, 
			105, 124, 191, 38, 
			127, 34
		})]
		internal override void WriteElementXml(java.io.PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			pw.print(new StringBuilder().append(indent).append("<").append("Element")
				.append(XmlHelper.FormatAttribute("type", getTypeAsString()))
				.append(">\n")
				.toString());
			WriteXml(pw, i);
			if (Label != null)
			{
				// Carriage returns are stripped from Label itself, not just from the output, so
				// writing XML changes the stored text.
				Label = java.lang.String.instancehelper_replaceAll(Label, "\r", "");
				// The text line is indented two spaces deeper than the opening tag.
				pw.print(new StringBuilder().append(indent).append(" ").append(" ")
					.append(XmlHelper.FormatTextElement(Label))
					.append("\n")
					.toString());
			}
			pw.print(new StringBuilder().append(indent).append("<").append("/")
				.append("Element")
				.append(">\n")
				.toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 105, 
			131, 110, 131, 114, 
			113, 3, 231, 69
		})]
		public override int indexOf()
		{
			// Returns -1 when there is no parent, when the parent has no element array, or when
			// this object is not found. The search compares references, so an equal but separate
			// part does not match.
			if (parentParagraph == null)
			{
				return -1;
			}
			if (parentParagraph.Elements == null)
			{
				return -1;
			}
			int num = 0;
			while (num < parentParagraph.Elements.Length)
			{
				if (parentParagraph.Elements[num] == this)
				{
					return num;
				}
				num++;
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 108
		})]
		internal TextPart()
			: base(Element.TEXTPART, null)
		{
		}

		[LineNumberTable(63)]
		public virtual Paragraph getParentParagraph()
		{
			return parentParagraph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(96)]
		public override string paramString()
		{
			return new StringBuilder().append("Element type: ").append(getTypeAsString())
				.append("\n@ index ")
				.append(indexOf())
				.append(" of ")
				.append(parentParagraph.paramString())
				.append("\nText: \"")
				.append(Label)
				.append("\"")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 105, 162, 136, 
			100, 135, 105, 106
		})]
		public override void parseText(string text, Map parserMap)
		{
			// Appends rather than replaces, with null treated as empty: "Hel" plus "lo" gives
			// "Hello", which goes through setText so the paragraph is reset.
			string text2 = getText();
			if (text2 == null)
			{
				text2 = "";
			}
			string text3 = java.lang.String.instancehelper_concat(text2, text);
			setText(text3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(166)]
		public override int getHorAlign()
		{
			// Alignment is stored on the paragraph, so setting it through one part changes it for
			// every part of that paragraph.
			return parentParagraph.getHorAlign();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(175)]
		public override FormulaField getHorAlignFormula()
		{
			return parentParagraph.getHorAlignFormula();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 96, 66, 111
		})]
		public override void setHorAlign(int value)
		{
			parentParagraph.setHorAlign(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 94, 98, 111
		})]
		public override void setHorAlignFormula(FormulaField newFormula)
		{
			parentParagraph.setHorAlignFormula(newFormula);
		}

		[Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
		[LineNumberTable(201)]
		public override List getSubComponents()
		{
			// A text part is a leaf and reports null rather than an empty list.
			return null;
		}

		[HideFromJava]
		static TextPart()
		{
			AbstractFontElement.InitializeTypes();
		}

		[HideFromJava]
		protected TextPart(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
