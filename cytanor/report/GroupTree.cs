/*
 * Keeps a fixed-size array of GroupNode2 records that is filled strictly in order. SetNode must
 * first place a node object in each slot. StartGroup then fills the node at the current write
 * position and advances that position. FinishGroup later adds column data to a node that has been
 * started. Truncate moves the write position back and marks each dropped node by setting
 * leftmostRow to -1, the same marker IsInvalid and FinishGroup test for.
 */
using java.lang;
namespace cytanor.report
{
    public class GroupTree : java.lang.Object
    {
        internal virtual GroupNode2 GetNode(int index)
        {
            // CheckBounds throws if the index is at or past the array length.
            CheckBounds(index, "get");
            return nodes[index];
        }
        
        internal virtual void Truncate(int size)
        {
            // Only shrinking or keeping the size is allowed. For example, with writePosition 4 and
            // size 2, nodes 2 and 3 are reset and writePosition becomes 2.
            if (size > writePosition)
            {
                StringBuilder sb = new StringBuilder().append("Wrong valid size in group tree: ").append(size).append(", expected: <=");
                throw new IllegalStateException(sb.append(writePosition).toString());
            }
            
            int i;
            for (i = size; i < writePosition && i < nodes.Length; i++)
            {
                GroupNode2 node = nodes[i];
                node.leftmostRow = -1;
            }
            
            writePosition = size;
        }
        
        internal virtual bool IsInvalid(int index)
        {
            CheckBounds(index, "isInvalid");
            GroupNode2 node = nodes[index];
            return node.leftmostRow == -1;
        }
        
        internal virtual void StartGroup(int index, int key, int row, int position)
        {
            CheckBounds(index, "start");
            // Groups must start in sequence: the index must equal writePosition, so a slot cannot
            // be skipped or started twice without a Truncate.
            if (index != writePosition)
            {
                StringBuilder sb = new StringBuilder().append("Wrong write position in group tree: ").append(index).append(", expected: ");
                throw new IllegalStateException(sb.append(writePosition).toString());
            }
            
            GroupNode2 node = nodes[index];
            node.leftmostRowKey = key;
            node.leftmostRow = row;
            node.leftmostColumnKey = key;
            // The column stays -1 and the column key mirrors the row key until FinishGroup
            // supplies the real values.
            node.leftmostColumn = -1;
            node.SetPosition(position);
            writePosition++;
        }
        
        public virtual int getLength()
        {
            return nodes.Length;
        }
        
        internal virtual void FinishGroup(int index, int columnKey, int column)
        {
            CheckBounds(index, "finish");
            GroupNode2 node = nodes[index];
            if (node.leftmostRow == -1)
            {
                StringBuilder sb = new StringBuilder().append("Finish before start in group tree: ").append(index).append(", next start: ");
                throw new IllegalStateException(sb.append(writePosition).toString());
            }
            
            node.leftmostColumnKey = columnKey;
            node.leftmostColumn = column;
            // The position moves to the finishing column only when the finishing key matches the
            // key given at start.
            if (columnKey == node.leftmostRowKey)
            {
                node.SetPosition(column);
            }
        }
        
        internal virtual int GetWritePosition()
        {
            return writePosition;
        }
        
        private GroupTree(int size)
        {
            nodes = new GroupNode2[size];
            flag = true;
        }
        
        private void CheckBounds(int index, string action)
        {
            // The message names the action, so index 5 on a tree of length 5 during "get" reads
            // "tree out of bounds: 5/5 get".
            if (index >= nodes.Length)
            {
                StringBuilder sb = new StringBuilder().append("[GroupTree] tree out of bounds: ").append(index).append("/");
                throw new ArrayIndexOutOfBoundsException(sb.append(nodes.Length).append(" ").append(action).toString());
            }
        }
        
        internal static GroupTree Create(int size, bool flag)
        {
            int num = flag ? 1 : 0;
            // The initializer replaces the constructor's default of true with the caller's flag.
            return new GroupTree(size) { flag = num != 0 };
        }
        
        internal virtual void SetNode(int index, GroupNode2 node)
        {
            CheckBounds(index, "set");
            nodes[index] = node;
            // The node records its own slot index.
            node.SetOffset(index);
        }
        
        private GroupNode2[] nodes;
        private bool flag;
        private int writePosition;
    }
}
