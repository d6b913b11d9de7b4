/*
 * Wraps an already known collection of IDs as a search expression of type Pre, so precomputed
 * results can take part in an expression tree. It is empty exactly when the collection is empty,
 * and it equals another instance when both collections are equal under Objects.equals.
 */
using java.lang;
using java.util;

namespace cytanor.search.command
{
	public class PrefilteredSearchExpression : Object, SearchExpression
	{
		public PrefilteredSearchExpression(Collection ids)
		{
			this.ids = ids;
		}

		public virtual SearchExpression.Type getType()
		{
			return SearchExpression.Type.Pre;
		}

		public virtual Collection getIDs()
		{
			return ids;
		}

		public virtual bool isEmpty()
		{
			return ids.isEmpty();
		}

		public override bool equals(object o)
		{
			PrefilteredSearchExpression prefilteredSearchExpression = this;
			if (o == null)
			{
				return false;
			}
			if (o == this)
			{
				return true;
			}
			if (o.GetType() != prefilteredSearchExpression.GetType())
			{
				return false;
			}
			return Objects.equals(ids, ((PrefilteredSearchExpression)o).ids);
		}

		private Collection ids;
	}
}
