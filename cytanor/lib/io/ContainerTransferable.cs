/*
 * Merges several Transferable objects into one by keeping two parallel lists: one holds each
 * flavor offered, and the other holds the source that offered it at the same index. Lookups scan
 * flavors in insertion order, so when two sources offer an equal flavor, the one added first wins.
 */
namespace cytanor.lib.io
{
	public class ContainerTransferable : global::java.lang.Object, global::java.awt.datatransfer.Transferable
	{
		public ContainerTransferable()
		{
			flavors = new global::java.util.Vector();
			objects = new global::java.util.Vector();
		}
		
		private global::java.util.Vector flavors;
		
		private global::java.util.Vector objects;
		
		public virtual void  addTransferable(global::java.awt.datatransfer.Transferable transferable)
		{
			global::java.awt.datatransfer.DataFlavor[] arr = transferable.getTransferDataFlavors();
			// A source with n flavors is added n times to objects, so both lists stay the same
			// length.
			for (int i = 0; i < arr.Length; i++)
			{
				flavors.add(arr[i]);
				objects.add(transferable);
			}
		}
		
		public virtual object  getTransferData(global::java.awt.datatransfer.DataFlavor flavor)
		{
			for (int i = 0; i < flavors.size(); i++)
			{
				if (flavor.equals((global::java.awt.datatransfer.DataFlavor) flavors.get(i)))
				{
					global::java.awt.datatransfer.Transferable t = (global::java.awt.datatransfer.Transferable) objects.get(i);
					return t.getTransferData(flavor);
				}
			}
			// No stored flavor equals the requested one, so the standard unsupported-flavor
			// exception is thrown.
			global::java.awt.datatransfer.DataFlavor dataFlavor = flavor;
			throw new global::java.awt.datatransfer.UnsupportedFlavorException(dataFlavor);
		}
		
		public virtual global::java.awt.datatransfer.DataFlavor[] getTransferDataFlavors()
		{
			global::java.awt.datatransfer.DataFlavor[] dataFlavors = new global::java.awt.datatransfer.DataFlavor[flavors.size()];
			flavors.toArray(dataFlavors);
			return dataFlavors;
		}
		
		public virtual bool  isDataFlavorSupported(global::java.awt.datatransfer.DataFlavor flavor)
		{
			for (int i = 0; i < flavors.size(); i++)
			{
				if (flavor.equals((global::java.awt.datatransfer.DataFlavor) flavors.get(i)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
