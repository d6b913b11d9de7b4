/*
 * Backs a select field for choosing a group's parent. getOptions lists groups of the configured
 * type as GroupPath objects, each of which walks up the group's ancestors to get a readable path,
 * a depth and a sort key. The list is paged after a leading empty option and skips any candidate
 * whose depth would push the edited group past maxTreeLevel. A chosen option arrives as JSON:
 * convertFromString reduces it to the id string, validate checks that it parses as a GUID, and
 * save writes it to the update data. getValue reports the current parent as an option.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[global::IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/SelectGroupFieldDefinition<Ljava/lang/String;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class ParentIdGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.SelectGroupFieldDefinition
	{

		/// <summary>
		/// Called once per group by GroupCollector; groups of another type are skipped. Entries are
		/// keyed by sort key, so a later group whose key is equal under case-insensitive order
		/// replaces the earlier one.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4098)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 127, 66, 111, 130,
			104, 111
		})]
		private void addGroupEntry(global::java.util.TreeMap tm, global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
            if ((ugi.getType() != groupType))
				return;
			ParentIdGroupFieldDefinition.GroupPath groupPath = new ParentIdGroupFieldDefinition.GroupPath(ugi);
			tm.put(ParentIdGroupFieldDefinition.GroupPath.getSortKey(groupPath), groupPath);
		}

		/// <summary>
		/// Empty input means no parent and returns null; otherwise the text is read as a JSON
		/// SelectOption and only its value, the group id string, is kept.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 106, 162, 105, 119,
			138
		})]
		public override string convertFromString(string value)
		{
			if (global::cytanor.lib.util.StringFunctions.isEmpty(value))
			{
				return null;
			}
			var sv = (SelectOption)new global::cytanor.lib.json.Json().fromJson(value, global::ikvm.@internal.ClassLiteral<SelectOption>.Value);
			return sv.getValue();
		}

		/// <summary>
		/// groupType limits which groups are offered as parents; maxTreeLevel caps how deep the
		/// tree may grow, and getOptions checks it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 130, 108, 105,
			105
		})]
		public ParentIdGroupFieldDefinition(string groupKey, string fieldKey, int prio, global::cytanor.usersandgroups.api.groups.GroupType groupType, int maxTreeLevel) : base(groupKey, fieldKey, prio)
		{
			this.groupType = groupType;
			this.maxTreeLevel = maxTreeLevel;
		}

		/// <summary>
		/// Paging runs on one index, count, that every listed entry advances, starting with the
		/// empty option at 0. An entry is added only if its index lies in [currentSize, currentSize
		/// + chunkSize). With currentSize 10 and chunkSize 10, the empty option is counted but not
		/// returned, and matches at indexes 10 to 19 fill the page. The returned total is all
		/// matches plus one.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"cytanor.http.ClientMessageException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 130, 66, 108, 148,
			131, 105, 169, 113, 105,
			243, 72, 104, 108, 152,
			133, 106, 172, 127, 9,
			143, 105, 111, 125, 195,
			106, 205, 230, 69, 108,
			159, 2, 101, 102
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.SelectOptionResult getOptions(global::cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo, string searchTerm, int currentSize, int chunkSize)
		{
			global::java.util.Set allGroups = global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getAllGroups();
			// With no group the level is taken as 1; otherwise it comes from
			// UserGroupTreeUtils.checkTreeLevel over all groups.
			int treeLevel = (groupInfo == null) ? 1 : global::cytanor.usersandgroups.api.groups.UserGroupTreeUtils.checkTreeLevel(groupInfo.getID(), allGroups);
			int count = 0;
			if (!global::cytanor.lib.util.StringFunctions.isEmpty(searchTerm))
			{
				// Lowercased once here so the loop can compare it with each lowercased display
				// path.
				searchTerm = global::java.lang.String.instancehelper_toLowerCase(searchTerm);
			}
            // A sort key puts each group right after its ancestors' path, and the id in the key
            // keeps groups with the same display name as separate entries.
            global::java.util.TreeMap treeMap = new global::java.util.TreeMap(global::java.lang.String.CASE_INSENSITIVE_ORDER);
			// The edited group is dropped from the candidates so it cannot be chosen as its own
			// parent.
			allGroups.remove(groupInfo);
			allGroups.forEach(new ParentIdGroupFieldDefinition.GroupCollector(this, treeMap));
			var arrayList = new global::java.util.ArrayList();
			// Choosing this empty option leads save to clear the parent.
			if (count >= currentSize && count < currentSize + chunkSize)
			{
				global::java.util.List list = arrayList;
				global::cytanor.usersandgroups.api.ui.fields.SelectOption value = new global::cytanor.usersandgroups.api.ui.fields.SelectOption("", "");
				list.add(value);
			}
			count++;
			// A group already at or past the limit can take no parent, so only the empty option is
			// offered, with a total of 1.
			if (treeLevel >= maxTreeLevel)
			{
				return new global::cytanor.usersandgroups.api.ui.fields.SelectOptionResult(count, arrayList);
			}
			global::java.util.Iterator iterator = treeMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				GroupPath groupPath = (ParentIdGroupFieldDefinition.GroupPath)entry.getValue();
				// Matching is a case-insensitive substring test on the whole display path, so a
				// term can match an ancestor's name as well.
				if (!global::cytanor.lib.util.StringFunctions.isEmpty(searchTerm))
				{
					string text = global::java.lang.String.instancehelper_toLowerCase(ParentIdGroupFieldDefinition.GroupPath.getDisplayPath(groupPath));
					string text2 = text;
					object obj = searchTerm;
					global::java.lang.CharSequence searchSequence = default(global::java.lang.CharSequence);
					searchSequence.__ref__ = obj;
					if (!global::java.lang.String.instancehelper_contains(text2, searchSequence))
					{
						continue;
					}
				}
				int depth = ParentIdGroupFieldDefinition.GroupPath.getDepth(groupPath);
				// Depth counts ancestors above a group, so a root has depth 0. With maxTreeLevel
				// 4 and an edited group of level 1, groups of depth 0 to 2 are offered, and the
				// child then sits at level 4 at most.
				if (depth + treeLevel > maxTreeLevel - 1)
				{
					continue;
				}
				// Uses the same paging window as the empty option, continuing the shared index.
				if (count >= currentSize && count < currentSize + chunkSize)
				{
					global::java.util.List list2 = arrayList;
					global::cytanor.usersandgroups.api.ui.fields.SelectOption value2 = new global::cytanor.usersandgroups.api.ui.fields.SelectOption(ParentIdGroupFieldDefinition.GroupPath.getId(groupPath).toString(), ParentIdGroupFieldDefinition.GroupPath.getDisplayPath(groupPath));
					list2.add(value2);
				}
				count++;
			}
			return new global::cytanor.usersandgroups.api.ui.fields.SelectOptionResult(count, arrayList);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 115, 130, 103, 103,
			100, 104, 100, 109, 100,
			104, 200
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.SelectOption getValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			// Falls back to an empty id and name when there is no group, no parent, or the parent
			// can't be found; this is the same as the empty option in getOptions.
			string text = "";
			string text2 = "";
			if (groupInfo != null)
			{
				global::cytanor.id.GUID parentID = groupInfo.getParentID();
				if (parentID != null)
				{
					global::cytanor.usersandgroups.api.groups.UserGroupInfo group = global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getGroup(parentID);
					if (group != null)
					{
						text = parentID.toString();
						text2 = group.getDisplayName();
					}
				}
			}
			return new global::cytanor.usersandgroups.api.ui.fields.SelectOption(text, text2);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 110, 130, 110, 109,
			104, 104, 99, 100, 104,
			170
		})]
		public override void save(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup, global::cytanor.usersandgroups.api.ui.fields.UserGroupUpdateData userGroupUpdateData, object value)
		{
			// A non-empty string sets that GUID as the parent and an empty string clears it. Null
			// leaves the parent unchanged, since neither branch then sets the changed flag.
			if (!global::cytanor.lib.util.StringFunctions.isEmpty((string)value))
			{
				global::cytanor.id.GUID gUID = new global::cytanor.id.GUID((string)value);
				userGroupUpdateData.setParentID(gUID);
				userGroupUpdateData.setParentIdChanged(true);
				return;
			}
			if (value != null)
			{
				userGroupUpdateData.setParentID(null);
				userGroupUpdateData.setParentIdChanged(true);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"cytanor.http.ClientMessageException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 103, 162, 104, 137,
			186, 3, 98, 178
		})]
		public override void validate(object value)
		{
			// Empty input passes as no parent; any failure to build a GUID is rethrown as a
			// ClientMessageException carrying the original message.
			string text = (string)value;
			if (!global::cytanor.lib.util.StringFunctions.isEmpty(text))
			{
				try
				{
					new global::cytanor.id.GUID(text);
				}
				catch (global::System.Exception ex)
				{
					string message = global::java.lang.Throwable.instancehelper_getMessage(ex);
					throw new global::cytanor.http.ClientMessageException(message);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(24)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}

		/// <summary>
		/// Snapshot of one group's place in the tree, built once in the constructor and then only
		/// read through the static getters.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, (global::IKVM.Attributes.Modifiers)10)]
		internal class GroupPath : global::java.lang.Object
		{
			/// <summary>
			/// Walks from the group up to the root, adding each name to the front. For root R,
			/// child A and grandchild G it leaves displayPath "R \ A \ G" and depth 2. The sortKey
			/// holds R's name and id, then A's, then G's, all joined by backslashes. The walk stops
			/// at a group that is its own parent, has no parent, or whose parent isn't found.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(256)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 94, 98, 111, 159,
				7, 127, 8, 111, 159,
				7, 127, 34, 104, 111,
				130, 100, 109, 100, 111,
				170
			})]
			private void appendGroup(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
			{
				if (global::java.lang.String.instancehelper_length(displayPath) > 0)
				{
					displayPath = new global::java.lang.StringBuilder().append(" \\ ").append(displayPath).toString();
				}
				displayPath = new global::java.lang.StringBuilder().append(ugi.getDisplayName()).append(displayPath).toString();
				if (global::java.lang.String.instancehelper_length(sortKey) > 0)
				{
					sortKey = new global::java.lang.StringBuilder().append("\\").append(sortKey).toString();
				}
				sortKey = new global::java.lang.StringBuilder().append(ugi.getDisplayName()).append("\\").append(ugi.getID().toString()).append(sortKey).toString();
				global::cytanor.id.GUID parentID = ugi.getParentID();
                if (ugi.getID().equals(parentID))
					return;
				if (parentID != null)
				{
					global::cytanor.usersandgroups.api.groups.UserGroupInfo group = global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getGroup(parentID);
					if (group != null)
					{
						// depth counts only ancestors that were found, so a missing parent ends
						// the path early with a smaller depth.
						depth++;
						appendGroup(group);
					}
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(256)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 97, 162, 233, 55,
				108, 236, 73, 104, 109
			})]
			public GroupPath(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
			{
				// Both strings must start empty before appendGroup, which adds to their front and
				// tests their length.
				displayPath = "";
				sortKey = "";
                this.appendGroup(ugi);
				id = ugi.getID();
			}

			[global::IKVM.Attributes.Modifiers(4104)]
			[global::IKVM.Attributes.LineNumberTable(172)]
			internal static string getDisplayPath(ParentIdGroupFieldDefinition.GroupPath pigfd)
			{
				return pigfd.displayPath;
			}

			[global::IKVM.Attributes.Modifiers(4104)]
			[global::IKVM.Attributes.LineNumberTable(172)]
			internal static int getDepth(ParentIdGroupFieldDefinition.GroupPath pigfd)
			{
				return pigfd.depth;
			}

			[global::IKVM.Attributes.Modifiers(4104)]
			[global::IKVM.Attributes.LineNumberTable(172)]
			internal static global::cytanor.id.GUID getId(ParentIdGroupFieldDefinition.GroupPath pigfd)
			{
				return pigfd.id;
			}

			[global::IKVM.Attributes.Modifiers(4104)]
			[global::IKVM.Attributes.LineNumberTable(172)]
			internal static string getSortKey(ParentIdGroupFieldDefinition.GroupPath pigfd)
			{
				return pigfd.sortKey;
			}

			private string displayPath;

			private string sortKey;

			private int depth;

			private global::cytanor.id.GUID id;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class GroupCollector : global::java.util.function.Consumer
		{
			internal GroupCollector(global::cytanor.usersandgroups.api.ui.fields.group.ParentIdGroupFieldDefinition f, global::java.util.TreeMap g)
			{
				this.owner = f;
				this.map = g;
			}

			public void accept(object f)
			{
				owner.addGroupEntry(map, (global::cytanor.usersandgroups.api.groups.UserGroupInfo)f);
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public global::java.util.function.Consumer andThen(global::java.util.function.Consumer f)
			{
				return global::java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a((global::java.util.function.Consumer)(object)this, f);
			}

			private readonly global::cytanor.usersandgroups.api.ui.fields.group.ParentIdGroupFieldDefinition owner;

			private readonly global::java.util.TreeMap map;
		}

		private global::cytanor.usersandgroups.api.groups.GroupType groupType;

		private int maxTreeLevel;
	}
}
