/*
 * Holder side of a two-way link with ReferencedObject. It adds, removes and lists referenced
 * objects, and reports both a plain count and a real count.
 */
namespace cytanor.report
{
	public interface ReferenceHolder
	{
		void addReferencedObject(ReferencedObject referencedObject);

		void removeReferencedObject(ReferencedObject referencedObject);

		int getReferencedObjectCount();

		ReferencedObject[] getReferencedObjects();

		void setReferences();

		void resetReferences();

		int getRealReferencedObjectCount();
	}
}
