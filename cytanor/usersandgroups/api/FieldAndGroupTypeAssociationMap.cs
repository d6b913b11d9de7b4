/*
 * Builds, once and in the constructor, a lookup from each group type to the user group fields
 * associated with it. It first indexes the supplied fields by key. It then walks the associations,
 * creating a list the first time a group type appears and appending the field for every key it can
 * resolve. Keys with no matching field are skipped silently, and a field appears at most once per
 * group type even when several associations name it. getFieldsFor hands out read-only views of
 * these lists.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.usersandgroups.api
{
	[SourceFile("FieldAndGroupTypeAssociationMap.java")]
	public class FieldAndGroupTypeAssociationMap : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/FieldAndGroupTypeAssociation;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			105,
			103,
			146,
			108,
			127,
			0,
			121,
			106,
			104,
			186,
			127,
			9,
			112,
			127,
			8,
			131,
			127,
			3,
			102,
			102
		})]
		public FieldAndGroupTypeAssociationMap([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] List groupFields, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] List associations)
		{
			// Key-to-field index. If two fields share a key, the later one in groupFields wins
			// because put overwrites.
			HashMap hashMap = new HashMap();
			groupFields.forEach(new FieldCollector(hashMap));
			this.fieldsPerGroupType = new HashMap();
			Iterator associationIterator = associations.iterator();
			while (associationIterator.hasNext())
			{
				FieldAndGroupTypeAssociation fieldAndGroupTypeAssociation = (FieldAndGroupTypeAssociation)associationIterator.next();
				// Associations that share a group type merge into one list. For example, (A,{x})
				// then (A,{x,y}) with fields x and y give A → [x, y], in first-seen order.
				List list = (List)this.fieldsPerGroupType.get(fieldAndGroupTypeAssociation.getGroupType());
				if (list == null)
				{
					// A group type whose keys all fail to resolve still gets an entry, holding an
					// empty list.
					list = new ArrayList();
					this.fieldsPerGroupType.put(fieldAndGroupTypeAssociation.getGroupType(), list);
				}
				Iterator keyIterator = fieldAndGroupTypeAssociation.getFieldKeys().iterator();
				while (keyIterator.hasNext())
				{
					string text = (string)keyIterator.next();
					UserGroupField userGroupField = (UserGroupField)hashMap.get(text);
					// The contains check keeps each list free of duplicates when several
					// associations name the same field.
					if (userGroupField != null && !list.contains(userGroupField))
					{
						list.add(userGroupField);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(26)]
		private static void collectField(Map fieldMap, UserGroupField ugf)
		{
			fieldMap.put(ugf.getKey(), ugf);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/usersandgroups/api/groups/GroupType;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			115
		})]
		public virtual List getFieldsFor(GroupType groupType)
		{
			List list = (List)this.fieldsPerGroupType.get(groupType);
			if (list == null)
			{
				// Unknown group types yield an empty list rather than null.
				return Collections.emptyList();
			}
			// This is a read-only view over the stored list, not a copy; callers cannot change the
			// map through it.
			return Collections.unmodifiableList(list);
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Lcom/solrivik/usersandgroups/api/groups/GroupType;Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;>;")]
		private Map fieldsPerGroupType;

		private sealed class FieldCollector : Consumer
		{
			private readonly Map fieldMap;

			internal FieldCollector(Map fieldMap)
			{
				this.fieldMap = fieldMap;
			}

			public void accept(object field)
			{
				FieldAndGroupTypeAssociationMap.collectField(this.fieldMap, (UserGroupField)field);
			}

			public Consumer andThen(Consumer after)
			{
				return Consumer.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
