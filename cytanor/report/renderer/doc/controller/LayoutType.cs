/*
 * Enum in the Java style with ten layout kinds. Their ordinals run from 0 to 9 in the order the
 * static constructor creates them, and the same order fills allValues. Lookup by name goes through
 * java.lang.Enum.valueOf, and values() hands out a copy of the shared array.
 */
using System;
using java.lang;
using cytanor.report.renderer.doc.controller;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public sealed class LayoutType : java.lang.Enum
	{
		public static LayoutType DocumentWriter;

		public static LayoutType Layout;

		public static LayoutType FixedLayout;

		public static LayoutType StyledLayout;

		public static LayoutType PaintedLayout;

		public static LayoutType EditableLayout;

		public static LayoutType ValueLayout;

		public static LayoutType HtmlLayout;

		public static LayoutType TableLayout;

		public static LayoutType Marker;

		private static LayoutType[] allValues;

		public static LayoutType[] values()
		{
			// Returns a clone so callers cannot reorder or replace entries in the shared array.
			return (LayoutType[])allValues.Clone();
		}
		/// <summary>
		/// Empty body; calling any static member of the class makes the static constructor run
		/// first, which creates every constant.
		/// </summary>
		public static void Initialize()
		{
		}
		private LayoutType(string str, int i)
			: base(str, i)
		{
		}
		public static LayoutType valueOf(string name)
		{
			// Looks up the constant by its exact name, using the class literal of LayoutType.
			return (LayoutType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<LayoutType>.Value, name);
		}
		static LayoutType()
		{
			DocumentWriter = new LayoutType("DocumentWriter", 0);
			Layout = new LayoutType("Layout", 1);
			FixedLayout = new LayoutType("FixedLayout", 2);
			StyledLayout = new LayoutType("StyledLayout", 3);
			PaintedLayout = new LayoutType("PaintedLayout", 4);
			EditableLayout = new LayoutType("EditableLayout", 5);
			ValueLayout = new LayoutType("ValueLayout", 6);
			HtmlLayout = new LayoutType("HtmlLayout", 7);
			TableLayout = new LayoutType("TableLayout", 8);
			Marker = new LayoutType("Marker", 9);
			allValues = new LayoutType[] { DocumentWriter, Layout, FixedLayout, StyledLayout, PaintedLayout, EditableLayout, ValueLayout, HtmlLayout, TableLayout, Marker };
		}
	}
}
