/*
 * A search expression that is an ArrayList of SearchExpression members and reports its type as Or.
 * Its equality requires the exact same runtime class and then compares the elements in list order.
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
	public class OrSearchExpression : ArrayList, SearchExpression
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrSearchExpression()
		{
		}

		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SearchExpression.Type getType()
		{
			return SearchExpression.Type.Or;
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
			// Exact class comparison means a plain ArrayList or a subclass holding the same
			// elements compares unequal. Past this point, ArrayList equality compares the elements
			// pairwise in order.
			if (o.GetType() != this.GetType())
			{
				return false;
			}
			return base.equals(o);
		}

		bool SearchExpression.isEmpty()
		{
			// Routes the interface's isEmpty to the list's own isEmpty, so an OR with no members
			// reports empty.
			return this.isEmpty();
		}

		[HideFromJava]
		protected OrSearchExpression(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
