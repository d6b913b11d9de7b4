/*
 * Gives CellBox objects CSS class names and writes a box-decoration rule for each. GetName first
 * trusts a name already stored on the box itself. Otherwise it looks the box up in the map,
 * creates "sz" plus a running number when the box is new, and writes the result back onto the box
 * so later calls skip the map. WriteStyles starts on a new line and emits one rule per map entry.
 * Reset empties the map but keeps the numbering going.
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
    public class ElementStyleRegistry : StyleRegistryBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Lcom/solrivik/report/renderer/html/c;Ljava/lang/String;>;")]
		private global::java.util.HashMap names;

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementStyleRegistry()
		{
			ElementStyleRegistry obj = this;
			this.names = new global::java.util.HashMap();
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			135,
			109,
			124,
			109,
			110,
			106,
			104,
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
                CellBox cellBox = (CellBox)entry.getKey();
				string text = (string)entry.getValue();
				HtmlStyleWriter.WriteRuleStart(null, text, ms);
                HtmlStyleWriter.WriteBoxDecoration(cellBox, ms);
				ms.write(125);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			104,
			100,
			115,
			100,
			126,
			143,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(CellBox box)
		{
			// A box that already carries text returns it unchanged and is never added to the map,
			// so this registry writes no rule for it.
			string text = box.GetText();
			if (text == null)
			{
				text = (string)this.names.get(box);
				if (text == null)
				{
					// For example, three entries and offset 0 give "sz3".
					text = StylePrefix.ElemSizeStylePrefix.BuildName(this.names.size() + this.GetOffset());
					this.names.put(box, text);
				}
				// Storing the name on the box makes repeat calls for the same box return before
				// any map lookup.
				box.SetText(text);
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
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
