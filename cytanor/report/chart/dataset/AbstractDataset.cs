using java.io;
using org.w3c.dom;

namespace cytanor.report.chart.dataset
{
	/// <summary>
	/// Base of the chart datasets: the chart XML form of a dataset is a "Dataset" element whose
	/// type attribute is getName(), holding its summary fields ("Sums") and its groups ("Groups").
	/// Subclasses name themselves, read their child elements and write their groups.
	/// </summary>
	[System.Serializable]
	public abstract class AbstractDataset : java.lang.Object, java.io.Serializable.__Interface
	{
		protected AbstractDataset()
		{
		}

		protected AbstractDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		/// <summary>The dataset's type name, written as the type attribute and read by DatasetHelper.CreateDataset.</summary>
		protected internal abstract string getName();

		/// <summary>Reads the child elements of the dataset's element.</summary>
		internal abstract void LoadFromNodes(NodeList nl);

		/// <summary>
		/// The report objects the dataset refers to (its summary fields that are set); datasets
		/// with groups add their groups.
		/// </summary>
		public virtual java.util.List getReferencedObject()
		{
			java.util.ArrayList list = new java.util.ArrayList();
			java.util.List fields = ((BaseDataset)this).getDataFields();
			for (int i = 0; i < fields.size(); i++)
			{
				if (fields.get(i) != null)
				{
					list.add(fields.get(i));
				}
			}
			return list;
		}

		/// <summary>Writes the dataset's "Groups" section; datasets without groups write none.</summary>
		protected internal virtual void SaveGroups(PrintWriter pw, int depth)
		{
		}

		/// <summary>Writes the whole "Dataset" element: the type, the summary fields, then the groups.</summary>
		protected internal virtual void saveProperties(PrintWriter pw, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			java.lang.StringBuilder attributes = new java.lang.StringBuilder();
			ChartXmlWriter.AppendAttribute(attributes, "type", getName());
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Dataset", attributes, false);
			WriteSums(pw, depth + 1);
			WriteGroups(pw, depth + 1);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Dataset", null, true);
		}

		/// <summary>Writes the "Sums" section: one Field element per summary field that is set.</summary>
		protected internal virtual void WriteSums(PrintWriter pw, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Sums", null, false);
			java.util.List fields = ((BaseDataset)this).getDataFields();
			for (int i = 0; i < fields.size(); i++)
			{
				ChartXmlReader.WriteField(pw, depth + 1, (Field)fields.get(i));
			}
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Sums", null, true);
		}

		/// <summary>Writes the groups (see SaveGroups).</summary>
		protected internal virtual void WriteGroups(PrintWriter pw, int depth)
		{
			SaveGroups(pw, depth);
		}
	}
}
