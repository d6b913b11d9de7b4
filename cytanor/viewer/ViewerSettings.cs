/*
 * Holds nine public boolean flags, a list of items, a caption and a location as plain fields, with
 * no behaviour beyond the empty constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class ViewerSettings : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(11)]
		public ViewerSettings()
		{
		}

		public bool IsOptionA;

		public bool IsOptionB;

		public bool IsOptionC;

		public bool IsOptionD;

		public bool IsOptionE;

		public bool IsOptionF;

		public bool IsOptionG;

		public bool IsOptionH;

		public java.util.ArrayList Items;

		public string Caption;

		public string Location;

		public bool IsOptionI;
	}
}
