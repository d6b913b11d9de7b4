/*
 * Abstract base for fields that belong to users and groups, adding no behavior of its own to
 * Field. Its four constructors identify a field either by a string key or by a search tag, each
 * with an optional default value. The one-argument forms pass null as the default.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.search;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api
{
	[Signature("<VALUE:Ljava/lang/Object;>Lcom/solrivik/usersandgroups/api/Field<TVALUE;>;")]
	[SourceFile("UserGroupField.java")]
	public abstract class UserGroupField : Field
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/search/SearchTag;TVALUE;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			107
		})]
		public UserGroupField(SearchTag searchTag, object defaultValue) : base(searchTag, defaultValue)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;TVALUE;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			107
		})]
		public UserGroupField(string key, object defaultValue) : base(key, defaultValue)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			107
		})]
		public UserGroupField(string key) : this(key, null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			107
		})]
		public UserGroupField(SearchTag searchTag) : this(searchTag, null)
		{
		}
	}
}
