/*
 * Base takeout entry whose label, data and type accessors all return null, so a plain instance
 * carries nothing but a priority. The priority starts at the largest int value and changes only
 * through setPriority; subclasses in this document override getLabel and getType to supply real
 * content.
 */
using IKVM.Attributes;

using ikvm.@internal;
using IKVM.Runtime;



using System;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.takeout
{
	[SourceFile("SourceFile")]
	public class AbstractTakeoutDataEntry : global::java.lang.Object, TakeoutDataEntry
	{
		private int priority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			141,
			130,
			137
		})]
		public AbstractTakeoutDataEntry()
		{
			AbstractTakeoutDataEntry abstractTakeoutDataEntry = this;
			// 2147483647 is int.MaxValue, kept as the priority until setPriority stores another
			// value.
			this.priority = 2147483647;
		}

		[LineNumberTable(15)]
		public virtual string getLabel()
		{
			return null;
		}

		[LineNumberTable(23)]
		public virtual object[] getData()
		{
			return null;
		}

		[LineNumberTable(31)]
		public virtual TakeoutDataEntry.TakeoutDataType getType()
		{
			return null;
		}

		[LineNumberTable(39)]
		public virtual int getPriority()
		{
			return this.priority;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			104
		})]
		public virtual void setPriority(int prio)
		{
			this.priority = prio;
		}
	}
}
