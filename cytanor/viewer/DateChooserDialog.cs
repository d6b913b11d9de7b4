/*
 * Adds a calendar button to a prompt panel and, when it is pressed, opens a DateWindow just below
 * the button, seeded with the panel's current date or time. The nested action reads the owner's
 * prompt value and falls back to the current moment when that value is empty or unusable. After
 * the window returns a selection, it writes a new SinglePromptValue into the owner's editor.
 * Static accessors on the outer class let the action read the private button and store and read
 * the window it creates.
 */
using System.Runtime.Serialization;
using ikvm.runtime;
using java.awt.@event;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.viewer
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class DateChooserDialog : PromptPanel
	{
		
		/// <summary>
		/// Listener bound to one panel; it keeps the prompt type code and the dialog that owns each
		/// DateWindow it opens.
		/// </summary>
		[System.Serializable]
		internal class DateSelectAction : ViewerAction
		{
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal int TypeCode;
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal javax.swing.JDialog OwnerDialog;
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DateChooserDialog Owner;
			
			[LineNumberTable(37)]
			internal DateSelectAction(DateChooserDialog owner, string key, string title, int typeCode, javax.swing.JDialog ownerDialog):base(key, title)
			{
				Owner = owner;
				TypeCode = typeCode;
				OwnerDialog = ownerDialog;
			}

			[LineNumberTable(new byte[]
			{
				159, 132, 66, 103, 184, 109, 105, 138,
				223, 1, 3, 163, 105, 107, 138, 173,
				110, 121, 110, 210, 104, 101, 167, 127,
				47, 63, 6, 167, 101, 135, 115, 136,
				107, 105, 121, 139, 159, 24, 115, 141
			})]
			public override void actionPerformed(ActionEvent e)
			{
				// The Calendar starts at the current time and serves two roles: it is the fallback
				// value, and it carries whatever value is found before the window is built.
				Calendar instance = Calendar.getInstance();
				SinglePromptValue.InitializeStatics();
				SinglePromptValue singlePromptValue = new SinglePromptValue(instance, "", TypeCode);
				try
				{
					// A SinglePromptValue from the panel is used as is; any other PromptValue is
					// replaced by an empty SinglePromptValue of type 15.
					PromptValue obj = Owner.GetPromptValue();
					if (obj is SinglePromptValue)
					{
						singlePromptValue = (SinglePromptValue) obj;
					}
					else
					{
						singlePromptValue = new SinglePromptValue(15);
					}
				}
				catch (System.Exception ex)
				{
					// A mapped java.lang.Exception is swallowed, keeping the value built from the
					// current time; anything that does not map is rethrown.
					Exception ex2 = IKVM.Runtime.ByteCodeHelper.MapException<Exception>(ex, 0);
					if (ex2 == null)
						throw;
				}

				// An empty value is filled with the current moment, as a Calendar normally but as
				// a plain Date when TypeCode is 10, which the Date branch below then reads.
				if (singlePromptValue.getValue() == null)
				{
					if (TypeCode != 10)
					{
						singlePromptValue.setValue(instance);
					}
					else
					{
						singlePromptValue.setValue(instance.getTime());
					}
				}
				// Only Calendar and Date values move the Calendar; a value of any other type
				// leaves it at the current time.
				if (singlePromptValue.getValue() is Calendar)
				{
					instance.setTime(((Calendar)singlePromptValue.getValue()).getTime());
				}
				else
				{
					if (singlePromptValue.getValue() is Date)
					{
						instance.setTime((Date)singlePromptValue.getValue());
					}
				}
				// Look-and-feel decoration is switched off only while the DateWindow is built, and
				// it is switched back on afterward only if it was on before.
				bool defaultLookAndFeelDecorated = javax.swing.JDialog.isDefaultLookAndFeelDecorated();
				int value = defaultLookAndFeelDecorated ? 1 : 0;
				if (value != 0)
				{
					javax.swing.JDialog.setDefaultLookAndFeelDecorated(false);
				}
				DateChooserDialog dialog = Owner;
				DateWindow.InitializeClass();
				// The window opens at the button's left edge, one button height below its top: a
				// button at screen (200, 300) that is 24 high puts it at (200, 324). The two flags
				// are false exactly when TypeCode is 10 and 9 respectively.
				DateChooserDialog.SetDateWindow(dialog, new DateWindow(OwnerDialog, (int)DateChooserDialog.GetDateButton(Owner).getLocationOnScreen().getX(), (int)DateChooserDialog.GetDateButton(Owner).getLocationOnScreen().getY() + DateChooserDialog.GetDateButton(Owner).getHeight(), instance.getTime(), TypeCode != 10, TypeCode != 9));
				if (value != 0)
				{
					javax.swing.JDialog.setDefaultLookAndFeelDecorated(true);
				}
				// The selection is read right after the window is built; a null selection leaves
				// the editor untouched.
				Date selected = DateChooserDialog.GetDateWindow(Owner).getSelected();
				if (selected != null)
				{
					SinglePromptValue singlePromptValue2;
					// For TypeCode 10, only the hour, minute and second of the selection survive,
					// as a java.sql.Time; other types get a Calendar set to the full selected
					// instant.
					if (TypeCode != 10)
					{
						instance.setTime(selected);
						SinglePromptValue.InitializeStatics();
						singlePromptValue2 = new SinglePromptValue(instance, "", TypeCode);
						singlePromptValue2.setValue(instance);
					}
					else
					{
						SinglePromptValue.InitializeStatics();
						singlePromptValue2 = new SinglePromptValue(new java.sql.Time(selected.getHours(), selected.getMinutes(), selected.getSeconds()), "", TypeCode);
					}
					Owner.GetEditor().SetValue(singlePromptValue2);
					Owner.GetTitle();
				}
			}
			
			[HideFromJava]
			protected DateSelectAction(SerializationInfo info, StreamingContext context):base(info, context)
			{
			}
		}
		
		
		/// <summary>
		/// Calendar button placed on the east side of the panel; its screen position anchors the
		/// picker window.
		/// </summary>
		private javax.swing.JButton dateButton;
		
		/// <summary>
		/// Last DateWindow opened by the action, replaced on every press.
		/// </summary>
		private DateWindow dateWindow;
		
		public static void ResetStatics()
		{
		}
		
		[LineNumberTable(new byte[]
		{
			0, 248, 244, 69, 71, 193, 109, 67,
			216, 97, 118
		})]
		public DateChooserDialog(javax.swing.JDialog jdialog, PromptData promptData, bool extended):base(jdialog, promptData, extended)
		{
			// The action carries the prompt's type code, so the picker flags and the stored value
			// both follow that type.
			SinglePromptValue.InitializeStatics();
			dateButton = new javax.swing.JButton(PromptStrategy.GetCalendarIcon());
			// The picker window is owned by the prompt dialog; the button sits right of the editor.
			dateButton.addActionListener(new DateSelectAction(this, "singlelist_operator", "Enter Date", promptData.getType(), jdialog));
			dateButton.setBackground(java.awt.Color.white);
			add(dateButton, java.awt.BorderLayout.EAST);
		}
		
		/// <summary>
		/// Accessors through which the nested action reaches the private button and window fields.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(21)]
		internal static javax.swing.JButton GetDateButton(DateChooserDialog dialog)
		{
			return dialog.dateButton;
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(21)]
		internal static DateWindow SetDateWindow(DateChooserDialog dialog, DateWindow window)
		{
			dialog.dateWindow = window;
			return window;
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(21)]
		internal static DateWindow GetDateWindow(DateChooserDialog dialog)
		{
			return dialog.dateWindow;
		}
		
		[HideFromJava]
		static DateChooserDialog()
		{
			PromptPanel.InitializeStatics();
		}
		
		[HideFromJava]
		protected DateChooserDialog(SerializationInfo info, StreamingContext context):base(info, context)
		{
		}
	}
}
