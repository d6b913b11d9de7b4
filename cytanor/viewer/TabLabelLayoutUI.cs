/*
 * Lays out each tab's icon and title centred inside the tab rectangle, with the text on the
 * leading side of the icon, then applies the standard per-tab label shift.
 */
using System;
using System.Runtime.CompilerServices;
using javax.swing.text;
using java.awt;
using javax.swing;
using javax.swing.plaf.basic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class TabLabelLayoutUI : BasicTabbedPaneUI
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeLibrary()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(17)]
		public TabLabelLayoutUI()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			129,
			68,
			105,
			105,
			105,
			105,
			105,
			100,
			146,
			223,
			4,
			114,
			107,
			107,
			112,
			112,
			112,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void layoutLabel(int tabPlacement, FontMetrics metrics, int tabIndex, String title, Icon icon, Rectangle tabRect, Rectangle iconRect, Rectangle textRect, bool isSelected)
		{
			int num = isSelected ? 1 : 0;
			// The rectangles are reused across tabs, so their origins are reset before the layout
			// fills them in.
			textRect.x = 0;
			textRect.y = 0;
			iconRect.x = 0;
			iconRect.y = 0;
			View textViewForTab = getTextViewForTab(tabIndex);
			if (textViewForTab != null)
			{
				// The HTML view is exposed only while layoutCompoundLabel measures the title, then
				// cleared so it does not stay on the pane.
				tabPane.putClientProperty("html", textViewForTab);
			}
			// SwingConstants values: 0 is CENTER for vertical and horizontal alignment and text
			// position, and 10 is LEADING for the horizontal text position.
			SwingUtilities.layoutCompoundLabel(tabPane, metrics, title, icon, 0, 0, 0, 10, tabRect, iconRect, textRect, textIconGap);
			tabPane.putClientProperty("html", null);
			// Shifts come after layout so the selected tab's label can be offset without affecting
			// the layout itself.
			int tabLabelShiftX = getTabLabelShiftX(tabPlacement, tabIndex, num != 0);
			int tabLabelShiftY = getTabLabelShiftY(tabPlacement, tabIndex, num != 0);
			iconRect.x += tabLabelShiftX;
			iconRect.y += tabLabelShiftY;
			textRect.x += tabLabelShiftX;
			textRect.y += tabLabelShiftY;
		}
	}
}
