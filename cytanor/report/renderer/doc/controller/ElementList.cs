/*
 * Extends ArrayList with backward searches over rendered-page entries that treat column and
 * sub-report markers as boundaries, plus helpers that cut the list back from a position.
 */
using System;
using System.Runtime.Serialization;
using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class ElementList : ArrayList
	{
		internal ElementList()
		{
		}

		/// <summary>
		/// Scans from index - 1 down for an entry whose exact class is type, so subclasses never
		/// match. An EndColumn.instance entry jumps the scan back past the nearest earlier
		/// StartSubReportCommand. Any other StartSubReportCommand ends the search with -1. For
		/// example, in [A, StartSub, B, EndColumn], searching for A from 4 skips B and returns 0.
		/// </summary>
		internal virtual int IndexOfClassBefore(Class type, int index)
		{
			index += -1;
			while (true)
			{
				if (index < 0)
				{
					return -1;
				}
				IRenderedPageInfo element = (IRenderedPageInfo)get(index);
				if (java.lang.Object.instancehelper_getClass(element) == type)
				{
					return index;
				}
				if (element == EndColumn.instance)
				{
					index = IndexOfClassBefore(ikvm.@internal.ClassLiteral<StartSubReportCommand>.Value, index);
				}
				else if (java.lang.Object.instancehelper_getClass(element) == ikvm.@internal.ClassLiteral<StartSubReportCommand>.Value)
				{
					return -1;
				}
				index += -1;
			}
		}

		/// <summary>
		/// A hit at 1 in the tail from start 3 returns 4, and a miss stays negative.
		/// </summary>
		public virtual int IndexOfFrom(object obj, int start)
		{
			int index = subList(start, size()).indexOf(obj);
			if (index < 0)
			{
				return index;
			}
			return index + start;
		}

		internal virtual int LastIndexOfClass(Class type)
		{
			return IndexOfClassBefore(type, size());
		}

		/// <summary>
		/// Removes from the end down to index inclusive. A negative index, such as a missed
		/// lastIndexOf in RemoveElementAndAfter, changes nothing.
		/// </summary>
		internal virtual void RemoveFrom(int index)
		{
			if (index >= 0)
			{
				int i = size() - 1;
				while (i >= index)
				{
					remove(i);
					i += -1;
				}
			}
		}

		internal virtual bool IsLastElement(IRenderedPageInfo element)
		{
			return get(size() - 1) == element;
		}

		/// <summary>
		/// Scanning back from the end, whichever of the two classes appears first decides, and an
		/// EndColumn stops the scan with false.
		/// </summary>
		internal virtual bool IsOrderedBefore(Class first, Class second)
		{
			int i = size() - 1;
			while (i >= 0)
			{
				Class type = java.lang.Object.instancehelper_getClass((IRenderedPageInfo)get(i));
				if (type == first)
				{
					return true;
				}
				if (type == second)
				{
					return false;
				}
				if (type == ikvm.@internal.ClassLiteral<EndColumn>.Value)
				{
					return false;
				}
				i += -1;
			}
			return false;
		}

		internal virtual void RemoveElementAndAfter(IRenderedPageInfo element)
		{
			RemoveFrom(lastIndexOf(element));
		}

		protected ElementList(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
