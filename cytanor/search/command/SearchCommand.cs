/*
 * Packages one search request: the main conjunction of criteria, optional boosting expressions,
 * predicate filters, a priorities map, a result cap and an identifier. Every constructor ends up
 * storing an AndSearchExpression, either by wrapping a lone expression or by collecting several
 * into a new one. The list-valued parts are created on demand by their add methods and stay null
 * until then.
 */
namespace cytanor.search.command
{
    using global::cytanor.search;
    using java.util;
    using java.util.function;

    public class SearchCommand : java.lang.Object
    {
        /// <summary>
        /// Always an AND node after construction; a single expression of any other kind becomes its
        /// only child.
        /// </summary>
        private AndSearchExpression expression;

        /// <summary>
        /// Null until addBoostingExpression is first called, so callers of the getter must handle
        /// null; the same holds for the visible boosting list and for filters.
        /// </summary>
        private java.util.List boostingExpressions;

        private java.util.List visibleBoostingExpressions;
        private java.util.Map priorities;
        private java.util.List filters;
        /// <summary>
        /// Set to 500000 by every constructor and changed only through setResultLimit, which
        /// accepts any int without checking it.
        /// </summary>
        private int resultLimit;
        private SearchID id;

        public SearchCommand(
            string leftOperand,
            SearchCondition.SearchTermOperator searchTermOperator,
            object rightOperand) : this(new SearchCondition(leftOperand, searchTermOperator,
            rightOperand))
        {
        }

        public virtual java.util.List getBoostingExpressions()
        {
            return boostingExpressions;
        }

        public virtual java.util.List getFilters()
        {
            return filters;
        }

        public virtual SearchID getID()
        {
            return id;
        }

        public virtual java.util.Map getPriorities()
        {
            return priorities;
        }

        public virtual int getResultLimit()
        {
            return resultLimit;
        }

        public virtual AndSearchExpression getSearchExpression()
        {
            return expression;
        }

        public virtual java.util.List getVisibleBoostingExpressions()
        {
            return visibleBoostingExpressions;
        }

        /// <summary>
        /// Supplies Collections.emptyMap as the priorities.
        /// </summary>
        public SearchCommand(
            SearchExpression searchExpression) : this(searchExpression, Collections.emptyMap())
        {
        }

        public SearchCommand(
            SearchExpression searchExpression,
            java.util.Map priorities)
        {
            resultLimit = 500000;
            // An AND expression passed in is kept as the same instance, so later changes made
            // through either reference are shared; any other kind is nested under a new AND node.
            if (searchExpression is AndSearchExpression)
            {
                expression = (AndSearchExpression) searchExpression;
            }
            else
            {
                expression = new AndSearchExpression();
                expression.add(searchExpression);
            }

            this.priorities = priorities;
        }

        /// <summary>
        /// Starts from an empty AND node through the two-argument constructor, then adds each
        /// argument in order; with no arguments the expression stays empty.
        /// </summary>
        public SearchCommand(
            params SearchExpression[] searchExpressions) : this(new AndSearchExpression(),
            Collections.emptyMap())
        {
            var expressions = searchExpressions;
            int length = expressions.Length;
            for (int i = 0; i < length; i++)
            {
                var searchexpression = expressions[i];
                expression.add(searchexpression);
            }
        }

        public virtual void addFilter(Predicate filter)
        {
            if (filters == null)
            {
                filters = new java.util.ArrayList();
            }

            filters.add(filter);
        }

        public virtual void addBoostingExpression(SearchExpression expression)
        {
            if (boostingExpressions == null)
            {
                boostingExpressions = new java.util.ArrayList();
            }

            boostingExpressions.add(expression);
        }

        internal virtual void addVisibleBoostingExpression(SearchExpression se)
        {
            if (visibleBoostingExpressions == null)
            {
                visibleBoostingExpressions = new java.util.ArrayList();
            }

            visibleBoostingExpressions.add(se);
        }

        public virtual void setResultLimit(int resultLimit)
        {
            this.resultLimit = resultLimit;
        }

        public virtual void setID(
            SearchID ID)
        {
            id = ID;
        }
    }
}
