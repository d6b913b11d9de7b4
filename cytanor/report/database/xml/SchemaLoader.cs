/*
 * Builds a ColumnNode tree from a schema document read as IXmlReader events. Event 1 pushes the
 * element name onto path. Event 2 pops it, and ends the load once path is empty. Only "element"
 * entries change the current node, using their name, type and ref attributes. The entered list
 * records for each level whether the node moved, so an end can step back with GetParent. TypeMap
 * turns type attribute values into the codes passed to SetType.
 */
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report.database.xml
{
	public class SchemaLoader : java.lang.Object
	{
		private readonly IXmlReader reader;

		private ColumnNode rootNode;

		private readonly List path;

		/// <summary>
		/// Nodes created for ref attributes, keyed by the ref value, so a later top-level element
		/// of that name can carry on under that node.
		/// </summary>
		private readonly Map references;

		private static readonly Map TypeMap;

		internal SchemaLoader(IXmlReader k, ColumnNode l)
		{
			path = new ArrayList();
			references = new HashMap();
			reader = k;
			rootNode = l;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual void Load(Locale l)
		{
			ColumnNode node = rootNode;
			ArrayList entered = new ArrayList();
			int num = 0;
			while (true)
			{
				int evt = reader.ReadInt();
				if (evt == 1)
				{
					string text = reader.ReadName();
					path.add(text);
					if (rootNode == null)
					{
						ColumnNode created = new ColumnNode(GetNameAttribute(), l);
						rootNode = created;
						node = created;
					}

					bool flag = false;
					if (text.Equals("element"))
					{
						string text2 = GetNameAttribute();
						int num4 = path.size();
						// Elements are ignored until a top-level element whose name matches the
						// root node's name. After that, num stays 1.
						if (num == 0 && num4 == 1 && rootNode.getName().Equals(text2))
						{
							num = 1;
						}
						else if (num != 0)
						{
							// An element within three levels of the root jumps to a node recorded
							// earlier for a ref of the same name. When it ends, GetParent goes to
							// that node's parent.
							if (num4 <= 3)
							{
								ColumnNode d4 = (ColumnNode)references.get(text2);
								if (d4 != null)
								{
									node = d4;
									flag = true;
								}
							}
							else if (text2 != null)
							{
								node = node.GetChild(text2);
								flag = true;
								string text3 = reader.LookupAttribute("type");
								if (text3 != null)
								{
									Integer integer = (Integer)TypeMap.get(text3);
									if (integer != null)
									{
										node.SetType(integer.intValue());
									}
								}
							}
							else
							{
								// An element with no name but a ref attribute creates the child
								// and records it without moving into it.
								string text4 = reader.LookupAttribute("ref");
								if (text4 != null)
								{
									ColumnNode d5 = node.GetChild(text4);
									references.put(text4, d5);
								}
							}
						}
					}

					entered.add(flag ? Boolean.TRUE : Boolean.FALSE);
				}
				else if (evt == 2)
				{
					int index = path.size() - 1;
					// An end event with nothing open ends the load. Events other than 1 and 2 are
					// ignored.
					if (index < 0)
					{
						return;
					}

					path.remove(index);
					if (((Boolean)entered.remove(index)).booleanValue())
					{
						node = node.GetParent();
					}
				}
			}
		}

		public virtual ColumnNode GetSchemaNode()
		{
			return rootNode;
		}

		private string GetNameAttribute()
		{
			return reader.LookupAttribute("name");
		}

		/// <summary>
		/// Runs the static initialiser (the type map) before the first schema is read.
		/// </summary>
		internal static void InitStatics()
		{
		}

		static SchemaLoader()
		{
			// Keys are type attribute values. All the numeric types share one code, and a type not
			// listed leaves the node's type unchanged.
			TypeMap = new HashMap();
			TypeMap.put("xsd:byte", Integer.valueOf(6));
			TypeMap.put("xsd:int", Integer.valueOf(6));
			TypeMap.put("xsd:integer", Integer.valueOf(6));
			TypeMap.put("xsd:long", Integer.valueOf(6));
			TypeMap.put("xsd:double", Integer.valueOf(6));
			TypeMap.put("xsd:float", Integer.valueOf(6));
			TypeMap.put("xsd:string", Integer.valueOf(11));
			TypeMap.put("xsd:dateTime", Integer.valueOf(15));
			TypeMap.put("xsd:date", Integer.valueOf(9));
			TypeMap.put("xsd:time", Integer.valueOf(10));
			TypeMap.put("xsd:boolean", Integer.valueOf(8));
		}
	}
}
