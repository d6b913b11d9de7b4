/*
 * Object side of the link with ReferenceHolder, tracking the holders that refer to it.
 */
namespace cytanor.report
{
	public interface ReferencedObject
	{
		void addReferenceHolder(ReferenceHolder holder);

		void removeReferenceHolder(ReferenceHolder holder);

		int getReferenceHolderCount();

		ReferenceHolder[] getReferenceHolders();

		int getRealReferenceCount();
	}
}
