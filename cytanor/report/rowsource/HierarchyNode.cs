/*
 * Holds a sort key for one row of a parent–child hierarchy and orders such keys so that each node
 * follows its ancestors. Callers set each node's value and, through SetParent, its parent's key.
 * BuildHierarchy then runs once over the whole list, swapping that key for the matching node and
 * filling each node's path. CompareValue depends on those paths, so it only gives hierarchy order
 * after BuildHierarchy has run.
 */
using IKVM.Attributes;

namespace cytanor.report.rowsource
{
	public class HierarchyNode : SortKeyBase
	{
		/// <summary>
		/// Set by the static constructor while this field still holds its default 0, so a node with
		/// a null value hashes to 0.
		/// </summary>
		private static int emptyHashCode;

		private object value;

		/// <summary>
		/// Before BuildHierarchy this holds the parent's key; once a match is found, it holds the
		/// parent node itself.
		/// </summary>
		private object parent;

		/// <summary>
		/// Ancestors ordered from the root down to the direct parent; stays null when the parent
		/// key matched no other node, and such nodes are treated as roots.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		private java.util.ArrayList path;

		public HierarchyNode()
		{
		}

		/// <summary>
		/// Counts ancestors, so a root gives 0.
		/// </summary>
		public int ChildCount()
		{
			return (this.path != null) ? this.path.size() : 0;
		}

		public virtual void SetValue(object obj)
		{
			this.value = obj;
		}

		public virtual void SetParent(object parent)
		{
			this.parent = parent;
		}

		public override object GetKeyValue()
		{
			return this.value;
		}

		/// <summary>
		/// True once BuildHierarchy has matched a parent for this node; it does not look at nodes
		/// below it.
		/// </summary>
		public virtual bool HasChildren()
		{
			return this.path != null;
		}

		private int CompareValue(HierarchyNode other, int i)
		{
			if (!this.HasChildren() && !other.HasChildren())
			{
				return CollatingComparer.CompareWeighted(this.value, other.GetKeyValue(), i);
			}
			if (this.HasChildren() && other.HasChildren())
			{
				int common = java.lang.Math.min(this.path.size(), other.path.size());
				for (int x = 0; x < common; x++)
				{
					HierarchyNode own = (HierarchyNode)this.path.get(x);
					HierarchyNode foreign = (HierarchyNode)other.path.get(x);
					int result = CollatingComparer.CompareWeighted(own.GetKeyValue(), foreign.GetKeyValue(), i);
					if (result != 0)
					{
						return result;
					}
				}
				// With B under root A and C under B, the paths are [A] and [A, B]. A equals A, so
				// B is compared with C's entry B, and that tie returns -1, which puts the parent
				// before its child.
				if (this.path.size() < other.path.size())
				{
					HierarchyNode next = (HierarchyNode)other.path.get(common);
					int result = CollatingComparer.CompareWeighted(this.value, next.GetKeyValue(), i);
					return (result == 0) ? -1 : result;
				}
				if (this.path.size() > other.path.size())
				{
					HierarchyNode next = (HierarchyNode)this.path.get(common);
					int result = CollatingComparer.CompareWeighted(next.GetKeyValue(), other.GetKeyValue(), i);
					return (result == 0) ? 1 : result;
				}
				return CollatingComparer.CompareWeighted(this.value, other.GetKeyValue(), i);
			}
			// A non-root is compared with a root through its topmost ancestor; on a tie it goes
			// after, since it sits under that root.
			if (this.HasChildren() && !other.HasChildren())
			{
				HierarchyNode first = (HierarchyNode)this.path.get(0);
				int result = CollatingComparer.CompareWeighted(first.GetKeyValue(), other.GetKeyValue(), i);
				return (result == 0) ? 1 : result;
			}
			HierarchyNode otherFirst = (HierarchyNode)other.path.get(0);
			int compared = CollatingComparer.CompareWeighted(this.value, otherFirst.GetKeyValue(), i);
			return (compared == 0) ? -1 : compared;
		}

		public virtual object getParent()
		{
			return this.parent;
		}

		public override int hashCode()
		{
			return (this.value == null) ? HierarchyNode.emptyHashCode : java.lang.Object.instancehelper_hashCode(this.value);
		}

		public override bool equals(object that)
		{
			if (that is HierarchyNode)
			{
				return CollatingComparer.AreEqual(this.GetKeyValue(), ((HierarchyNode)that).GetKeyValue());
			}
			return false;
		}

		[Signature("(Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		public static void BuildHierarchy(java.util.ArrayList al)
		{
			// First pass: finds another node whose key, unwrapped through nested SortKeyBase
			// values, equals this node's parent key, and links to it; the first match wins.
			for (int num = 0; num < al.size(); num++)
			{
				HierarchyNode node = (HierarchyNode)al.get(num);
				object parentKey = node.getParent();
				for (int num2 = 0; num2 < al.size(); num2++)
				{
					if (num2 != num)
					{
						object key = ((HierarchyNode)al.get(num2)).GetKeyValue();
						while (key is SortKeyBase)
						{
							key = ((SortKeyBase)key).GetKeyValue();
						}
						if (CollatingComparer.AreEqual(key, parentKey))
						{
							node.path = new java.util.ArrayList();
							node.SetParent(al.get(num2));
							break;
						}
					}
				}
			}
			for (int num3 = 0; num3 < al.size(); num3++)
			{
				HierarchyNode node2 = (HierarchyNode)al.get(num3);
				if (node2.HasChildren())
				{
					// Second pass climbs the parent links, inserting each ancestor at the front,
					// and stops after adding an ancestor that has no parent, or when the chain
					// leads back to the node itself.
					HierarchyNode ancestor = node2;
					do
					{
						ancestor = (HierarchyNode)ancestor.getParent();
						if (ancestor == node2)
						{
							break;
						}
						node2.path.add(0, ancestor);
					}
					while (ancestor.HasChildren());
				}
			}
		}

		public override int CompareValue(object obj, int i)
		{
			return (!(obj is HierarchyNode)) ? (-1) : this.CompareValue((HierarchyNode)obj, i);
		}

		static HierarchyNode()
		{
			HierarchyNode.emptyHashCode = new HierarchyNode().hashCode();
		}
	}
}
