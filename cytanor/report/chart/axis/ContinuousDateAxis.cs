/*
 * Holds the settings of a chart axis that spans a continuous date range: the range itself, a step
 * unit and step count, automatic scaling, label rotation and a list of markers. Setters validate
 * input, and similar rules decide what is kept when reading. BuildProperties appends these
 * settings as value elements after the base axis properties, writing most of them only when they
 * differ from the defaults, and SaveAdditionalProperties writes the markers as a nested block.
 * readProperties walks the direct child elements of a saved axis and sends each known element name
 * to its setter or reader.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.report.chart.axis
{
	[Implements(new string[] { "cytanor.report.chart.axis.ChartAxis", "cytanor.report.chart.axis.IAxisMarkers" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class ContinuousDateAxis : global::cytanor.report.chart.axis.BaseAxis, global::cytanor.report.chart.axis.ChartAxis, global::cytanor.report.chart.axis.IAxisMarkers
	{
		// Step unit codes; 6 and 8 are not used, and setDateStepWidthType rejects any value
		// outside this list.
		public const int STEP_AUTO = 0;

		public const int STEP_MILLISECOND = 1;

		public const int STEP_SECOND = 2;

		public const int STEP_MINUTE = 3;

		public const int STEP_HOUR = 4;

		public const int STEP_DAY = 5;

		public const int STEP_MONTH = 7;

		public const int STEP_YEAR = 9;

		// Shared Integer 1 that every new axis takes as its step count.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.lang.Integer defaultStepValue;

		// Never null: the constructor creates one and setDateRange rejects null.
		private global::cytanor.report.chart.axis.DateRange dateRange;

		// Null means no unit is set; otherwise one of the STEP_ codes.
		private global::java.lang.Integer dateStepWidthType;

		// Null or a positive count, as enforced by setNumberOfDateSteps.
		private global::java.lang.Integer numberOfDateSteps;

		private bool automaticScale;

		private bool rotateLabels;

		// Holds AbstractMarker objects; readProperties replaces the whole list when a Markers
		// element is present.
		private global::java.util.ArrayList markers;

		// Only read and written through IsRelayoutNeeded and SetRelayoutNeeded; nothing in this
		// class acts on it.
		private bool relayoutNeeded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(new byte[] { 159, 60, 161, 67, 104 })]
		internal virtual void SetRelayoutNeeded(bool value)
		{
			int num = (value ? 1 : 0);
			relayoutNeeded = num != 0;
		}

		[LineNumberTable(159)]
		public virtual global::cytanor.report.chart.axis.DateRange getDateRange()
		{
			return dateRange;
		}

		[LineNumberTable(191)]
		public virtual global::java.lang.Integer getDateStepWidthType()
		{
			return dateStepWidthType;
		}

		[LineNumberTable(236)]
		public virtual global::java.lang.Integer getNumberOfDateSteps()
		{
			return numberOfDateSteps;
		}

		[LineNumberTable(138)]
		public virtual bool isRotateLabels()
		{
			return rotateLabels;
		}

		[LineNumberTable(322)]
		internal virtual bool IsRelayoutNeeded()
		{
			return relayoutNeeded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 71, 66, 99, 115 })]
		public virtual global::cytanor.report.chart.axis.AbstractMarker getMarker(int index)
		{
			// Indexes the list directly, so an index outside 0..getMarkersCount()-1 makes
			// ArrayList throw IndexOutOfBoundsException.
			return (global::cytanor.report.chart.axis.AbstractMarker)markers.get(index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(313)]
		public virtual int getMarkersCount()
		{
			return markers.size();
		}

		[LineNumberTable(116)]
		public virtual bool isAutomaticScale()
		{
			return automaticScale;
		}

		[LineNumberTable(new byte[] { 159, 110, 65, 67, 104 })]
		public virtual void setAutomaticScale(bool isAutomaticScale)
		{
			int num = (isAutomaticScale ? 1 : 0);
			automaticScale = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 162, 103, 104, 255, 2, 74, 191, 7,
			104
		})]
		public virtual void setDateStepWidthType(global::java.lang.Integer dateStep)
		{
			// Null clears the unit without checks; a non-null value such as 6 throws
			// IllegalArgumentException with the message "Not supported date step: 6", while 0
			// (STEP_AUTO) is accepted.
			if (dateStep != null)
			{
				int num = dateStep.intValue();
				switch (num)
				{
				default:
					throw new global::java.lang.IllegalArgumentException("Not supported date step: " + num);
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 7:
				case 9:
					break;
				}
			}
			dateStepWidthType = dateStep;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 80, 98, 109, 145, 104 })]
		public virtual void setNumberOfDateSteps(global::java.lang.Integer numberOfDateSteps)
		{
			// Null clears the count; 0 or any negative number throws, so a stored count is always
			// at least 1.
			if (numberOfDateSteps != null && numberOfDateSteps.intValue() <= 0)
			{
				throw new global::java.lang.IllegalArgumentException("Parameter \'numberOfDateSteps\' less or equal zero.");
			}
			this.numberOfDateSteps = numberOfDateSteps;
		}

		[LineNumberTable(new byte[] { 159, 105, 65, 67, 104 })]
		public virtual void setRotateLabels(bool rotate)
		{
			int num = (rotate ? 1 : 0);
			rotateLabels = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 162, 105, 108, 108, 104, 104, 108, 104
		})]
		public ContinuousDateAxis()
		{
			dateRange = new global::cytanor.report.chart.axis.DateRange();
			// The step count starts from the shared default of 1, not from null, so
			// BuildProperties writes NumberOfDivisions for a new axis. The step unit starts null.
			numberOfDateSteps = defaultStepValue;
			automaticScale = true;
			rotateLabels = false;
			markers = new global::java.util.ArrayList();
			relayoutNeeded = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 100, 130, 100, 145, 104 })]
		public virtual void setDateRange(global::cytanor.report.chart.axis.DateRange range)
		{
			if (range == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("range");
			}
			dateRange = range;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 76, 130, 100, 145, 110 })]
		public virtual void addMarker(global::cytanor.report.chart.axis.AbstractMarker marker)
		{
			if (marker == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("marker");
			}
			markers.add(marker);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 67, 66, 110 })]
		public virtual void removeMarker(int index)
		{
			// Removes by position, not by marker object, shifting later markers down by one.
			markers.remove(index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 57, 98, 105, 110, 105, 152, 105, 152, 105,
			152, 123, 152
		})]
		protected internal override global::java.lang.StringBuilder BuildProperties(int i)
		{
			// Base properties come first, then the date range; the remaining elements appear only
			// when set or changed from the constructor defaults.
			global::java.lang.StringBuilder stringBuilder = base.BuildProperties(i);
			getDateRange().saveProperties(stringBuilder, i);
			// Written only when false, because a missing element leaves the default true in place
			// when read back.
			if (!isAutomaticScale())
			{
				global::cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "AutomaticScale", global::java.lang.String.valueOf(isAutomaticScale()));
			}
			// Written only when true; false is the default.
			if (rotateLabels)
			{
				global::cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "LabelVertical", global::java.lang.String.valueOf(isRotateLabels()));
			}
			if (getNumberOfDateSteps() != null)
			{
				global::cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "NumberOfDivisions", getNumberOfDateSteps().ToString());
			}
			// Any step unit that is set is written, including 1 (milliseconds).
			if (getDateStepWidthType() != null)
			{
				global::cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "StepWidth", getDateStepWidthType().ToString());
			}
			return stringBuilder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 52, 162, 105, 104, 102, 106, 115, 111, 108,
			47, 167, 145
		})]
		protected internal override void SaveAdditionalProperties(global::java.io.PrintWriter printWriter, int i)
		{
			base.SaveAdditionalProperties(printWriter, i);
			// The indent is taken at the caller's level before i is raised, so the Markers tags
			// sit at that level and each marker is saved one level deeper.
			string indent = BaseUtils.getIndent(i);
			i++;
			// With no markers nothing is written, and reading such output leaves the constructor's
			// empty list.
			if (getMarkersCount() <= 0)
			{
				return;
			}
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length("count") + 4);
			// The builder stays empty, so the opening Markers tag carries no attributes; the
			// closing tag is written after the loop with a null builder.
			global::cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(printWriter, indent, "Markers", stringBuilder, false);
			for (int j = 0; j < getMarkersCount(); j++)
			{
				getMarker(j).saveProperties(printWriter, i);
			}
			global::cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(printWriter, indent, "Markers", null, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 46, 66, 137, 104, 143, 114, 110, 115, 109,
			166, 115, 109, 109, 215, 115, 110, 110, 248, 69,
			115, 110, 110, 106, 111, 137, 166, 118, 110, 110,
			106, 101, 106, 255, 6, 73, 169, 163, 115, 238,
			8, 234, 124
		})]
		public override void readProperties(global::org.w3c.dom.Element element, global::cytanor.report.Chart2 chart)
		{
			base.readProperties(element, chart);
			global::org.w3c.dom.NodeList childNodes = element.getChildNodes();
			int i = 0;
			// Only direct children are examined; text nodes and element names not listed below are
			// skipped, and a repeated element is processed again.
			while (i < childNodes.getLength())
			{
				if (childNodes.item(i) is global::org.w3c.dom.Element)
				{
					global::org.w3c.dom.Element el = (global::org.w3c.dom.Element)childNodes.item(i);
					if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "RangeDate"))
					{
						getDateRange().readProperties(el);
					}
					else if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "AutomaticScale"))
					{
						string attribute = el.getAttribute("value");
						// An empty value attribute leaves the current setting; any text other than
						// "true", ignoring case, reads as false.
						if (global::java.lang.String.instancehelper_length(attribute) > 0)
						{
							setAutomaticScale(global::java.lang.Boolean.valueOf(attribute).booleanValue());
						}
					}
					else if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "LabelVertical"))
					{
						string attribute2 = el.getAttribute("value");
						if (global::java.lang.String.instancehelper_length(attribute2) > 0)
						{
							setRotateLabels(global::java.lang.Boolean.valueOf(attribute2).booleanValue());
						}
					}
					else if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "NumberOfDivisions"))
					{
						string attribute3 = el.getAttribute("value");
						if (global::java.lang.String.instancehelper_length(attribute3) > 0)
						{
							// Non-numeric text makes the Integer constructor throw
							// NumberFormatException, which ends the read; negative counts are
							// skipped.
							global::java.lang.Integer value = new global::java.lang.Integer(attribute3);
							if (value != null && value.intValue() >= 0)
							{
								setNumberOfDateSteps(value);
							}
						}
					}
					else if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "StepWidth"))
					{
						string attribute4 = el.getAttribute("value");
						if (global::java.lang.String.instancehelper_length(attribute4) > 0)
						{
							global::java.lang.Integer value2 = new global::java.lang.Integer(attribute4);
							if (value2 != null)
							{
								int num = value2.intValue();
								// Unlike the setter, reading accepts only the seven concrete
								// units: 0 and unknown codes such as 6 are ignored, leaving the
								// previous unit.
								switch (num)
								{
								case 1:
								case 2:
								case 3:
								case 4:
								case 5:
								case 7:
								case 9:
									setDateStepWidthType(value2);
									break;
								}
							}
						}
					}
					else if (global::java.lang.String.instancehelper_equals(el.getNodeName(), "Markers"))
					{
						// Replaces the marker list with the one ReadMarkers builds, dropping any
						// markers added before.
						markers = global::cytanor.report.chart.ChartXmlWriter.ReadMarkers(el, chart);
					}
				}
				i++;
			}
		}

		[LineNumberTable(75)]
		static ContinuousDateAxis()
		{
			// Base axis defaults are initialized before this class's own default step count is
			// created.
			BaseAxis.InitializeDefaults();
			defaultStepValue = global::java.lang.Integer.valueOf(1);
		}

		[HideFromJava]
		protected ContinuousDateAxis(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
