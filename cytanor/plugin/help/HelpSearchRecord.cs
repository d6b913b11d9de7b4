/*
 * Pairs a help page title with its key as one search hit, and supports Java and .NET serialization
 * as well as sorting. Ordering looks only at the title, while equality and hashing use both key
 * and title. So two records with the same title but different keys compare as 0 yet are not equal,
 * and a sorted set would keep only one of them.
 */
using System;

namespace cytanor.plugin.help
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Ljava/io/Serializable;Ljava/lang/Comparable<Lcom/solrivik/plugin/help/HelpSearchRecord;>;")]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::cytanor.annotations.JsonDataAttribute(new object[] {
        (byte)64, 
        "Lcom/solrivik/annotations/JsonData;"
    })]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "java.io.Serializable",
        "java.lang.Comparable"
    })]
    public class HelpSearchRecord : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Comparable, global::System.Runtime.Serialization.ISerializable
    {
        // Fixed stream identifier, so serialized records stay readable as long as it is unchanged.
        private const long serialVersionUID = -8326858701077307884L;

        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })]
        private string pageTitle;

        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })]
        private string key;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(105)]
        public virtual int compareTo(cytanor.plugin.help.HelpSearchRecord o)
        {
            // Java String ordering, which compares UTF-16 code units and is case-sensitive, so
            // "Zeta" sorts before "alpha".
            return global::java.lang.String.instancehelper_compareTo(this.pageTitle, o.pageTitle);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 130, 105 })]
        private HelpSearchRecord()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 134, 130, 105, 104, 104
})]
        public HelpSearchRecord([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })] string pageTitle, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })] string key)
        {
            this.pageTitle = pageTitle;
            this.key = key;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(44)]
        public virtual string getPageTitle()
        {
            return this.pageTitle;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(52)]
        public virtual string getKey()
        {
            return this.key;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 127, 130, 100, 99, 125, 125 })]
        public override int hashCode()
        {
            // Key first, then title, e.g. key "a" (hash 97) and title "b" (hash 98) give 31 * (31
            // + 97) + 98 = 4066; a null field adds 0.
            int result = 1;
            int keyHash = 31 * result
+ (this.key != null ? global::java.lang.String.instancehelper_hashCode(this.key) : 0);
            return 31 * keyHash
+ (this.pageTitle != null ? global::java.lang.String.instancehelper_hashCode(this.pageTitle) : 0);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 130, 101, 131, 100, 131, 111
, 131, 104, 105, 105, 131, 116, 131, 105, 105, 131, 116, 131
})]
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            // Requires the exact same runtime type, so an instance of a subclass never equals a
            // plain HelpSearchRecord.
            if (this.GetType() != (object)obj.GetType())
            {
                return false;
            }
            cytanor.plugin.help.HelpSearchRecord other = (cytanor.plugin.help.HelpSearchRecord)obj;
            // Null-safe field checks: two null keys match, and a null key never matches a non-null
            // one; titles get the same treatment.
            if (this.key == null)
            {
                if (other.key != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.key, other.key))
            {
                return false;
            }
            if (this.pageTitle == null)
            {
                if (other.pageTitle != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.pageTitle, other.pageTitle))
            {
                return false;
            }
            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(15)]
        public virtual int compareTo(object obj)
        {
            // Untyped entry point from Comparable; an argument that is not a HelpSearchRecord
            // fails at the cast.
            return this.compareTo((cytanor.plugin.help.HelpSearchRecord)obj);
        }

        int global::System.IComparable.CompareTo(object obj)
        {
            // Lets .NET sorting use the same title ordering.
            return this.compareTo(obj);
        }

        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Field writing is handed to the IKVM serialization helper; the protected constructor
            // below reads fields back through the same helper.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected HelpSearchRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
