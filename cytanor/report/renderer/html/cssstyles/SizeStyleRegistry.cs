/*
 * Gives a CSS class name to each distinct combination of width, height and padding and writes an
 * inline-block rule for each. GetName wraps the three values in a fresh SizeKey and looks it up,
 * so reuse depends on SizeKey's value equality and hash rather than object identity. New
 * combinations get "bl" plus a running number. WriteStyles reads the three values back through
 * SizeKey's static accessors and passes them to WriteInlineBlock, and Reset clears the map and
 * moves the offset forward.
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
    public class SizeStyleRegistry : StyleRegistryBase
    {
        /// <summary>
        /// Maps each value key to its name. Hash order decides the output order.
        /// </summary>
        [Signature("Ljava/util/HashMap<Lcom/solrivik/report/renderer/html/cssstyles/e$a;Ljava/lang/String;>;")]
		private global::java.util.HashMap names;

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SizeStyleRegistry()
		{
			SizeStyleRegistry obj = this;
			this.names = new global::java.util.HashMap();
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			127,
			7,
			115,
			109,
			121,
			105,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStyles(MemoryStream ms)
		{
			global::java.util.Iterator iterator = this.names.entrySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::java.util.Map.Entry v = (global::java.util.Map.Entry)iterator.next();
				HtmlStyleWriter.WriteRuleStart(null, (string)v.getValue(), ms);
				SizeKey p = (SizeKey)v.getKey();
				HtmlStyleWriter.WriteInlineBlock(SizeKey.GetWidth(p), SizeKey.GetHeight(p), SizeKey.GetPadding(p), ms);
				ms.write(125);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			106,
			147,
			100,
			126,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetName(int width, int height, int padding)
		{
			// A new key is built on every call. Two calls with 10, 20, 2 create different objects
			// that still compare equal and find the same entry.
			SizeKey pos = new SizeKey(width, height, padding);
			string text = (string)this.names.get(pos);
			if (text == null)
			{
				// With 3 entries and offset 0, the name is "bl3".
				text = StylePrefix.GlyphPropPrefix.BuildName(this.names.size() + this.GetOffset());
				this.names.put(pos, text);
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			105,
			114,
			142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Reset()
		{
			if (this.names != null)
			{
				this.AddOffset(this.names.size());
				this.names.clear();
			}
		}

        /// <summary>
        /// Immutable triple used as the map key. All three fields are set once in the constructor.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class SizeKey : global::java.lang.Object
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int width;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int height;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int padding;

			[LineNumberTable(new byte[]
			{
				159,
				123,
				162,
				105,
				104,
				104,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SizeKey(int width, int height, int padding)
            {
				SizeKey obj = this;
                this.width = width;
                this.height = height;
                this.padding = padding;
            }

			[LineNumberTable(new byte[]
			{
				159,
				120,
				130,
				104,
				109,
				109
			})]
			public override int hashCode()
			{
				// Combines the fields as 31*(31*height + width) + padding, so height 2, width 3
				// and padding 4 give 31*65 + 4 = 2019.
				int num = this.height;
				int num2 = 31 * num + this.width;
				return 31 * num2 + this.padding;
			}

			[LineNumberTable(new byte[]
			{
				159,
				117,
				98,
				101,
				131,
				114,
				131,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool equals(object obj)
			{
				SizeKey thisObj = this;
				if (this == obj)
				{
					return true;
				}
				// Requires exactly the same runtime type, so an instance of a subclass never
				// equals a SizeKey.
				if (obj == null || thisObj.GetType() != obj.GetType())
				{
					return false;
				}
				SizeKey thatObj = (SizeKey)obj;
				// Keys equal in all three fields also have equal hash codes, which keeps HashMap
				// lookups consistent.
				return (height == thatObj.height && width == thatObj.width && padding == thatObj.padding) ? true : false;
			}

			/// <summary>
			/// The outer registry cannot read the nested class's private fields directly, so it
			/// goes through these accessors.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(65)]
			internal static int GetWidth(SizeKey key)
            {
				return key.width;
            }

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(65)]
			internal static int GetHeight(SizeKey key)
            {
				return key.height;
            }

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(65)]
			internal static int GetPadding(SizeKey key)
            {
				return key.padding;
            }
        }
    }
}
