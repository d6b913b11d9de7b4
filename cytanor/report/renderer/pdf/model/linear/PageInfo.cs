/*
 * Tracks one page of the linearized layout: its PageObject, the objects it references, those
 * objects split into private and shared, its offset and length, and the shared objects' indices in
 * a SharedHintTable. Calls must go CollectObjects, then SplitSharedObjects, then
 * ComputeSharedIndices, because each reads the collection built by the one before.
 */
using System;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class PageInfo : global::java.lang.Object
	{
		private PageObject page;

		private global::java.util.Set objects;

		private global::java.util.Collection privateObjects;

		private global::java.util.Collection sharedObjects;

		private int length;

		private global::java.util.Collection sharedIndices;

		private int offset;

		public PageInfo(PageObject page)
		{
			sharedIndices = new global::java.util.LinkedList();
			this.page = page;
		}

		public virtual void CollectObjects()
		{
			// A HashSet, so an object the page references more than once is held once.
			objects = new global::java.util.HashSet();
			page.CollectReferences(objects);
		}

		public virtual PageObject GetPage()
		{
			return page;
		}

		public virtual global::java.util.Set GetObjects()
		{
			return objects;
		}

		public virtual global::java.util.Collection GetPrivateObjects()
		{
			return privateObjects;
		}

		public virtual global::java.util.Collection GetSharedObjects()
		{
			return sharedObjects;
		}

		public virtual bool IsFirstPage()
		{
			return page.GetOrderIndex() == 1;
		}

		public virtual void SplitSharedObjects(global::java.util.Set sharedSet)
		{
			privateObjects = new global::java.util.ArrayList();
			sharedObjects = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = objects.iterator();
			while (iterator.hasNext())
			{
				PdfObject obj = (PdfObject)iterator.next();
				(!sharedSet.contains(obj) ? privateObjects : sharedObjects).add(obj);
			}
		}

		public virtual void SetLength(int i)
		{
			length = i;
		}

		public virtual void SetOffset(int i)
		{
			offset = i;
		}

		public virtual void ComputeSharedIndices(SharedHintTable table)
		{
			// Order index 1 marks the first page, whose objects SharedHintTable already indexes in
			// its first-page section; the page keeps the empty list from the constructor.
			if (page.GetOrderIndex() == 1)
			{
				return;
			}
			// A HashSet merges duplicate indices, and the resulting list follows the set's order
			// rather than sharedObjects'.
			global::java.util.HashSet indices = new global::java.util.HashSet();
			global::java.util.Iterator iterator = sharedObjects.iterator();
			while (iterator.hasNext())
			{
				PdfObject obj = (PdfObject)iterator.next();
				int index = table.GetIndex(obj);
				if (index != -1)
				{
					indices.add(global::java.lang.Integer.valueOf(index));
				}
			}
			sharedIndices = new global::java.util.ArrayList(indices);
		}

		public virtual global::java.util.Collection GetSharedIndices()
		{
			return sharedIndices;
		}

		public virtual int getLength()
		{
			return length;
		}

		public virtual int GetOffset()
		{
			return offset;
		}
	}
}
