/*
 * Text style of type text that owns its own TextPropertiesStyle, holding a font name, size, colour
 * and four flags. Both shorter constructors delegate to the full one, which copies the values into
 * a new properties object, so a style built from a source never shares that source object.
 * Equality and hashing look only at these font values and at nothing in the base, so styles with
 * different names but the same font compare equal.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.lang;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TextStyle : IStyleOwner
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private TextPropertiesStyle textProperties;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 66, 121 })]
		internal TextStyle(OdsWriter writer)
			: this(writer, "Arial", 10f, 0, false, false, false, false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 118, 115, 6, 168
		})]
		internal TextStyle(OdsWriter writer, TextPropertiesStyle source)
			: this(writer, source.getFontName(), source.getFontSize(), source.getFontColor(), source.isBold(), source.isItalic(), source.isUnderline(), source.isLineThrough())
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 65, 77, 144, 109, 109, 110, 110, 109,
			109, 109, 111
		})]
		internal TextStyle(OdsWriter writer, string fontName, float fontSize, int fontColor, bool bold, bool italic, bool underline, bool lineThrough)
			: base(writer, "text")
		{
			int num = (bold ? 1 : 0);
			int num2 = (italic ? 1 : 0);
			int num3 = (underline ? 1 : 0);
			int num4 = (lineThrough ? 1 : 0);
			// Each style gets a new properties object created with the same writer.
			textProperties = new TextPropertiesStyle(writer);
			textProperties.setFontName(fontName);
			textProperties.setFontSize(fontSize);
			textProperties.setFontColor(fontColor);
			textProperties.setBold(num != 0);
			textProperties.setItalic(num2 != 0);
			textProperties.setUnderline(num3 != 0);
			textProperties.setLineThrough(num4 != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 66, 127, 4 })]
		internal override void SetNumberedName(int index)
		{
			// Index 4 gives the name "T4".
			setName(new StringBuilder().append("T").append(index).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "javax.xml.stream.XMLStreamException", "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 124, 66, 103, 110 })]
		internal override void WriteAttributes()
		{
			// The text properties element is written before the base closes this style's element,
			// so it is nested inside it.
			textProperties.WriteElement();
			base.WriteAttributes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 94, 130, 100, 99, 114, 107, 125, 120, 127,
			3, 127, 3, 127, 3, 127, 3
		})]
		public override int hashCode()
		{
			// Combines the fields that equals compares, multiplying by 31 at each step; each
			// boolean adds 1231 for true and 1237 for false, as java.lang.Boolean.hashCode does.
			int num2 = 1;
			int num3 = 31 * num2 + textProperties.getFontColor();
			int num4 = 31 * num3 + ((textProperties.getFontName() != null) ? global::java.lang.String.instancehelper_hashCode(textProperties.getFontName()) : 0);
			// f2i truncates the size, so 10.2 and 10.7 hash alike; equals still compares the exact
			// float, so equal objects still hash equal.
			int num5 = 31 * num4 + ByteCodeHelper.f2i(textProperties.getFontSize());
			int num6 = 31 * num5 + ((!textProperties.isBold()) ? 1237 : 1231);
			int num7 = 31 * num6 + ((!textProperties.isItalic()) ? 1237 : 1231);
			int num8 = 31 * num7 + ((!textProperties.isLineThrough()) ? 1237 : 1231);
			return 31 * num8 + ((!textProperties.isUnderline()) ? 1237 : 1231);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 89, 66, 101, 131, 100, 131, 111, 131, 104,
			121, 131, 110, 110, 131, 126, 131, 121, 131, 121,
			131, 121, 131, 121, 131, 121, 131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			// Unlike TableColumnStyle, no base comparison is made; only the type and the text
			// properties decide.
			if (obj == null)
			{
				return false;
			}
			if (GetType() != (object)obj.GetType())
			{
				return false;
			}
			TextStyle other = (TextStyle)obj;
			if (textProperties.getFontColor() != other.textProperties.getFontColor())
			{
				return false;
			}
			// Font names are compared in a null-safe way: two nulls match, while a null and a
			// non-null do not.
			if (textProperties.getFontName() == null)
			{
				if (other.textProperties.getFontName() != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(textProperties.getFontName(), other.textProperties.getFontName()))
			{
				return false;
			}
			// Sizes are compared as exact floats.
			if (textProperties.getFontSize() != other.textProperties.getFontSize())
			{
				return false;
			}
			if (textProperties.isBold() != other.textProperties.isBold())
			{
				return false;
			}
			if (textProperties.isItalic() != other.textProperties.isItalic())
			{
				return false;
			}
			if (textProperties.isLineThrough() != other.textProperties.isLineThrough())
			{
				return false;
			}
			if (textProperties.isUnderline() != other.textProperties.isUnderline())
			{
				return false;
			}
			return true;
		}
	}
}
