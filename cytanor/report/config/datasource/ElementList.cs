/*
 * Holds ConfigNode children in insertion order; GetElement casts by index, so valid indices run
 * from zero to Count() minus one.
 */
namespace cytanor.report.config.datasource
{
	public class ElementList : java.lang.Object
	{
		internal java.util.ArrayList elements;

		public ElementList()
		{
			elements = new java.util.ArrayList();
		}

		public virtual void Add(ConfigNode node)
		{
			elements.add(node);
		}

		public virtual ConfigNode GetElement(int index)
		{
			return (ConfigNode) elements.get(index);
		}

		public virtual java.util.Iterator iterator()
		{
			return elements.iterator();
		}

		public virtual int Count()
		{
			return elements.size();
		}
	}
}
