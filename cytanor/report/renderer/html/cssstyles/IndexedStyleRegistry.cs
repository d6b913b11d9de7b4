/*
 * Holds CSS class names keyed by integer values and writes one rule per entry, passing the integer
 * to HtmlStyleWriter.WriteHeight inside a class selector. Reset clears the entries and adds their
 * count to the inherited offset, so numbering based on GetOffset continues past the names already
 * issued.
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
    public class IndexedStyleRegistry : StyleRegistryBase
    {
        /// <summary>
        /// Maps each integer key to its class name. HashMap iteration order decides the order of
        /// rules in the output.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/HashMap<Ljava/lang/Integer;Ljava/lang/String;>;")]
		private global::java.util.HashMap names;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndexedStyleRegistry()
		{
			IndexedStyleRegistry obj = this;
			this.names = new global::java.util.HashMap();
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			135,
			109,
			124,
			109,
			110,
			106,
			100,
			111,
			105,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStyles(MemoryStream ms)
		{
			HtmlDocumentWriter.WriteNewLine(ms);
			global::java.util.Set entries = this.names.entrySet();
			global::java.util.Iterator iterator = entries.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				global::java.lang.Integer baseline = (global::java.lang.Integer)entry.getKey();
				string text = (string)entry.getValue();
				HtmlStyleWriter.WriteRuleStart(null, text, ms);
                // fontsize is 1, so the comparison always passes true as WriteHeight's third
                // argument.
                int fontsize = 1;
                HtmlStyleWriter.WriteHeight(baseline.intValue(), ms, fontsize != 0);
                // Closes the rule with byte 125, ASCII '}'.
                ms.write(125);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			98,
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
