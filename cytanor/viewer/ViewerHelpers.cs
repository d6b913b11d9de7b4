/*
 * Provides static Swing helpers for the viewer: it builds prompt panels from a prompt's type and
 * flags, creates modal dialogs and fixed-size icon buttons, finds a component's owning window,
 * sorts dialog buttons into platform order, and turns a string into a randomized hex token.
 * CreatePrompt is the entry point for prompts and falls back to CreatePromptDialog for single,
 * non-range values. FindWindow supplies the owner for CreateDialog. The hex table is filled by the
 * static constructor before encrypt or ToHex can use it.
 */
using java.awt;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using javax.swing;

namespace cytanor.viewer
{
	public class ViewerHelpers : ViewerUtils
	{
		private static string[] HexDigits;

		/// <summary>
		/// Returns null for null input; if the "UTF8" charset lookup throws, it falls back to the
		/// platform default encoding.
		/// </summary>
		public static byte[] getBytesUTF8(string @string)
		{
			if (@string == null)
			{
				return null;
			}
			try
			{
				return java.lang.String.instancehelper_getBytes(@string, "UTF8");
			}
			catch (UnsupportedEncodingException)
			{
			}
			return java.lang.String.instancehelper_getBytes(@string);
		}

		/// <summary>
		/// Type 8 gets a value dialog, types 9, 10 and 15 get a date chooser, and every other type
		/// gets a plain PromptPanel; the flag is passed through except for type 8.
		/// </summary>
		public static PromptPanel CreatePromptDialog(JDialog jDialog, PromptData pD, bool flag)
		{
			int num = (flag ? 1 : 0);
			switch (pD.getType())
			{
			case 8:
				return new PromptValueDialog(jDialog, pD);
			case 6:
			case 7:
				return new PromptPanel(jDialog, pD, num != 0);
			default:
				return new PromptPanel(jDialog, pD, num != 0);
			case 9:
				return new DateChooserDialog(jDialog, pD, num != 0);
			case 10:
			case 15:
				return new DateChooserDialog(jDialog, pD, num != 0);
			}
		}

		public static JButton CreateButton(javax.swing.Action action)
		{
			JButton jButton = new JButton(action);
			ViewerHelpers.ConfigureButton(jButton, action);
			return jButton;
		}

		/// <summary>
		/// Walks up the parent chain recursively until it meets a Frame or Dialog; a null
		/// component, or running out of parents, yields the option pane's root frame.
		/// </summary>
		public static Window GetOwnerWindow(Component component)
		{
			if (component == null)
			{
				return JOptionPane.getRootFrame();
			}
			if (component is Frame || component is Dialog)
			{
				return (Window)component;
			}
			return ViewerHelpers.GetOwnerWindow(component.getParent());
		}

		public static JDialog CreateDialog(Component component, string @string)
		{
			Window window = ViewerHelpers.FindWindow(component);
			JDialog jDialog;
			if (window is Frame)
			{
				// The shared frame gets a non-modal constructor argument, but the setModal(true)
				// call below makes every dialog modal regardless.
				jDialog = new JDialog((Frame)window, @string, (!(window == ViewerUtils.sharedFrame)) ? true : false);
			}
			else
			{
				jDialog = new JDialog((Dialog)window, @string, true);
			}
			JDialog jDialog2 = jDialog;
			jDialog2.setModal(true);
			return jDialog2;
		}

		/// <summary>
		/// Multi-value prompts take precedence over range prompts. The range check masks the type
		/// with % 128, so, for example, 137 is treated as 9. Only changeable date ranges (9 or 15)
		/// get DateRangePanel.
		/// </summary>
		public static IPanelProvider CreatePrompt(JDialog jDialog, PromptData pD)
		{
			if (pD.isMultipleAllowed())
			{
				return new PromptValuesPanel(jDialog, pD);
			}
			if (pD.isRange())
			{
				int num = pD.getType() % 128;
				if (num == 9 || num == 15)
				{
					if (pD.isChangeable())
					{
						return new DateRangePanel(jDialog, pD);
					}
				}
				return new RangePromptPanel(jDialog, pD);
			}
			return ViewerHelpers.CreatePromptDialog(jDialog, pD, false);
		}

