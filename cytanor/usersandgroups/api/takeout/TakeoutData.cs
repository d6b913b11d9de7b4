/*
 * Holds one section of a takeout result: a display name, an optional icon URL, a list of entries
 * and a priority. All four constructors end in the one that assigns every field, filling a missing
 * icon URL with null and a missing priority with the largest int value. Only the priority can
 * change after construction, through setPriority.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

using InnerClassAttribute = IKVM.Attributes.InnerClassAttribute;

namespace cytanor.usersandgroups.api.takeout
{
	/// <summary>
	/// Data class as a result for {@link TakeoutDataProvider}.
	/// </summary>
	[SourceFile("SourceFile")]
	public class TakeoutData : global::java.lang.Object
	{
		private string displayName;

		private string iconUrl;

		/// <summary>
		/// Stored as the very list object the caller passed, so later changes to that list show
		/// through getSummary.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;")]
		private global::java.util.List summary;

		private int priority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;I)V")]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			105,
			104,
			104,
			104,
			105
		})]
		public TakeoutData([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] string iconUrl, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] global::java.util.List summary, int priority)
		{
			TakeoutData takeoutData = this;
			this.displayName = displayName;
			this.iconUrl = iconUrl;
			this.summary = summary;
			this.priority = priority;
		}

		/// <summary>
		/// Name and entries only: the icon URL becomes null and the priority int.MaxValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			113
		})]
		public TakeoutData([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] global::java.util.List summary)
			: this(displayName, null, summary, 2147483647)
		{
		}

		/// <summary>
		/// Keeps the given priority and leaves the icon URL null.
		/// </summary>
		[Signature("(Ljava/lang/String;Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			109
		})]
		public TakeoutData([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] global::java.util.List summary, int priority)
			: this(displayName, null, summary, priority)
		{
		}

		/// <summary>
		/// Keeps the icon URL and uses int.MaxValue as priority, the same starting priority
		/// AbstractTakeoutDataEntry gives its entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			113
		})]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;)V")]
		public TakeoutData([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] string iconUrl, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] global::java.util.List summary)
			: this(displayName, iconUrl, summary, 2147483647)
		{
		}

		[LineNumberTable(70)]
		public virtual string getDisplayName()
		{
			return this.displayName;
		}

		[LineNumberTable(78)]
		public virtual string getIconUrl()
		{
			return this.iconUrl;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry;>;")]
		[LineNumberTable(86)]
		public virtual global::java.util.List getSummary()
		{
			return this.summary;
		}

		[LineNumberTable(94)]
		public virtual int getPriority()
		{
			return this.priority;
		}

		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			104
		})]
		public virtual void setPriority(int priority)
		{
			this.priority = priority;
		}
	}
}
