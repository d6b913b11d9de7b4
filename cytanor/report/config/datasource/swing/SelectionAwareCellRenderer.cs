/*
 * A table cell renderer that keeps the default selection colouring but never shows a cell as
 * focused.
 */
namespace cytanor.report.config.datasource.swing
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using ikvm.lang;
	using ikvm.runtime;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("SourceFile")]
	[Serializable]
	public sealed class SelectionAwareCellRenderer : javax.swing.table.DefaultTableCellRenderer
	{
		[LineNumberTable(new byte[]{159, 135, 65, 67, 106, 40})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.awt.Component getTableCellRendererComponent(javax.swing.JTable table, object value, bool isSelected, bool hasFocus, int row, int column)
		{
			int isSelected_ = isSelected ? 1 : 0;
			// hasFocus is always passed as false, so the focused-cell border is never drawn.
			// Selected rows still render highlighted.
			return base.getTableCellRendererComponent(table, value, isSelected_ != 0, false, row, column);
		}
		
		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectionAwareCellRenderer()
		{
		}
		
		[HideFromJava]
		protected SelectionAwareCellRenderer(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}
	}
}
