/*
 * Holds the list of class names from an HTML class attribute. parseHtmlValue builds a fresh
 * instance from the attribute text, splits it on whitespace and lowercases each name, and returns
 * null when no names result. CSS values are never accepted. addClass grows the list one name at a
 * time, and equals and toString walk the same list.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.html.parser.converter
{
	public class ClassValue : HtmlAttribute
	{
		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		private ArrayList classNames;

		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static ClassValue PARSER;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public ClassValue()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 162, 100, 130, 105, 142, 111, 162, 110
		})]
		public virtual void addClass(object className)
		{
			// Null names are dropped and a name already present is not added twice. The list is
			// created on the first call.
			if (className == null)
			{
				return;
			}
			if (classNames == null)
			{
				classNames = new ArrayList();
			}
			else if (classNames.contains(className))
			{
				return;
			}
			classNames.add(className);
		}

		[Signature("()Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		[LineNumberTable(51)]
		public virtual ArrayList getClassNames()
		{
			return classNames;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 109, 102, 108, 113, 57, 199
		})]
		private void addClasses(string classes)
		{
			string[] array = String.instancehelper_split(classes, "[\\t\\s]+");
			if (array.Length > 0)
			{
				// The list is replaced rather than extended, and names are lowercased without a
				// duplicate check, so "Nav nav" stores "nav" twice.
				classNames = new ArrayList();
				string[] array2 = array;
				int num = array2.Length;
				for (int i = 0; i < num; i++)
				{
					string className = array2[i];
					// Each name goes through the document's string cache before it is lowercased.
					classNames.add(String.instancehelper_toLowerCase(SolrivikHtmlDocument.getCachedString(className)));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 103, 104, 119, 104, 131
		})]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
		{
			ClassValue classValue = new ClassValue();
			classValue.addClasses(value);
			if (classValue.getClassNames() != null && classValue.getClassNames().size() > 0)
			{
				// The attribute text, in its original case, is kept as the string form.
				classValue.setString(value);
				return classValue;
			}
			return null;
		}

		[LineNumberTable(77)]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			// Class names are not a CSS property, so any CSS text is rejected here.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 108, 104, 99, 124, 112, 99, 131
		})]
		public override bool equals(object obj)
		{
			if (obj != null && obj is ClassValue)
			{
				ClassValue classValue = (ClassValue)obj;
				// Checks only that every name here also appears in the other list, so order and
				// importance are ignored and a list holding a equals one holding a and b.
				int contained = 1;
				Iterator iterator = classNames.iterator();
				while (iterator.hasNext())
				{
					object className = iterator.next();
					contained &= ((!classValue.getClassNames().contains(className)) ? 0 : 1);
				}
				return contained != 0;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 103, 124, 106, 138, 105, 99
		})]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			Iterator iterator = classNames.iterator();
			while (iterator.hasNext())
			{
				object className = iterator.next();
				// Names are joined by single spaces, so "A  b" parsed from HTML prints as "a b".
				if (stringBuilder.length() > 0)
				{
					stringBuilder.append(' ');
				}
				stringBuilder.append(className);
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(16)]
		static ClassValue()
		{
			HtmlAttribute.staticInit();
			PARSER = new ClassValue();
		}
	}
}
