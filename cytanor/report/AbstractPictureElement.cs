using cytanor.lib.list;
using cytanor.report.encode;
using java.io;

namespace cytanor.report
{
	/// <summary>
	/// Base of the picture elements (<see cref="Picture"/>, <see cref="DatabasePicture"/>): how the image is scaled
	/// into the element (<see cref="PictureProperties"/> SCALE_* options, scaling factors), the cropping of its edges
	/// (in twips), its vertical alignment and can-shrink, and the picture property group of the report XML.
	/// </summary>
	[System.Serializable]
	public abstract class AbstractPictureElement : Element, PictureProperties, BorderProperties
	{
		// property names of the picture group in the report XML; the old XML format reaches the same setters by number
		private const string ScalingOptionName = "ScalingOption";
		private const string WidthScalingName = "WidthScalingFactor";
		private const string HeightScalingName = "HeightScalingFactor";
		private const string LeftCroppingName = "LeftCropping";
		private const string TopCroppingName = "TopCropping";
		private const string RightCroppingName = "RightCropping";
		private const string BottomCroppingName = "BottomCropping";
		private const string VerAlignName = "VerticalAlignment";
		private const string CanShrinkName = "CanShrink";

		private const int ScalingOptionToken = 1800;
		private const int WidthScalingToken = 1801;
		private const int HeightScalingToken = 1802;
		private const int LeftCroppingToken = 1803;
		private const int TopCroppingToken = 1804;
		private const int RightCroppingToken = 1805;
		private const int BottomCroppingToken = 1806;
		private const int VerAlignToken = 1807;
		private const int CanShrinkToken = 1808;

		private int scalingOption = PictureProperties.SCALE_FIT_WIDTH_FIT_HEIGHT;
		private double widthScalingFactor = 1.0;
		private double heightScalingFactor = 1.0;
		private int leftCropping;
		private int topCropping;
		private int rightCropping;
		private int bottomCropping;
		private int verAlign;
		private bool canShrink;
		private FormulaField verAlignFormula;
		private FormulaField canShrinkFormula;
		private FormulaField imageKeyFormula;

		/// <summary>Class initialisation hook the subclasses call from their static constructors.</summary>
		public static void Initialize()
		{
		}

		/// <summary>Registers the picture property names in the symbol table the report parsers map names to numbers with.</summary>
		internal static void RegisterPropertyNames(StringIntMap sim)
		{
			sim.put(ScalingOptionName, ScalingOptionToken);
			sim.put(WidthScalingName, WidthScalingToken);
			sim.put(HeightScalingName, HeightScalingToken);
			sim.put(LeftCroppingName, LeftCroppingToken);
			sim.put(TopCroppingName, TopCroppingToken);
			sim.put(RightCroppingName, RightCroppingToken);
			sim.put(BottomCroppingName, BottomCroppingToken);
			sim.put(VerAlignName, VerAlignToken);
			sim.put(CanShrinkName, CanShrinkToken);
		}

		internal AbstractPictureElement(int type, ReportRendererBase renderer, Section parentSection)
			: base(type, renderer, parentSection)
		{
		}

		protected AbstractPictureElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public abstract PictureMetaData createPictureMetaData();

		/// <summary>The factor the image is drawn with across (scaling factor, times a resolution factor where the picture has one).</summary>
		public abstract double getWidthRenderingFactor();

		public abstract double getHeightRenderingFactor();

		public virtual int getScalingOption()
		{
			return this.scalingOption;
		}

		public virtual void setScalingOption(int option)
		{
			this.scalingOption = option;
		}

		public virtual double getWidthScalingFactor()
		{
			return this.widthScalingFactor;
		}

		public virtual void setWidthScalingFactor(double factor)
		{
			this.widthScalingFactor = factor;
		}

		public virtual double getHeightScalingFactor()
		{
			return this.heightScalingFactor;
		}

		public virtual void setHeightScalingFactor(double factor)
		{
			this.heightScalingFactor = factor;
		}

		public virtual int getLeftCropping()
		{
			return this.leftCropping;
		}

		public virtual void setLeftCropping(int twips)
		{
			this.leftCropping = twips;
		}

		public virtual int getTopCropping()
		{
			return this.topCropping;
		}

		public virtual void setTopCropping(int twips)
		{
			this.topCropping = twips;
		}

		public virtual int getRightCropping()
		{
			return this.rightCropping;
		}

		public virtual void setRightCropping(int twips)
		{
			this.rightCropping = twips;
		}

		public virtual int getBottomCropping()
		{
			return this.bottomCropping;
		}

		public virtual void setBottomCropping(int twips)
		{
			this.bottomCropping = twips;
		}

		public virtual int getVerAlign()
		{
			return this.verAlign;
		}

		public virtual void setVerAlign(int align)
		{
			this.verAlign = align;
		}

		public virtual FormulaField getVerAlignFormula()
		{
			return this.verAlignFormula;
		}

