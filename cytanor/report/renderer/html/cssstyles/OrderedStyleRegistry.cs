/*
 * Assigns CSS class names to BoxStyle values and writes a decoration rule for each. It keeps names
 * in a LinkedHashMap, so WriteStyles emits rules in the order GetName first saw each style, which
 * within one reset cycle is also the numeric order of the "as" names. Null styles map to an empty
 * name and are never stored. Reset clears the map and advances the offset.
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
    public class OrderedStyleRegistry : StyleRegistryBase
    {
		/// <summary>
		/// Insertion-ordered map from style to name, in which equal styles share one entry and one
		/// name.
		/// </summary>
		[Signature("Ljava/util/LinkedHashMap<Lcom/solrivik/report/renderer/doc/c;Ljava/lang/String;>;")]
		private global::java.util.LinkedHashMap names;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderedStyleRegistry()
		{
			OrderedStyleRegistry obj = this;
			this.names = new global::java.util.LinkedHashMap();
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			109,
			124,
			109,
			100,
			110,
			106,
			136,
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
				BoxStyle borderStyles = (BoxStyle)entry.getKey();
				// Skips null keys. GetName returns early on null, so this class stores none.
				if (borderStyles != null)
				{
					string text = (string)entry.getValue();
					HtmlStyleWriter.WriteRuleStart(null, text, ms);
                    HtmlStyleWriter.WriteBoxDecoration(borderStyles, ms);
                    ms.write(125);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			100,
			135,
			115,
			100,
			126,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(BoxStyle it)
		{
			if (it == null)
			{
				return "";
			}
			string text = (string)this.names.get(it);
			if (text == null)
			{
				// With 5 styles already named and offset 0, this yields "as5".
				text = StylePrefix.AdornmentStylePrefix.BuildName(this.names.size() + this.GetOffset());
				this.names.put(it, text);
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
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
