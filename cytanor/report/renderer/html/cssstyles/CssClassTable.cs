/*
 * Assigns a CSS class name to each distinct FontLayout and writes one style rule for each assigned
 * name. The names are kept in a LinkedHashMap, so WriteStyles emits rules in the order the names
 * were first requested.
 */
namespace cytanor.report.renderer.html.cssstyles;

public class CssClassTable : cytanor.report.renderer.html.cssstyles.StyleRegistryBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 139, 162, 137
		})]
		public CssClassTable() : base()
		{
			this.fontStyles = new java.util.LinkedHashMap();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 162, 141, 124, 109, 105, 114, 105, 131
		})]
		public virtual void WriteStyles(cytanor.shared.utils.MemoryStream ms)
		{
			java.util.Set set = this.fontStyles.entrySet();
			java.util.Iterator iterator = set.iterator();
			for (;;)
			{
				bool flag = !iterator.hasNext();
				if (flag)
				{
					break;
				}
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				string text = (string)entry.getValue();
				cytanor.report.renderer.html.HtmlStyleWriter.WriteRuleStart(null, text, ms);
				cytanor.report.renderer.html.HtmlStyleWriter.WriteFont((cytanor.font.layout.FontLayout)entry.getKey(), ms);
				// Byte 125 is the ASCII closing brace, which ends the rule opened by
				// WriteRuleStart.
				ms.write(125);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 98, 115, 100, 126, 143
		})]
		public virtual string GetClassName(cytanor.font.layout.FontLayout fontLayout)
		{
			string text = (string)this.fontStyles.get(fontLayout);
			bool flag = text == null;
			if (flag)
			{
				// The number is the map size plus GetOffset. For example, with two layouts already
				// named and an offset of 0, the third layout gets a name built from 2. Reset
				// passes the cleared count to AddOffset, so names after a reset can continue past
				// earlier ones instead of restarting from the map's new size.
				text = cytanor.report.renderer.html.cssstyles.StylePrefix.FontContextStylePrefix.BuildName(this.fontStyles.size() + this.GetOffset());
				this.fontStyles.put(fontLayout, text);
			}
			return text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 130, 114, 110
		})]
		public override void Reset()
		{
			this.AddOffset(this.fontStyles.size());
			this.fontStyles.clear();
		}

		/// <summary>
		/// Lookups depend on FontLayout's equals and hashCode, so a layout equal to an earlier one
		/// reuses that layout's name.
		/// </summary>
		private java.util.LinkedHashMap fontStyles;
}
