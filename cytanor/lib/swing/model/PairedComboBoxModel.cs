/*
 * Two Swing models. PairedComboBoxModel lists display items and keeps a parallel int array of
 * codes, so position i maps to codes[i], and lookups by code scan that array.
 * ProtectableListSelectionModel is a list selection model whose overridden mutators do nothing
 * while write protection is on, which keeps the selection fixed until protection is turned off.
 */
using java.lang;
using javax.swing;
using System;

namespace cytanor.lib.swing.model
{

    [Serializable]
    public class PairedComboBoxModel : DefaultComboBoxModel
    {

        /// <summary>
        /// codes[i] belongs to the element at index i. It is filled only in the constructors, so
        /// elements added or removed later through inherited methods have no matching entry.
        /// </summary>
        private int[] codes;

        public PairedComboBoxModel(object[] items, int[] codelist)
        {
            // Both arrays must be the same length. The codes are copied, so later changes to
            // codelist don't reach the model.
            if (items.Length != codelist.Length)
                throw new IllegalArgumentException();
            this.codes = new int[codelist.Length];
            Array.Copy(codelist, 0, this.codes, 0, codelist.Length);
            for (int index = 0; index < codelist.Length; ++index)
                this.addElement(items[index]);
        }

        public PairedComboBoxModel(object[] values)
        {
            // values alternates item and code: {"A", 10, "B", 20} gives items A and B with codes
            // [10, 20]. Every odd slot must hold an Integer, and an odd length is rejected.
            if (values.Length % 2 != 0)
                throw new IllegalArgumentException();
            this.codes = new int[values.Length / 2];
            for (int index = 0; index < values.Length; index += 2)
            {
                this.addElement(values[index + 0]);
                this.codes[index / 2] = ((Integer)values[index + 1]).intValue();
            }
        }

        public virtual int getIndex(int code)
        {
            // A linear scan returns the first position whose code matches, so with duplicate codes
            // the later entries are never found. It returns -1 if nothing matches.
            for (int index = 0; index < this.codes.Length; ++index)
            {
                if (this.codes[index] == code)
                    return index;
            }
            return -1;
        }

        public virtual string getTextualByIndex(int idx)
        {
            return java.lang.String.valueOf(this.getElementAt(idx));
        }

        public virtual int getCode(int idx)
        {
            // An index outside 0 to codes.Length-1, including -1 from getIndex, throws
            // IllegalArgumentException.
            if (idx < 0 || idx >= this.codes.Length)
                throw new IllegalArgumentException();
            return this.codes[idx];
        }

        public virtual string getTextualByCode(int code)
        {
            int index = this.getIndex(code);
            // An unknown code gives an empty string rather than a lookup at index -1.
            return index == -1 ? "" : this.getTextualByIndex(index);
        }
    }

    [Serializable]
    public class ProtectableListSelectionModel : DefaultListSelectionModel
    {
        private bool writeProtected;

        public ProtectableListSelectionModel()
        {
            this.writeProtected = false;
        }

        public virtual bool isWriteProtectionEnabled() => this.writeProtected;
        public virtual void setWriteProtectionEnabled(bool enable) => this.writeProtected = enable;

        public override void clearSelection()
        {
            if (!this.writeProtected)
                base.clearSelection();
            else
                return;
        }

        public override void addSelectionInterval(int index0, int index1)
        {
            if (!this.writeProtected)
                base.addSelectionInterval(index0, index1);
            else
                return;
        }

        /// <summary>
        /// While protected, rows inserted into or removed from the list are ignored as well, so the
        /// selected indices don't shift with the rows.
        /// </summary>
        public override void insertIndexInterval(int index, int length, bool before)
        {
            if (!this.writeProtected)
                base.insertIndexInterval(index, length, before ? true : false);
            else
                return;
        }

        public override void removeIndexInterval(int index0, int index1)
        {
            if (!this.writeProtected)
                base.removeIndexInterval(index0, index1);
            else
                return;
        }

        public override void removeSelectionInterval(int index0, int index1)
        {
            if (!this.writeProtected)
                base.removeSelectionInterval(index0, index1);
            else
                return;
        }

        public override void setAnchorSelectionIndex(int anchorIndex)
        {
            if (!this.writeProtected)
                base.setAnchorSelectionIndex(anchorIndex);
            else
                return;
        }

        public override void setLeadSelectionIndex(int leadIndex)
        {
            if (!this.writeProtected)
                base.setLeadSelectionIndex(leadIndex);
            else
                return;
        }

        public override void setSelectionInterval(int index0, int index1)
        {
            if (!this.writeProtected)
                base.setSelectionInterval(index0, index1);
            else
                return;
        }

        public override void setSelectionMode(int selectionMode)
        {
            if (!this.writeProtected)
                base.setSelectionMode(selectionMode);
            else
                return;
        }
    }
}
