/*
 * Implements PictureProperties with fixed defaults. Only width, height and scaling option are
 * stored. All cropping, alignment and scaling or rendering factors read as zero, every boolean
 * flag reads false, and every formula getter and createPictureMetaData return null. Their setters
 * discard what they are given, so a caller sees an uncropped, unaligned picture whose size is the
 * last width and height set.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.config.structure.model.client;

namespace cytanor.report.encode
{
	[SourceFile("SourceFile")]
	public class DefaultPictureProperties : java.lang.Object, PictureProperties
	{
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultPictureProperties()
		{
		}

		/// <summary>
		/// Cropping setters store nothing, so getBottomCropping still returns 0 after a call here.
		/// </summary>
		[LineNumberTable(17)]
		public virtual void setBottomCropping(int bottomCropping)
		{
		}

		[LineNumberTable(22)]
		public virtual int getBottomCropping()
		{
			// Fixed at zero whatever was passed to setBottomCropping.
			return 0;
		}

		[LineNumberTable(29)]
		public virtual void setLeftCropping(int leftCropping)
		{
		}

		[LineNumberTable(34)]
		public virtual int getLeftCropping()
		{
			return 0;
		}

		[LineNumberTable(41)]
		public virtual void setRightCropping(int rightCropping)
		{
		}

		[LineNumberTable(46)]
		public virtual int getRightCropping()
		{
			return 0;
		}

		[LineNumberTable(53)]
		public virtual void setTopCropping(int topCropping)
		{
		}

		[LineNumberTable(58)]
		public virtual int getTopCropping()
		{
			return 0;
		}

		[LineNumberTable(64)]
		public virtual int getScalingOption()
		{
			// Returns the last value given to setScalingOption, or 0 before any call.
			return scalingOption;
		}

		[LineNumberTable(new byte[] { 159, 125, 130, 104 })]
		public virtual void setScalingOption(int option)
		{
			// Stored as given, with no check against a set of known options.
			scalingOption = option;
		}

		[LineNumberTable(76)]
		public virtual double getWidthScalingFactor()
		{
			// Fixed at 0.0 even after setWidthScalingFactor, so callers that multiply by it get
			// zero.
			return 0.0;
		}

		[LineNumberTable(83)]
		public virtual void setWidthScalingFactor(double factor)
		{
		}

		[LineNumberTable(89)]
		public virtual void setHeightScalingFactor(double factor)
		{
		}

		[LineNumberTable(94)]
		public virtual double getHeightScalingFactor()
		{
			return 0.0;
		}

		/// <summary>
		/// The rendering factors have no setter here and always read 0.0.
		/// </summary>
		[LineNumberTable(100)]
		public virtual double getWidthRenderingFactor()
		{
			return 0.0;
		}

		[LineNumberTable(106)]
		public virtual double getHeightRenderingFactor()
		{
			return 0.0;
		}

		[LineNumberTable(112)]
		public virtual FormulaField getVerAlignFormula()
		{
			// Callers must cope with a null alignment formula; every formula getter in this class
			// returns null.
			return null;
		}

		[LineNumberTable(119)]
		public virtual void setVerAlignFormula(FormulaField newFormula)
		{
		}

		[LineNumberTable(125)]
		public virtual void setVerAlign(int value)
		{
		}

		[LineNumberTable(130)]
		public virtual int getVerAlign()
		{
			return 0;
		}

		[LineNumberTable(136)]
		public virtual bool isCanShrink()
		{
			// Fixed at false even after setCanShrink(true).
			return false;
		}

		[LineNumberTable(143)]
		public virtual void setCanShrink(bool canShrink)
		{
		}

		[LineNumberTable(148)]
		public virtual FormulaField getCanShrinkFormula()
		{
			return null;
		}

		[LineNumberTable(155)]
		public virtual void setCanShrinkFormula(FormulaField newFormula)
		{
		}

		/// <summary>
		/// No range check: zero or negative widths are kept as given. HTMLDecoder.draw converts the
		/// value returned by getWidth from twips to pixels.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 102, 66, 104 })]
		public virtual void setWidth(int width)
		{
			this.width = width;
		}

		[LineNumberTable(166)]
		public virtual int getWidth()
		{
			return width;
		}

		[LineNumberTable(new byte[] { 159, 99, 66, 104 })]
		public virtual void setHeight(int height)
		{
			this.height = height;
		}

		[LineNumberTable(178)]
		public virtual int getHeight()
		{
			return height;
		}

		[LineNumberTable(184)]
		public virtual bool isCanGrow()
		{
			// Fixed at false even after setCanGrow(true).
			return false;
		}

		[LineNumberTable(191)]
		public virtual void setCanGrow(bool canGrow)
		{
		}

		[LineNumberTable(196)]
		public virtual FormulaField getCanGrowFormula()
		{
			return null;
		}

		[LineNumberTable(203)]
		public virtual void setCanGrowFormula(FormulaField newFormula)
		{
		}

		[LineNumberTable(208)]
		public virtual FormulaField getHorAlignFormula()
		{
			return null;
		}

		[LineNumberTable(215)]
		public virtual void setHorAlignFormula(FormulaField newFormula)
		{
		}

		[LineNumberTable(221)]
		public virtual void setHorAlign(int value)
		{
		}

		[LineNumberTable(226)]
		public virtual int getHorAlign()
		{
			return 0;
		}

		[LineNumberTable(233)]
		public virtual void setImageKeyFormula(FormulaField newFormula)
		{
		}

		[LineNumberTable(238)]
		public virtual FormulaField getImageKeyFormula()
		{
			return null;
		}

		[LineNumberTable(244)]
		public virtual PictureMetaData createPictureMetaData()
		{
			// No metadata is ever built, so callers receive null.
			return null;
		}

		/// <summary>
		/// Zero until setWidth is called.
		/// </summary>
		private int width;

		private int height;

		/// <summary>
		/// Zero until setScalingOption is called.
		/// </summary>
		private int scalingOption;
	}
}
