/*
 * Describes a chart axis marker that spans a range between a first and a second value. Each end
 * can instead be driven by a property formula that carries a flag saying whether it yields a date.
 * BuildPropertyText extends the base marker's XML with both numeric values and any formula.
 * readProperties reverses this by first reading base properties, then the formulas, then the
 * numeric values. The formula setters enforce the accepted formula type and release the references
 * of the formula they replace, which is why readProperties asks the chart to update references
 * after each one it sets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;



namespace cytanor.report.chart.axis
{
	[Serializable]
	public class IntervalMarker : AbstractMarker
	{
		/// <summary>
		/// Numeric start of the interval. It is always written to XML even when a formula is set.
		/// </summary>
		private double firstValue;

		private FormulaField firstValueFormula;

		/// <summary>
		/// Chooses between the "markerFrom" and "markerFromDate" element names when the first
		/// formula is written to XML.
		/// </summary>
		private bool firstValueFormulaDate;

		private double secondValue;

		private FormulaField secondValueFormula;

		/// <summary>
		/// Chooses between the "markerTo" and "markerToDate" element names for the second formula,
		/// just as firstValueFormulaDate does for the first.
		/// </summary>
		private bool secondValueFormulaDate;

		[LineNumberTable(49)]
		public virtual double getFirstValue()
		{
			return this.firstValue;
		}

		[LineNumberTable(160)]
		public virtual FormulaField getFirstValueFormula()
		{
			return this.firstValueFormula;
		}

		[LineNumberTable(69)]
		public virtual double getSecondValue()
		{
			return this.secondValue;
		}

		[LineNumberTable(188)]
		public virtual FormulaField getSecondValueFormula()
		{
			return this.secondValueFormula;
		}

		[LineNumberTable(215)]
		public virtual bool isFirstValueFormulaDate()
		{
			return this.firstValueFormulaDate;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 127, 66, 106
		})]
		public virtual void setFirstValue(double firstValue)
		{
			this.firstValue = firstValue;
		}

		/// <summary>
		/// A null formula is allowed and clears the first formula. A non-null formula whose
		/// getFormulaType() is not 3 is rejected with IllegalArgumentException before any state
		/// changes. The previous formula has resetReferences called before it is dropped, even when
		/// the same object is passed again. The date flag is stored together with the formula, so
		/// passing null also resets it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 99, 65, 67, 109, 145, 105, 140,
			104, 104
		})]
		public virtual void setFirstValueFormula(FormulaField firstValueFormula, bool isDate)
		{
			bool flag = isDate;
			if (firstValueFormula != null && firstValueFormula.getFormulaType() != 3)
			{
				string text = "This formula is not from type FormulaField.FORMULA_PROPERTY";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (this.firstValueFormula != null)
			{
				this.firstValueFormula.resetReferences();
			}
			this.firstValueFormula = firstValueFormula;
			this.firstValueFormulaDate = flag;
		}

		[LineNumberTable(new byte[] {
			159, 122, 66, 106
		})]
		public virtual void setSecondValue(double secondValue)
		{
			this.secondValue = secondValue;
		}

		/// <summary>
		/// Follows the same rules as setFirstValueFormula for the second end: null clears it, a
		/// type other than 3 throws before anything changes, and the old formula's references are
		/// reset before it is replaced.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 93, 161, 67, 109, 145, 105, 140,
			104, 104
		})]
		public virtual void setSecondValueFormula(FormulaField secondValueFormula, bool isDate)
		{
			bool flag = isDate;
			if (secondValueFormula != null && secondValueFormula.getFormulaType() != 3)
			{
				string text = "This formula is not from type FormulaField.FORMULA_PROPERTY";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (this.secondValueFormula != null)
			{
				this.secondValueFormula.resetReferences();
			}
			this.secondValueFormula = secondValueFormula;
			this.secondValueFormulaDate = flag;
		}

		/// <summary>
		/// Both ends start at 0 with no formulas, so an unread marker spans the empty interval at
		/// zero.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 133, 130, 105, 109, 109
		})]
		public IntervalMarker()
		{
			this.firstValue = 0f;
			this.secondValue = 0f;
		}

		/// <summary>
		/// Appends to the base marker's text at indent level i. The FirstValue and SecondValue
		/// elements are always present, while formula elements appear only for ends that have a
		/// formula. The element name carries the date flag, e.g. a date formula on the first end is
		/// written as "markerFromDate", which readProperties later reads back with isDate set to
		/// true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 120, 66, 105, 120, 120, 105, 159,
			3, 105, 191, 3
		})]
		protected internal override global::java.lang.StringBuilder BuildPropertyText(int i)
		{
			global::java.lang.StringBuilder stringBuilder = base.BuildPropertyText(i);
			ChartXmlWriter.WriteValueElement(stringBuilder, i, "FirstValue", global::java.lang.String.valueOf(this.getFirstValue()));
			ChartXmlWriter.WriteValueElement(stringBuilder, i, "SecondValue", global::java.lang.String.valueOf(this.getSecondValue()));
			if (this.firstValueFormula != null)
			{
				ChartXmlReader.AppendFormulaField(stringBuilder, i, this.firstValueFormula, (!this.firstValueFormulaDate) ? "markerFrom" : "markerFromDate");
			}
			if (this.secondValueFormula != null)
			{
				ChartXmlReader.AppendFormulaField(stringBuilder, i, this.secondValueFormula, (!this.secondValueFormulaDate) ? "markerTo" : "markerToDate");
			}
			return stringBuilder;
		}

		/// <summary>
		/// For each end, the plain element name is checked before the date variant, so if both are
		/// present the non-date formula wins. If neither is found, the setter is not called and any
		/// existing formula is kept. The numeric loop runs after the formulas and reads every
		/// FirstValue/SecondValue child, so a repeated element overwrites the earlier one. An empty
		/// value attribute leaves the current number unchanged, and a non-numeric one makes
		/// parseDouble throw NumberFormatException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 116, 130, 137, 104, 110, 100, 105,
			137, 110, 100, 105, 167, 110, 100, 105,
			137, 111, 101, 106, 167, 113, 115, 112,
			116, 111, 107, 107, 105, 163, 116, 111,
			107, 107, 105, 227, 48, 236, 85
		})]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			FormulaField formulaField = ChartXmlReader.FindFormulaField(childNodes, chart, "markerFrom");
			if (formulaField != null)
			{
				// The setter has just reset the old formula's references, so the chart rebuilds
				// them to include the new formula.
				this.setFirstValueFormula(formulaField, false);
				chart.updateReferences();
			}
			else
			{
				FormulaField formulaField2 = ChartXmlReader.FindFormulaField(childNodes, chart, "markerFromDate");
				if (formulaField2 != null)
				{
					this.setFirstValueFormula(formulaField2, true);
					chart.updateReferences();
				}
			}
			FormulaField formulaField3 = ChartXmlReader.FindFormulaField(childNodes, chart, "markerTo");
			if (formulaField3 != null)
			{
				this.setSecondValueFormula(formulaField3, false);
				chart.updateReferences();
			}
			else
			{
				FormulaField formulaField4 = ChartXmlReader.FindFormulaField(childNodes, chart, "markerToDate");
				if (formulaField4 != null)
				{
					this.setSecondValueFormula(formulaField4, true);
					chart.updateReferences();
				}
			}
			// Only direct child elements are examined. Text and other node kinds are skipped by
			// the type check.
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
					if (global::java.lang.String.instancehelper_equals(element2.getNodeName(), "FirstValue"))
					{
						string attribute = element2.getAttribute("value");
						if (global::java.lang.String.instancehelper_length(attribute) > 0)
						{
							double @double = global::java.lang.Double.parseDouble(attribute);
							this.setFirstValue(@double);
						}
					}
					else
					{
						if (global::java.lang.String.instancehelper_equals(element2.getNodeName(), "SecondValue"))
						{
							string attribute2 = element2.getAttribute("value");
							if (global::java.lang.String.instancehelper_length(attribute2) > 0)
							{
								double double2 = global::java.lang.Double.parseDouble(attribute2);
								this.setSecondValue(double2);
							}
						}
					}
				}
			}
		}

		[LineNumberTable(224)]
		public virtual bool isSecondValueFormulaDate()
		{
			return this.secondValueFormulaDate;
		}

		/// <summary>
		/// Relies entirely on the base class to restore state during .NET deserialization.
		/// </summary>
		[HideFromJava]
		protected IntervalMarker(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
