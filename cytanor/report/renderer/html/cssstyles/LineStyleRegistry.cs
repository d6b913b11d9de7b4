/*
 * Turns paragraph layout settings into reusable CSS class names and writes the matching rules.
 * GetName reads spacing, indents and alignment from the paragraph properties and reuses the name
 * of a stored ParagraphFormat that matches them. Otherwise it appends a new format named "pp" plus
 * a running number. Paragraphs marked no-wrap get a second class "nw" in the returned string, and
 * WriteStyles always emits one "nw" rule after the per-format rules so that class is defined.
 * Reset clears the list but keeps the numbering moving forward.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html;
using cytanor.report.renderer.html.h;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.html.cssstyles
{
    [SourceFile("SourceFile")]
    public class LineStyleRegistry : StyleRegistryBase
    {
        /// <summary>
        /// Lookup goes through ParagraphFormat.Matches over several values rather than a single
        /// key, so each GetName call scans this list linearly.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/html/n;>;")]
		private global::java.util.List formats;

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LineStyleRegistry()
		{
			LineStyleRegistry obj = this;
			this.formats = new global::java.util.ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			98,
			127,
			2,
			110,
			104,
			105,
			131,
			109,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStyles(MemoryStream ms)
		{
			global::java.util.Iterator iterator = this.formats.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ParagraphFormat s = (ParagraphFormat)iterator.next();
				HtmlStyleWriter.WriteRuleStart(null, s.GetName(), ms);
				HtmlStyleWriter.WriteParagraphFormat(s, ms);
				ms.write(125);
			}
			// This rule is written whether or not any paragraph asked for no-wrap.
			HtmlStyleWriter.WriteRuleStart(null, "nw", ms);
			HtmlStyleWriter.WriteNoWrap(ms);
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			104,
			105,
			105,
			104,
			105,
			105,
			233,
			69,
			100,
			110,
			108,
			117,
			148,
			106,
			227,
			59,
			233,
			72,
			101,
			118,
			148,
			175,
			105,
			190
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(cytanor.report.renderer.html.h.HtmlParagraphProperties props)
		{
			int lineSpacingAbsolute = props.getLineSpacingAbsolute();
			double lineSpacingRelative = props.getLineSpacingRelative();
			// The spacing kind is derived from both spacing values and takes part in the match
			// alongside the raw values.
			int spacingKind = ParagraphFormat.ClassifySpacing(lineSpacingAbsolute, lineSpacingRelative);
			int leftIndent = props.getLeftIndent();
			int rightIndent = props.getRightIndent();
			int firstLineIndent = props.getFirstLineIndent();
			int alignment = props.getAlignment();
			string text = null;
			int size = this.formats.size();
			// Scans from newest to oldest and stops at the first match.
			int i = size - 1;
			while (true)
			{
				if (i < 0)
				{
					break;
				}
				ParagraphFormat format = (ParagraphFormat)this.formats.@get(i);
				if (format.Matches(spacingKind, leftIndent, rightIndent, firstLineIndent, lineSpacingAbsolute, lineSpacingRelative, alignment))
				{
					text = format.GetName();
					break;
				}
				i += -1;
			}
			if (text == null)
			{
				// Here size is the count before adding, so with 4 formats and offset 10 the new
				// name is "pp14".
				text = StylePrefix.ParagraphStylePrefix.BuildName(size + this.GetOffset());
				ParagraphFormat item = new ParagraphFormat(text, spacingKind, leftIndent, rightIndent, firstLineIndent, lineSpacingAbsolute, lineSpacingRelative, alignment);
				this.formats.@add(item);
			}
			if (props.isNoWrap())
			{
				// Yields two space-separated classes, such as "pp14 nw". The suffix is never
				// stored, so the format list holds only the base name.
				text = new global::java.lang.StringBuilder().append(text).append(" nw").toString();
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			114,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Reset()
		{
			this.AddOffset(this.formats.size());
			this.formats.clear();
		}
	}
}
