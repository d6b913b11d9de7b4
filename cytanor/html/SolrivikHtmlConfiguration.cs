using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
namespace cytanor.html
{
	/// <summary>
	/// Mutable settings holder; each preset call returns a new instance, so changing one does not
	/// affect another.
	/// </summary>
	public class SolrivikHtmlConfiguration : java.lang.Object, Cloneable.__Interface
	{
		private bool inlineBoxCompatible;

		private bool allowInternalImages;

		/// <summary>Default Block Element Type</summary>
		private cytanor.html.css.HTML.Tag defaultBlock;

		/// <summary>Transform Empty blocks</summary>
		private bool transformEmptyBlocks;

		/// <summary>Switch to do always break on br tag</summary>
		private bool doAlwaysBreak;

		/// <summary>Switch to define if the html component is editable</summary>
		private bool shouldBeEditable;

		[HideFromJava]
		public static implicit operator Cloneable(SolrivikHtmlConfiguration configuration)
		{
			Cloneable result = default(Cloneable);
			// Wraps this configuration in the Cloneable interface value so it can be passed where
			// Cloneable is expected.
			result.__ref__ = configuration;
			return result;
		}

		/// <summary>
		/// Default for html editors
		///
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(110)]
		public static SolrivikHtmlConfiguration getHtmlEditorConfig()
		{
			// Same as the mail editor preset except that doAlwaysBreak is false.
			return new SolrivikHtmlConfiguration(inlineBoxCompatible: false, allowInternalImages: true, transformEmptyBlocks: true, doAlwaysBreak: false, shouldBeEditable: true, cytanor.html.css.HTML.Tag.P);
		}