		public virtual void setVerAlignFormula(FormulaField ff)
		{
			this.verAlignFormula = ff;
		}

		public virtual bool isCanShrink()
		{
			return this.canShrink;
		}

		public virtual void setCanShrink(bool canShrink)
		{
			this.canShrink = canShrink;
		}

		public virtual FormulaField getCanShrinkFormula()
		{
			return this.canShrinkFormula;
		}

		public virtual void setCanShrinkFormula(FormulaField ff)
		{
			this.canShrinkFormula = ff;
		}

		public virtual FormulaField getImageKeyFormula()
		{
			return this.imageKeyFormula;
		}

		public virtual void setImageKeyFormula(FormulaField ff)
		{
			this.imageKeyFormula = ff;
		}

		/// <summary>The image of the picture data at the element's size (twips / 15 = pixels).</summary>
		internal virtual java.awt.Image CreateImage(IPictureData data)
		{
			return data.getImage(getWidth() / 15, getHeight() / 15);
		}

		/// <summary>Sets a property of the old XML format by its number; numbers of other groups are ignored.</summary>
		internal virtual void ApplyProperty(int token, string value)
		{
			switch (token)
			{
				case ScalingOptionToken:
					this.scalingOption = java.lang.Integer.parseInt(value);
					break;
				case WidthScalingToken:
					this.widthScalingFactor = java.lang.Double.parseDouble(value);
					break;
				case HeightScalingToken:
					this.heightScalingFactor = java.lang.Double.parseDouble(value);
					break;
				case LeftCroppingToken:
					this.leftCropping = java.lang.Integer.parseInt(value);
					break;
				case TopCroppingToken:
					this.topCropping = java.lang.Integer.parseInt(value);
					break;
				case RightCroppingToken:
					this.rightCropping = java.lang.Integer.parseInt(value);
					break;
				case BottomCroppingToken:
					this.bottomCropping = java.lang.Integer.parseInt(value);
					break;
				case VerAlignToken:
					this.verAlign = java.lang.Integer.parseInt(value);
					break;
				case CanShrinkToken:
					this.canShrink = java.lang.Boolean.valueOf(value).booleanValue();
					break;
			}
		}

		/// <summary>Sets a property of the picture group of the report XML by its name.</summary>
		internal virtual void SetPropertyByName(string name, string value)
		{
			int token = XmlHelper.symbols.get(name);
			if (token >= 0 && value != null)
			{
				this.ApplyProperty(token, value);
			}
		}

		/// <summary>What a picture adds inside its property group after the properties (the image reference of an embedded picture).</summary>
		internal virtual void WriteContent(java.lang.StringBuilder sb, int i)
		{
		}

		/// <summary>Writes the picture property group: the properties that differ from their defaults, then <see cref="WriteContent"/>.</summary>
		internal virtual void WriteProperties(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			int inner = i + 1;
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			if (this.scalingOption != PictureProperties.SCALE_FIT_WIDTH_FIT_HEIGHT)
			{
				XmlHelper.AppendProperty(sb, inner, ScalingOptionName, XmlHelper.IntToString(this.scalingOption));
			}
			if (this.widthScalingFactor != 1.0)
			{
				XmlHelper.AppendProperty(sb, inner, WidthScalingName, java.lang.Double.toString(this.widthScalingFactor));
			}
			if (this.heightScalingFactor != 1.0)
			{
				XmlHelper.AppendProperty(sb, inner, HeightScalingName, java.lang.Double.toString(this.heightScalingFactor));
			}
			if (this.leftCropping != 0)
			{
				XmlHelper.AppendProperty(sb, inner, LeftCroppingName, XmlHelper.IntToString(this.leftCropping));
			}
			if (this.topCropping != 0)
			{
				XmlHelper.AppendProperty(sb, inner, TopCroppingName, XmlHelper.IntToString(this.topCropping));
			}
			if (this.rightCropping != 0)
			{
				XmlHelper.AppendProperty(sb, inner, RightCroppingName, XmlHelper.IntToString(this.rightCropping));
			}
			if (this.bottomCropping != 0)
			{
				XmlHelper.AppendProperty(sb, inner, BottomCroppingName, XmlHelper.IntToString(this.bottomCropping));
			}
			if (this.verAlign != 0)
			{
				XmlHelper.AppendProperty(sb, inner, VerAlignName, XmlHelper.IntToString(this.verAlign));
			}
			if (this.canShrink)
			{
				XmlHelper.AppendProperty(sb, inner, CanShrinkName, "true");
			}
			this.WriteContent(sb, inner);
			if (sb.length() > 0)
			{
				pw.print(new java.lang.StringBuilder().append(indent).append("<").append(cytanor.report.parser.XMLTag.eug.name()).append(">\n").toString());
				pw.print(sb.toString());
				pw.print(new java.lang.StringBuilder().append(indent).append("</").append(cytanor.report.parser.XMLTag.eug.name()).append(">\n").toString());
			}
		}
	}
}
