/*
 * AND group of child search expressions that is itself a list, so children are added and iterated
 * with ordinary list operations; it reports its kind as And, and equality needs the exact same
 * runtime type plus equal children.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.util;

namespace cytanor.search.command
{
	[Implements(new string[]
	{
		"cytanor.search.command.SearchExpression"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	[Signature("Ljava/util/ArrayList<Lcom/solrivik/search/command/SearchExpression;>;Lcom/solrivik/search/command/SearchExpression;")]
	public class AndSearchExpression : ArrayList, SearchExpression
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AndSearchExpression()
		{
		}

		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SearchExpression.Type getType()
		{
			return SearchExpression.Type.And;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			100,
			131,
			101,
			131,
			111,
			163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == null)
			{
				return false;
			}
			if (o == this)
			{
				return true;
			}
			// An exact type check stops an AND group from equalling an OR group or plain list
			// holding the same children.
			if (o.GetType() != this.GetType())
			{
				return false;
			}
			// List equality compares children in order, so reordered children are not equal.
			return base.equals(o);
		}

		// Forwards to the list's own emptiness, so a group with no children counts as empty.
		bool SearchExpression.isEmpty()
		{
			return this.isEmpty();
		}

		[HideFromJava]
		protected AndSearchExpression(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
