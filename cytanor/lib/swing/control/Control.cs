/*
 * Describes a Swing control that states which dialog buttons it wants as a bit mask, offers extra
 * actions, a name, icon, description and help text, and takes commit, rollback, apply and verify
 * calls plus enabling and property-change listeners.
 */
using System;

namespace cytanor.lib.swing.control
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface Control
	{
		/// <summary>
		/// The button flags are distinct powers of two, so getButtons can combine several with
		/// bitwise OR and callers can test one with AND.
		/// </summary>
		public const int BUTTON_OK = 1;

		public const int BUTTON_CANCEL = 2;

		public const int BUTTON_HELP = 4;

		public const int BUTTON_APPLY = 8;

		/// <summary>
		/// BUTTON_DEFAULT is 7, which is OK (1) | CANCEL (2) | HELP (4); it leaves out APPLY (8).
		/// </summary>
		public const int BUTTON_DEFAULT = 7;

		public static readonly global::javax.swing.Action[] NO_ACTION;

		global::javax.swing.Action[] getAdditionalActions();

		int getButtons();

		void commit();

		void rollback();

		string help();

		void apply();

		global::cytanor.lib.swing.control.Message verify(bool b);

		string getName();

		void requestVerify();

		void cleanUp();

		global::javax.swing.Icon getIcon();

		string getDescription();

		void addPropertyChangeListener(global::java.beans.PropertyChangeListener pcl);

		void removePropertyChangeListener(global::java.beans.PropertyChangeListener pcl);

		void setControlEnabled(bool b);

		bool isControlEnabled();

		void select();

		[global::IKVM.Attributes.HideFromJava]
		public static class __Fields
		{
			public const int BUTTON_OK = 1;

			public const int BUTTON_CANCEL = 2;

			public const int BUTTON_HELP = 4;

			public const int BUTTON_APPLY = 8;

			public const int BUTTON_DEFAULT = 7;

			public static readonly global::javax.swing.Action[] NO_ACTION;

			/// <summary>
			/// NO_ACTION is copied from the interface field when __Fields is first initialized.
			/// </summary>
			static __Fields() => NO_ACTION = global::cytanor.lib.swing.control.Control.NO_ACTION;
		}
	}
}
