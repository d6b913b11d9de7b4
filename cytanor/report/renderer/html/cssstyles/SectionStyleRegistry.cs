/*
 * Writes the CSS for page sections: a fixed base rule for the "section" class, then one sized rule
 * per distinct DimensionKey. GetName reuses a label already stored on the key. Otherwise it finds
 * or creates a "sec" name in the map and stores it back on the key. WriteStyles passes "section"
 * as the first argument of WriteRuleStart for each entry, where the other registries pass null.
 * Reset clears the entries while keeping the numbering increasing.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.html.cssstyles
{
    [SourceFile("SourceFile")]
    public class SectionStyleRegistry : StyleRegistryBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Lcom/solrivik/report/renderer/html/o;Ljava/lang/String;>;")]
		private global::java.util.HashMap names;

        [LineNumberTable(new byte[] { 159, 138, 98, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SectionStyleRegistry()
        {
            SectionStyleRegistry obj = this;
            this.names = new global::java.util.HashMap();
        }

		[LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			105,
			108,
			105,
			103,
			108,
			103,
			137,
			109,
			124,
			109,
			110,
			110,
			104,
			105,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStyles(MemoryStream ms)
		{
			// Bytes 46, 123 and 125 are ASCII '.', '{' and '}', so this writes a ".section" rule
			// setting position:relative before any per-key rule.
			ms.write(46);
			ms.writeASCII("section");
			ms.write(123);
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("position:relative;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.write(125);
			global::java.util.Set set = this.names.entrySet();
			global::java.util.Iterator iterator = set.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
                DimensionKey styleProps = (DimensionKey)entry.getKey();
                string text = (string)entry.getValue();
				HtmlStyleWriter.WriteRuleStart("section", text, ms);
                HtmlStyleWriter.WriteSizeAndBackground(styleProps, ms);
				ms.write(125);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			104,
			100,
			115,
			100,
			126,
			143,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(DimensionKey it)
		{
			// A label set earlier wins, and such a key is never entered in the map, so no rule is
			// written for it here.
			string text = it.GetLabel();
			if (text == null)
			{
				text = (string)this.names.get(it);
				if (text == null)
				{
					// For example, two entries and offset 4 give "sec6".
					text = StylePrefix.MainSectionStylePrefix.BuildName(this.names.size() + this.GetOffset());
					this.names.put(it, text);
				}
				it.SetLabel(text);
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			114,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Reset()
		{
			this.AddOffset(this.names.size());
			this.names.clear();
		}
	}
}
