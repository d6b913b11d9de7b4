/*
 * Represents an IN condition whose right-hand set is not fixed but is computed on demand. It runs
 * a stored command against a secondary search engine. The base condition gets an empty string as
 * its right operand, and the real set comes from getRightOperand.
 */
using cytanor.search.index;
using java.lang;
using java.util;

namespace cytanor.search.command
{
	public class JoinSearchCondition : SearchCondition
	{
		public JoinSearchCondition(string leftOperand, IndexSearchEngine subengine, SearchCommand command)
			: base(leftOperand, SearchCondition.SearchTermOperator.IN, "")
		{
			this.subengine = subengine;
			this.command = command;
		}

		/// <summary>
		/// Runs simpleSearch on every call, so the set reflects the sub-engine at the time of the
		/// call and is not cached.
		/// </summary>
		public virtual Set getRightOperand()
		{
			return subengine.simpleSearch(command);
		}

		public override bool equals(object o)
		{
			JoinSearchCondition joinSearchCondition = this;
			if (o == null)
			{
				return false;
			}
			if (o == this)
			{
				return true;
			}
			if (o.GetType() != joinSearchCondition.GetType())
			{
				return false;
			}
			JoinSearchCondition joinSearchCondition2 = (JoinSearchCondition)o;
			// Engine and command are compared by reference, so conditions built from equal but
			// distinct command objects are unequal.
			if (base.equals(o) && subengine == joinSearchCondition2.subengine && command == joinSearchCondition2.command)
			{
				return true;
			}
			return false;
		}

		private IndexSearchEngine subengine;
		private SearchCommand command;
	}
}
