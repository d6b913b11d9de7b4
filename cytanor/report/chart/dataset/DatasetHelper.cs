/*
 * Dispatches on the concrete type of a chart dataset to answer questions that each dataset family
 * answers differently: which groups it holds, which summary fields it exposes, how many group
 * levels it reports, and how to build it from XML. Families are tested in a fixed order (standard,
 * Gantt, stock, XY), and within a family the named subtypes are tested before the fallback.
 * ReadDataset uses CreateDataset to build an empty dataset from the element's type attribute, then
 * lets that dataset read its own child nodes. ReadSums scans child nodes and hands each summary
 * block to the chart XML reader.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using IKVM.Attributes;

namespace cytanor.report.chart.dataset
{
	[SourceFile("SourceFile")]
	public class DatasetHelper : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159, 116, 66, 99, 108, 105, 104, 104, 106, 106,
			110, 155, 141, 108, 105, 104, 104, 106, 106, 110,
			155, 141, 105, 105, 152, 138, 105, 105, 152, 168,
			100, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Group[] GetGroups(BaseDataset bd)
		{
			// Null means no family matched, while an empty array means a known family without
			// groups; the final check depends on keeping these two apart.
			Group[] array = null;
			if (bd is StandardDataset)
			{
				if (bd is TwoGroupsDataset)
				{
					TwoGroupsDataset twoGroupsDataset = (TwoGroupsDataset)bd;
					// The category group always goes to index 0 and the series group to index 1,
					// the same as in the Gantt branch below.
					array = new Group[2]
					{
					twoGroupsDataset.getCategoryGroup(),
					twoGroupsDataset.getSeriesGroup()
					};
				}
				else if (bd is OneGroupDataset)
				{
					array = new Group[1] { ((OneGroupDataset)bd).getCategoryGroup() };
				}
				else
				{
					// Any other standard dataset gets an empty array, so it is not reported as
					// unknown.
					array = new Group[0];
				}
			}
			else if (bd is GanttDataset)
			{
				if (bd is GanttTwoGroupsDataset)
				{
					GanttTwoGroupsDataset ganttTwoGroupsDataset = (GanttTwoGroupsDataset)bd;
					array = new Group[2]
					{
					ganttTwoGroupsDataset.getCategoryGroup(),
					ganttTwoGroupsDataset.getSeriesGroup()
					};
				}
				else if (bd is GanttOneGroupDataset)
				{
					array = new Group[1] { ((GanttOneGroupDataset)bd).getCategoryGroup() };
				}
				else
				{
					array = new Group[0];
				}
			}
			else if (bd is StockDataset)
			{
				if (bd is StockOneGroupDataset)
				{
					array = new Group[1] { ((StockOneGroupDataset)bd).getCategoryGroup() };
				}
				else
				{
					array = new Group[0];
				}
			}
			else if (bd is XYDataset)
			{
				if (bd is XYOneGroupDataset)
				{
					array = new Group[1] { ((XYOneGroupDataset)bd).getCategoryGroup() };
				}
				else
				{
					array = new Group[0];
				}
			}

			// Reached when bd is in none of the four families, including when bd is null, because
			// every type test is false for null.
			if (array == null)
			{
				string message = "Get groups from dataset: unknown dataset.";
				throw new IllegalStateException(message);
			}
			return array;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 98, 99, 108, 105, 104, 109, 104, 43,
			167, 113, 155, 105, 104, 105, 138, 136, 106, 106,
			105, 138, 113, 105, 115, 104, 107, 141, 104, 107,
			107, 107, 171, 113, 105, 106, 104, 107, 141, 104,
			107, 107, 171, 100, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SummaryField[] GetSums(BaseDataset bd)
		{
			// Null marks an unmatched dataset here too, and it triggers the exception at the end.
			SummaryField[] array = null;
			if (bd is StandardDataset)
			{
				// ForAllRecordsDataset is tested before TwoGroupsDataset. OneGroupDataset extends
				// ForAllRecordsDataset, so it takes this branch and returns all its data fields. A
				// standard dataset matching neither branch leaves the array null and throws.
				if (bd is ForAllRecordsDataset)
				{
					ForAllRecordsDataset forAllRecordsDataset = (ForAllRecordsDataset)bd;
					// The array is sized by the data field count, so a dataset with no data fields
					// yields an empty, non-null array.
					array = new SummaryField[forAllRecordsDataset.getDataFieldsCount()];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = forAllRecordsDataset.getDataField(i);
					}
				}
				else if (bd is TwoGroupsDataset)
				{
					array = new SummaryField[1] { ((TwoGroupsDataset)bd).getDataField() };
				}
			}
			else if (bd is GanttDataset)
			{
				GanttDataset ganttDataset = (GanttDataset)bd;
				// Start and end always fill slots 0 and 1; a third slot exists only when a
				// progress field is set.
				array = ((ganttDataset.getProgressField() != null) ? new SummaryField[3] : new SummaryField[2]);
				array[0] = ganttDataset.getStartField();
				array[1] = ganttDataset.getEndField();
				if (ganttDataset.getProgressField() != null)
				{
					array[2] = ganttDataset.getProgressField();
				}
			}
			else if (bd is StockDataset)
			{
				StockDataset stockDataset = (StockDataset)bd;
				// Open and close are added only as a pair. If only one of them is set, the result
				// is just [low, high], with length 2.
				if (stockDataset.getOpenField() == null || stockDataset.getCloseField() == null)
				{
					array = new SummaryField[2];
					array[0] = stockDataset.getLowField();
					array[1] = stockDataset.getHighField();
				}
				else
				{
					array = new SummaryField[4];
					array[0] = stockDataset.getLowField();
					array[1] = stockDataset.getHighField();
					array[2] = stockDataset.getOpenField();
					array[3] = stockDataset.getCloseField();
				}
			}
			else if (bd is XYDataset)
			{
				XYDataset xYDataset = (XYDataset)bd;
				// X and Y always come first; the size field, when set, is appended as a third
				// entry.
				if (xYDataset.getSizeField() == null)
				{
					array = new SummaryField[2];
					array[0] = xYDataset.getXField();
					array[1] = xYDataset.getYField();
				}
				else
				{
					array = new SummaryField[3];
					array[0] = xYDataset.getXField();
					array[1] = xYDataset.getYField();
					array[2] = xYDataset.getSizeField();
				}
			}

			if (array == null)
			{
				string message = "Get sums from dataset: unknown dataset.";
				throw new IllegalStateException(message);
			}
			return array;
		}

		[LineNumberTable(new byte[]
		{
			159, 79, 98, 108, 111, 110, 115, 105, 227, 59,
			231, 73
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReadSums(NodeList nl, BaseDataset bd, Chart2 c)
		{
			// Every element child named exactly "Sums" is read, not just the first; text and
			// comment nodes are skipped.
			for (int i = 0; i < nl.getLength(); i++)
			{
				if (nl.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element = (org.w3c.dom.Element)nl.item(i);
					if (java.lang.String.instancehelper_equals(element.getNodeName(), "Sums"))
					{
						ChartXmlReader.ReadSummaryFields(element, bd, c);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 162, 110, 138, 110, 138, 110, 138, 110,
			138, 110, 138, 110, 138, 110, 138, 110, 138, 110,
			138, 110, 138, 110, 138, 110, 138, 110, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BaseDataset CreateDataset(string str, Chart2 c)
		{
			// Maps an exact, case-sensitive type name to a new, empty dataset bound to chart c;
			// its content is filled in later by LoadFromNodes.
			if (java.lang.String.instancehelper_equals(str, "ForAllRecordsDataset"))
			{
				return new ForAllRecordsDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "ForEachRecordDataset"))
			{
				return new ForEachRecordDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "OneGroupDataset"))
			{
				return new OneGroupDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "TwoGroupsDataset"))
			{
				return new TwoGroupsDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "GanttForEachRecordDataset"))
			{
				return new GanttForEachRecordDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "GanttOneGroupDataset"))
			{
				return new GanttOneGroupDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "GanttTwoGroupsDataset"))
			{
				return new GanttTwoGroupsDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "StockForAllRecordsDataset"))
			{
				return new StockForAllRecordsDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "StockForEachRecordDataset"))
			{
				return new StockForEachRecordDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "StockOneGroupDataset"))
			{
				return new StockOneGroupDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "XYForAllRecordsDataset"))
			{
				return new XYForAllRecordsDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "XYForEachRecordDataset"))
			{
				return new XYForEachRecordDataset(c);
			}
			if (java.lang.String.instancehelper_equals(str, "XYOneGroupDataset"))
			{
				return new XYOneGroupDataset(c);
			}
			// Any unrecognised name, including null, ends here.
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 66, 99, 109, 106, 105, 104, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BaseDataset ReadDataset(org.w3c.dom.Element e, Chart2 c)
		{
			BaseDataset baseDataset = null;
			// A DOM getAttribute call returns an empty string when the attribute is absent. In
			// that case nothing is created, no children are read, and null is returned.
			string attribute = e.getAttribute("type");
			if (java.lang.String.instancehelper_length(attribute) > 0L)
			{
				baseDataset = DatasetHelper.CreateDataset(attribute, c);
				// The dataset is constructed first so that it already holds its chart when it
				// reads its child elements.
				NodeList childNodes = ((org.w3c.dom.Node)e).getChildNodes();
				((AbstractDataset)baseDataset).LoadFromNodes(childNodes);
			}
			return baseDataset;
		}

		/// <summary>
		/// Delegates saving to the dataset's own saveProperties at indent level i; bd must be an
		/// AbstractDataset for the cast to succeed.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 131, 98, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveProperties(BaseDataset bd, PrintWriter pw, int i)
		{
			((AbstractDataset)bd).saveProperties(pw, i);
		}

		/// <summary>
		/// Counts group levels differently from GetGroups: a OneGroupDataset yields a one-element
		/// array from GetGroups but a count of 2 here, and a for-each-record dataset counts 1 while
		/// having no groups.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 88, 130, 105, 113, 99, 108, 131, 105, 113,
			131, 131, 105, 105, 99, 105, 131, 105, 105, 99,
			105, 163
		})]
		public static int GetGroupCount(BaseDataset bd)
		{
			if (bd is StandardDataset)
			{
				if (bd is OneGroupDataset || bd is TwoGroupsDataset)
				{
					return 2;
				}
				if (bd is ForEachRecordDataset)
				{
					return 1;
				}
			}
			else if (bd is GanttDataset)
			{
				if (bd is GanttTwoGroupsDataset || bd is GanttOneGroupDataset)
				{
					return 2;
				}
				// Every Gantt dataset without groups counts 1, including ones that are not
				// for-each-record kinds.
				return 1;
			}
			else if (bd is StockDataset)
			{
				if (bd is StockOneGroupDataset)
				{
					return 2;
				}
				if (bd is StockForEachRecordDataset)
				{
					return 1;
				}
			}
			else if (bd is XYDataset)
			{
				if (bd is XYOneGroupDataset)
				{
					return 2;
				}
				if (bd is XYForEachRecordDataset)
				{
					return 1;
				}
			}
			// Reached for non-family datasets and for standard, stock or XY subtypes that no
			// branch names, for example a plain ForAllRecordsDataset.
			return 0;
		}
	}
}
