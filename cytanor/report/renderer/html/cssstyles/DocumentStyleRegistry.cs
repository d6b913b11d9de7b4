/*
 * Assigns a CSS class name to each distinct Adornment and later writes one CSS rule per name.
 * GetName looks up or creates the name, keyed by the Adornment's equality and hash. WriteStyles
 * emits a rule start, the cell borders and a closing brace for each stored pair. Reset clears the
 * map and moves the shared offset forward, so numbering never restarts.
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
    public class DocumentStyleRegistry : StyleRegistryBase
    {
        /// <summary>
        /// Maps each Adornment to its generated name. Because this is a HashMap, WriteStyles emits
        /// rules in the map's iteration order, which is not tied to insertion order.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Lcom/solrivik/report/renderer/doc/e;Ljava/lang/String;>;")]
		private global::java.util.HashMap names;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentStyleRegistry()
		{
			DocumentStyleRegistry obj = this;
			this.names = new global::java.util.HashMap();
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			109,
			124,
			109,
			100,
			110,
			106,
			104,
			137,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStyles(MemoryStream ms)
		{
			global::java.util.Set entries = this.names.entrySet();
			global::java.util.Iterator iterator = entries.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				Adornment elementStyles = (Adornment)entry.getKey();
				// Skips a null key. GetName in this class returns early on null, so it never
				// stores one.
				if (elementStyles != null)
				{
					string text = (string)entry.getValue();
					HtmlStyleWriter.WriteRuleStart(null, text, ms);
                    HtmlStyleWriter.WriteCellBorders(elementStyles, ms);
                    // Byte 125 is ASCII '}', which closes the rule.
                    ms.write(125);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			100,
			135,
			115,
			100,
			126,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(Adornment it)
		{
			// A null adornment yields an empty name and adds no entry.
			if (it == null)
			{
				return "";
			}
			string text = (string)this.names.get(it);
			if (text == null)
			{
				// The number is the entry count so far plus the offset: with 2 entries and offset
				// 3, the name is "cas5".
				text = StylePrefix.CellAdornmentStylePrefix.BuildName(this.names.size() + this.GetOffset());
				this.names.put(it, text);
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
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