		public static void SortButtons(JButton[] array)
		{
			// ButtonOrderComparer places Previous, Next, then OK and Cancel in platform order; any
			// other button compares equal to every button.
			Arrays.sort(array, new ViewerHelpers.ButtonOrderComparer());
		}

		/// <summary>
		/// Output is "00", then 32 hex digits for a random 16-byte key, then the hex of the encoded
		/// body; null input gives an empty string.
		/// </summary>
		public static string encrypt(string @string)
		{
			if (@string == null)
			{
				return "";
			}
			byte[] array = new byte[16];
			java.util.Random random = new java.security.SecureRandom();
			random.nextBytes(array);
			byte[] bytesUTF = ViewerHelpers.getBytesUTF8(@string);
			// The body is two length bytes plus the UTF-8 bytes, rounded up to a multiple of 16.
			// For example, 5 bytes gives (5 + 2 + 15) & -16 = 16, and the 9 unused bytes keep
			// their random fill.
			byte[] array2 = new byte[bytesUTF.Length + 2 + 15 & -16];
			random.nextBytes(array2);
			// Stores the byte length low byte first, so only the low 16 bits of the length
			// survive.
			for (int i = 0; i < 2; i++)
			{
				array2[i] = (byte)(bytesUTF.Length >> i * 8);
			}
			java.lang.System.arraycopy(bytesUTF, 0, array2, 2, bytesUTF.Length);
			sbyte previous = 0;
			// Each byte is XORed with the previous unencoded byte and with the key byte at j % 16;
			// previous takes the value before it is overwritten, so decoding must work forward in
			// the same order.
			for (int j = 0; j < array2.Length; j++)
			{
				sbyte current = (sbyte)array2[j];
				array2[j] = (byte)((sbyte)array2[j] ^ previous ^ (sbyte)array[j % 16]);
				previous = current;
			}
			return "00" + ViewerHelpers.ToHex(array) + ViewerHelpers.ToHex(array2);
		}

		internal static JToolBar CreateToolBar()
		{
			JToolBar jToolBar = new JToolBar();
			jToolBar.setFloatable(false);
			jToolBar.setRollover(true);
			jToolBar.setOpaque(false);
			jToolBar.setBorderPainted(false);
			jToolBar.setBorder(null);
			return jToolBar;
		}

		internal static cytanor.viewer.widgets.DropDownToolBar CreateActionList(ArrayList arrayList, javax.swing.Action action)
		{
			return new cytanor.viewer.widgets.DropDownToolBar(arrayList, action);
		}

		public static JToggleButton CreateToggleButton(javax.swing.Action action)
		{
			JToggleButton jToggleButton = new JToggleButton(action);
			ViewerHelpers.ConfigureButton(jToggleButton, action);
			return jToggleButton;
		}

		/// <summary>
		/// Clears the text so only the action's icon shows, uses the action command as the
		/// component name, and pins the button to 26 by 26 pixels.
		/// </summary>
		private static void ConfigureButton(AbstractButton abstractButton, javax.swing.Action action)
		{
			abstractButton.setName((string)action.getValue("ActionCommandKey"));
			abstractButton.setText("");
			abstractButton.setRolloverEnabled(true);
			abstractButton.setPreferredSize(new Dimension(26, 26));
			abstractButton.setMinimumSize(new Dimension(26, 26));
			abstractButton.setMaximumSize(new Dimension(26, 26));
		}

