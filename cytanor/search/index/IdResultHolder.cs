using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.search.index
{
	/// <summary>
	/// Result holder that keeps an id only when it passed the previous filter step, or when the
	/// flag initial is set.
	/// </summary>
	[Signature("<ID:Ljava/lang/Object;>Lcom/solrivik/search/index/SearchResultHolder<TID;Ljava/util/HashSet<TID;>;>;")]
	internal class IdResultHolder : SearchResultHolder
	{
		[LineNumberTable(12)]
		internal IdResultHolder()
			: base()
		{
		}

		[LineNumberTable(19)]
		internal virtual HashSet createSet()
		{
			return new HashSet();
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 124, 147 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool add(object id, bool equals, string tag, string token, cytanor.search.command.SearchCondition condition)
		{
			// Always returns true, so callers never stop iterating early because of this holder.
			if (initial || ((HashSet)activeContainer).contains(id))
			{
				((HashSet)workingContainer).add(id);
			}
			return true;
		}

		/// <summary>
		/// Merging copies the other holder's activeContainer set into this holder's workingContainer set.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 133, 130, 127, 3 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void mergeFrom(SearchResultHolder holder)
		{
			((HashSet)workingContainer).addAll((Collection)((IdResultHolder)holder).activeContainer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(12)]
		internal override object createContainer()
		{
			return createSet();
		}
	}
}
