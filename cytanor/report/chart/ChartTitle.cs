using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using cytanor.report;
using cytanor.report.chart;
using cytanor.report.util;
using java.awt;
using java.lang;
using java.util;
using org.w3c.dom;

namespace cytanor.report.chart
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	public class ChartTitle : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		[LineNumberTable(137)]
		public virtual int getColor()
		{
			return this.color;
		}

		[LineNumberTable(162)]
		public virtual Font getFont()
		{
			return this.titleFont;
		}

		[LineNumberTable(111)]
		public virtual string getTitle()
		{
			return this.title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			162,
			100,
			145,
			104
		})]
		public virtual void setTitle(string title)
		{
			if (title == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("title");
			}
			this.title = title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			105,
			104,
			104,
			104,
			108,
			110
		})]
		public ChartTitle(Font titleFont, int color)
		{
			// The flag defaults to true before any setter runs; title and autoTitle start as empty
			// strings, so neither is ever null.
			this.showAutoTitle = true;
			this.setFont(titleFont);
			this.setColor(color);
			this.setTitle("");
			this.SetAutoTitle("");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			100,
			145,
			104
		})]
		internal virtual void SetAutoTitle(string str)
		{
			if (str == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("autoTitle");
			}
			this.autoTitle = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			101,
			145,
			104
		})]
		public virtual void setColor(int titleColor)
		{
			// -1 is the one color value refused; readProperties checks for it before calling here
			// so that a stored -1 is skipped rather than thrown on.
			if (titleColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("titleColor");
			}
			this.color = titleColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			66,
			100,
			145,
			104
		})]
		public virtual void setFont(Font titleFont)
		{
			if (titleFont == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("titleFont");
			}
			this.titleFont = titleFont;
		}

		[LineNumberTable(new byte[]
		{
			159,
			123,
			97,
			67,
			104
		})]
		public virtual void setShowAutoTitle(bool showAutoTitle)
		{
			this.showAutoTitle = showAutoTitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			73,
			98,
			115,
			109,
			109,
			109
		})]
		public virtual ChartTitle clone()
		{
			// Going through the constructor re-checks font and color, then the remaining fields
			// are overwritten; titleFormula is not assigned, so the copy's formula is null.
			ChartTitle copy = new ChartTitle(this.titleFont, this.color);
			copy.autoTitle = this.autoTitle;
			copy.showAutoTitle = this.showAutoTitle;
			copy.title = this.title;
			return copy;
		}

		[LineNumberTable(303)]
		public virtual FormulaField getTitleFormula()
		{
			return this.titleFormula;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			96,
			98,
			116,
			131,
			111,
			131,
			113,
			131
		})]
		public virtual bool isEqualToDefault(ChartTitle defaultTitle)
		{
			// Title text, autoTitle and formula are not compared; the result is true only when
			// font and color match and both titles have showAutoTitle set.
			return this.getFont().equals(defaultTitle.getFont()) && this.getColor() == defaultTitle.getColor() && this.isShowAutoTitle() && defaultTitle.isShowAutoTitle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			84,
			162,
			116,
			183,
			109,
			100,
			135,
			104,
			104,
			138,
			120,
			154,
			146,
			100,
			168,
			116,
			114,
			101,
			232,
			69,
			105,
			112,
			101,
			105,
			137
		})]
		public virtual void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			// A DOM getAttribute gives an empty string for a missing attribute, so the flag keeps
			// its current value unless the attribute is present.
			if (element.getAttribute("showAutoTitle").Length > 0)
			{
				this.setShowAutoTitle(java.lang.Boolean.parseBoolean(element.getAttribute("showAutoTitle")));
			}
			string attribute;
			// Empty or missing title text becomes "", which setTitle accepts.
			if ((attribute = element.getAttribute("title")) == null)
			{
				attribute = "";
			}
			this.setTitle(attribute);
			NodeList childNodes;
			// When the element has children, the first child is taken to hold the font block that
			// WriteFontProperties produces, and both color and font come from its children.
			if ((childNodes = element.getChildNodes()).getLength() > 0)
			{
				this.setColor(ChartXmlReader.ParseFontColor(childNodes.item(0).getChildNodes()));
				this.setFont(ChartXmlReader.ParseFont(childNodes.item(0).getChildNodes()));
			}
			else
			{
				// With no children, the older attribute form is used; a font that cannot be parsed
				// (null) leaves the current font in place.
				Font font = ChartXmlWriter.ParseFont(element.getAttribute("font"));
				if (font != null)
				{
					this.setFont(font);
				}
				if (element.getAttribute("color").Length > 0)
				{
					int num;
					// Integer.parseInt throws NumberFormatException on a non-numeric value; a
					// parsed -1 is ignored, so the current color is kept.
					if ((num = Integer.parseInt(element.getAttribute("color"))) != -1)
					{
						this.setColor(num);
					}
				}
			}
			NodeList childNodes2 = element.getChildNodes();
			// The formula is looked up among the same children under the "chartTitle" tag; the
			// chart refreshes its references only after a formula is attached.
			FormulaField formulaField = ChartXmlReader.FindFormulaField(childNodes2, chart, "chartTitle");
			if (formulaField != null)
			{
				this.setTitleFormula(formulaField);
				chart.updateReferences();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			90,
			66,
			110,
			109,
			105,
			106,
			119,
			119,
			109,
			116,
			105,
			147,
			110,
			109,
			109,
			105,
			141
		})]
		public virtual void saveProperties(java.lang.StringBuilder buffer, string type, int depth)
		{
			// Emits one element named by type, for example "<Header ...>" then the nested font and
			// formula lines then "</Header>", each tag indented by depth.
			buffer.append(BaseUtils.getIndent(depth));
			buffer.append("<");
			buffer.append(type);
			buffer.append(' ');
			ChartXmlWriter.AppendAttribute(buffer, "showAutoTitle", java.lang.String.valueOf(this.isShowAutoTitle()));
			// The title text passes through XmlHelper.EscapeAttribute before being written as an attribute value.
			ChartXmlWriter.AppendAttribute(buffer, "title", XmlHelper.EscapeAttribute(this.getTitle()));
			buffer.append(">\n");
			// Font and color are written as nested content, which readProperties then reads from
			// the first child node.
			ChartXmlWriter.WriteFontProperties(buffer, depth, this.getFont(), this.getColor());
			// The formula child is written only when one is set, matching the null check on the
			// reading side.
			if (this.titleFormula != null)
			{
				ChartXmlReader.AppendFormulaField(buffer, depth, this.titleFormula, "chartTitle");
			}
			buffer.append(BaseUtils.getIndent(depth));
			buffer.append("<");
			buffer.append("/");
			buffer.append(type);
			buffer.append(">\n");
		}

		[LineNumberTable(67)]
		public virtual bool isShowAutoTitle()
		{
			return this.showAutoTitle;
		}

		[LineNumberTable(98)]
		internal virtual string GetAutoTitle()
		{
			return this.autoTitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			70,
			162,
			104,
			105,
			142
		})]
		public virtual void setTitleFormula(FormulaField titleFormula)
		{
			this.titleFormula = titleFormula;
			// Resetting the references of a newly attached formula happens here; passing null just
			// clears the field.
			if (this.titleFormula != null)
			{
				this.titleFormula.resetReferences();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.CloneNotSupportedException"
		})]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(25)]
		public virtual object CloneAsObject()
		{
			// Lets callers that expect a plain object get a ChartTitle copy made by clone.
			return this.clone();
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization writes fields through the IKVM runtime helper, and the protected
			// constructor below reads them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected ChartTitle(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		// Decides whether autoTitle is meant to be shown; it is written as the showAutoTitle
		// attribute.
		private bool showAutoTitle;
		private string title;
		// Set only through the internal SetAutoTitle, it is not written by saveProperties.
		private string autoTitle;
		private Font titleFont;
		// Any int except -1 is accepted here.
		private int color;
		// Optional; null means the title has no formula and no formula child is saved.
		private FormulaField titleFormula;
		public const string TOKEN_HEADER = "Header";
		public const string TOKEN_SUBTITLE = "Subtitle";
		public const string TOKEN_FOOTNOTE = "Footnote";
		public const string TOKEN_AXIS = "AxisTitle";
	}
}