		private static string ToHex(byte[] array)
		{
			StringBuffer stringBuffer = new StringBuffer(array.Length * 2);
			for (int i = 0; i < array.Length; i++)
			{
				// The & 15 mask discards the sign extension from the sbyte shift, so 0xAB gives
				// "A" then "B".
				stringBuffer.append(ViewerHelpers.HexDigits[(sbyte)array[i] >> 4 & 15]);
				stringBuffer.append(ViewerHelpers.HexDigits[(sbyte)array[i] & 15]);
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Unlike GetOwnerWindow, this forces a non-displayable window to create its peer through
		/// addNotify, and it falls back to the shared frame.
		/// </summary>
		public static Window FindWindow(Component component)
		{
			Component component2 = component;
			while (component2 != null)
			{
				if (component2 is Frame || component2 is Dialog)
				{
					if (!component2.isDisplayable())
					{
						component2.addNotify();
					}
					return (Window)component2;
				}
				component2 = component2.getParent();
			}
			return ViewerUtils.GetSharedFrame();
		}

		static ViewerHelpers()
		{
			// The base class's static setup runs first, before the hex table is filled.
			ViewerUtils.EnsureStaticInit();
			ViewerHelpers.HexDigits = new string[]
			{
				"0",
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				"A",
				"B",
				"C",
				"D",
				"E",
				"F"
			};
		}

		internal ViewerHelpers()
		{
		}

		internal sealed class ButtonOrderComparer : java.lang.Object, Comparator
		{
			private bool isMac;

			private bool yesLast;

			private string okText;

			private string cancelText;

			private string nextPromptName;

			private string prevPromptName;

			internal ButtonOrderComparer()
			{
				this.isMac = java.lang.System.getProperty("os.name", "").ToLower().StartsWith("mac");
				// On macOS, or when the look and feel sets OptionPane.isYesLast, OK sorts after
				// Cancel.
				this.yesLast = ((this.isMac || UIManager.getBoolean("OptionPane.isYesLast")) ? true : false);
				this.okText = cytanor.viewer.i18n.Messages.getMsg("ok");
				this.cancelText = cytanor.viewer.i18n.Messages.getMsg("cancel");
				this.nextPromptName = "NextPrompt";
				this.prevPromptName = "PrevPrompt";
			}

			private int GetOrder(JButton jButton)
			{
				// OK and Cancel are matched by their localized text; Next and Previous are matched
				// by component name.
				string text = jButton.getText();
				if (this.okText.Equals(text))
				{
					return (!this.yesLast) ? 3 : 4;
				}
				if (this.cancelText.Equals(text))
				{
					return (!this.yesLast) ? 4 : 3;
				}
				if ("NextPrompt".Equals(jButton.getName()))
				{
					return 2;
				}
				if ("PrevPrompt".Equals(jButton.getName()))
				{
					return 1;
				}
				return -1;
			}

			public int compare(object o1, object o2)
			{
				int num = this.GetOrder((JButton)o1);
				int num2 = this.GetOrder((JButton)o2);
				if (num == -1 || num2 == -1)
				{
					return 0;
				}
				return num - num2;
			}

			/// <summary>
			/// The remaining methods forward Comparator's default methods to the shared helper
			/// implementations.
			/// </summary>
			public Comparator thenComparing(Comparator o0)
			{
				return Comparator.__thenComparing(this, o0);
			}

			public Comparator reversed()
			{
				return Comparator.__reversed(this);
			}

			public Comparator thenComparing(Function o0, Comparator o1)
			{
				return Comparator.__thenComparing(this, o0, o1);
			}

			public Comparator thenComparing(Function o0)
			{
				return Comparator.__thenComparing(this, o0);
			}

			public Comparator thenComparingInt(ToIntFunction o0)
			{
				return Comparator.__thenComparingInt(this, o0);
			}

			public Comparator thenComparingLong(ToLongFunction o0)
			{
				return Comparator.__thenComparingLong(this, o0);
			}

			public Comparator thenComparingDouble(ToDoubleFunction o0)
			{
				return Comparator.__thenComparingDouble(this, o0);
			}

			bool Comparator.equals(object other)
			{
				return base.Equals(other);
			}
		}
	}
}
