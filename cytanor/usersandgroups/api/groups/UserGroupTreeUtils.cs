/*
 * Answers tree questions about groups that are given only as a flat set, where each group names
 * its parent by ID. Every public method first builds a map from parent ID to the list of direct
 * children. It then walks down from a start group one level at a time, gathering the children of
 * the current level into the next. checkTreeLevel returns only the depth, while
 * findDescendantGroups also collects the descendants into a DescendantGroups result, and the set
 * overload builds the map once and reuses it for every root.
 */
using System;

namespace cytanor.usersandgroups.api.groups
{
	/// <summary>
	/// Works on a flat set of groups by first indexing them by parent ID, then walking the tree one
	/// level at a time.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class UserGroupTreeUtils : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;)I")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 98, 104 })]
		public static int checkTreeLevel(global::cytanor.id.GUID groupID, global::java.util.Set allGroups)
		{
			// The index is rebuilt on every call, so checking many groups against the same set
			// repeats this work each time.
			global::java.util.Map parentIDToChildrenMap = global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.buildParentIDToChildrenMap(allGroups);
			// The start group need not be in the set: an ID with no children, or one not found at
			// all, gives a depth of 1.
			return global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.checkTreeLevel(groupID, parentIDToChildrenMap);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;)Lcom/solrivik/usersandgroups/api/groups/UserGroupTreeUtils$DescendantGroups;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 104 })]
		public static global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.DescendantGroups findDescendantGroups(global::cytanor.usersandgroups.api.groups.UserGroupInfo rootGroup, global::java.util.Set allGroups)
		{
			global::java.util.Map parentIDToChildrenMap = global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.buildParentIDToChildrenMap(allGroups);
			// This overload always passes true, so its descendant list comes back reversed,
			// deepest level first.
			return global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.findDescendantGroups(rootGroup, parentIDToChildrenMap, true);
		}

		/// <summary>
		/// Counts levels breadth-first: num starts at 1 for the start group and rises once per
		/// non-empty level. With A as parent of B and B as parent of C, walking from A sees [B]
		/// (num becomes 2), then [C] (num becomes 3), then an empty next level, and returns 3.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/id/GUID;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;>;)I")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 66, 131, 115, 159, 0, 103, 127, 17, 117, 110, 131, 106, 131, 99, 101, 134 })]
		private static int checkTreeLevel(global::cytanor.id.GUID guid, global::java.util.Map m)
		{
			int num = 1;
			global::java.util.List childrenList = (global::java.util.List)m.getOrDefault(guid, global::java.util.Collections.emptyList());
			while (!childrenList.isEmpty())
			{
				global::java.util.ArrayList tmpList = new global::java.util.ArrayList();
				global::java.util.Iterator iterator = childrenList.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.usersandgroups.api.groups.UserGroupInfo child = (global::cytanor.usersandgroups.api.groups.UserGroupInfo)iterator.next();
					// A child with no entry in the map is a leaf and adds nothing to the next
					// level.
					global::java.util.List list = (global::java.util.List)m.get(child.getID());
					if (list == null)
					{
						continue;
					}
					if (list.isEmpty())
					{
						continue;
					}
					// Children from all groups on this level are merged into one list, so the walk
					// never tracks which branch a group came from.
					tmpList.addAll(list);
				}
				childrenList = tmpList;
				num++;
			}
			return num;
		}

		/// <summary>
		/// Does the same level-by-level walk as checkTreeLevel but also records each visited level
		/// before moving on. For A over B and B over C, descendants becomes [B, C] with treeLevel
		/// 3, and when b is true the list is reversed to [C, B]. The root itself is never added to
		/// the list.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;>;Z)Lcom/solrivik/usersandgroups/api/groups/UserGroupTreeUtils$DescendantGroups;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 129, 67, 103, 131, 120, 159, 0, 104, 127, 20, 117, 110, 131, 107, 131, 124, 100, 101, 102, 100, 135 })]
		private static global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.DescendantGroups findDescendantGroups(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi, global::java.util.Map m, bool b)
		{
			int desc = b ? 1 : 0;
			global::java.util.ArrayList descendants = new global::java.util.ArrayList();
			int treeLevel = 1;
			// Because getOrDefault falls back to an empty list, a group with no children returns
			// at once with an empty list and a treeLevel of 1.
			global::java.util.List childrenList = (global::java.util.List)m.getOrDefault(ugi.getID(), global::java.util.Collections.emptyList());
			while (!childrenList.isEmpty())
			{
				global::java.util.ArrayList tmpList = new global::java.util.ArrayList();
				global::java.util.Iterator iterator = childrenList.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.usersandgroups.api.groups.UserGroupInfo child = (global::cytanor.usersandgroups.api.groups.UserGroupInfo)iterator.next();
					global::java.util.List list = (global::java.util.List)m.get(child.getID());
					if (list == null)
					{
						continue;
					}
					if (list.isEmpty())
					{
						continue;
					}
					tmpList.addAll(list);
				}
				((global::java.util.List)descendants).addAll(childrenList);
				// The current level is appended before moving on, so descendants ends up in level
				// order, with the groups of one level in the order their parents were met.
				childrenList = tmpList;
				treeLevel++;
			}
			if (desc != 0)
			{
				// Reversing the whole list flips both the level order and the order inside each
				// level.
				global::java.util.Collections.reverse(descendants);
			}
			return new global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.DescendantGroups(ugi, descendants, treeLevel);
		}

		/// <summary>
		/// Used by DescendantGroupsFunction.apply, which receives the group last; it only reorders
		/// the arguments for findDescendantGroups.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 129, 67 })]
		private static global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.DescendantGroups createDescendantGroups(global::java.util.Map m, bool b, global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			int b2 = b ? 1 : 0;
			return global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.findDescendantGroups(ugi, m, b2 != 0);
		}

		/// <summary>
		/// Groups with no parent ID are skipped as children but can still be keys when other groups
		/// point to them. For A (no parent), B (parent A) and C (parent B), the map is {A: [B], B:
		/// [C]}, and each list follows the set's iteration order.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;)Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 130, 103, 127, 0, 104, 100, 131, 111, 106, 104, 144, 127, 2, 102 })]
		private static global::java.util.Map buildParentIDToChildrenMap(global::java.util.Set s)
		{
			global::java.util.HashMap ret = new global::java.util.HashMap();
			global::java.util.Iterator iterator = s.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi = (global::cytanor.usersandgroups.api.groups.UserGroupInfo)iterator.next();
				global::cytanor.id.GUID parentID = ugi.getParentID();
				if (parentID == null)
				{
					continue;
				}
				// The list is created the first time a parent is seen and reused after that, so
				// siblings are added to the same list.
				global::java.util.List list = (global::java.util.List)((global::java.util.Map)ret).get(parentID);
				if (list == null)
				{
					object obj = new global::java.util.ArrayList();
					((global::java.util.Map)ret).put(parentID, (global::java.util.ArrayList)obj);
					list = (global::java.util.List)obj;
				}
				list.add(ugi);
			}
			return ret;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		public UserGroupTreeUtils()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;Z)Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupTreeUtils$DescendantGroups;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 97, 67, 104 })]
		public static global::java.util.Set findDescendantGroups(global::java.util.Set rootGroups, global::java.util.Set allGroups, bool sortGroups)
		{
			int x = sortGroups ? 1 : 0;
			global::java.util.Map parentIDToChildrenMap = global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.buildParentIDToChildrenMap(allGroups);
			// Each root maps to its own DescendantGroups, and since that class does not override
			// equals, results never merge in the set. The set from Collectors.toSet has no order
			// tied to the order of rootGroups.
			return (global::java.util.Set)rootGroups.stream().map(new global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.DescendantGroupsFunction(parentIDToChildrenMap, x != 0)).collect(global::java.util.stream.Collectors.toSet());
		}

		/// <summary>
		/// Result of a descendant search: the root, its descendants in level order (reversed when
		/// sorted), and the tree depth counting the root as 1.
		/// </summary>
		public class DescendantGroups : global::java.lang.Object
		{
			private global::cytanor.usersandgroups.api.groups.UserGroupInfo rootGroup;

			[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")]
			private global::java.util.List descendantGroups;

			private int treeLevel;

			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")]
			[global::IKVM.Attributes.LineNumberTable(162)]
			public virtual global::java.util.List getDescendantGroups()
			{
				return this.descendantGroups;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;Ljava/util/List<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;I)V")]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 98, 105, 104, 104, 104 })]
			public DescendantGroups(global::cytanor.usersandgroups.api.groups.UserGroupInfo rootGroup, global::java.util.List descendantGroups, int treeLevel)
			{
				this.rootGroup = rootGroup;
				// The list is stored as given, not copied, so getDescendantGroups returns the very
				// list built by findDescendantGroups.
				this.descendantGroups = descendantGroups;
				this.treeLevel = treeLevel;
			}

			[global::IKVM.Attributes.LineNumberTable(155)]
			public virtual global::cytanor.usersandgroups.api.groups.UserGroupInfo getRootGroup()
			{
				return this.rootGroup;
			}

			[global::IKVM.Attributes.LineNumberTable(169)]
			public virtual int getTreeLevel()
			{
				return this.treeLevel;
			}
		}


		/// <summary>
		/// Applies findDescendantGroups to each root group in the stream, sharing one
		/// parent-to-children index.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class DescendantGroupsFunction : global::System.Object, global::java.util.function.Function
		{
			/// <summary>
			/// Built once by the set overload of findDescendantGroups and read by every apply call;
			/// nothing here changes it.
			/// </summary>
			private readonly global::java.util.Map parentIDToChildrenMap;

			private readonly bool sortGroups;

			internal DescendantGroupsFunction(global::java.util.Map b, bool c)
			{
				this.parentIDToChildrenMap = b;
				this.sortGroups = c;
			}

			public global::System.Object apply(global::System.Object b)
			{
				// The stream element is cast to UserGroupInfo, so the root set must contain only
				// such groups.
				return UserGroupTreeUtils.createDescendantGroups(this.parentIDToChildrenMap, this.sortGroups, (global::cytanor.usersandgroups.api.groups.UserGroupInfo)b);
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public global::java.util.function.Function compose(global::java.util.function.Function b)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, b);
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public global::java.util.function.Function andThen(global::java.util.function.Function b)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, b);
			}
		}
	}
}
