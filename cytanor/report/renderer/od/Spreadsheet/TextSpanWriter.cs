/*
 * Holds the state of one run of text while spreadsheet text is written: a mode (0 idle, 1 spaces,
 * 2 characters), the run's start offset and the source string. Callers pick a mode with
 * BeginSpaces or BeginCharacters, set the offset and text, and WriteTo then emits the run up to a
 * given end index. GetInstance returns one shared instance reset to idle at offset 0, so a held
 * instance changes under its caller whenever GetInstance is called again.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using javax.xml.stream;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	public class TextSpanWriter : Object
	{
		/// <summary>
		/// Created on first use and shared by every GetInstance caller.
		/// </summary>
		private static TextSpanWriter instance;

		private int offset;

		private int mode;

		private string text;

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextSpanWriter()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 98, 104, 104
		})]
		public virtual void reset()
		{
			// The text is left as it is; only mode and offset go back to their start values.
			this.mode = 0;
			this.offset = 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 104, 139, 107
		})]
		public static TextSpanWriter GetInstance()
		{
			if (TextSpanWriter.instance == null)
			{
				TextSpanWriter.instance = new TextSpanWriter();
			}
			TextSpanWriter.instance.reset();
			return TextSpanWriter.instance;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 104
		})]
		internal virtual void setText(string text)
		{
			this.text = text;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 104
		})]
		internal virtual void SetOffset(int offset)
		{
			this.offset = offset;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 162, 104
		})]
		internal virtual void BeginSpaces()
		{
			this.mode = 1;
		}

		[LineNumberTable(71)]
		internal virtual bool IsSpaces()
		{
			return this.mode == 1;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 104
		})]
		internal virtual void BeginCharacters()
		{
			this.mode = 2;
		}

		[LineNumberTable(86)]
		internal virtual bool IsCharacters()
		{
			return this.mode == 2;
		}

		[LineNumberTable(94)]
		internal virtual bool IsIdle()
		{
			return (this.mode != 0) ? false : true;
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 162, 138, 108, 121, 185, 3, 98, 103,
			131, 138, 191, 12, 3, 98, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteTo(XMLStreamWriter writer, int end)
		{
			if (this.mode == 1)
			{
				try
				{
					writer.writeStartElement("text:s");
					// The count is the run length: offset 4 and end 7 give text:c="3", a single
					// text:s element standing for three spaces.
					writer.writeAttribute("text:c", String.valueOf(end - this.offset));
					writer.writeEndElement();
					return;
				}
				catch (XMLStreamException ex)
				{
					// XML errors are printed and swallowed, so the caller gets no exception and
					// the run may be missing from the output.
					BaseUtils.printStackTrace(ex);
					return;
				}
			}
			// Idle mode writes nothing.
			if (this.mode == 2)
			{
				try
				{
					// Substring takes a length, so end - offset is the count: offset 2 and end 5
					// write the characters at indexes 2 to 4.
					writer.writeCharacters(this.text.Substring(this.offset, end - this.offset));
				}
				catch (XMLStreamException ex2)
				{
					BaseUtils.printStackTrace(ex2);
				}
			}
		}
	}
}
