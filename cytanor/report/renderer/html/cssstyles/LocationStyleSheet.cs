/*
 * Assigns generated CSS class names to item keys and writes them as rules. GetOrCreateClassName
 * caches each name on the key and in a map. WriteStyleSheet emits a shared .loc rule plus one rule
 * per mapped key, using that key's spacing. Reset passes the map size to AddOffset and then clears
 * the map; new names are numbered from map size plus GetOffset().
 */
namespace cytanor.report.renderer.html.cssstyles
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class LocationStyleSheet : StyleRegistryBase
	{
		/// <summary>
		/// Names created since the last Reset, one per key; the map's size sets the number of the
		/// next name.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Lcom/solrivik/report/renderer/html/ItemKey;Ljava/lang/String;>;")]
		private global::java.util.HashMap classNames;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 105 })]
		public LocationStyleSheet()
		{
			classNames = new global::java.util.HashMap();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 98, 109, 140, 103, 105, 108, 105, 103,
			108, 103, 108, 103, 108, 103, 108, 103, 108, 103,
			137, 124, 109, 110, 110, 104, 105, 131
		})]
		public virtual void WriteStyleSheet(global::cytanor.shared.utils.MemoryStream ms)
		{
			global::java.util.Set set = classNames.entrySet();
			// With no names, nothing at all is written, not even the shared .loc rule.
			if (set.size() == 0)
			{
				return;
			}

			HtmlDocumentWriter.WriteNewLine(ms);
			// 46, 123 and 125 are the ASCII codes of '.', '{' and '}', so this opens the rule
			// .loc{.
			ms.write(46);
			ms.writeASCII("loc");
			ms.write(123);
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("position:relative;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("float:left;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("width:0px;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("overflow:visible;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("max-width:0;");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.write(125);
			global::java.util.Iterator iterator = set.iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				ItemKey key = (ItemKey)entry.getKey();
				string text = (string)entry.getValue();
				// Each entry gets its own rule, keyed by "loc" and its generated name, filled with
				// the spacing taken from the key.
				HtmlStyleWriter.WriteRuleStart("loc", text, ms);
				HtmlStyleWriter.WriteSpacing(key, ms);
				ms.write(125);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 162, 104, 100, 115, 100, 126, 143, 136
		})]
		public virtual string GetOrCreateClassName(ItemKey key)
		{
			// A label already on the key wins, so the map is neither read nor changed for that
			// key.
			string text = key.GetLabel();
			if (text == null)
			{
				text = (string)classNames.get(key);
				if (text == null)
				{
					// The number is map size plus offset: with two names made and an offset of 0,
					// the third key gets number 2.
					text = StylePrefix.PositionStylePrefix.BuildName(classNames.size() + GetOffset());
					classNames.put(key, text);
				}

				// Storing the name on the key makes the next call return it through the label
				// check.
				key.SetLabel(text);
			}

			return text;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 66, 114, 110 })]
		public override void Reset()
		{
			AddOffset(classNames.size());
			classNames.clear();
		}
	}
}
