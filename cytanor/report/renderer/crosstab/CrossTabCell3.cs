/*
 * Holds one cross-table cell made from a non-null document element, a nullable value and an index,
 * and lets the layout code read and change the element's position and size. The stored element is
 * the shared state: the size, bounds and height methods read or write it directly. getElement
 * instead hands element, value and index to the structure reached through the base cell's
 * GetLayout, and PlaceInInsets positions whatever that returns. The border size methods go through
 * the same structure to turn a line style into an index, while the overrides and stubs at the end
 * only pass calls on to CrossTabCell.
 */
#pragma warning disable 626, 1591
namespace cytanor.report.renderer.crosstab
{
	/// <summary>
	/// Cell that wraps a document element together with the value it shows and an index; the
	/// element is mandatory, the value may be null.
	/// </summary>
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class CrossTabCell3 : CrossTabCell
	{
		/// <summary>
		/// Shown value; it may be null and is handed unchanged to ApplyValueToElement in
		/// getElement.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private object value;
		/// <summary>
		/// Element whose position and size this cell reads and changes; the constructor rejects
		/// null, so every accessor below dereferences it without a check.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.Element element;
		/// <summary>
		/// Passed together with value to ApplyValueToElement; no other method here reads it.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int index;
		/// <summary>
		/// Reads the stored element itself, not the element that getElement returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(86)]
		internal virtual int ElementHeight()
		{
			return element.getHeight();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(102)]
		internal virtual int ElementWidth()
		{
			return element.getWidth();
		}
		
		/// <summary>
		/// Builds the element to show by passing the stored element, value and index to the layout
		/// structure's ApplyValueToElement and returning its result; whether that is the stored
		/// element or another one is decided there, not here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 115, 130, 109 })]
		internal virtual global::cytanor.report.Element getElement()
		{
			global::cytanor.report.renderer.crosstab.CrossTabLayout2 layout = ((global::cytanor.report.renderer.crosstab.CrossTabCell)this).GetLayout().GetStructure();
			return layout.ApplyValueToElement(element, value, index);
		}
		
		/// <summary>
		/// Each of the four border methods takes one line style from bp through BorderFormulas and
		/// turns it into an index with the structure's GetStyleIndex; this one takes the top line
		/// style and passes false as the second argument.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(147)]
		internal virtual int LeftBorderSize(global::cytanor.report.BorderProperties bp)
		{
			return ((global::cytanor.report.renderer.crosstab.CrossTabCell)this).GetLayout().GetStructure().GetStyleIndex(global::cytanor.report.renderer.BorderFormulas.GetTopLineStyle(bp), false);
		}
		
		/// <summary>
		/// Takes the left line style from bp and also passes false as the second argument.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(156)]
		internal virtual int RightBorderSize(global::cytanor.report.BorderProperties bp)
		{
			return ((global::cytanor.report.renderer.crosstab.CrossTabCell)this).GetLayout().GetStructure().GetStyleIndex(global::cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(bp), false);
		}
		
		/// <summary>
		/// Takes the bottom line style and passes bp's drop shadow setting instead of false, unlike
		/// the left and right methods.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(165)]
		internal virtual int TopBorderSize(global::cytanor.report.BorderProperties bp)
		{
			return ((global::cytanor.report.renderer.crosstab.CrossTabCell)this).GetLayout().GetStructure().GetStyleIndex(global::cytanor.report.renderer.BorderFormulas.GetBottomLineStyle(bp), global::cytanor.report.renderer.BorderFormulas.GetDropShadow(bp));
		}
		
		/// <summary>
		/// Same as TopBorderSize, but with the right line style of bp.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(174)]
		internal virtual int BottomBorderSize(global::cytanor.report.BorderProperties bp)
		{
			return ((global::cytanor.report.renderer.crosstab.CrossTabCell)this).GetLayout().GetStructure().GetStyleIndex(global::cytanor.report.renderer.BorderFormulas.GetRightLineStyle(bp), global::cytanor.report.renderer.BorderFormulas.GetDropShadow(bp));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 105, 104, 100, 145, 104, 
			104 })]
		public CrossTabCell3([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
(byte)64, "Ljavax/annotation/Nullable;"})] object value, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.Element element, int index) : base()
		{
			// The index is stored before the null check, but a null element still aborts
			// construction with an IllegalArgumentException.
			this.index = index;
			if (element == null)
			{
				throw new global::java.lang.IllegalArgumentException("Parameter \'element\' is null.");
			}
			// Only reached with a non-null element, which keeps the rule that all the accessors
			// rely on.
			this.element = element;
			this.value = value;
		}
		
		/// <summary>
		/// Places the element from getElement at x and y as given, and shrinks the size by the
		/// insets. For example, width 100 with a left inset of 4 and a right inset of 6 gives 90.
		/// Nothing clamps the result, so a size smaller than its insets gives a negative width or
		/// height.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 130, 104, 104, 104, 104, 118, 
			119 })]
		public virtual global::cytanor.report.Element PlaceInInsets(int x, int y, int width, int height)
		{
			global::java.awt.Insets insets = getInsets();
			global::cytanor.report.Element result = getElement();
			result.setX(x);
			result.setY(y);
			result.setWidth(width - insets.left - insets.right);
			result.setHeight(height - insets.top - insets.bottom);
			return result;
		}
		
		/// <summary>
		/// Returns the stored value, which may be null.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(78)]
		public virtual object getValue()
		{
			return value;
		}
		
		/// <summary>
		/// Changes the stored element directly, so the new height is seen by ElementHeight and
		/// GetBounds.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 119, 130, 111 })]
		internal virtual void SetElementHeight(int height)
		{
			element.setHeight(height);
		}
		
		/// <summary>
		/// Creates a new Rectangle on every call from the element's current position and size, so
		/// changing the returned rectangle does not move the element.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(127)]
		public virtual global::java.awt.Rectangle GetBounds()
		{
			return new global::java.awt.Rectangle(element.getX(), element.getY(), element.getWidth(), element.getHeight());
		}
		
		/// <summary>
		/// Copies the four rectangle fields into the element one by one; the rectangle itself is
		/// not kept.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 109, 162, 114, 114, 114, 116 })]
		public virtual void SetBounds(global::java.awt.Rectangle bounds)
		{
			element.setX(bounds.x);
			element.setY(bounds.y);
			element.setWidth(bounds.width);
			element.setHeight(bounds.height);
		}
		
		/// <summary>
		/// This override and the ones down to CloneCell only forward to CrossTabCell.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public override bool equals(object obj)
		{
			return base.equals(obj);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public override int hashCode()
		{
			return base.hashCode();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public override void setBackColor(int color)
		{
			base.setBackColor(color);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public override int getBackColor()
		{
			return base.getBackColor();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public override global::cytanor.report.renderer.crosstab.CrossTabCell CloneCell()
		{
			return base.CloneCell();
		}
		
		/// <summary>
		/// Returns the result of CloneCell typed as object.
		/// </summary>
		[global::IKVM.Attributes.HideFromJavaAttribute, global::IKVM.Attributes.NameSigAttribute("BX", "()Lcytanor.report.renderer.crosstab.a;")]
		public object AsBaseCell()
		{
			return CloneCell();
		}
		
		/// <summary>
		/// Exposes the base cell's layout typed as object; GetBaseRenderContext below returns the
		/// same thing.
		/// </summary>
		[global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Reflection), global::IKVM.Attributes.NameSigAttribute("<accessstub>1|Ck", "()Lcytanor.report.renderer.crosstab.b;")]
		protected internal new object GetLayout()
		{
			return base.GetLayout();
		}
		
		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected internal object GetBaseRenderContext()
		{
			return GetLayout();
		}
		
		/// <summary>
		/// Casts the argument to CrossTabLayout before handing it to the base, so an object of any
		/// other type fails with an InvalidCastException, while null passes the cast.
		/// </summary>
		[global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Reflection), global::IKVM.Attributes.NameSigAttribute("<accessstub>2|a", "(Lcytanor.report.renderer.crosstab.b;)V")]
		protected internal new void SetLayout(object layout)
		{
			base.SetLayout((global::cytanor.report.renderer.crosstab.CrossTabLayout)layout);
		}
		
		/// <summary>
		/// Forwards to SetLayout above, with the same cast.
		/// </summary>
		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected internal void ApplyToBase(object layout)
		{
			SetLayout(layout);
		}
		
		/// <summary>
		/// Returns the base clone typed as object; CloneBase forwards to it.
		/// </summary>
		[global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Reflection), global::IKVM.Attributes.NameSigAttribute("<accessstub>3|clone", "()Ljava.lang.Object;")]
		public new object clone()
		{
			return base.clone();
		}
		
		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected internal object CloneBase()
		{
			return clone();
		}
	}
}
#pragma warning restore 626, 1591
