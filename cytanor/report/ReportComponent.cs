/*
 * Holds the state shared by report elements: position and size, a background color, and suppress
 * and keep-together flags, each of the last three optionally driven by a formula field. The
 * position and size setters reject negative values, give vetoable listeners a chance to block the
 * change, and then notify property listeners. The formula setters detach the old formula.
 * BindFormula then checks the new one and picks the component it depends on, and ApplyFormula
 * stamps it with a property token and name before rebuilding its references. getPropertyFormulas
 * gathers the formulas into a list that drops nulls, and the reference, reset and alias-renaming
 * passes walk that list. The parser callbacks do nothing by default, and the change helpers are
 * rebuilt after deserialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.error;
using cytanor.report.parser;
using ikvm.@internal;

#pragma warning disable 1591

namespace cytanor.report
{
	
	[Implements(new string[] { "cytanor.report.ReferenceHolder", "cytanor.report.parser.NodeParser", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	[Serializable]
	public abstract partial class ReportComponent : global::java.lang.Object, global::java.io.Serializable.__Interface, global::cytanor.report.ReferenceHolder, global::cytanor.report.parser.NodeParser, global::System.Runtime.Serialization.ISerializable
	{
		// Each concrete component supplies its own index, and the method may throw
		// ReportException.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public abstract int indexOf();

		// Each concrete component returns its children, which may be empty.
		[Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
		public abstract global::java.util.List getSubComponents();

		// Checks a formula and binds it to the component it depends on. A null or blank formula
		// yields null, so passing one to a formula setter clears that property after the old
		// formula is detached.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 16, 130, 118, 163, 106, 118, 255, 6 ,70, 157, 114, 131, 114, 131, 
			109, 131, 131, 104 })]
		internal virtual global::cytanor.report.FormulaField BindFormula(global::cytanor.report.FormulaField ff, int i, global::System.String str)
		{
			global::cytanor.report.ReportComponent dependencyComponent;
			// The formula text is trimmed before the length test, so a formula of only spaces
			// counts as empty and returns null.
			if (ff == null || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(ff.getFormula())) == 0)
			{
				return null;
			}
			// Only formula type 3 is accepted here; any other type raises
			// IllegalArgumentException, with the type's name taken from
			// FormulaField.GetFormulaTypeName.
			bool flag = ff.getFormulaType() != 3;
			if (flag)
			{
				
				throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("A property formula field is required here, but ").append(global::cytanor.report.FormulaField.GetFormulaTypeName(ff.formulaType)).append(" found.").toString());
			}
			// Types 59, 60 and 58 are cast to TextPart, FieldPart and Paragraph, and their
			// formulas depend on the owning text object rather than on the part itself. For
			// example, a component of type 60 climbs FieldPart.OwnerParagraph to that paragraph's
			// OwnerText. Every other type depends on itself.
			switch (this.type)
			{
				case 59:
				{
					dependencyComponent = ((global::cytanor.report.TextPart)this).parentParagraph.OwnerText;
					break;
				}
				case 60:
				{
					dependencyComponent = ((global::cytanor.report.FieldPart)this).OwnerParagraph.OwnerText;
					break;
				}
				case 58:
				{
					dependencyComponent = ((global::cytanor.report.Paragraph)this).OwnerText;
					break;
				}
				default:
				{
					dependencyComponent = this;
					break;
				}
			}
			// The chosen dependency is recorded on the formula before ApplyFormula runs.
			ff.propertyElement = dependencyComponent;
			return ApplyFormula(ff, i, str, dependencyComponent);
		}

		// Stamps a formula with its property token and name, then rebuilds its references. The obj
		// argument is not read here.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 8, 130, 100, 195, 122, 118, 223, 6 ,100, 177, 104, 104, 103, 103 })]
		internal static global::cytanor.report.FormulaField ApplyFormula(global::cytanor.report.FormulaField ff, int i, global::System.String str, global::System.Object obj)
		{
			if (ff == null)
			{
				return null;
			}
			// A formula already bound to a non-zero token can only be re-bound to that same token,
			// unless i is 1302. For example, a formula carrying token 1001 passed to
			// setBackColorFormula (token 1073) throws, while re-binding it with 1001 passes. A
			// token of 0 means the formula is unbound and accepts any token.
			bool flag = i != 1302 && ff.propertyToken != i && ff.propertyToken != 0;
			if (flag)
			{
				
				throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("property formula has been already used for property '").append(global::cytanor.report.PropertyConstants.propertyTypeToString(ff.propertyToken)).append("'").toString());
			}
			
			// A null name is rejected before any field of the formula is changed.
			if(str == null) throw new global::java.lang.IllegalArgumentException("A name is required for a formula field.");
			ff.name = str;
			ff.propertyToken = i;
			// Old references are dropped before new ones are set, so references do not pile up
			// when a formula is bound again.
			ff.resetReferences();
			ff.setReferences();
			return ff;
		}

		[LineNumberTable(406)]
		public virtual global::System.Int32 getBackColor()
		{
			return this.BackColor;
		}

		// Passes both the formula and the plain BackColor value to
		// PropertyConstants.setPropertyDefault, which works out what is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(432)]
		public virtual global::cytanor.report.FormulaField getBackColorFormula()
		{
			// BackColor is widened to long for the setPropertyDefault overload.
			return global::cytanor.report.PropertyConstants.setPropertyDefault(this.BackColorFormula, (long)this.BackColor);
		}

		[LineNumberTable(329)]
		public virtual global::System.Int32 getHeight()
		{
			return this.Height;
		}

		// Same pattern as getBackColorFormula, using the KeepTogether flag.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(471)]
		public virtual global::cytanor.report.FormulaField getKeepTogetherFormula()
		{
			return global::cytanor.report.PropertyConstants.setPropertyDefault(this.KeepTogetherFormula, this.KeepTogether);
		}

		// Virtual, so a subclass can add its own property formulas. The reference, reset and alias
		// passes below all go through this list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/FormulaField;>;")]
		[LineNumberTable(new byte[] { 158, 234, 130, 232, 74, 110, 110, 142 })]
		public virtual global::java.util.List getPropertyFormulas()
		{
			// The list's add routes through AddFormula, which drops null entries, so the list may
			// hold fewer than three formulas.
			global::cytanor.report.ReportComponent.PropertyFormulaList list = new global::cytanor.report.ReportComponent.PropertyFormulaList(this);
			// Order is suppress, keep-together, then background color.
			list.add(this.getSuppressFormula());
			list.add(this.getKeepTogetherFormula());
			list.add(this.getBackColorFormula());
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(375)]
		public virtual global::cytanor.report.FormulaField getSuppressFormula()
		{
			return global::cytanor.report.PropertyConstants.setPropertyDefault(this.SuppressFormula, this.Suppress);
		}

		// Sets the references of every property formula, in list order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 240, 66, 104, 108, 50, 167 })]
		internal void SetFormulaReferences()
		{
			
			int index = 0;
			global::java.util.List propertyFormulas = this.getPropertyFormulas();
			// The list is built fresh on each call, so the count is read once for this pass.
			int count = propertyFormulas.size();
			for (;;)
			{
				if (index >= count)
				{
					break;
				}
				((global::cytanor.report.FormulaField)propertyFormulas.@get(index)).setReferences();
				index++;
			}
		}

		// Mirrors SetFormulaReferences, but drops the references of each property formula instead.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 238, 162, 104, 108, 50, 167 })]
		internal virtual void ResetFormulaReferences()
		{
			
			int index = 0;
			global::java.util.List propertyFormulas = this.getPropertyFormulas();
			int count = propertyFormulas.size();
			for (;;)
			{
				if (index >= count)
				{
					break;
				}
				((global::cytanor.report.FormulaField)propertyFormulas.@get(index)).resetReferences();
				index++;
			}
		}

		[LineNumberTable(new byte[] { 159, 44, 98, 104 })]
		public virtual void setBackColor(int backColor)
		{
			this.BackColor = backColor;
		}

		// A new component starts with BackColor -1, zero position and size, both flags false, and
		// no formulas.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 233, 42, 232, 79, 237, 72, 104,
			136, 109, 109
		})]
		internal ReportComponent(int type, global::cytanor.report.ReportRendererBase renderer)
		{
			this.BackColor = -1;
			// The tracker receives this component, so objects added through addReferencedObject
			// are tracked against it.
			this.referenceTracker = new global::cytanor.report.ReferenceTracker(this);
			this.type = type;
			this.Renderer = renderer;
			this.PropertyChangeHelper = new global::java.beans.PropertyChangeSupport(this);
			this.VetoableChangeHelper = new global::java.beans.VetoableChangeSupport(this);
		}

		// Java deserialization hook. The change helpers are not serialized, so they must be
		// rebuilt here, or every setter that fires events would find them null. CustomData is not
		// serialized either and is not restored.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 162, 103, 109, 109 })]
		[Throws(new string[] { "java.io.IOException", "java.lang.ClassNotFoundException" })]
		private void readObject(global::java.io.ObjectInputStream @in)
		{
			
			// Restores the serialized fields before the helpers are rebuilt.
			@in.defaultReadObject();
			this.PropertyChangeHelper = new global::java.beans.PropertyChangeSupport(this);
			this.VetoableChangeHelper = new global::java.beans.VetoableChangeSupport(this);
		}

		// Listeners added here receive the change events fired by setX, setY, setWidth and
		// setHeight.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 162, 111 })]
		public virtual void addPropertyChangeListener(global::java.beans.PropertyChangeListener pcl)
		{
			
			this.PropertyChangeHelper.addPropertyChangeListener(pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 115, 130, 112 })]
		public virtual void addPropertyChangeListener(global::System.String property, global::java.beans.PropertyChangeListener pcl)
		{
			
			this.PropertyChangeHelper.addPropertyChangeListener(property, pcl);
		}

		// Vetoable listeners run before the new value is stored and can block the change by
		// throwing PropertyVetoException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 98, 111 })]
		public virtual void addVetoableChangeListener(global::java.beans.VetoableChangeListener pcl)
		{
			
			this.VetoableChangeHelper.addVetoableChangeListener(pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 112, 162, 112 })]
		public virtual void addVetoableChangeListener(global::System.String property, global::java.beans.VetoableChangeListener pcl)
		{
			
			this.VetoableChangeHelper.addVetoableChangeListener(property, pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 110, 162, 112 })]
		public virtual void removePropertyChangeListener(global::System.String property, global::java.beans.PropertyChangeListener pcl)
		{
			
			this.PropertyChangeHelper.removePropertyChangeListener(property, pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 108, 130, 111 })]
		public virtual void removePropertyChangeListener(global::java.beans.PropertyChangeListener pcl)
		{
			
			this.PropertyChangeHelper.removePropertyChangeListener(pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 106, 98, 111 })]
		public virtual void removeVetoableChangeListener(global::java.beans.VetoableChangeListener pcl)
		{
			
			this.VetoableChangeHelper.removeVetoableChangeListener(pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 105, 162, 112 })]
		public virtual void removeVetoableChangeListener(global::System.String property, global::java.beans.VetoableChangeListener pcl)
		{
			
			this.VetoableChangeHelper.removeVetoableChangeListener(property, pcl);
		}

		// Returns the type code fixed in the constructor, which BindFormula uses to choose a
		// formula's dependency.
		[LineNumberTable(184)]
		public virtual global::System.Int32 getType()
		{
			return this.type;
		}

		// A negative x throws before any listener is called. Otherwise vetoable listeners are
		// asked first, the value is stored only if none of them vetoes, and property listeners are
		// told afterwards.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 91, 98, 101, 179, 104, 120, 104, 191, 6,
			3, 162 })]
		public virtual void setX(int x)
		{
			if (x < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("x", x, null);
			}
			try
			{
				int num = this.XPosition;
				// If a listener vetoes, the exception jumps past the assignment, so XPosition
				// keeps its old value.
				this.VetoableChangeHelper.fireVetoableChange("x_position", num, x);
				this.XPosition = x;
				this.PropertyChangeHelper.firePropertyChange("x_position", num, x);
			}
			catch (global::java.beans.PropertyVetoException)
			{
			}
		}

		[LineNumberTable(225)]
		public virtual global::System.Int32 getX()
		{
			return this.XPosition;
		}

		// Same order as setX, with the "y_position" property name.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 83, 130, 101, 179, 104, 120, 104, 191, 6,
			3, 162 })]
		public virtual void setY(int y)
		{
			if (y < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("y", y, null);
			}
			try
			{
				int num = this.YPosition;
				this.VetoableChangeHelper.fireVetoableChange("y_position", num, y);
				this.YPosition = y;
				this.PropertyChangeHelper.firePropertyChange("y_position", num, y);
			}
			catch (global::java.beans.PropertyVetoException)
			{
			}
		}

		[LineNumberTable(258)]
		public virtual global::System.Int32 getY()
		{
			return this.YPosition;
		}

		// Same order as setX, with the "width" property name. The old value is read before the try
		// block.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 74, 98, 101, 147, 136, 115, 104, 191, 6,
			3, 194 })]
		public virtual void setWidth(int width)
		{
			if (width < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("width", width, null);
			}
			int num = this.width;
			try
			{
				this.VetoableChangeHelper.fireVetoableChange("width", num, width);
				this.width = width;
				this.PropertyChangeHelper.firePropertyChange("width", num, width);
			}
			catch (global::java.beans.PropertyVetoException)
			{
			}
		}

		[LineNumberTable(295)]
		public virtual global::System.Int32 getWidth()
		{
			return this.width;
		}

		// Same order as setX. The old value comes from the virtual getHeight, so a subclass
		// override decides what listeners see as the previous height.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 65, 66, 101, 179, 104, 115, 104, 191, 6,
			3, 162 })]
		public virtual void setHeight(int height)
		{
			if (height < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("height", height, null);
			}
			try
			{
				int height2 = this.getHeight();
				this.VetoableChangeHelper.fireVetoableChange("height", height2, height);
				this.Height = height;
				this.PropertyChangeHelper.firePropertyChange("height", height2, height);
			}
			catch (global::java.beans.PropertyVetoException)
			{
			}
		}

		// Unlike the position and size setters, the flag setters fire no change events and cannot
		// be vetoed.
		[LineNumberTable(new byte[] { 159, 57, 129, 67, 104 })]
		public virtual void setSuppress(bool newValue)
		{
			this.Suppress = newValue;
		}

		[LineNumberTable(353)]
		public virtual global::System.Boolean isSuppress()
		{
			return this.Suppress;
		}

		// The old formula is detached before the new one is bound, under token 1001 with the name
		// "suppress".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 52, 162, 108, 120 })]
		public virtual void setSuppressFormula(global::cytanor.report.FormulaField newFormula)
		{
			
			global::cytanor.report.FormulaField.ResetAndDetach(this.SuppressFormula);
			this.SuppressFormula = this.BindFormula(newFormula, 1001, "suppress");
		}

		// Binds under token 1073 with the name "background color".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 38, 98, 108, 120 })]
		public virtual void setBackColorFormula(global::cytanor.report.FormulaField newFormula)
		{
			
			global::cytanor.report.FormulaField.ResetAndDetach(this.BackColorFormula);
			this.BackColorFormula = this.BindFormula(newFormula, 1073, "background color");
		}

		// Evaluates BackColorFormula with the plain BackColor as the fallback value. The renderer
		// argument is not passed on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(437)]
		internal virtual global::System.Int32 EvaluateBackColor(global::cytanor.report.ReportRendererBase u)
		{
			return global::cytanor.report.FormulaEvaluator.EvaluateInt(this.BackColorFormula, this.getBackColor(), null);
		}

		[LineNumberTable(451)]
		public virtual global::System.Boolean isKeepTogether()
		{
			return this.KeepTogether;
		}

		[LineNumberTable(new byte[] { 159, 27, 97, 67, 104 })]
		public virtual void setKeepTogether(bool newValue)
		{
			this.KeepTogether = newValue;
		}

		// Binds under token 1006 with the name "keep together".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 22, 98, 108, 120 })]
		public virtual void setKeepTogetherFormula(global::cytanor.report.FormulaField newFormula)
		{
			
			global::cytanor.report.FormulaField.ResetAndDetach(this.KeepTogetherFormula);
			this.KeepTogetherFormula = this.BindFormula(newFormula, 1006, "keep together");
		}

		// Evaluates KeepTogetherFormula with the plain KeepTogether flag as the fallback value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(488)]
		internal virtual global::System.Boolean EvaluateKeepTogether(global::cytanor.report.ReportRendererBase u)
		{
			return global::cytanor.report.FormulaEvaluator.EvaluateBool(this.KeepTogetherFormula, this.KeepTogether, null);
		}

		// Reference bookkeeping for this component is handed to its ReferenceTracker.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 0, 130, 111 })]
		public void addReferencedObject(global::cytanor.report.ReferencedObject reference)
		{
			
			this.referenceTracker.addReferencedObject(reference);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(580)]
		public global::cytanor.report.ReferencedObject[] getReferencedObjects()
		{
			return this.referenceTracker.getReferencedObjects();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(589)]
		public global::System.Int32 getReferencedObjectCount()
		{
			return this.referenceTracker.getReferencedObjectCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(598)]
		public global::System.Int32 getRealReferencedObjectCount()
		{
			return this.referenceTracker.getRealReferencedObjectCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 247, 162, 111 })]
		public void removeReferencedObject(global::cytanor.report.ReferencedObject reference)
		{
			
			this.referenceTracker.removeReferencedObject(reference);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 245, 162, 105 })]
		public virtual void setReferences()
		{
			this.SetFormulaReferences();
		}

		// Clears the tracker first, then the references of each property formula.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 242, 66, 108, 105 })]
		public virtual void resetReferences()
		{
			
			this.referenceTracker.resetReferences();
			this.ResetFormulaReferences();
		}

		// Each property formula is asked to rename oldAlias to newAlias against the given
		// datasource. An exception from any formula ends the loop, leaving the formulas before it
		// already renamed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 225, 66, 109, 105, 150 })]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void changeAllAliases(global::System.String oldAlias, global::System.String newAlias, global::cytanor.report.Datasource dc)
		{
			
			global::java.util.Iterator iterator = this.getPropertyFormulas().iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				((global::cytanor.report.FormulaField)iterator.next()).RenameInFormula(oldAlias, newAlias, dc);
			}
		}

		// Stores a formula under the property its token names (1001 suppress, 1006 keep-together,
		// 1073 background color) without detaching the old formula or rebuilding references. A
		// token matching none of these is ignored.
		[LineNumberTable(new byte[] { 158, 223, 162, 127, 12, 106, 106, 106, 130 })]
		internal virtual void StoreFormulaField(global::cytanor.report.FormulaField ff)
		{
			
			switch (ff.propertyToken)
			{
				case 1001:
					this.SuppressFormula = ff;
					break;
				case 1006:
					this.KeepTogetherFormula = ff;
					break;
				case 1073:
					this.BackColorFormula = ff;
					break;
			}
		}

		// Returns the runtime class name, so subclasses report their own type.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(719)]
		public virtual global::System.String paramString()
		{
			return global::java.lang.Object.instancehelper_getClass(this).getName();
		}

		// By default no child parser is returned for any tag.
		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[LineNumberTable(730)]
		public virtual global::cytanor.report.parser.NodeParser parseElement(global::cytanor.report.parser.XMLTag group, global::System.String tag, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap)
		{
			return null;
		}

		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(740)]
		public virtual void parseText(global::System.String text, global::java.util.Map parserMap)
		{
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(750)]
		public virtual void parseEndElement(global::cytanor.report.parser.XMLTag group, global::System.String tag, global::java.util.Map parserMap)
		{
		}

		// Returns false by default, so parseDOM is a no-op unless a subclass overrides both
		// methods.
		[LineNumberTable(760)]
		public virtual global::System.Boolean isDOMParser()
		{
			return false;
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(771)]
		public virtual void parseDOM(global::org.w3c.dom.Node node, global::java.util.Map parserMap)
		{
		}

		// Copies the flags, the color and the formula fields from rc. The formula objects are
		// assigned by reference, not rebound, so both components point at the same FormulaField
		// instances. Position, size and CustomData are not copied.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 204, 162, 109, 109, 109, 109, 109, 109 })]
		internal virtual void CopyPropertiesFrom(global::cytanor.report.ReportComponent rc)
		{
			this.Suppress = rc.Suppress;
			this.SuppressFormula = rc.SuppressFormula;
			this.KeepTogether = rc.KeepTogether;
			this.KeepTogetherFormula = rc.KeepTogetherFormula;
			// Goes through the virtual setter, so a subclass override of setBackColor runs here.
			this.setBackColor(rc.getBackColor());
			this.BackColorFormula = rc.BackColorFormula;
		}

		[LineNumberTable(794)]
		public virtual global::System.Object getCustomData()
		{
			return this.CustomData;
		}

		[LineNumberTable(new byte[] { 158, 197, 66, 104 })]
		public virtual void setCustomData(global::System.Object customData)
		{
			this.CustomData = customData;
		}

		// .NET serialization is handed to Serialization.writeObject, which the constructor below
		// pairs with readObject.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected ReportComponent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		// The explicit interface method forwards to the protected virtual one, so subclasses can
		// override it.
		[HideFromJava]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// The type code set once in the constructor and switched on by BindFormula.
		[Modifiers(Modifiers.Final)]
		internal int type;

		[Modifiers(Modifiers.Final)]
		internal global::cytanor.report.ReportRendererBase Renderer;

		// X and Y are kept non-negative by their setters, although StoreFormulaField-style direct
		// writes from this assembly are not checked.
		internal int XPosition;

		internal int YPosition;

		internal int width;

		internal int Height;

		internal global::cytanor.report.FormulaField BackColorFormula;

		// Starts at -1 from the constructor and is the fallback value when BackColorFormula is
		// evaluated.
		internal int BackColor;

		internal global::cytanor.report.FormulaField SuppressFormula;

		internal bool Suppress;

		internal global::cytanor.report.FormulaField KeepTogetherFormula;

		internal bool KeepTogether;

		// Both change helpers are marked NonSerialized and are recreated in readObject.
		[NonSerialized]
		internal global::java.beans.PropertyChangeSupport PropertyChangeHelper;

		[NonSerialized]
		internal global::java.beans.VetoableChangeSupport VetoableChangeHelper;

		// Arbitrary caller data. It is not serialized, so it comes back null after a round trip.
		[NonSerialized]
		internal global::System.Object CustomData;

		// Created in the constructor with this component as its owner, and holds the objects this
		// component references.
		private global::cytanor.report.ReferenceTracker referenceTracker;

		// ArrayList that skips nulls, used by getPropertyFormulas so callers can add each getter's
		// result without a null check.
		[Serializable]
		[InnerClass(null, 0)]
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/FormulaField;>;")]
		[SpecialName]
		[EnclosingMethod(null, "getPropertyFormulas", "()Ljava.util.List;")]
		internal class PropertyFormulaList : global::java.util.ArrayList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 158, 233, 130, 100, 131 })]
			public virtual bool AddFormula(global::cytanor.report.FormulaField ff)
			{
				// A null formula is not stored and add returns false. Otherwise ArrayList.add adds
				// it.
				return ff != null && base.add(ff);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(658)]
			internal PropertyFormulaList(global::cytanor.report.ReportComponent rc)
			{
				this.Owner = rc;
			}

			[HideFromJava]
			protected PropertyFormulaList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
			{
			}

			/// <summary>
			/// Every add(Object) call goes through AddFormula, so the null filter also applies to
			/// generic list callers. A non-FormulaField argument fails in the cast.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(658)]
			public override bool add(object obj)
			{
				return this.AddFormula((global::cytanor.report.FormulaField)obj);
			}

			/// <summary>
			/// The component that built this list.
			/// </summary>
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::cytanor.report.ReportComponent Owner;
		}
	}
}
