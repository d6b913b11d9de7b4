/*
 * Turns formulas, fields, groups and sort fields into stable strings for CacheKey. A formula key
 * gathers the formula's text and the text of every formula it references, directly or indirectly,
 * into a sorted set, so the result does not depend on the order of references.
 */
using java.lang;
using java.util;
namespace cytanor.report.rowsource.cache
{
	public class CacheKeyBuilder : java.lang.Object
	{
		/// <summary>
		/// Skips a formula whose text is already in the set, which also stops the recursion when
		/// formulas reference each other in a cycle; two formulas with identical text count only
		/// once.
		/// </summary>
		private static void CollectFormulas(TreeSet treeSet, FormulaField formulaField)
		{
			if (!treeSet.contains(formulaField.getFormula()))
			{
				treeSet.add(formulaField.getFormula());
				ReferencedObject[] referencedObjects = formulaField.getReferencedObjects();
				int count = referencedObjects.Length;
				for (int i = 0; i < count; i++)
				{
					ReferencedObject referencedObject = referencedObjects[i];
					if (referencedObject is FormulaField)
					{
						CollectFormulas(treeSet, (FormulaField)referencedObject);
					}
				}
			}
		}

		/// <summary>
		/// Empty for a null or empty formula; otherwise each collected text appears in sorted order
		/// inside parentheses, e.g. texts "b" and "a" give "(a)(b)".
		/// </summary>
		public static string BuildFormulaKey(FormulaField formulaField)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (formulaField != null && !formulaField.isEmpty())
			{
				TreeSet treeSet = new TreeSet();
				CollectFormulas(treeSet, formulaField);
				Iterator iterator = treeSet.iterator();
				while (iterator.hasNext())
				{
					stringBuilder.append('(').append((string)iterator.next()).append(')');
				}
			}
			return stringBuilder.toString();
		}

		public static string DescribeField(Field field)
		{
			if (field is FormulaField)
			{
				return BuildFormulaKey((FormulaField)field);
			}
			if (field != null)
			{
				return field.getName();
			}
			return "null";
		}

		/// <summary>
		/// Empty when the group has no field; otherwise the field, the sort order, the parent field
		/// for hierarchical groups and whether the section is printed, run together with no
		/// separator.
		/// </summary>
		public static string DescribeGroup(IReportDataView tableGrouper, int level)
		{
			Group group = tableGrouper.getGroup(level);
			StringBuilder stringBuilder = new StringBuilder();
			if (group.getField() != null)
			{
				stringBuilder.append(DescribeField(group.getField()));
				int state = tableGrouper.GetSortOrder(level);
				stringBuilder.append(state);
				if (group.getHierarchicalGrouping())
				{
					stringBuilder.append(DescribeField(group.getParentField()));
				}
				stringBuilder.append(group.getSectionWillBePrinted());
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// The quote character separates the field text from the summary type.
		/// </summary>
		public static string DescribeSortField(IReportDataView tableGrouper, int i)
		{
			StringBuilder stringBuilder = new StringBuilder();
			SortField sortField = tableGrouper.getEngine().getFields().getSortField(i);
			stringBuilder.append(DescribeField(sortField));
			stringBuilder.append('"');
			stringBuilder.append(tableGrouper.GetSummaryType(i));
			return stringBuilder.toString();
		}
	}
}
