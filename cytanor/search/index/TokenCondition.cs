/*
 * matches applies the stored operator to a changed value. Equals and KeyEquals test equality,
 * StartsWith and Contains work on the string forms, and IN looks the value up in a collection
 * token. BETWEEN and NOT_BETWEEN test an inclusive range, and GT, GE, LT and LE go through
 * compare. equals and hashCode both use the token and the operator, so an instance can serve as a
 * hash map key.
 */
using cytanor.search.command;

namespace cytanor.search.index
{
	/// <summary>
	/// A search-result listener registration of a tag index for one (token, operator) pair; matches()
	/// tells whether a changed token falls under it, so only the listeners concerned are told.
	/// Equal pairs are equal keys.
	/// </summary>
	internal sealed class TokenCondition : java.lang.Object
	{
		private readonly object token;
		private readonly SearchCondition.SearchTermOperator termOperator;

		internal TokenCondition(object token, SearchCondition.SearchTermOperator termOperator)
		{
			this.token = token;
			this.termOperator = termOperator;
		}

		internal bool matches(System.IComparable changed)
		{
			if (changed == null)
			{
				return false;
			}
			if (termOperator == SearchCondition.SearchTermOperator.Equals || termOperator == SearchCondition.SearchTermOperator.KeyEquals)
			{
				return java.lang.Object.instancehelper_equals(changed, token);
			}
			if (termOperator == SearchCondition.SearchTermOperator.StartsWith)
			{
				return java.lang.String.instancehelper_startsWith(java.lang.String.valueOf(changed), java.lang.String.valueOf(token));
			}
			if (termOperator == SearchCondition.SearchTermOperator.Contains)
			{
				return java.lang.String.valueOf(changed).Contains(java.lang.String.valueOf(token));
			}
			if (termOperator == SearchCondition.SearchTermOperator.IN)
			{
				// IN needs a collection token; with any other token it never matches.
				return token is java.util.Collection && ((java.util.Collection)token).contains(changed);
			}
			if (termOperator == SearchCondition.SearchTermOperator.BETWEEN || termOperator == SearchCondition.SearchTermOperator.NOT_BETWEEN)
			{
				// The token must be a two-element array holding the lower and upper bound, both
				// inclusive. With bounds 10 and 20, a changed value of 20 is inside, so BETWEEN
				// gives true and NOT_BETWEEN gives false.
				object[] range = (object[])token;
				bool inside = compare(changed, range[0]) >= 0 && compare(changed, range[1]) <= 0;
				return (termOperator == SearchCondition.SearchTermOperator.BETWEEN) ? inside : !inside;
			}
			int c = compare(changed, token);
			if (termOperator == SearchCondition.SearchTermOperator.GT)
			{
				return c > 0;
			}
			if (termOperator == SearchCondition.SearchTermOperator.GE)
			{
				return c >= 0;
			}
			if (termOperator == SearchCondition.SearchTermOperator.LT)
			{
				return c < 0;
			}
			if (termOperator == SearchCondition.SearchTermOperator.LE)
			{
				return c <= 0;
			}
			return false;
		}

		/// <summary>
		/// A null bound counts as lower than any value, so GT and GE match and LT and LE do not.
		/// Values of different types are compared as strings: Integer 9 against String 10 compares
		/// the text 9 with the text 10 and comes out greater.
		/// </summary>
		private static int compare(System.IComparable value, object bound)
		{
			if (bound == null)
			{
				return 1;
			}
			if (value.GetType() != bound.GetType())
			{
				return java.lang.String.instancehelper_compareTo(java.lang.String.valueOf(value), java.lang.String.valueOf(bound));
			}
			return java.lang.Comparable.__Helper.compareTo(value, bound);
		}

		public override bool equals(object obj)
		{
			if (!(obj is TokenCondition))
			{
				return false;
			}
			TokenCondition other = (TokenCondition)obj;
			return termOperator == other.termOperator && java.util.Objects.equals(token, other.token);
		}

		public override int hashCode()
		{
			// Combines the token hash with the operator ordinal, in step with equals.
			return java.util.Objects.hashCode(token) * 31 + termOperator.ordinal();
		}
	}
}
