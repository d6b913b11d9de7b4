/*
 * Turns a group's member list into a field value for display and writes edited member lists back
 * as add/remove requests. getFieldValue reads the group's member IDs, resolves each to a user
 * account and emits one MemberEntry per membership type. save groups incoming entries by
 * membership-type key, using the keys the plugin manager's matching GroupTypeDef declares. It then
 * calls updateMemberships once per key, which compares the wanted IDs with the current ones and
 * fills the update data's add and remove maps.
 */
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;
using java.util;
using java.util.function;
using cytanor.id;
using cytanor.lib.json;
using cytanor.plugin;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.api.ui.fields.values;
using ikvm.@internal;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberEntry;>;>;")]
	[SourceFile("SourceFile")]
	public partial class MembersGroupFieldDefinition : GroupFieldDefinition
	{
		/// <summary>
		/// Group type set by the constructor; it picks the GroupTypeDef in save and is attached to
		/// every MemberEntry built here.
		/// </summary>
		private GroupType groupType;

		/// <summary>
		/// Diffs the wanted IDs in al against the group's current members, for type mt or for any
		/// type when mt is null. Example: current {A,B}, wanted [B,C] puts C in membersToAdd and A
		/// in membersToRemove. It adds to the maps from ugud rather than replacing them, so several
		/// calls for different types build one update.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			108,
			130,
			104,
			104,
			103,
			100,
			150,
			135,
			127,
			1,
			107,
			131,
			112,
			106,
			104,
			145,
			101,
			159,
			3,
			166,
			127,
			4,
			100,
			107,
			163,
			112,
			106,
			104,
			145,
			101,
			159,
			3,
			102
		})]
		[Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;Lcom/solrivik/usersandgroups/api/ui/fields/UserGroupUpdateData;Ljava/util/ArrayList<Lcom/solrivik/id/GUID;>;Lcom/solrivik/usersandgroups/api/groups/MembershipType;)V")]
		private void updateMemberships(UserGroupInfo ugi, UserGroupUpdateData ugud, ArrayList al, MembershipType mt)
		{
			Map membersToAdd = ugud.getMembersToAdd();
			Map membersToRemove = ugud.getMembersToRemove();
			// With no existing group, the empty set makes every wanted ID an addition and nothing
			// a removal.
			Set set = Collections.emptySet();
			if (ugi != null)
			{
				set = (mt == null) ? ugi.getMemberIDs() : ugi.getMemberIDs(mt);
			}
			if (al != null)
			{
				foreach (object obj in al)
				{
					GUID guid = (GUID)obj;
					if (!set.contains(guid))
					{
						object obj2 = membersToAdd.get(guid);
						if (null == obj2)
						{
							obj2 = new HashSet();
							membersToAdd.put(guid, obj2);
						}
						// A null type still records the GUID in the map, with an empty type set.
						if (null != mt)
						{
							((Set)obj2).add(mt);
						}
					}
				}
			}
			foreach (object obj3 in set)
			{
				GUID guid2 = (GUID)obj3;
				// A null wanted list marks every current member of this type for removal.
				if (!(al != null && al.contains(guid2)))
				{
					object obj4 = membersToRemove.get(guid2);
					if (null == obj4)
					{
						obj4 = new HashSet();
						membersToRemove.put(guid2, obj4);
					}
					if (null != mt)
					{
						((Set)obj4).add(mt);
					}
				}
			}
		}

		/// <summary>
		/// Called through MemberEntryConsumer to add one entry for a single membership type.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		[LineNumberTable(66)]
		private void addMemberEntry(ArrayList al, UserAccount ua, MembershipType mt)
		{
			al.add(MemberEntry.ofGroupMember(ua, this.groupType, mt));
		}

		[LineNumberTable(81)]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberEntry;>;")]
		public override List convertFromString(string value)
		{
			// Parses a JSON array into an ArrayList of MemberEntry objects.
			return (List)new Json().fromJson(value, new JsonParameterizedType(ClassLiteral<ArrayList>.Value, new java.lang.reflect.Type[]
			{
				ClassLiteral<MemberEntry>.Value
			}));
		}

		/// <summary>
		/// Member IDs with no matching account are skipped.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			135,
			103,
			104,
			127,
			0,
			110,
			101,
			131,
			106,
			110,
			151,
			155,
			166,
			127,
			8,
			116
		})]
		public override MembershipFieldValue getFieldValue(UserGroupInfo groupInfo)
		{
			ArrayList arrayList = new ArrayList();
			if (null != groupInfo)
			{
				Set memberIDs = groupInfo.getMemberIDs();
				foreach (object obj in memberIDs)
				{
					GUID guid = (GUID)obj;
					UserAccount userAccount = UserManager.getRecoveryEnabledInstance().getUserAccount(guid);
					if (null != userAccount)
					{
						Set membershipTypes = groupInfo.getMembershipTypes(guid);
						// A member with no types gives one untyped entry; otherwise it gives one
						// entry per type, so a member with two types appears twice.
						if (null == membershipTypes || membershipTypes.isEmpty())
						{
							arrayList.add(MemberEntry.ofGroupMember(userAccount, this.groupType));
						}
						else
						{
							membershipTypes.stream().forEach(new MembersGroupFieldDefinition.MemberEntryConsumer(this, arrayList, userAccount));
						}
					}
				}
			}
			// The list is wrapped with the fixed marker "activeuseronly" and this group type's
			// name.
			MembershipFieldValue membershipFieldValue = new MembershipFieldValue(arrayList, "activeuseronly", Arrays.asList(new string[]
			{
				this.groupType.getName()
			}));
			// The value is shown in preview only when at least one entry was produced.
			membershipFieldValue.setVisibleInPreview(!arrayList.isEmpty());
			return membershipFieldValue;
		}

		/// <summary>
		/// The field key joins both keys, e.g. "members" and "team" give "members_team".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			127,
			18,
			104
		})]
		public MembersGroupFieldDefinition(string groupKey, GroupType groupType, string fieldKey, int prio) : base(groupKey, fieldKey + "_" + groupKey, "fieldtype_members", prio)
		{
			this.groupType = groupType;
		}

		/// <summary>
		/// Expects value to be a List of MemberEntry, as convertFromString returns.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			136,
			135,
			103,
			103,
			127,
			14,
			117,
			106,
			101,
			127,
			2,
			113,
			197,
			134,
			127,
			6,
			111,
			99,
			105,
			178,
			127,
			1,
			117,
			112,
			131,
			127,
			6,
			127,
			8,
			99,
			105,
			188
		})]
		public override void save(UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
		{
			List list = (List)value;
			HashMap hashMap = new HashMap();
			HashMap hashMap2 = new HashMap();
			ServerPluginManager instance = ServerPluginManager.getInstance();
			// Only the first GroupTypeDef whose type equals this.groupType is used; the loop stops
			// there.
			Iterator iterator = instance.get(ClassLiteral<GroupTypeDef>.Value).iterator();
			while (iterator.hasNext())
			{
				GroupTypeDef groupTypeDef = (GroupTypeDef)iterator.next();
				if (this.groupType.equals(groupTypeDef.getGroupType()))
				{
					Set membershipTypes = groupTypeDef.getMembershipTypes();
					// A matching definition without membership types leaves hashMap2 empty, so the
					// untyped path runs.
					if (membershipTypes == null)
					{
						break;
					}
					Iterator iterator2 = membershipTypes.iterator();
					while (iterator2.hasNext())
					{
						MembershipType membershipType = (MembershipType)iterator2.next();
						hashMap2.put(membershipType.getKey(), membershipType);
					}
					break;
				}
			}
			foreach (object obj in hashMap2.keySet())
			{
				string text = (string)obj;
				hashMap.put(text, new ArrayList());
			}
			bool flag3 = hashMap2.isEmpty();
			if (flag3)
			{
				// Without declared types, all entries go into a single bucket under the empty key.
				hashMap.put("", new ArrayList());
			}
			foreach (object obj2 in list)
			{
				MemberEntry memberEntry = (MemberEntry)obj2;
				// Each entry is filed under its own membership-type key, so that key has to be one
				// of the buckets created above.
				ArrayList arrayList = (ArrayList)hashMap.get(memberEntry.getMembershipType());
				arrayList.add(memberEntry.getGuid());
			}
			// Runs one diff per declared type, including types with no entries, so those types
			// lose all their current members.
			foreach (object obj3 in hashMap2.entrySet())
			{
				Map.Entry entry = (Map.Entry)obj3;
				this.updateMemberships(userGroup, userGroupUpdateData, (ArrayList)hashMap.get(entry.getKey()), (MembershipType)entry.getValue());
			}
			// Untyped case: one diff over the empty-key bucket with a null type.
			if (hashMap2.isEmpty())
			{
				this.updateMemberships(userGroup, userGroupUpdateData, (ArrayList)hashMap.get(""), null);
			}
		}

		/// <summary>
		/// This field supplies no label and always returns null.
		/// </summary>
		[LineNumberTable(183)]
		public override string getLabel()
		{
			return null;
		}

		/// <summary>
		/// Returns the result of convertFromString as a plain object.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(31)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return this.convertFromString(str);
		}

		/// <summary>
		/// Returns the result of getFieldValue under the FieldValue type.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(31)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual FieldValue __na4cab722c7fc3095fb0cd52c(UserGroupInfo ugi)
		{
			return this.getFieldValue(ugi);
		}

		/// <summary>
		/// Holds the entry list and account for one member so each streamed membership type can be
		/// handed to addMemberEntry.
		/// </summary>
		[SpecialName]
		private sealed class MemberEntryConsumer : Consumer
		{
			private readonly MembersGroupFieldDefinition owner;

			private readonly ArrayList entries;

			private readonly UserAccount account;

			internal MemberEntryConsumer(MembersGroupFieldDefinition owner, ArrayList entries, UserAccount account)
			{
				this.owner = owner;
				this.entries = entries;
				this.account = account;
			}

			/// <summary>
			/// Casts each streamed element to MembershipType and adds its entry to the shared list.
			/// </summary>
			public void accept(object membershipType)
			{
				this.owner.addMemberEntry(this.entries, this.account, (MembershipType)membershipType);
			}

			[SpecialName]
			public Consumer andThen(Consumer after)
			{
				return Consumer.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}
	}
}
