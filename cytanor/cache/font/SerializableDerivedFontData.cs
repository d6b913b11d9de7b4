/*
 * Holds a derived font's data, which is the persistence key of its general font plus a map of text
 * attributes, in a form that can be written to and read from object streams. The constructor
 * filters the attribute map so that only values that are Java-serializable remain, using a stream
 * predicate over the map values. writeExternal emits a length-prefixed UTF-8 key followed by a
 * length-prefixed block of Java-serialized map bytes, and readExternal consumes exactly that
 * layout in the same order. The .NET ISerializable members hand both directions to IKVM's
 * serialization bridge, and all instances share one static DerivedFontDataSerializer.
 */
namespace cytanor.cache.font
{
    using System;

    using IKVM.Attributes;

    using java.nio.charset;

    /// <summary>
    /// An implementation of DerivedFontData that is serializable.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Object;Lcom/solrivik/cache/SolrivikSerializable<Lcom/solrivik/cache/font/SerializableDerivedFontData;Lcom/solrivik/cache/font/DerivedFontDataSerializer;>;Ljava/io/Externalizable;")]
    [SourceFile("SourceFile")]
    [Implements(new[] { "cytanor.cache.SolrivikSerializable", "java.io.Externalizable" })]
    public class SerializableDerivedFontData : java.lang.Object, SolrivikSerializable, java.io.Externalizable, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        // Set once by the static constructor and shared by every instance, so getSerializer never
        // creates a new serializer.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static DerivedFontDataSerializer serializer;

        /// <summary>
        /// The key of the related general font.
        /// </summary>
        private PersistenceKey generalFontKey;

        /// <summary>
        /// A map of attributes defining this derived font.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;")]
        private java.util.HashMap fontAttributes;

        // Gives SerializableValuePredicate a static check to run against each map value.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        private static bool isSerializable(object value)
        {
            return java.io.Serializable.IsInstance(value);
        }

        /// <summary>
        /// Converts the provided map into a map of attributes which are serializable. Keys with non-serializable values are removed.
        /// If the entire map is serializable the map is returned as it is.
        /// If the map is <code>null</code> the method returns an empty map.
        /// </summary>
        /// <param name="map">the map</param>
        /// <returns>the new map</returns>
        [Signature("(Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;)Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;")]
        public static java.util.HashMap convertToSerializableMapOfAttributes(java.util.HashMap map)
        {
            // A null map yields a fresh empty map, so the constructor never stores null here.
            if (map == null)
            {
                return new java.util.HashMap();
            }

            // allMatch over an empty value collection is true, so an empty map also takes the
            // early return below.
            bool isMapSerializableAlready =
                map.values().stream().allMatch(new SerializableValuePredicate());

            if (isMapSerializableAlready)
            {
                // The caller's own map instance is returned, not a copy, so later changes to it
                // show through getFontAttributes.
                return map;
            }

            // Reached only when at least one value fails the check. For example, a map of three
            // entries where one value is not Serializable yields a new map of two entries.
            java.util.HashMap serializableMap = new java.util.HashMap();

            for (java.util.Iterator iterator = map.entrySet().iterator();
                 iterator.hasNext();)
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
                // Keys are copied without being checked; only the value decides whether an entry
                // is kept.
                if (java.io.Serializable.IsInstance(entry.getValue()))
                {
                    serializableMap.put(entry.getKey(), entry.getValue());
                }
            }

