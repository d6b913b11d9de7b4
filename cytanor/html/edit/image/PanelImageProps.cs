/*
 * Builds the image size tab of the edit dialog: two spinners for width and height, and a 100 by
 * 100 preview of the image. The constructor presets each spinner from the view's explicit length;
 * when there is none, or it is auto, it uses the loaded image's pixel size instead. getAttributes
 * reads the spinner values back as whole-number height and width lengths.
 */
using cytanor.html.css;
using cytanor.html.edit;
using cytanor.html.parser.converter;
using cytanor.html.views;
using java.awt;
using java.awt.image;
using java.lang;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.edit.image
{
	public class PanelImageProps : Object, EditDialog.EditPanel
	{
		private JSpinner spnWidth;

		private JSpinner spnHeight;

		private ImageView view;

		/// <summary>
		/// Range is 1 to 16000, and the step is a fiftieth of the starting value but at least 1: a
		/// value of 400 steps by 8, and a value of 30 steps by 1.
		/// </summary>
		public virtual void initSpinner(int value, JSpinner spinner)
		{
			SpinnerNumberModel spinnerNumberModel = (SpinnerNumberModel)spinner.getModel();
			spinnerNumberModel.setMaximum(Integer.valueOf(16000));
			spinnerNumberModel.setMinimum(Integer.valueOf(1));
			spinnerNumberModel.setStepSize(Integer.valueOf(Math.max(1, value / 50)));
			spinnerNumberModel.setValue(Integer.valueOf(value));
		}

		/// <summary>
		/// Wraps a spinner with its own unit combo box of px, pt and percent.
		/// </summary>
		private JPanel getSpinnerPanel(JSpinner spinner)
		{
			JPanel jpanel = new JPanel(new FlowLayout(FlowLayout.CENTER));
			jpanel.@add(spinner);
			jpanel.@add(new JComboBox(new string[]
			{
				"px",
				"pt",
				"%"
			}));
			return jpanel;
		}

		public PanelImageProps(ImageView view)
		{
			this.spnWidth = new JSpinner();
			this.spnHeight = new JSpinner();
			this.view = view;
			int value;
			// An explicit length is cut to an int, so 120.7 becomes 120.
			if (view.getWidthUnit() != null && !view.getWidthUnit().isAuto())
			{
				value = (int)view.getWidthUnit().getValue();
			}
			else
			{
				value = view.getImage().getWidth(null);
			}
			this.initSpinner(value, this.spnWidth);
			int value2;
			if (view.getHeightUnit() != null && !view.getHeightUnit().isAuto())
			{
				value2 = (int)view.getHeightUnit().getValue();
			}
			else
			{
				value2 = view.getImage().getHeight(null);
			}
			this.initSpinner(value2, this.spnHeight);
		}

		public virtual AttributeSet getAttributes()
		{
			SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
			// Spinner values arrive as Number and are truncated with intValue.
			simpleAttributeSet.addAttribute(CSS.Attribute.HEIGHT, new LengthUnit(((Number)this.spnHeight.getValue()).intValue()));
			simpleAttributeSet.addAttribute(CSS.Attribute.WIDTH, new LengthUnit(((Number)this.spnWidth.getValue()).intValue()));
			return simpleAttributeSet;
		}

		public virtual JComponent getComponent()
		{
			JPanel jpanel = new JPanel(new BorderLayout());
			// Type 2 is the ARGB image type, so canvas outside the drawn image stays transparent.
			BufferedImage bufferedImage = new BufferedImage(100, 100, 2);
			Image image = this.view.getImage();
			// The scale is the smaller of the two ratios; a 400 by 200 image gives 0.25, so it is
			// drawn at 100 by 50 about the centre of the 100 by 100 canvas.
			double num = Math.min((double)bufferedImage.getWidth() / (double)image.getWidth(null), (double)bufferedImage.getHeight() / (double)image.getHeight(null));
			int width = (int)Math.round((double)image.getWidth(null) * num);
			int height = (int)Math.round((double)image.getHeight(null) * num);
			// Offsets centre the drawn image.
			bufferedImage.getGraphics().drawImage(image, (bufferedImage.getWidth() - width) / 2, (bufferedImage.getHeight() - height) / 2, width, height, null);
			JLabel jlabel = new JLabel(new ImageIcon(bufferedImage));
			// The width spinner goes above the preview and the height spinner to its left.
			jpanel.@add(this.getSpinnerPanel(this.spnWidth), "North");
			jpanel.@add(this.getSpinnerPanel(this.spnHeight), "West");
			jpanel.@add(jlabel, "Center");
			return jpanel;
		}

		public virtual string getTabName()
		{
			return "Image";
		}
	}
}
