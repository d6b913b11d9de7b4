/*
 * Maps int keys to strings by wrapping an IntObjectMap and casting its results back to string.
 * Only put stores values, and it accepts only strings, so the casts hold for entries added through
 * this class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace cytanor.lib.list
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.io.Serializable" })]
	public sealed class IntStringMap : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 4314174342483041915L;

		// The only storage; put, get and remove all delegate to it.
		private IntObjectMap map;

		[LineNumberTable(new byte[] { 159, 140, 130, 169, 12 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntStringMap()
		{
			map = new IntObjectMap();
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string put(int key, string value)
		{
			// Returns whatever the inner map's put returns, cast to string.
			return (string)map.put(key, value);
		}

		[LineNumberTable(new byte[] { 159, 137, 66, 115, 100, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string get(int key)
		{
			// A key with no entry yields null.
			string text = (string)map.get(key);
			if (text == null)
			{
				return null;
			}
			return text;
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 115, 100, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string remove(int key)
		{
			// Returns the removed string, or null when the key had no entry.
			string text = (string)map.remove(key);
			if (text == null)
			{
				return null;
			}
			return text;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(IntStringMap o)
		{
			java.io.Serializable serializable = default(java.io.Serializable);
			serializable.__ref__ = o;
			return serializable;
		}

		[HideFromJava]
		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the object's fields through the IKVM serialization helper, which maps .NET
			// serialization onto Java serialization.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected IntStringMap(SerializationInfo info, StreamingContext context)
		{
			// Restores the fields through the same helper used for writing.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
