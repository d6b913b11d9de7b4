/*
 * A viewer navigation tab that can show an error, return its RenderData, and load sections from an
 * array of ViewState with a flag.
 */
using System;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;

namespace cytanor.viewer
{


	[Implements(new string[] { "cytanor.viewer.NavigationTab" })]
	[SourceFile("SourceFile")]
	public interface IReportPage : NavigationTab, ViewerComponent
	{
		public static readonly string Title;

		// The new modifier hides an inherited member that has the same signature.
		new void showError(System.Exception t);

		new RenderData getReportData();

		void LoadSections(ViewState[] states, bool flag);

		[HideFromJava]
		public static class __Fields
		{
			public static readonly string Title;
			static __Fields() => Title = IReportPage.Title;
		}
	}
}
