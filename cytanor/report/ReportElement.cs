/*
 * Serializable holder for one node of a report tree. It stores a parent link, a children list, the
 * owning Section, a MemoryStream with start and end positions, a string value, a width, a height
 * and a visibility flag. Each setter stores exactly what it is given and each getter returns it,
 * with no checks or copying, so callers share the stream and list objects they pass in. PadValue
 * is the only method that computes anything; it forces the value to an exact length. Serialization
 * in both directions is handed to the runtime's Java serialization helpers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.runtime;
using java.lang;
using java.util;
using Object = java.lang.Object;
using String = java.lang.String;

namespace cytanor.report;

[Serializable]
[SourceFile("SourceFile")]
[Implements(new string[] { "java.io.Serializable" })]
internal class ReportElement : Object, java.io.Serializable.__Interface, ISerializable
{
	// Set once by the static constructor to seven single-bit masks, in descending bit order.
	[Modifiers(Modifiers.Static | Modifiers.Final)]
	internal static int[] FlagMasks;

	private ReportElement parent;

	// Stored by reference. Nothing here checks that startPosition and endPosition fit this stream
	// or that start is not after end.
	private MemoryStream stream;

	private int startPosition;

	private int endPosition;

	private string value;

	private int width;

	private int height;

	// Null until SetChildren is called; the list passed in is kept by reference, so later changes
	// to it show up here.
	[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/g;>;")]
	private ArrayList children;

	private Section section;

	private bool visible;

	[SpecialName]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void InitializeStatics()
	{
	}

	[LineNumberTable(11)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal ReportElement()
	{
	}

	[LineNumberTable(new byte[] { 159, 127, 162, 104 })]
	internal virtual void SetParent(ReportElement u)
	{
		parent = u;
	}

	[LineNumberTable(72)]
	internal virtual ReportElement GetParent()
	{
		return parent;
	}

	[LineNumberTable(new byte[] { 159, 122, 98, 104 })]
	internal virtual void SetStream(MemoryStream ms)
	{
		stream = ms;
	}

	[LineNumberTable(90)]
	internal virtual MemoryStream GetStream()
	{
		return stream;
	}

	[LineNumberTable(new byte[] { 159, 118, 162, 104 })]
	internal virtual void SetStartPosition(int i)
	{
		startPosition = i;
	}

	[LineNumberTable(108)]
	internal virtual int GetStartPosition()
	{
		return startPosition;
	}

	[LineNumberTable(new byte[] { 159, 113, 98, 104 })]
	internal virtual void SetEndPosition(int i)
	{
		endPosition = i;
	}

	[LineNumberTable(126)]
	internal virtual int GetEndPosition()
	{
		return endPosition;
	}

	[LineNumberTable(new byte[] { 159, 109, 162, 104 })]
	internal virtual void setValue(string value)
	{
		this.value = value;
	}

	[LineNumberTable(144)]
	internal virtual string getValue()
	{
		return value;
	}

	[LineNumberTable(new byte[] { 159, 104, 162, 104 })]
	internal virtual void SetWidth(int i)
	{
		width = i;
	}

	[LineNumberTable(166)]
	internal virtual int GetWidth()
	{
		return width;
	}

	[LineNumberTable(new byte[] { 159, 99, 162, 104 })]
	internal virtual void SetHeight(int i)
	{
		height = i;
	}

	[LineNumberTable(184)]
	internal virtual int GetHeight()
	{
		return height;
	}

	[Signature("(Ljava/util/ArrayList<Lcom/solrivik/report/g;>;)V")]
	[LineNumberTable(new byte[] { 159, 94, 98, 104 })]
	internal virtual void SetChildren(ArrayList al)
	{
		children = al;
	}

	[LineNumberTable(202)]
	[Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/g;>;")]
	internal virtual ArrayList GetChildren()
	{
		return children;
	}

	[LineNumberTable(new byte[] { 159, 90, 162, 104 })]
	internal virtual void SetSection(Section s)
	{
		section = s;
	}

	[LineNumberTable(220)]
	internal virtual Section GetSection()
	{
		return section;
	}

	[LineNumberTable(new byte[] { 159, 85, 97, 67, 104 })]
	internal virtual void SetVisible(bool b)
	{
		int flag = (b ? 1 : 0);
		visible = flag != 0;
	}

	[LineNumberTable(238)]
	internal virtual bool IsVisible()
	{
		return visible;
	}

	// Pads the value with trailing spaces or truncates it so that it ends up exactly i characters
	// long; a null value counts as length 0. For example, "ab" with i = 4 becomes "ab  " and with
	// i = 1 becomes "a". When i equals the current length nothing changes, so a null value stays
	// null when i is 0.
	[LineNumberTable(new byte[] { 159, 80, 98, 120, 133, 105, 175, 135, 105, 42, 167, 109, 99, 101, 148 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void PadValue(int i)
	{
		int length = ((value == null) ? 0 : String.instancehelper_length(value));
		if (i > length)
		{
			StringBuilder stringBuilder;
			// Starting from the existing text keeps it in front of the padding; a null value
			// yields padding only.
			if (value != null)
			{
				stringBuilder = new StringBuilder(value);
			}
			else
			{
				stringBuilder = new StringBuilder();
			}
			int count = 0;
			// Appends exactly i - length spaces, for example 2 when padding "ab" to 4.
			while (count < i - length)
			{
				stringBuilder.append(' ');
				count++;
			}
			value = stringBuilder.toString();
		}
		else if (i < length)
		{
			// Keeps the first i characters.
			value = String.instancehelper_substring(value, 0, i);
		}
	}

	[LineNumberTable(21)]
	static ReportElement()
	{
		FlagMasks = new int[7] { 32768, 16384, 8192, 2048, 512, 256, 128 };
	}

	// Writes the fields through the runtime's Java serialization helper. The explicit interface
	// member below forwards here, so subclasses can override this method.
	[HideFromJava]
	[SecurityCritical]
	protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		ikvm.@internal.Serialization.writeObject(this, info);
	}

	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		GetObjectData(info, context);
	}

	// Restores the fields in the form that GetObjectData wrote them.
	[HideFromJava]
	protected ReportElement(SerializationInfo info, StreamingContext context)
	{
		ikvm.@internal.Serialization.readObject(this, info);
	}
}
