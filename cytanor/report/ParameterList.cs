/*
 * Keeps an ordered list of parameter entries together with running counts of inputs, outputs and
 * columns and a flag for a returned cursor. AddEntry updates all of these by classifying each new
 * entry by its kind code. The nested ParameterEntry holds one entry's name, kind, data type, scale
 * and cursor flag, and entries are copied one by one when a list is loaded from another or cloned.
 * Entries are read back by index through elementAt and paramCount, while clear and load reset or
 * replace the counters and the entries together.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
    [SourceFile("SourceFile")]
    [Serializable]
    [Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
    public sealed partial class ParameterList : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        private int inputCount;

        private int columnCount;

        private int outputCount;

        private bool returnCursor;

        // Entries are kept in insertion order; the field is final, so clear and load empty and
        // refill this same list rather than replace it.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/ArrayList<Lcom/solrivik/report/ParameterList$a;>;")]
        private global::java.util.ArrayList entries;

        [LineNumberTable(new byte[]
		{
			159, 95, 65, 68, 110, 159, 8, 137, 145, 143, 110, 134, 111, 137, 145, 
			143, 110, 131, 111, 111, 110, 163, 105, 234, 71
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddEntry(string name, int kind, int dataType, int scale, bool returnsCursor)
        {
            // The null ConstructorTag argument only selects the constructor overload that the
            // outer class can reach.
            cytanor.report.ParameterList.ParameterEntry entry = new cytanor.report.ParameterList.ParameterEntry(name, kind, dataType, scale, returnsCursor, null);
            // The kind code picks which counters move; kinds other than 1, 2, 4 and 5 fall through
            // the switch with no count and no stored entry.
            switch (ParameterList.ParameterEntry.KindOf(entry))
            {
                case 1:
                    // Branches on the entry's returnsCursor flag, which IsOutputOf returns; with
                    // the flag set a kind 1 entry counts as an output, otherwise as an input.
                    if (ParameterList.ParameterEntry.IsOutputOf(entry))
                    {
                        outputCount++;
                    }
                    else
                    {
                        inputCount++;
                    }

                    entries.add(entry);
                    break;
                // Kind 2 always adds a column and then one output or one input by the same flag;
                // for example, a first call with kind 2 and the flag false leaves columnCount 1
                // and inputCount 1.
                case 2:
                    columnCount++;
                    if (ParameterList.ParameterEntry.IsOutputOf(entry))
                    {
                        outputCount++;
                        entries.add(entry);
                        break;
                    }

                    inputCount++;
                    entries.add(entry);
                    break;
                // Kind 4 counts as both an output and a column whatever the flag says.
                case 4:
                    outputCount++;
                    columnCount++;
                    entries.add(entry);
                    break;
                // Kind 5 is never stored in entries, so paramCount does not change; it can only
                // set returnCursor, and a later kind 5 with the flag false does not clear it.
                case 5:
                    if (ParameterList.ParameterEntry.IsOutputOf(entry))
                    {
                        returnCursor = true;
                    }

                    break;
            }
        }

        [LineNumberTable(new byte[] { 159, 81, 130, 104, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void clear()
        {
                // All counters, the cursor flag and the entries are reset here.
                inputCount = 0;
                outputCount = 0;
                columnCount = 0;
                returnCursor = false;
                entries.clear();
            return;
        }

        [LineNumberTable(new byte[] { 159, 73, 130, 103, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterList clone()
        {
            // A fresh list is filled by load, so the clone holds new entry objects and later
            // changes to it leave this list untouched.
            cytanor.report.ParameterList u = new global::cytanor.report.ParameterList();
            u.load(this);
            return u;
        }

        [LineNumberTable(new byte[] { 159, 139, 130, 233, 160, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterList()
        {
            entries = new global::java.util.ArrayList();
        }

        [LineNumberTable(153)]
        public int getInputCount()
        {
            return inputCount;
        }

        [LineNumberTable(new byte[] { 159, 109, 130, 100, 130, 109, 109, 109, 109, 108, 108, 110, 14, 199 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void load(cytanor.report.ParameterList parameters)
        {
            // A null source leaves this list unchanged rather than clearing it.
            if (parameters == null)
            {
                return;
            }

            outputCount = parameters.outputCount;
            inputCount = parameters.inputCount;
            columnCount = parameters.columnCount;
            returnCursor = parameters.returnCursor;
            // Counters are taken from the source as stored, not recounted from its entries.
            entries.clear();
            for (int i = 0; i < parameters.paramCount(); i++)
            {
                // Each entry goes through Copy, so the two lists share no entry objects.
                entries.add(parameters.elementAt(i).Copy());
            }
        }

        [LineNumberTable(new byte[] { 159, 76, 98, 103, 108, 111, 10, 199 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string paramString()
        {
            java.lang.StringBuilder u = new global::java.lang.StringBuilder();
            // Writes one line per entry in list order, each ended by a newline; an empty list
            // gives an empty string.
            for (int i = 0; i < paramCount(); i++)
            {
                u.append(elementAt(i));
                u.append('\n');
            }
            return u.toString();
        }
        [LineNumberTable(257)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterList.ParameterEntry elementAt(int i)
        {
            // The index must be from 0 to paramCount() - 1; the ArrayList get throws
            // IndexOutOfBoundsException otherwise.
            return (global::cytanor.report.ParameterList.ParameterEntry)entries.get(i);
        }

        [LineNumberTable(231)]
        public bool hasReturnCursor()
        {
            return returnCursor;
        }

        [LineNumberTable(239)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int paramCount()
        {
            // After AddEntry calls starting from an empty list, this equals inputCount plus
            // outputCount, because each stored kind (1, 2 or 4) adds exactly one of those two.
            return entries.size();
        }

        [LineNumberTable(13)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [Throws(new string[] { "java.lang.CloneNotSupportedException" })]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object CloneAsObject()
        {
            // Object-typed clone entry point that returns the same deep copy as clone().
            return clone();
        }

        [Serializable]
        [Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
        public partial class ParameterEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface, global::System.Runtime.Serialization.ISerializable
        {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private string name;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private int kind;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private int dataType;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private int scale;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool returnsCursor;

            // The constructor derives both mode flags from kind: kind 2 sets outputMode and
            // inputMode, kind 4 sets only outputMode, and kind 1 sets only inputMode.
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool outputMode;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool inputMode;

            [LineNumberTable(77)]
            public virtual string GetName()
            {
                return this.name;
            }

            [LineNumberTable(61)]
            public virtual int getDataType()
            {
                return this.dataType;
            }

            [LineNumberTable(69)]
            public virtual int getScale()
            {
                return this.scale;
            }

            [LineNumberTable(53)]
            public virtual int GetKind()
            {
                return this.kind;
            }

            // Static accessors through which the outer class reads an entry's private kind and
            // cursor flag.
            [LineNumberTable(19)]
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static int KindOf(cytanor.report.ParameterList.ParameterEntry pl)
            {
                return pl.kind;
            }

            [LineNumberTable(19)]
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static bool IsOutputOf(cytanor.report.ParameterList.ParameterEntry pl)
            {
                return pl.returnsCursor;
            }

            [LineNumberTable(117)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual cytanor.report.ParameterList.ParameterEntry Copy()
            {
                // Rebuilds the entry from its stored constructor arguments; the mode flags are
                // derived again from kind, so they come out the same.
                return new global::cytanor.report.ParameterList.ParameterEntry(this.name, this.kind, this.dataType, this.scale, this.returnsCursor);
            }

            /// <summary>The outer class's way in to the private constructor; the tag only selects this overload.</summary>
            internal ParameterEntry(string name, int kind, int dataType, int scale, bool returnsCursor, global::cytanor.report.ParameterList.ConstructorTag tag)
                : this(name, kind, dataType, scale, returnsCursor)
            {
            }

            [LineNumberTable(new byte[] { 159, 133, 65, 68, 105, 104, 104, 104, 105, 104, 147, 147 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private ParameterEntry(string name, int kind, int dataType, int scale, bool returnsCursor)
            {
                this.name = name;
                this.kind = kind;
                this.dataType = dataType;
                this.scale = scale;
                this.returnsCursor = returnsCursor;
                // For example, kind 2 makes both flags true, while kind 5 leaves both false.
                this.outputMode = kind == 4 || kind == 2;
                this.inputMode = kind == 1 || kind == 2;
            }

            [LineNumberTable(19)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
            [Throws(new string[] { "java.lang.CloneNotSupportedException" })]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override object clone()
            {
                // The Java-style clone returns Copy, a new entry with equal fields.
                return Copy();
            }

            [HideFromJava]
            [SecurityCritical]
            protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            {
                // Serialization is handed to the IKVM runtime's Java serialization support, which
                // writes the object's fields into the SerializationInfo; the protected constructor
                // below reads them back.
                ikvm.@internal.Serialization.writeObject(this, info);
            }

            void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            {
                this.GetObjectData(info, context);
            }

            [HideFromJava]
            protected ParameterEntry(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            {
                ikvm.@internal.Serialization.readObject(this, info);
            }
        }

        [SpecialName]
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [EnclosingMethod(null, null, null)]
        [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
        internal class ConstructorTag : global::java.lang.Object
        {
            /// <summary>
            /// ConstructorTag carries no state; only its type matters, and AddEntry passes null for
            /// it.
            /// </summary>
            internal ConstructorTag()
            {
            }
        }

        [HideFromJava]
        [SecurityCritical]
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // The list's fields, including the entries, go through the same writer that each entry
            // uses.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        [HideFromJava]
        protected ParameterList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Restores the fields from the SerializationInfo instead of running the public
            // constructor, so the entries come from the stream.
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
