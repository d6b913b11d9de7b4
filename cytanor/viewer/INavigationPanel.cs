/*
 * A navigation tab in the viewer with Open, Select and Show operations; Open receives three
 * strings and an array of PageTextRange values.
 */
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.viewer.NavigationTab" })]
	public interface INavigationPanel : NavigationTab, ViewerComponent
	{
		// The name the search tab is registered under in the navigation view.
		public static readonly string Label = ActionPool.SearchLabel;

		void Open(string first, string second, string third, PageTextRange[] ranges);

		void Select(int index, long value);

		void Show();

		[HideFromJava]
		public static class __Fields
		{
			public static readonly string Label;
			/// <summary>
			/// Takes the same string as Label when the nested class is initialized.
			/// </summary>
			static __Fields() => Label = INavigationPanel.Label;
		}
	}
}
