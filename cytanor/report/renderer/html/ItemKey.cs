/*
 * ItemKey is a key whose identity is only its integer index. The label can be set, but hashing and
 * equality ignore it.
 */
using System;

namespace cytanor.report.renderer.html
{
	public class ItemKey : global::java.lang.Object
	{
		private readonly int index;

		private string label;

		public ItemKey(int i)
		{
			index = i;
		}

		public virtual string GetLabel()
		{
			return label;
		}

		public virtual void SetLabel(string str)
		{
			label = str;
		}

		public override int hashCode()
		{
			// The index itself is the hash, which matches equality on the index alone.
			return index;
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (!(obj is ItemKey))
			{
				return false;
			}
			ItemKey other = (ItemKey)obj;
			return other.index == index;
		}

		public virtual int GetIndex()
		{
			return index;
		}
	}
}
