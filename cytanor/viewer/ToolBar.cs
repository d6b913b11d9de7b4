/*
 * Declares a toolbar that listens for report view changes and whose buttons can be shown or hidden
 * by int code.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.viewer.ReportViewChangeListener" })]
	public interface ToolBar : ReportViewChangeListener
	{
		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Codes 0 to 4 name button groups and 5 to 11 single buttons; setButtonsVisible and
			/// isButtonsVisible take one of these codes.
			/// </summary>
			public const int BUTTONS_GENERAL = 0;
			
			public const int BUTTONS_NAVIGATION = 1;
			
			public const int BUTTONS_VIEW = 2;
			
			public const int BUTTONS_ZOOM = 3;
			
			public const int BUTTONS_REPORT = 4;
			
			public const int BUTTON_PRINT = 5;
			
			public const int BUTTON_REFRESH = 6;
			
			public const int BUTTON_EXPORT = 7;
			
			public const int BUTTON_SEARCH = 8;
			
			public const int BUTTON_INFO = 9;
			
			public const int BUTTON_JRA_LOAD = 10;
			
			public const int BUTTON_JRA_SAVE = 11;
		}
		
		void setButtonsVisible(int i, bool b);
		
		bool isButtonsVisible(int i);
		
		void setVisible(bool b);
		
		bool isVisible();
		
		global::java.awt.Component getComponent();
	}
}
