/*
 * Holds a mutable set of user field values, keyed by field objects. put checks each value with the
 * field's validate method before storing it. The copy methods and createAndFillWithValidValues
 * write into the new object's map directly, passing values through the field's copyValue,
 * getDefaultValue or getValidOrDefaultValue instead. getIncludedFields returns a new set, so
 * callers cannot change the stored map through it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.id;
using java.lang;
using java.util;
namespace cytanor.usersandgroups.api.user
{
    [SourceFile("MutableUserData.java")]
    public class MutableUserData : Object
    {
        [Signature("Ljava/util/Map<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;Ljava/lang/Object;>;")]
        private Map fieldValuePairs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 130, 137 })]
        public MutableUserData()
        {
            fieldValuePairs = new HashMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<VALUE:Ljava/lang/Object;>(Lcom/solrivik/usersandgroups/api/UserField<TVALUE;>;)TVALUE;")]
        [LineNumberTable(59)]
        public virtual object get([In] UserField field)
        {
            // Returns null both for a field that is absent and for one stored with a null value;
            // containsField tells these two cases apart.
            return fieldValuePairs.get(field);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Set<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;")]
        [LineNumberTable(82)]
        public virtual Set getIncludedFields()
        {
            // Copies the key set, so adding or removing entries in the returned set leaves this
            // object's map unchanged.
            return new HashSet(fieldValuePairs.keySet());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<VALUE:Ljava/lang/Object;>(Lcom/solrivik/usersandgroups/api/UserField<TVALUE;>;TVALUE;)V")]
        [LineNumberTable(new byte[] { 159, 130, 130, 104, 111 })]
        public virtual void put([In] UserField field, [In] object value)
        {
            // If validate throws, the map is not touched, because put on the map runs only after
            // validation succeeds.
            field.validate(value);
            fieldValuePairs.put(field, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/usersandgroups/api/UserField<*>;)Z")]
        [LineNumberTable(74)]
        public virtual bool containsField([In] UserField field)
        {
            return fieldValuePairs.containsKey(field);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Collection<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;Z)Lcom/solrivik/usersandgroups/api/user/MutableUserData;")]
        [LineNumberTable(new byte[] { 159, 115, 129, 67, 103, 127, 0, 106, 106, 118,
			102, 148, 102 })]
        public virtual MutableUserData copyWithSpecifiedFieldsOnly([In] Collection fieldsToInclude, [In] bool insertDefaultValuesForMissingFields)
        {
            // The flag is staged as an int; a nonzero value means true.
            var idv = insertDefaultValuesForMissingFields ? 1 : 0;
            MutableUserData mutableUserData = new MutableUserData();
            Iterator iterator = fieldsToInclude.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                UserField userField = (UserField)iterator.next();
                // Each included field takes one of three paths: a present field gets a copied
                // value, an absent field gets its default when the flag is set, and an absent
                // field is otherwise left out. Fields held here but not listed in fieldsToInclude
                // are dropped, and a field listed twice simply overwrites its own entry.
                if (containsField(userField))
                {
                    object obj = get(userField);
                    // The value is passed through copyValue so the new object does not share the
                    // value as stored here.
                    mutableUserData.fieldValuePairs.put(userField, userField.copyValue(obj));
                }
                else if (idv != 0)
                {
                    mutableUserData.fieldValuePairs.put(userField, userField.getDefaultValue());
                }
            }

            return mutableUserData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;Ljava/util/Map<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;Ljava/lang/Object;>;)Lcom/solrivik/usersandgroups/api/user/MutableUserData;")]
        [LineNumberTable(new byte[] { 159, 134, 162, 103, 124, 127, 2, 111, 99 })]
        public static MutableUserData createAndFillWithValidValues([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] GUID accountID, [In] List userFields, [In] Map userData)
        {
            MutableUserData mutableUserData = new MutableUserData();
            Iterator iterator = userFields.iterator();
            while (iterator.hasNext())
            {
                UserField userField = (UserField)iterator.next();
                // Every listed field ends up with exactly one entry. A raw value that is present
                // goes through getValidOrDefaultValue along with the nullable accountID, and a
                // field missing from userData gets its default. Keys in userData that are not in
                // userFields are ignored.
                object obj = userData.containsKey(userField) ? userField.getValidOrDefaultValue(userData.get(userField), accountID) : userField.getDefaultValue();

                mutableUserData.fieldValuePairs.put(userField, obj);
            }

            return mutableUserData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/usersandgroups/api/UserField<*>;)V")]
        [LineNumberTable(new byte[] { 159, 126, 130, 110 })]
        public virtual void remove([In] UserField field)
        {
            // Removing a field that is not present leaves the map unchanged.
            fieldValuePairs.remove(field);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(89)]
        public virtual bool isEmpty()
        {
            return fieldValuePairs.isEmpty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 118, 66, 103, 127, 7, 109, 122, 99 })]
        public virtual MutableUserData copy()
        {
            MutableUserData mutableUserData = new MutableUserData();
            Iterator iterator = fieldValuePairs.entrySet().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                Map.Entry entry = (Map.Entry)iterator.next();
                UserField userField = (UserField)entry.getKey();
                // Copies every entry through its own field's copyValue, skipping validate, so the
                // copy holds the same set of fields as the original.
                mutableUserData.fieldValuePairs.put(userField, userField.copyValue(entry.getValue()));
            }

            return mutableUserData;
        }
    }
}
