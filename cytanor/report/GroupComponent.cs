/*
 * Acts as a report parser node for group header and footer areas. It looks up its Group in the
 * renderer and hands back the Group or its header or footer Area as the parser node for child
 * tags. findGroup scans the renderer's groups for one whose area-pair type equals this component's
 * type. For type 30, several groups can match, so the groupNumber-th one is chosen. TagSwitchMap
 * turns XMLTag ordinals into small case numbers for the switch in parseElement.
 */
using System;
using System.Runtime.Serialization;

using cytanor.report;
using cytanor.report.parser;
using cytanor.report.util;
using java.lang;
using java.util;

namespace cytanor.report
{
	[Serializable]
	[IKVM.Attributes.SourceFile(@"SourceFile")]
	internal class GroupComponent : ReportComponent
	{
		/// <summary>
		/// This is a 1-based position among the groups of type 30. The two-argument constructor
		/// sets it to -1, which never matches.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int groupNumber;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 108 })]
		internal GroupComponent(int returntype, ReportRendererBase reportengine)
		: 
			this(returntype, reportengine, -1)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 98, 107, 104 })]
		internal GroupComponent(int returntype, ReportRendererBase reportengine, int groupNumber)
		: 
			base(returntype, reportengine)
		{
			this.groupNumber = groupNumber;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 99, 99, 109, 104, 127, 11, 101, 227, 61, 231, 70 })]
		private Group findGroup()
		{
			Group group = null;
			int i = 0;
			// findGroup makes a linear scan in renderer order and returns the first acceptable
			// match, or null when none is found.
			Group[] array = Renderer.GetGroups();
			int j = 0;
			while (true)
			{
				if (j >= array.Length)
				{
					break;
				}
				if (array[j].getAreaPairType() == type)
				{
					// i counts type-30 matches before it is compared, so groupNumber 2 skips the
					// first match and takes the second.
					if (array[j].getAreaPairType() == 30)
					{
						int num = groupNumber;
						i++;
						if (num != i)
						{
							j++;
							continue;
						}
					}
					group = array[j];
					break;
				}
				j++;
			}
			return group;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.parser.FatalParserException")]
		[IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/uti" +
			"l/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;" +
			"")]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 99, 104, 105, 131, 104, 159, 2, 131, 100, 104, 255, 21, 69, 104, 195, 104, 131, 227, 69 })]
		public override NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, Map parserMap)
		{
			Area area = null;
			XMLTag valueOf = XMLTag.getValueOf(tag);
			// etv tags get no parser node.
			if (valueOf == XMLTag.etv)
			{
				return null;
			}
			Group group2 = findGroup();
			// Tags that have no entry in OrdinalMap map to 0, fall through the switch and return
			// null, because area is still unset.
			switch (TagSwitchMap.OrdinalMap[valueOf.ordinal()])
			{
			case 1:
				return group2;
			case 2:
				// If no group was found, area stays null and null is returned.
				if (group2 != null)
				{
					// The type attribute picks the area: codes 25, 28, 31 and 34 give the header,
					// 26, 29 and 32 give the footer, and any other code gives null.
					switch (ReportLoaderHelper.ReadType(atts))
					{
					case 25:
					case 28:
					case 31:
					case 34:
						area = group2.Header;
						break;
					case 26:
					case 29:
					case 32:
						area = group2.Footer;
						break;
					default:
						return null;
					}
				}
				break;
			}
			return area;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.parser.FatalParserException")]
		[IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/Strin" +
			"g;Ljava/lang/Object;>;)V")]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 98, 120, 104, 100, 105, 209 })]
		public override void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			// The check runs only when an Area element closes on a component of type 30.
			if (XMLTag.getValueOf(tag) == XMLTag.Area && type == 30)
			{
				Group group2 = findGroup();
				if (group2 != null && group2.getField() == null)
				{
					// A matching group with no field aborts parsing with an unchecked exception,
					// not with FatalParserException.
					throw new java.lang.IllegalStateException("Warning: Group detected without a field!");
				}
			}
		}
		
		[IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[IKVM.Attributes.LineNumberTable(120)]
		public override void parseText(string text, Map parserMap)
		{
		}
		
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.ReportException")]
		[IKVM.Attributes.LineNumberTable(127)]
		public override int indexOf()
		{
			// This always reports index 0.
			return 0;
		}
		
		[IKVM.Attributes.Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
		[IKVM.Attributes.LineNumberTable(135)]
		public override List getSubComponents()
		{
			// This component exposes no sub-components and returns null rather than an empty list.
			return null;
		}
		
		[IKVM.Attributes.HideFromJava]
		protected GroupComponent(SerializationInfo info, StreamingContext context)
		: 
			base(info, context)
		{
		}
		
		[IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.EnclosingMethod(null, null, null)]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Synthetic)]
		internal class TagSwitchMap : java.lang.Object
		{
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal static int[] OrdinalMap;
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public static void ResetSwitchMap()
			{
			}

			[IKVM.Attributes.LineNumberTable(57)]
			static TagSwitchMap()
			{
				// The array is sized to every XMLTag value, so any ordinal is a valid index, and
				// unmapped entries stay 0.
				OrdinalMap = new int[XMLTag.values().Length];
				try
				{
					// If the constant is missing at runtime, the NoSuchFieldError is swallowed and
					// the slot keeps 0.
					OrdinalMap[XMLTag.AreaPairProperties.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[XMLTag.Area.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}
	}
}
