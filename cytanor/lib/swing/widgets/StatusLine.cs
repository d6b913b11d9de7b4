/*
 * Shows the latest message in a one-line status panel. info, warn, error and debug each put a
 * level icon in the left label and the message in the centre label, replacing what was shown
 * before. reset restores the blank state. NotEmptyLabel turns null or empty text into a single
 * space, so the message label keeps room for a line of text.
 */
using cytanor.lib.core;
using ikvm.@internal;
using java.awt;
using java.lang;
using java.util;
using javax.swing;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.widgets
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.lib.core.LogHandler"
	})]
	public class StatusLine : JPanel, LogHandler
	{
		[HideFromJava]
		static StatusLine()
		{
		}

		[HideFromJava]
		protected StatusLine(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		private JLabel iconLabel;

		private JLabel label;

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 108, 112, 108, 242, 70, 114, 114,
			125
		})]
		private void init()
		{
			this.setName("StatusLine");
			this.setBorder(BorderFactory.createEmptyBorder(0, 4, 0, 4));
			this.iconLabel = new JLabel();
			// Starts as a single space so the panel has a text line's height before any message
			// arrives.
			this.label = new StatusLine.NotEmptyLabel(this, " ");
			this.add(this.iconLabel, "West");
			this.add(this.label, "Center");
			this.label.setIcon(LibBase.getInstance().getIcon(LibConstants.ICON_EMPTY));
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 112, 105
		})]
		public StatusLine(): base(new BorderLayout(5, 0))
		{
			this.init();
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 123, 111
		})]
		public virtual void info(string msg)
		{
			// The icon is fetched through the LibBase instance on each call, by file name.
			this.iconLabel.setIcon(LibBase.getInstance().getIcon("info_14.png"));
			this.label.setText(msg);
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 130, 123, 111
		})]
		public virtual void error(string msg)
		{
			this.iconLabel.setIcon(LibBase.getInstance().getIcon("error_14.png"));
			this.label.setText(msg);
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 162, 123, 111
		})]
		public virtual void warn(string msg)
		{
			this.iconLabel.setIcon(LibBase.getInstance().getIcon("warning_14.png"));
			this.label.setText(msg);
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 66, 123, 111
		})]
		public virtual void debug(string msg)
		{
			this.iconLabel.setIcon(LibBase.getInstance().getIcon("debug_14.png"));
			this.label.setText(msg);
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 98, 123, 115
		})]
		public virtual void reset()
		{
			this.iconLabel.setIcon(LibBase.getInstance().getIcon(LibConstants.ICON_EMPTY));
			// NotEmptyLabel would also turn an empty string into this single space.
			this.label.setText(" ");
		}

		[System.Serializable]
		internal class NotEmptyLabel : JLabel
		{
			private StatusLine owner;

			[LineNumberTable(45)]
			internal NotEmptyLabel(StatusLine c, string d) 
			: base(d)
			{
				this.owner = c;
			}
			
			[LineNumberTable(new byte[]
			{
				159, 130, 66, 124,
			})]
			public override void setText(string d)
			{
				// Both null and "" become " ", and any other text passes unchanged; for example,
				// setText("") shows " ".
				base.setText((d == null) || (d.Length == 0) ? " " : d);
			}
			
			[HideFromJava]
			static NotEmptyLabel()
			{
			}
			
			[HideFromJava]
			protected NotEmptyLabel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) 
				: base(info, context)
			{
			}
		}
	}
}