            return serializableMap;
        }

        [Signature("()Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;")]
        public virtual java.util.HashMap getFontAttributes()
        {
            // Returns the stored map itself. It is null only for an instance made by the
            // no-argument constructor that readExternal has not yet filled.
            return this.fontAttributes;
        }

        public virtual PersistenceKey getGeneralFontPersistenceKey()
        {
            return this.generalFontKey;
        }

        /// <summary>
        /// Returns an instance of the serializer. The same instance is returned for every request.
        /// </summary>
        /// <returns>The serializer.</returns>
        public virtual DerivedFontDataSerializer getSerializer()
        {
            // Every instance returns the same static serializer.
            return SerializableDerivedFontData.serializer;
        }

        // Explicit interface implementation, so the SolrivikSerializable contract, typed to the
        // base serializer, reaches the more specific public method.
        SolrivikSerializer SolrivikSerializable.getSerializer()
        {
            return this.getSerializer();
        }

        static SerializableDerivedFontData()
        {
            // Runs before any instance exists, so the field is set before getSerializer can be
            // called.
            serializer = new DerivedFontDataSerializer();
        }

        [Signature("(Lcom/solrivik/cache/PersistenceKey;Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;)V")]
        public SerializableDerivedFontData(PersistenceKey generalFontKey, java.util.HashMap attributes)
        {
            this.generalFontKey = generalFontKey;
            // Filtering happens here, so an instance built with this constructor always holds a
            // non-null map of serializable values.
            this.fontAttributes = SerializableDerivedFontData.convertToSerializableMapOfAttributes(attributes);
        }

        // Used by Externalizable and by the .NET deserialization constructor. The fields stay null
        // until readExternal or the IKVM bridge fills them.
        public SerializableDerivedFontData()
        {
        }

        public override int hashCode()
        {
            // Combines the same two fields that equals compares, using the 31 multiplier and
            // counting null as 0. For example, an attribute hash of 5 and a key hash of 7 give
            // 31*(31+5)+7 = 1123.
            int num1 = 31;
            int num2 = num1 * 1 + ((fontAttributes != null) ? fontAttributes.hashCode() : 0);
            return num1 * num2 + ((generalFontKey != null) ? generalFontKey.hashCode() : 0);
        }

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
            // The exact runtime types are compared, so a subclass instance never equals an
            // instance of this class, even when the fields match.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            // Both fields are compared null-safely: two nulls match, but null against non-null
            // does not.
            SerializableDerivedFontData data = (SerializableDerivedFontData)obj;
            if (fontAttributes == null)
            {
                if (data.fontAttributes != null)
                {
                    return false;
                }
            }
            else if (!fontAttributes.equals(data.fontAttributes))
            {
                return false;
            }
            if (generalFontKey == null)
            {
                if (data.generalFontKey != null)
                {
                    return false;
                }
            }
            else if (!generalFontKey.equals(data.generalFontKey))
            {
                return false;
            }
            return true;
        }

        [Throws(new[] { "java.io.IOException", "java.lang.ClassNotFoundException" })]
        public virtual void readExternal(java.io.ObjectInput input)
        {
            // Reads the layout written by writeExternal in the same order: key byte count, key
            // bytes, map byte count, map bytes. readFully blocks until all requested bytes arrive,
            // or throws if the stream ends first.
            int keyLength = input.readInt();
            byte[] keyArray = new byte[keyLength];
            input.readFully(keyArray, 0, keyLength);
            // Decodes the key as UTF-8, matching the encoding used in writeExternal.
            string key = java.lang.String.newhelper(keyArray, StandardCharsets.UTF_8);
            int byteArrayLength = input.readInt();
            byte[] serializedMapData = new byte[byteArrayLength];
            input.readFully(serializedMapData, 0, byteArrayLength);

            try
            {
                // The map bytes are decoded through a separate nested object stream, which mirrors
                // the ObjectOutputStream used in writeExternal.
                cytanor.lib.io.FastByteArrayInputStream
                    fastByteArrayInputStream = new cytanor.lib.io.FastByteArrayInputStream(serializedMapData);
                try
                {
                    cytanor.classloader.ObjectStreams.CacheObjectInputStream
                        cacheObjectInputStream =
                            new cytanor.classloader.ObjectStreams.CacheObjectInputStream(fastByteArrayInputStream);
                    try
                    {
                        fontAttributes = (java.util.HashMap)cacheObjectInputStream.readObject();
                        // The key is set only after the map has been read, so a failure while
                        // reading the map leaves generalFontKey unchanged.
                        generalFontKey = PersistenceKey.create(key);
                    }
                    finally
                    {
                        cacheObjectInputStream.close();
                    }
                }
                finally
                {
                    fastByteArrayInputStream.close();
                }
            }
            catch (java.lang.ClassNotFoundException exception)
            {
                // A ClassNotFoundException raised while resolving a map class is rethrown wrapped
                // in an IOException.
                throw new java.io.IOException(exception);
            }
        }

        [Throws(new[] { "java.io.IOException" })]
        public virtual void writeExternal(java.io.ObjectOutput output)
        {
            // Calls keyValue on the key, so the key must be set before writing. The key is stored
            // as its UTF-8 bytes, prefixed by their count.
            byte[] generalFontKeyArray = java.lang.String.instancehelper_getBytes(getGeneralFontPersistenceKey().keyValue(), StandardCharsets.UTF_8);
            output.writeInt(generalFontKeyArray.Length);
            output.write(generalFontKeyArray);
            // The map is serialized into a separate in-memory buffer first, so its byte length can
            // be written ahead of the bytes and readExternal can allocate an exact array.
            java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
            try
            {
                java.io.ObjectOutputStream objectOutputStream = new java.io.ObjectOutputStream(byteArrayOutputStream);
                try
                {
                    objectOutputStream.writeObject(getFontAttributes());
                    // Flushing before toByteArray ensures all buffered object stream data has
                    // reached the byte buffer.
                    objectOutputStream.flush();
                    byte[] serializedMapData = byteArrayOutputStream.toByteArray();
                    output.writeInt(serializedMapData.Length);
                    output.write(serializedMapData);
                }
                finally
                {
                    objectOutputStream.close();
                }
            }
            finally
            {
                byteArrayOutputStream.close();
            }
            // Flushes the outer stream after both length-prefixed blocks have been written.
            output.flush();
        }

        // Entry point for .NET deserialization: this() runs first, then IKVM's bridge populates
        // the instance from the SerializationInfo.
        [HideFromJava]
        protected SerializableDerivedFontData(System.Runtime.Serialization.SerializationInfo
                                                  info, System.Runtime.Serialization.StreamingContext context) : this()
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }

        [System.Security.SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                             System.Runtime.Serialization.StreamingContext context)
        {
            // Hands .NET serialization to IKVM's bridge, which writes this object into the
            // SerializationInfo.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo
                                                                          info,
                                                                      System.Runtime.Serialization.StreamingContext
                                                                          context)
        {
            // The explicit ISerializable implementation forwards to the protected virtual method,
            // so subclasses can override it.
            GetObjectData(info, context);
        }

        // The predicate passed to allMatch in convertToSerializableMapOfAttributes; its test
        // method delegates to isSerializable.
        [System.Runtime.CompilerServices.SpecialName]
        private sealed class SerializableValuePredicate : java.util.function.Predicate
        {
            internal SerializableValuePredicate()
            {
            }

            public bool test(object value)
            {
                return SerializableDerivedFontData.isSerializable(value);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public java.util.function.Predicate and(java.util.function.Predicate other)
            {
                // and, negate and or are implemented by forwarding to the Predicate interface's
                // default implementations.
                return java.util.function.Predicate.__DefaultMethods.and(this, other);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public java.util.function.Predicate or(java.util.function.Predicate other)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, other);
            }
        }
    }
}