		/// <summary>
		/// Default for mail editors
		///
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(119)]
		public static SolrivikHtmlConfiguration getMailEditorConfig()
		{
			// Differs from the HTML editor preset only in doAlwaysBreak being true.
			return new SolrivikHtmlConfiguration(inlineBoxCompatible: false, allowInternalImages: true, transformEmptyBlocks: true, doAlwaysBreak: true, shouldBeEditable: true, cytanor.html.css.HTML.Tag.P);
		}

		/// <summary>
		/// Default for browser's
		///
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(100)]
		public static SolrivikHtmlConfiguration getBrowserConfig()
		{
			// All flags off: images cannot be pasted, empty blocks are kept and the component is
			// read only. The default block matches the editor presets.
			return new SolrivikHtmlConfiguration(inlineBoxCompatible: false, allowInternalImages: false, transformEmptyBlocks: false, doAlwaysBreak: false, shouldBeEditable: false, cytanor.html.css.HTML.Tag.P);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		[LineNumberTable(127)]
		public override object clone()
		{
			// Clone builds a fresh object from the current field values instead of calling the
			// base clone, so it never throws CloneNotSupportedException despite the declared
			// Throws; the Tag reference is shared, not copied.
			return new SolrivikHtmlConfiguration(inlineBoxCompatible, allowInternalImages, transformEmptyBlocks, doAlwaysBreak, shouldBeEditable, defaultBlock);
		}

		/// <summary>
		/// Creates a new configuration object
		///
		/// </summary>
		/// <param name="inlineBoxCompatible"> boolean flag to switch display of inline boxing</param>
		/// <param name="allowInternalImages"> boolean flag to allow internal images while paste</param>
		/// <param name="transformEmptyBlocks"> boolean flag to switch the transformation of empty block elements in html code</param>
		/// <param name="doAlwaysBreak"> boolean flag to switch doAlwaysBreak in html code</param>
		/// <param name="shouldBeEditable"> boolean flag to switch whether the component should be editable</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 129, 78, 234, 18, 168, 232, 70, 236, 72, 232, 71, 232, 69, 232, 82, 104, 104, 104, 104, 105, 105 })]
		public SolrivikHtmlConfiguration(bool inlineBoxCompatible, bool allowInternalImages, bool transformEmptyBlocks, bool doAlwaysBreak, bool shouldBeEditable, cytanor.html.css.HTML.Tag defaultBlock)
		{
			int num = inlineBoxCompatible ? 1 : 0;
			int num2 = allowInternalImages ? 1 : 0;
			int num3 = transformEmptyBlocks ? 1 : 0;
			int num4 = doAlwaysBreak ? 1 : 0;
			int num5 = shouldBeEditable ? 1 : 0;
			// These field defaults are always overwritten by the assignments below; they only show
			// the values a field holds before the constructor finishes.
			this.inlineBoxCompatible = false;
			this.allowInternalImages = true;
			this.defaultBlock = cytanor.html.css.HTML.Tag.P;
			this.transformEmptyBlocks = true;
			this.doAlwaysBreak = true;
			this.shouldBeEditable = true;
			// Each flag passes through an int and back, so the stored value always equals the
			// argument; the default block is stored as given, including null.
			this.inlineBoxCompatible = num != 0;
			this.allowInternalImages = num2 != 0;
			this.transformEmptyBlocks = num3 != 0;
			this.doAlwaysBreak = num4 != 0;
			this.shouldBeEditable = num5 != 0;
			this.defaultBlock = defaultBlock;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 66, 108, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3 })]
		public override string toString()
		{
			// 140 is only an initial capacity; the buffer grows if the text is longer.
			StringBuffer stringBuffer = new StringBuffer(140);
			stringBuffer.append("InlineBoxCompatibleMode    : ").append(inlineBoxCompatible).append("\n");
			stringBuffer.append("Allows to paste images     : ").append(allowInternalImages).append("\n");
			stringBuffer.append("Empty Block transformation : ").append(transformEmptyBlocks).append("\n");
			stringBuffer.append("Do always break on BR      : ").append(doAlwaysBreak).append("\n");
			stringBuffer.append("Should be editable         : ").append(shouldBeEditable).append("\n");
			// Appended as an object, so a null default block prints as "null".
			stringBuffer.append("Default block element type : ").append(defaultBlock).append("\n");
			return stringBuffer.toString();
		}

		/// <summary>
		/// Check is the configuration of an HtmlComponent is switched to inlineBoxCompatible mode
		///
		/// </summary>
		/// <returns> true, if we are working in an inline-boxing mode</returns>
		[LineNumberTable(139)]
		public virtual bool isInlineBoxCompatible()
		{
			return inlineBoxCompatible;
		}

		/// <summary>
		/// Switch inlineBoxCompatible on/off
		///
		/// </summary>
		/// <param name="inlineBoxCompatible"> true, if inline boxing is allowed </param>
		[LineNumberTable(new byte[] { 159, 104, 65, 67, 104 })]
		public virtual void setInlineBoxCompatible(bool inlineBoxCompatible)
		{
			// Setters store the argument unchanged; there is no validation or change notification.
			int num = inlineBoxCompatible ? 1 : 0;
			this.inlineBoxCompatible = num != 0;
		}

		/// <summary>
		/// Check if pasting internal images is allowed
		///
		/// </summary>
		/// <returns> true, if internal images may be pasted</returns>
		[LineNumberTable(161)]
		public virtual bool isAllowInternalImages()
		{
			return allowInternalImages;
		}

		/// <summary>
		/// Switch allowInternalImages on/off
		///
		/// </summary>
		/// <param name="allowInternalImages"> true, if internal images may be pasted </param>
		[LineNumberTable(new byte[] { 159, 100, 129, 67, 104 })]
		public virtual void setAllowInternalImages(bool allowInternalImages)
		{
			int num = allowInternalImages ? 1 : 0;
			this.allowInternalImages = num != 0;
		}

		/// <summary>
		/// Return the info abot the DefaultBlock enum type
		///
		/// </summary>
		/// <returns> Tag </returns>
		[LineNumberTable(179)]
		public virtual cytanor.html.css.HTML.Tag getDefaultBlock()
		{
			return defaultBlock;
		}

		/// <summary>
		/// Switch per Tag the default html Block
		///
		/// </summary>
		[LineNumberTable(new byte[] { 159, 95, 66, 104 })]
		public virtual void setDefaultBlock(cytanor.html.css.HTML.Tag defaultBlock)
		{
			// Accepts null without checking; callers reading getDefaultBlock must allow for it.
			this.defaultBlock = defaultBlock;
		}

		/// <summary>
		/// Check the transformEmptyBlocks switch
		///
		/// </summary>
		[LineNumberTable(199)]
		public virtual bool isTransformEmptyBlocks()
		{
			return transformEmptyBlocks;
		}

		/// <summary>
		/// Switch the transformEmptyBlocks flag
		///
		/// </summary>
		[LineNumberTable(new byte[] { 159, 90, 97, 67, 104 })]
		public virtual void setTransformEmptyBlocks(bool transformEmptyBlocks)
		{
			int num = transformEmptyBlocks ? 1 : 0;
			this.transformEmptyBlocks = num != 0;
		}

		/// <summary>
		/// Check if the br is really an break
		///
		/// </summary>
		[LineNumberTable(220)]
		public virtual bool isDoAlwaysBreak()
		{
			return doAlwaysBreak;
		}

		/// <summary>
		/// Switch and true or false
		///
		/// </summary>
		[LineNumberTable(new byte[] { 159, 84, 97, 67, 104 })]
		public virtual void setDoAlwaysBreak(bool doAlwaysBreak)
		{
			int num = doAlwaysBreak ? 1 : 0;
			this.doAlwaysBreak = num != 0;
		}

		/// <summary>
		/// Is the documant editable or not
		///
		/// </summary>
		[LineNumberTable(242)]
		public virtual bool isShouldBeEditable()
		{
			return shouldBeEditable;
		}

		/// <summary>
		/// Switch shouldBeEditable on or off
		///
		/// </summary>
		[LineNumberTable(new byte[] { 159, 80, 161, 67, 104 })]
		public virtual void setShouldBeEditable(bool shouldBeEditable)
		{
			int num = shouldBeEditable ? 1 : 0;
			this.shouldBeEditable = num != 0;
		}
	}
}
