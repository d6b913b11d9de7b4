/*
 * Models one summary value of a report definition: an aggregation code such as sum, median or
 * correlation applied to a data field. It may also carry a second field, a group, and
 * running-total change and reset settings packed into one integer. Every setter that changes the
 * data field, second field, group, change field or reset field ends by calling updateReferences,
 * which clears the reference tracker and registers this object again with each linked object.
 * ComputeValueType derives the result type from the operation and the operand types, and both
 * getValueType and validate rely on it. Values come either from the data source's summary table
 * or, for multi-value prompt operands, from the formula context's summary evaluator. Loading goes
 * through parseElement, which sends reference tags to ReadFieldReference and other tags to
 * ReadAttribute, and WriteContent emits the matching properties.
 */
using cytanor.error;
using cytanor.report.i18n;
using cytanor.report.parser;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using StringBuilder = java.lang.StringBuilder;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using IllegalStateException = java.lang.IllegalStateException;

namespace cytanor.report
{
  
  /// <summary>
  /// Summary field of a report. It aggregates one data field, or two for correlation, covariance
  /// and weighted average, over the records or over multi-value prompt values. Change and reset
  /// behaviour for running totals is packed into PackedModes.
  /// </summary>
  [Implements(new string[] {"cytanor.report.ReferenceHolder", "cytanor.report.Validatable"})]
  [Serializable]
  public class SummaryField : Field, ReferenceHolder, Validatable
  {
        /// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
        public static void InitializeType()
        {
        }

    // Low byte holds the change mode (0..3) and bits 8 and up hold the reset mode (0..3). For
    // example, change mode 2 with reset mode 3 is stored as 2 | 3 << 8 = 770. The value 1 with a
    // null ChangeField means "not a running total" (see getRunningTotal).
    internal int PackedModes;
    
    // Rank used by the nth-style operations; getValue passes it unchanged as the last argument to
    // EvaluateSummary, and WriteContent writes it as the SummaryNth property.
    internal int SummaryNthValue;
    
    // One of the codes SUM through NO_SUMMARY_OPERATION. ComputeValueType switches on it and
    // getOperationName turns it into a display name; no setter range-checks it.
    internal int SummaryOperationCode;
    
    internal object CachedValue;
    
    // Second operand, used only by correlation, covariance and weighted average.
    internal Field SecondField;
    
    // Filled from the ResetGroupNumber property or attribute code 203 and compared by equals;
    // marked NonSerialized.
    [NonSerialized]
    internal int AuxiliaryIndex;
    
    // Explicit change field. Besides a real field it may hold this object itself, a marker stored
    // by ReadFieldReference for an empty change_field value and resolved later by setGroup. Any
    // non-null value makes getRunningTotal true.
    internal Field ChangeField;
    
    // Stored reset field; getResetField returns it only in reset mode 1 when its type is 14, or in
    // mode 3 when its type is 13.
    internal Field ResetField;
    
    // Group taken from a type 12 reset field; getResetField returns its groupNameField in reset
    // mode 2, and WriteContent stores its index as ResetGroupNumber.
    internal Group ResetGroup;
    
    private bool showPercentValue;

    // Filled from the GroupNumber property, where WriteContent writes the group's index, or from
    // attribute code 202; compared by equals and marked NonSerialized.
    [NonSerialized]
    internal int NumericOption;
    
    // Set by GetOrCreateName once it generates a name and otherwise only reset by the constructor,
    // so every later GetOrCreateName call generates the name again.
    private bool nameGenerated;
    
    // Set through SetInternal; isInternalField also returns true when the formula context lists
    // this field.
    private bool internalField;
    
    // Operation codes. Each equals both the code and the ordinal of the SummaryOperation constant
    // of the same meaning, which getOperationName depends on.
    public const int SUM = 0;
    
    public const int AVERAGE = 1;
    
    public const int SAMPLE_VARIANCE = 2;
    
    public const int SAMPLE_STANDARD_DEVIATION = 3;
    
    public const int MAXIMUM = 4;
    
    public const int MINIMUM = 5;
    
    public const int COUNT = 6;
    
    public const int POP_VARIANCE = 7;
    
    public const int POP_STANDARD_DEVIATION = 8;
    
    public const int DISTINCT_COUNT = 9;
    
    public const int CORRELATION = 10;
    
    public const int COVARIANCE = 11;
    
    public const int WEIGHTED_AVERAGE = 12;
    
    public const int MEDIAN = 13;
    
    public const int PERCENTILE = 14;
    
    public const int NTH_LARGEST = 15;
    
    public const int NTH_SMALLEST = 16;
    
    public const int MODE = 17;
    
    public const int NTH_MOST_FREQUENT = 18;
    
    public const int PERCENTAGE = 19;
    
    public const int NO_SUMMARY_OPERATION = 20;
    
    public const int SUMMARY_REPORT = 0;
    
    public const int SUMMARY_CROSSTAB = 1;
    
    public const int SUMMARY_CHART = 3;

    // Labels for the reset modes 0 to 3, and below them the change modes 0 to 3, kept in mode
    // order because DescribeModes indexes them by mode.
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static String[] ResetModeNames;

    private static String[] ChangeModeNames;

    // Tracks the objects this summary references; created in the constructor and rebuilt by
    // updateReferences.
    protected internal ReferenceTracker References;

    
    // Returns true as soon as any reference holder is a CrossTab, Chart2 or ChartElement, and
    // false when none is or there are no holders. A CrossTab leaves the loop through break and so
    // reaches the final return true.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()Z")]
    [LineNumberTable(new byte[] {158, 27, 66, 117, 105, 131, 105, 131, 105, 227, 56, 231, 75})]
    internal virtual bool HasChartDependents()
    {
      ReferenceHolder[] referenceHolders = getReferenceHolders();
      
      int i1 = referenceHolders.Length;
      
      int i2 = 0;
      
      while (true)
      {
        if (i2 < i1)
        {
          ReferenceHolder referenceHolder = referenceHolders[i2];
          if (referenceHolder is CrossTab)
          {
            
            break;
          }
          if (referenceHolder is Chart2)
          {
            
            return true;
          }
          if (referenceHolder is ChartElement)
          {
            
            return true;
          }
          i2++;
          continue;
        }
        return false;
      }
      return true;
    }
 
    // Starts as type 11 with value type 6. The reference tracker is created here so that the
    // setters below can call updateReferences from the start.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 87, 130, 233, 159, 121, 232, 72, 136, 232, 163, 249, 237, 156, 133, 105, 104, 104})]
    protected internal SummaryField(ReportRendererBase ren)
    {
      showPercentValue = false;
      
      nameGenerated = false;
      
      internalField = false;
      
      References = new ReferenceTracker(this);
      
      type = 11;
      
      // Definition is the owning renderer; setName, GenerateDefaultName, getValue, duplicate and
      // changeAliasName reach its field lists, data source and tables through it.
      Definition = ren;
      
      valueType = 6;
    }
    
    /// <summary>
    /// Generates a name for this object and returns it.&nbsp;Based upon the input parameters, 
    /// the name will be in the following format: "Sum of Emp_Name, Department" or "Maximum 
    /// of Birth_date, Title, Category".
    /// </summary>
    /// <param name="field">the data field</param>
    /// <param name="group">the (possibly null) group field</param>
    /// <param name="sumType">the type of sum</param>
    /// <param name="field2">the second field. Needed for some evaluation variables only. Must be null for others.</param>
    /// <returns>The generated name.</returns>
    public static String generateName(String field, String group, int sumType, String field2)
    {
      // Example: generateName("Amount", "Region", 0, "Price") gives "Sum of Amount, Price,
      // Region". The second field always comes before the group, and an out-of-range sumType takes
      // the NoSummaryOperation name.
      String str1 = new StringBuilder().append(getOperationName(sumType)).append(" of ").append(field).toString();
      
      if (field2 != null)
      {
        str1 = new StringBuilder().append(str1).append(", ").append(field2).toString();
      }
      if (group != null)
      {       
        str1 = new StringBuilder().append(str1).append(", ").append(group).toString();
      }
      return str1;
    }
 
    // Delegates to the tracker; updateReferences calls this before setReferences so links to a
    // replaced field or group are not kept.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {158, 100, 130, 110})]
    public virtual void resetReferences()
    {
      References.resetReferences();
    }

    // Chooses the change mode from the new field's type: 14 gives mode 1 and clears the group, 12
    // gives mode 2 and adopts that field's group, 13 gives mode 3 and clears the group. Any other
    // type leaves the mode and group as they are but is still stored. For example, a type 12 field
    // on a running total with PackedModes 0x0300 yields 0x0302, keeping the reset mode. Every path
    // ends with CheckModes and updateReferences.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/Field;)V")]
    [LineNumberTable(new byte[] {158, 230, 98, 100, 104, 105, 104, 105, 162, 104, 104, 169, 157, 104, 104, 131, 104, 104, 131, 104, 237, 69, 173, 104, 105})]
    public virtual void setChangeField(Field changeField)
    {
      // Null clears the group. If the field is already a running total, the change mode also drops
      // to 0, "for each record". If it is not, ChangeField is left untouched.
      if (changeField == null)
      {
        setGroup(null);
        if (!getRunningTotal())
        {
          CheckModes();
          updateReferences();
          return;
        }
        else
        {
          SetChangeMode(0);
          CheckModes();
          updateReferences();
        }
      }
      else
      {
         if (changeField.type != 13)
        {
          if (changeField.type == 14)
          {
            SetChangeMode(1);
            setGroup(null);
          }
          else if (changeField.type == 12)
          {
            SetChangeMode(2);
            // If ChangeField still holds the marker, this setGroup call resolves it by calling
            // setChangeField on the group's name field; the assignment below then replaces
            // ChangeField with changeField.
            setGroup(changeField.getGroup());
          }
        }
        else
        {
          SetChangeMode(3);
          setGroup(null);
        }
      }
      // The field is stored under a unique formula name, and references are then rebuilt so that
      // the new change field becomes a dependency.
      ChangeField = FormulaField.MakeNameUnique(changeField);
      CheckModes();
      updateReferences();
    }

    // Registers this summary as a holder on each linked object that is present: data field, group,
    // effective change and reset fields, reset group and second field. The change and reset fields
    // come from the getters, so what is registered is the field that matches the current mode, not
    // necessarily the stored one.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {158, 108, 162, 105, 173, 105, 173, 105, 173, 105, 223, 5, 3, 98, 135, 105, 141, 105, 141})]
    public virtual void setReferences()
    {
      if (getField() != null)
      {
        getField().addReferenceHolder(this);
      }
      if (getGroup() != null)
      {
        getGroup().addReferenceHolder(this);
      }
      // getChangeField and getResetField throw IllegalStateException on a mode outside 0..3. That
      // error is logged here so that the reset group and the second field are still registered.
      try
      {
        if (getChangeField() != null)
        {
          getChangeField().addReferenceHolder(this);
        }
        if (getResetField() != null)
        {
          getResetField().addReferenceHolder(this);
        }
      }
      catch (Exception _)
      {
        // Only exceptions that map to java.lang.Exception are logged here; anything else is
        // rethrown unchanged.
        java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(_, (ByteCodeHelper.MapFlags) 0);
        if (ex == null)
        {      
          throw;     
        }
        java.lang.Exception exception = ex;
        BaseUtils.printStackTrace(exception);
      }
      // The reset group and second field are read from their stored fields, so they are registered
      // whatever the current modes are.
      if (ResetGroup != null)
      {
        ResetGroup.addReferenceHolder(this);
      }
      if (SecondField != null)
      {
        SecondField.addReferenceHolder(this);
      }
    }

    // Chooses the reset mode from the field's type: 14 gives mode 1, 12 gives mode 2 and records
    // that field's group in ResetGroup, 13 gives mode 3, and any other type keeps the previous
    // mode. A null argument sets mode 0 and clears both ResetField and ResetGroup. For example,
    // PackedModes 0x0002 with a type 13 field becomes 0x0302.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/Field;)V")]
    [LineNumberTable(new byte[] {159, 0, 130, 100, 104, 104, 104, 105, 130, 157, 136, 131, 104, 109, 131, 232, 69, 109, 109, 105})]
    public virtual void setResetField(Field rstField)
    {
      if (rstField == null)
      {
        SetResetMode(0);
        ResetField = null;
        ResetGroup = null;
        updateReferences();
      }
      else
      {
        if (rstField.type != 14)
        {
          if (rstField.type != 12)
          {
            if (rstField.type == 13){
              SetResetMode(3);
            }
          }
          else {
            SetResetMode(2);
            ResetGroup = rstField.getGroup();
          }
        }
        else
        {
          SetResetMode(1);
        }
        ResetField = FormulaField.MakeNameUnique(rstField);
        // A stored change field is re-applied after the reset field is set. This re-derives the change
        // mode and the group and rebuilds references against the new reset state. The PackedModes
        // low byte is kept by SetResetMode, so this step only re-establishes the change side.
        if (ChangeField != null)
        {
          setChangeField(ChangeField);
        }
        else if (getRunningTotal())
        {
          // Without one, the change mode drops to 0, "for each record", as setChangeField(null)
          // sets it for a running total, but the summary keeps its group.
          SetChangeMode(0);
        }
        // Runs even after setChangeField above has rebuilt references, so the change-mode drop in
        // the running-total branch also reaches the registered change field.
        updateReferences();
      }
    }

    [Modifiers(Modifiers.Public)]
    [Signature("()Lcom/solrivik/report/Field;")]
    [LineNumberTable(1021)]
    public virtual Field getField2nd()
    {
      return SecondField;
    }

    [Modifiers(Modifiers.Public)]
    [LineNumberTable(715)]
    public virtual int getSummaryNth()
    {
      return SummaryNthValue;
    }

    // Notifies the old group's name field before the change and the new group's name field after
    // it, both with code 2 through NotifyRefreshSafely. References are rebuilt between the two,
    // once the base class holds the new group.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/Group;)V")]
    [LineNumberTable(new byte[] {158, 80, 66, 118, 152, 104, 135, 108, 179, 106, 104, 100, 175})]
    public override void setGroup(Group group)
    {
      if (getGroup() != null && getGroup().getGroupNameField() != null)
      {
        Fields.NotifyRefreshSafely(Definition, getGroup().getGroupNameField(), 2);
      }
      base.setGroup(group);
      updateReferences();
      if (group != null && group.getGroupNameField() != null)
      {
        
        Fields.NotifyRefreshSafely(Definition, group.getGroupNameField(), 2);
      }
      // ChangeField == this is the marker left by ReadFieldReference when "change_field" had an
      // empty value. Once a group is known, that marker is replaced by the group's name field.
      if (ChangeField == this)
      {      
        ChangeField = null;
        if (group != null)
        {        
          setChangeField(group.getGroupNameField());
        }
      }
    }

    // Codes below 0, or at or above the 21 SummaryOperation entries, return the NoSummaryOperation
    // display name. Otherwise the entry at index operation is returned when its code equals
    // operation, which holds for all 21 entries; so 13 gives "Median" and 21 gives
    // "NoSummaryOperation".
    [Modifiers(Modifiers.Static | Modifiers.Public)]
    [LineNumberTable(new byte[] {159, 36, 98, 110, 142, 108, 105, 106, 234, 61, 231, 70})]
    public static String getOperationName(int operation)
    {
      if (operation < 0 || operation >= SummaryField.SummaryOperation.values().Length)
      {
        return SummaryField.SummaryOperation.GetDisplayName(SummaryField.SummaryOperation.NoSummaryOperationInstance);
      }
      for (int i1 = 0; i1 < SummaryField.SummaryOperation.values().Length; i1++)
      {
        SummaryField.SummaryOperation sf = SummaryField.SummaryOperation.values()[operation];
        if (SummaryField.SummaryOperation.GetOperationCode(sf) == operation)
        {
          return SummaryField.SummaryOperation.GetDisplayName(sf);
        }
      }
      return "";
    }
   
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(750)]
    public virtual bool getShowPercentVal()
    {
      return showPercentValue;
    }

    [Modifiers(Modifiers.Public)]
    [LineNumberTable(361)]
    public virtual int getSummaryOperation()
    {
      return SummaryOperationCode;
    }
   
    // A GroupField is unwrapped to the field it wraps, so the summary aggregates the underlying
    // field. For a FormulaField, any while-printing error text from GetWhilePrintingError is
    // logged as a warning naming this summary, and the field is still accepted.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/Field;)V")]
    [LineNumberTable(new byte[] {158, 85, 66, 105, 174, 105, 127, 23, 100, 167, 104, 105})]
    public override void setField(Field newField)
    {
      if (newField is GroupField)
      {
        newField = ((GroupField) newField).getField();
      }
      if (newField is FormulaField)
      {
        String str = ReportRuntimeSupport.GetWhilePrintingError((FormulaField) newField, new StringBuilder().append("the sum field '").append(getName()).append("'").toString());
        if (str != null)
        {
          
          BaseUtils.warning(str);
        }
      }
      base.setField(newField);
      updateReferences();
    }
   
    // Takes the field as given, without the GroupField unwrapping of setField, but with the same
    // warning check for formula fields; a null clears the second operand.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/Field;)V")]
    [LineNumberTable(new byte[] {158, 138, 162, 105, 127, 23, 100, 167, 104, 105})]
    public virtual void setField2nd(Field field2nd)
    {
      if (field2nd is FormulaField)
      {
        String str = ReportRuntimeSupport.GetWhilePrintingError((FormulaField) field2nd, new StringBuilder().append("the sum field '").append(getName()).append("'").toString());
        if (str != null)
        {
         
          BaseUtils.warning(str);
        }
      }
      SecondField = field2nd;
      updateReferences();
    }
 
    // Rejects null or empty names with IllegalArgumentException and returns early when the name is
    // unchanged. With no Definition it returns without renaming. A name found in the definition's
    // summaryFields raises the exception built by NameAlreadyExistsException, and a
    // ReportException from rename is rethrown as IllegalArgumentException.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Ljava/lang/String;)V")]
    [LineNumberTable(new byte[] {159, 83, 98, 108, 177, 111, 162, 105, 162, 116, 179, 186, 3, 98, 146})]
    public override void setName(String name)
    {
      if (name == null || name.Length == 0)
      {
        String str = "The name of a sum field cannot be empty.";
        throw new IllegalArgumentException(str);
      }
      if (name.Equals(this.name))
      {
        return;
      }
      if (this.Definition == null)
      {       
        return;
      }
      if (Fields.ContainsFieldName(this.Definition.summaryFields, name))
      { 
        throw ExceptionFactory.NameAlreadyExistsException("SummaryField", name, null);
      }
      try
      {
        rename(name);
      }
      catch (ReportException ex)
      {
        String str = "Name not allowed";
        ReportException ex1 = ex;
        throw new IllegalArgumentException(str, ex1);
      }
    }
 
    // Turning it on sets PackedModes to 0, change for each record and reset never, only when the
    // field is not yet a running total, so existing modes survive a repeated call. Turning it off
    // clears ChangeField and ResetField and writes the marker 1, which makes getRunningTotal
    // false.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {158, 205, 97, 67, 100, 105, 170, 104, 104, 136})]
    public virtual void setRunningTotal(bool isRunningTotal)
    {
      bool rt0;

      if (isRunningTotal)
      {
        rt0 = !getRunningTotal();
        if ( rt0)
        {
          PackedModes = 0;
        }
      }
      else
      {
        ChangeField = null;
        ResetField = null;
        PackedModes = 1;
      }
    }
    
    // Stores the value in the inherited FieldId, which WriteContent writes under the
    // GroupNumberType property name.
    [Modifiers(Modifiers.Public)]
    [Signature("(I)V")]
    [LineNumberTable(new byte[] {159, 19, 130, 104})]
    public virtual void setSummaryFieldType(int type)
    {       
      FieldId = type;
    }

    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {158, 216, 130, 104})]
    public virtual void setSummaryNth(int summaryNth)
    {
      SummaryNthValue = summaryNth;
    }

    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {159, 60, 130, 104})]
    public void setSummaryOperation(int operation)
    { 
      SummaryOperationCode = operation;
    }
    
    // Generates a default name when the field has none, or whenever a name was generated before,
    // then returns the current name. Generation goes through setName, so the emptiness, uniqueness
    // and rename checks there apply and may throw.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("()Ljava/lang/String;")]
    [LineNumberTable(new byte[] {159, 76, 98, 158, 104, 141})]
    internal virtual string GetOrCreateName()
    {
      if (this.nameGenerated || this.name == null || this.name.Length == 0)
      {
        this.nameGenerated = true;
        this.setName(this.GenerateDefaultName());
      }
      return this.getName();
    }

    [Modifiers(Modifiers.Public)]
    [LineNumberTable(new byte[] {158, 213, 129, 67, 104})]
    public virtual void setShowPercentVal(bool newValue)
    {
      showPercentValue = newValue;
    }

    // The element name is looked up as a SummaryAttribute; an unknown name leaves
    // DefaultAttribute, whose map slot is 0, so it falls to the base reader. Elements without a
    // value attribute are ignored entirely, even by the base class. Numeric values go through
    // Integer.parseInt, so non-numeric text throws NumberFormatException.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Final)]
    [Signature("(Ljava/lang/String;Lorg/xml/sax/Attributes;)V")]
    [LineNumberTable(new byte[] {158, 53, 66, 109, 100, 130, 135, 186, 3, 162, 159, 22, 134, 109, 131, 109, 131, 114, 131, 109, 131, 109, 131, 109, 131, 137})]
    internal override void ReadAttribute(String str, org.xml.sax.Attributes a)
    {
      String value = a.getValue("value");
      if (value == null)
      {
        
        return;
      }
      SummaryField.SummaryAttribute cq = SummaryField.SummaryAttribute.DefaultAttributeInstance;
      try
      {
        cq = SummaryField.SummaryAttribute.valueOf(str);
      }
      catch (IllegalArgumentException)
      {
      }
      // Map values 1 to 7 come from OrdinalMaps: ExecuteOnDb, GroupNumber, ResetGroupNumber,
      // ShowAsPercentValue, Operation, SummaryNth and SummaryType in that order. GroupNumber feeds
      // NumericOption and ResetGroupNumber feeds AuxiliaryIndex, not the groups themselves.
      switch (SummaryField.OrdinalMaps.AttributeOrdinalMap[cq.ordinal()])
      {
        // ExecuteOnDb is read but has no effect.
        case 1:
          return;
        case 2:

          this.NumericOption = java.lang.Integer.parseInt(value);
          return;
        case 3:

          this.AuxiliaryIndex = java.lang.Integer.parseInt(value);
          break;
        case 4:
          this.showPercentValue = java.lang.Boolean.valueOf(value).booleanValue();
          break;
        case 5:

          this.SummaryOperationCode = java.lang.Integer.parseInt(value);
          break;
        case 6:

          this.SummaryNthValue = java.lang.Integer.parseInt(value);
          break;
        case 7:

          // SummaryType carries the whole packed change and reset value, as WriteContent writes
          // it.
          this.PackedModes = java.lang.Integer.parseInt(value);
          break;
        default:
          base.ReadAttribute(str, a);
          break;
      }
    }
    
    // Replaces bits 8 and up and keeps the change mode in the low byte. For example, 0x0102 with i
    // = 3 gives 0x0302. Values outside 0..3 are ignored.
    [LineNumberTable(new byte[] {159, 16, 130, 105, 151})]
    private void SetResetMode(int i)
    { 
      if (i >= 0 && i <= 3)
      {
        PackedModes = PackedModes & 255 | i << 8;
      }
    }

    // Replaces the low byte and keeps bits 8 to 15 through the mask 65280; bits above 15 are
    // dropped. For example, 0x0302 with i = 1 gives 0x0301. Values outside 0..3 are ignored.
    [Modifiers(Modifiers.Private)]
    [LineNumberTable(new byte[] {158, 248, 162, 105, 149})]
    private void SetChangeMode(int i)
    { 
      if (i >= 0 && i <= 3)
      {
        PackedModes = (PackedModes & 65280 | i);
      }
    }

    // Formats the change and reset labels of a packed value. The reset index comes from bits 9 and
    // 8: both set gives 3, only bit 9 gives 2, only bit 8 gives 1, neither gives 0. For example,
    // 770 gives "CHANGE_ON_CHANGE_OF_GROUP, RESET_USING_FORMULA".
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Private)]
    [Signature("(I)Ljava/lang/String;")]
    [LineNumberTable(new byte[] {158, 148, 98, 99, 111, 101, 111, 101, 111, 131})]
    private string DescribeModes(int i)
    {
      int num = 0;
      if ((i & 768) == 768)
      {
        num = 3;
      }
      else
      {
        if ((i & 512) == 512)
        {
          num = 2;
        }
        else
        {
          if ((i & 256) == 256)
          {
            num = 1;
          }
        }
      }
      return new StringBuilder().append(ChangeModeNames[i & 15]).append(", ").append(ResetModeNames[num]).toString();
    }
    
    // Reads a reference element whose name attribute says which slot it fills: id, 2ndField,
    // change_field or reset_field; other names are ignored. The value is passed through
    // StripBraces, resolved with Definition.FindField and handed to the matching setter, so modes
    // and references are set as for a direct edit. An empty or missing value is ignored, except
    // for change_field, which stores the marker this in ChangeField for setGroup to resolve.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Private)]
    [LineNumberTable(new byte[] {158, 63, 130, 109, 109, 108, 110, 168, 130, 105, 110, 121, 110, 118, 110, 118, 110, 150})]
    private void ReadFieldReference(org.xml.sax.Attributes a)
    {
 
      String value = a.getValue("name");
      String attID = a.getValue("value");
      if (attID == null || attID.Length == 0)
      {
        if (value.Equals("change_field"))
        {
          ChangeField = this;
        }
        return;
      }
      String attrReport = this.StripBraces(attID);
      if (value.Equals("id"))
      {     
        setField(Definition.FindField(false, attrReport));
      }
      else if (value.Equals("2ndField"))
      {       
        setField2nd(Definition.FindField(false, attrReport));
      }
      else if (value.Equals("change_field"))
      {       
        setChangeField(Definition.FindField(false, attrReport));
      }
      else if (value.Equals("reset_field"))
      {
        setResetField(Definition.FindField(false, attrReport));
      }
    }
 
    // Maps the change mode to the field it currently stands for. Mode 0 gives null. In mode 1 a
    // running total returns ChangeField when its type is 14 and null otherwise, while mode 1
    // without a running total, and mode 2, return the group's name field. Mode 3 returns
    // ChangeField when its type is 13. Example: PackedModes 1 with ChangeField null is not a
    // running total, so the result is the group's name field. Any other mode throws
    // IllegalStateException.
    [Modifiers(Modifiers.Public)]
    [Signature("()Lcom/solrivik/report/Field;")]
    [LineNumberTable(new byte[] {158, 241, 98, 104, 156, 131, 105, 105, 112, 168, 195, 105, 141, 131, 105, 112, 168, 131})]
    public virtual Field getChangeField()
    {
      int num = GetChangeMode();
      int num2 = num;
      if (num2 == 0)
      {
        return null;
      }
      if (num2 == 1 && getRunningTotal())
      {
        if (ChangeField != null && ChangeField.type == 14)
        {
          return ChangeField;
        }
        return null;
      }
      if (num2 == 1 || num2 == 2)
      {
        if (getGroup() != null)
        {
          return getGroup().groupNameField;
        }
        return null;
      }
      if (num2 == 3)
      {
        if (ChangeField != null && ChangeField.type == 13)
        {
          return ChangeField;
        }
        return null;
      }
      String str1 = new StringBuilder().append("Unknown changeType ").append(num).toString();
      throw new IllegalStateException(str1);
    }
    
    // Mode 0 gives null, mode 1 the stored reset field when its type is 14, mode 2 the reset
    // group's name field, and mode 3 the stored field when its type is 13; a mismatched type or
    // missing object gives null. Any other mode, such as 4 from a PackedModes of 0x0400 read from
    // a file, throws IllegalStateException.
    [Modifiers(Modifiers.Public)]
    [Signature("()Lcom/solrivik/report/Field;")]
    [LineNumberTable(new byte[] {159, 10, 130, 104, 153, 131, 105, 112, 168, 131, 105, 141, 131, 105, 112, 168, 131})]
    public virtual Field getResetField()
    {
      int num = GetResetMode();
      switch (num)
      {
        case 0:
          return null;
        case 1:
          if (ResetField != null && ResetField.type == 14)
          {
            return ResetField;
          }
          return null;
        case 2:          
          if (ResetGroup != null)
          {
            return ResetGroup.groupNameField;
          }          
          return null;
        case 3:          
          if (ResetField != null && ResetField.type == 13)
          {
            return ResetField;
          }          
          return null;
      }

      throw new IllegalStateException(new StringBuilder().append("Unknown resetType ").append(num).toString());
    }

    // Examples: PackedModes 0 is a running total even with no ChangeField; 1 is not unless
    // ChangeField is set; 257, change 1 with reset 1, is one.
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(763)]
    public virtual bool getRunningTotal()
    {
      // A field is a running total unless ChangeField is null and PackedModes is exactly the
      // marker 1 written by setRunningTotal(false).
      return ChangeField != null || PackedModes != 1;
    }
    
    [Modifiers(Modifiers.Public)]
    [LineNumberTable(482)]
    public virtual int getSummaryFieldType()
    {
      return FieldId;
    }
    
    // Builds "<operation> <field name>", adding ",<group field name>" with no space when a group
    // is set, for example "Sum Amount,Region". It returns the first of that base and the variants
    // " (1)" to " (49)" that is not already among the definition's summary field names. With no
    // data field, or when all 50 are taken, it tries "sum Field id " followed by this object's
    // hash code plus 0 to 49, and finally returns the current name.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 73, 130, 108, 127, 23, 104, 100, 159, 10, 107, 127, 19, 116, 131, 227, 59, 234, 72, 106, 127, 6, 117, 131, 228, 59, 233, 71})]
    internal virtual string GenerateDefaultName()
    {
      if (this.getField() != null)
      {
        string str1;
        str1 = new StringBuilder().append(getOperationName(this.getSummaryOperation())).append(" ").append(getField().getName()).toString();

        Group group ;
        group = this.getGroup();
        if (group != null)
        {
          str1 = new StringBuilder().append(str1).append(',').append(group.getField().getName()).toString();
        }

        for (int i = 0; i < 50;i++ )
        {
          string str2;
          if (i != 0)
          {
            str2 = new StringBuilder().append(str1).append(" (").append(i).append(")").toString();
          }
          else
          {
            str2 = str1;
          }
          if (!( Fields.ContainsFieldName(Definition.summaryFields, str2) ))
          {
            return str2;
          }
        }
      }
     
      for (int i = 0; i < 50; i++)
      {
        string str3 = new StringBuilder().append("sum Field id ").append(java.lang.Object.instancehelper_hashCode(this) + i).toString();
        if (!Fields.ContainsFieldName(Definition.summaryFields, str3))
        {
           
          return str3;
        }
      }
      return this.getName();
    }

    [Modifiers(Modifiers.Private)]
    [LineNumberTable(515)]
    private int GetResetMode()
    {
      // Arithmetic shift, so anything above bit 8 also becomes part of the reset mode.
      return PackedModes >> 8;
    }

    // Low byte only; a value above 3 here makes getChangeField throw.
    [Modifiers(Modifiers.Private)]
    [LineNumberTable(613)]
    private int GetChangeMode()
    {
      return PackedModes & 255;
    }

    // Derives the summary's result type from the operation code and the low four bits of the
    // operand types, storing it in valueType as it goes. Returns -1 with no data field, or for
    // correlation, covariance and weighted average without a second field. Incompatible operands
    // throw a ReportException with code fnz whose arguments give the expected type text, this
    // field's value type text and paramString. For example, an operand type of 0x17 masks to 7,
    // which sum keeps as 7.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("()I")]
    [LineNumberTable(new byte[] {158, 196, 130, 105, 131, 191, 70, 117, 115, 136, 127, 3, 210, 112, 105, 142, 127, 3, 146, 206, 105, 131, 113, 113, 112, 143, 112, 143, 102, 171, 137, 127, 4, 211, 206, 117, 115, 136, 127, 4, 243, 73})]
    private int ComputeValueType()
    {
      if (getField() == null)
      {
        return -1;
      }
      int i1;
      switch (SummaryOperationCode)
      {
        case 0:
        case 1:          
          // Sum and average keep the operand's own type when it is 6 or 7.
          valueType = (getField().getValueType() & 15);
          if (valueType == 6 || valueType == 7)
          {            
            return valueType;
          }         
          // valueType already holds the rejected type here, so getValueTypeString reports it in
          // the message.
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fnz, new object[3]
          {
            "NUMBER or CURRENCY",
            getValueTypeString(),
            paramString()
          });
        case 2:
        case 7:
        case 8:           
          // Variance and population variance and standard deviation accept 6 or 7 but always
          // produce 6.
          i1 = getField().getValueType() & 15;
          if (i1 == 6 || i1 == 7)
          {
            valueType = 6;
            return 6;
          }         
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fnz, new object[3]
          {
            "NUMBER",
            getValueTypeString(),
            paramString()
          });
        // Percentage, count and distinct count always produce 6, whatever the operand type.
        case 19:
          valueType = 6;
          return 6;
        case 10:
        case 11:
        case 12:          
          if (SecondField == null)
          {
            return -1;
          }
          // The result takes the first operand's type when both operands are 6 or 7. On a
          // mismatch, valueType is first set to the offending type so that the error text reports
          // it.
          int i1_1 = getField().getValueType() & 15;
          int i1_2 = SecondField.getValueType() & 15;
          // Examples: operands (6, 7) give 6, (7, 6) give 7, and (6, 3) set valueType to 3 and
          // throw.
          if (i1_1 == 6)
          {
            if (i1_2 == 6 || i1_2 == 7)
            {
              valueType = i1_1;
              return i1_1;
            }
          }
          if (i1_1 == 7)
          {
            if (i1_2 == 6 || i1_2 == 7)
            {
              valueType = i1_1;
              return i1_1;
            }
          }
          if (i1_1 == 6)
          {
            valueType = i1_2;
          }
          else
          {
            valueType = i1_1;
          }
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fnz, new object[3]
          {
            "NUMBER",
            getValueTypeString(),
            paramString()
          });
        case 6:
        case 9:
          valueType = 6;
          return 6;
        // Median and percentile, together with standard deviation, keep the operand's type when it
        // is 6 or 7 and reject anything else.
        case 13:
        case 14:
        case 3:          
          valueType = getField().getValueType() & 15;
          if (valueType == 6 || valueType == 7)
          {            
            return valueType;
          }
         
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fnz, new object[3]
          {
            "NUMBER or CURRENCY",
            getValueTypeString(),
            paramString()
          });
        // NoSummaryOperation and unknown codes pass the field's type through unchanged.
        case 20:
        default:         
          // The default branch also covers maximum, minimum, nth largest, nth smallest, mode and
          // nth most frequent, codes 4, 5 and 15 to 18, which accept any operand type.
          i1 = getField().getValueType() & 15;
          valueType = i1;
          return i1;
      }
    }
    
    [Signature("()Z")]
    [LineNumberTable(956)]
    private bool CheckModes()
    {       
        return true;
    }

    // Produces a one-line description: the type string, the quoted name, the field and group field
    // names in braces, RT or SUM according to getRunningTotal, the mode labels, the operation code
    // and the value type text. Example shape: <type>:'Sum of Amount'{Amount,Region}, RT
    // CHANGE_FOR_EACH_RECORD, RESET_NEVER, operation: 0, value type: <text>.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()Ljava/lang/String;")]
    [LineNumberTable(new byte[] {158, 177, 98, 109, 127, 0, 106, 105, 147, 118, 159, 0, 109, 105, 143, 141, 106, 116, 141, 141, 191, 6, 3, 98, 141, 120})]
    public override string paramString()
    {
      StringBuilder sb = new StringBuilder(getTypeAsString());
      sb.append(":'").append(this.name).append('\'');
      sb.append('{');    
      if (getField() != null)
      {
        sb.append(getField().getName());
      } 
      if (getGroup() != null && getGroup().getField() != null)
      {
        sb.append(',').append(getGroup().getField().getName());
      }
      sb.append("}, ");
      if (getRunningTotal())
      {
        sb.append("RT");
      }
      else
      {        
        sb.append("SUM");
      }
      sb.append(' ');
      sb.append(this.DescribeModes(this.PackedModes));
      sb.append(", ");
      sb.append("operation: ");
      try
      {
        sb.append(this.getSummaryOperation());
      }
      catch (Exception _)
      {
        java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(_, (ByteCodeHelper.MapFlags) 0);
        if (ex == null)
        {
        
          throw;
        }
        sb.append("UNK");
      }
      sb.append(", value type: ").append(getValueTypeString());
      return sb.toString();
    }
    
    // Clears and then re-registers all references; each setter that changes a linked field or
    // group calls this last so the tracker follows the new links.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    [LineNumberTable(new byte[] {158, 98, 98, 103, 233, 76})]
    private void updateReferences()
    {
      resetReferences();
      setReferences();
    }
    
    // Maps a SummaryOperation constant name such as "Median" to its code, 13. Any string that
    // Enum.valueOf does not match exactly, case included, gives NO_SUMMARY_OPERATION, 20.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Static | Modifiers.Public)]
    [Signature("(Ljava/lang/String;)I")]
    [LineNumberTable(new byte[] {159, 26, 130, 127, 3, 130})]
    public static int getSummaryOperation(String operation)
    {
      try
      {
        return SummaryOperation.GetOperationCode(SummaryOperation.valueOf(operation));
      }
      catch (IllegalArgumentException)
      {
        return SummaryOperation.GetOperationCode(SummaryOperation.NoSummaryOperationInstance);
      }
    }

    // Creates an array of i empty slots typed as SummaryField, so arrays built for this field kind
    // hold summary fields.
    [Modifiers(Modifiers.Protected | Modifiers.Final)]
    [Signature("(I)[Lcom/solrivik/report/Field;")]
    [LineNumberTable(787)]
    internal override Field[] GetChildren(int i)
    {
      return new SummaryField[i];
    }
 
    // Returns ComputeValueType's result, or -1 when it throws a ReportException. In that case
    // valueType may already have been set to the rejected operand type.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()I")]
    [LineNumberTable(new byte[] {158, 199, 66, 125, 98})]
    public override int getValueType()
    {
      try
      {    
        return ComputeValueType();
      }
      catch (ReportException)
      {   
        return -1;
      }
    }

    // Same as the four-argument form with no second field, for example "Average of Amount,
    // Region".
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public | Modifiers.Static)]
    [Signature("(Ljava/lang/String;Ljava/lang/String;I)Ljava/lang/String;")]
    [LineNumberTable(925)]
    public static String generateName(String field, String group, int sumType)
    {
      return generateName(field, group, sumType, null);
    }

    
    // Applies a parsed attribute identified by numeric code. The known codes set the operation,
    // packed modes, nth value, NumericOption, AuxiliaryIndex and the percent flag; code 18273 is
    // accepted and ignored; all others go to the base class. Integer values use Integer.parseInt
    // and throw NumberFormatException on bad text, and the flag uses Boolean.valueOf, so anything
    // but "true" in any letter case gives false.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Final)]
    [Signature("(ILjava/lang/String;Lcom/solrivik/report/av;)V")]
    [LineNumberTable(new byte[] {158, 135, 162, 159, 63, 134, 109, 131, 114, 131, 109, 131, 109, 131, 109, 131, 109, 131, 140})]
    internal sealed override void ApplyAttribute(int i, string str, ReportParser u)
    {
      switch (i)
      {
        case 176:
          SummaryOperationCode = java.lang.Integer.parseInt(str);
          break;
        case 178:
          PackedModes = java.lang.Integer.parseInt(str);
          break;
        case 182:
          SummaryNthValue = java.lang.Integer.parseInt(str);
          break;
        case 202:
          NumericOption = java.lang.Integer.parseInt(str);
          break;
        case 203:
          AuxiliaryIndex = java.lang.Integer.parseInt(str);
          break;
        case 220:
          showPercentValue = java.lang.Boolean.valueOf(str).booleanValue();
          break;
        case 18273:
          break;
        default:
          base.ApplyAttribute(i, str, u);
          break;
      }
    }

    // Walks the definition's SQL aliases in order, stopping on reaching newAlias, and replaces the
    // first occurrence of the first alias found in this summary's name with newAlias through
    // setName. For example, name "Sum of t1.Amount" with aliases t1, t2 and newAlias t2 becomes
    // "Sum of t2.Amount". At most one alias is replaced per call, and setName may throw if the new
    // name is already used.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Ljava/lang/String;Ljava/lang/String;)V")]
    [LineNumberTable(new byte[] {158, 125, 66, 99, 141, 106, 134, 110, 106, 134, 112, 127, 12, 63, 9, 134, 163})]
    public override void changeAliasName(string oldAlias, string newAlias)
    {
      for (int index = 0; index < this.Definition.GetDatabaseTables().getSqlAliasCount(); ++index)
      {
        string str = this.Definition.GetDatabaseTables().getSqlAliasNames()[index];
        if (str.Equals(newAlias))
          break;
        if ((this.getName().IndexOf(str, StringComparison.Ordinal) != -1))
        {
          this.setName(this.getName().Substring(0, this.getName().IndexOf(str, StringComparison.Ordinal)) + newAlias + this.getName().Substring(this.getName().IndexOf(str, StringComparison.Ordinal) + str.Length));
          break;
        }
      }
    }

    // This member and the four below forward to the References tracker created in the constructor.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/ReferencedObject;)V")]
    [LineNumberTable(new byte[] {158, 117, 98, 111})]
    public void addReferencedObject(ReferencedObject reference)
    {
      References.addReferencedObject(reference);
    }
   
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()[Lcom/solrivik/report/ReferencedObject;")]
    [LineNumberTable(1132)]
    public ReferencedObject[] getReferencedObjects()
    { 
      return References.getReferencedObjects();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()I")]
    [LineNumberTable(1140)]
    public int getRealReferencedObjectCount()
    {    
      return References.getRealReferencedObjectCount();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("()I")]
    [LineNumberTable(1147)]
    public int getReferencedObjectCount()
    { 
      return References.getReferencedObjectCount();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/ReferencedObject;)V")]
    [LineNumberTable(new byte[] {158, 110, 162, 111})]
    public void removeReferencedObject(ReferencedObject reference)
    {      
      References.removeReferencedObject(reference);
    }
  
    // Two summaries are equal when their operation, packed modes, nth value, NumericOption,
    // AuxiliaryIndex, percent flag and name match, two null names counting as equal. Data fields,
    // groups, second fields, change fields and reset fields are not compared, so two summaries
    // over different data with the same name and settings are equal.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Ljava/lang/Object;)Z")]
    [LineNumberTable(new byte[] {158, 74, 162, 108, 104, 255, 94, 70, 104, 163})]
    public override bool equals(object obj)
    {
      if (obj is SummaryField)
      {
        SummaryField summaryField = (SummaryField) obj;
        if (summaryField.SummaryOperationCode == this.SummaryOperationCode
            && summaryField.PackedModes == this.PackedModes
            && (summaryField.SummaryNthValue == this.SummaryNthValue
                && summaryField.NumericOption == this.NumericOption
                && (summaryField.AuxiliaryIndex == this.AuxiliaryIndex)
                && (summaryField.showPercentValue == this.showPercentValue))
            && (object.ReferenceEquals(this.name, summaryField.name) || this.name != null
                && (name
                  .Equals(summaryField.name))))
        {        
          return true;
        }
      }
      return false;
    }
  
    // Handles each child element: a Reference tag goes to ReadFieldReference and every other tag
    // to ReadAttribute with the tag name. A ReportException is logged and reading continues.
    // Always returns null, so no nested parser takes over.
    [MethodImpl( MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public)]
    [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
    [LineNumberTable(new byte[] {158, 68, 130, 104, 151, 104, 131, 219, 3, 98, 135})]
    public override NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
    {
      try
      {
        XMLTag xmlTag = XMLTag.getValueOf(tag);  
        switch (SummaryField.OrdinalMaps.XmlTagOrdinalMap[xmlTag.ordinal()])
        {
          case 1:

            this.ReadFieldReference(atts);
            break;

          default:
            this.ReadAttribute(tag, atts);
            break;
        }
      }
      catch (ReportException ex)
      {       
        ReportException reportException = ex;
        BaseUtils.printStackTrace(reportException);
      }
      return null;
    }
    
    // Writes the properties that ReadAttribute and ReadFieldReference read back. Operation,
    // SummaryNth and SummaryType, the whole PackedModes, come first, then the reset and change
    // field references, the group and reset group indexes, the second field, FieldId and the
    // percent flag. ReadAttribute loads the two group indexes into NumericOption and
    // AuxiliaryIndex.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Protected)]
    [LineNumberTable(new byte[] {158, 42, 66, 135, 125, 125, 157, 105, 147, 105, 147, 105, 159, 3, 105, 159, 3, 105, 179, 125, 157, 106, 138})]
    protected internal override void WriteContent(java.io.PrintWriter pw, int i)
    {
      StringBuilder stringBuilder = new StringBuilder(1024);

      XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.OperationInstance.name(), XmlHelper.IntToString(SummaryOperationCode));
      XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.SummaryNthInstance.name(), XmlHelper.IntToString(SummaryNthValue));
      XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.SummaryTypeInstance.name(), XmlHelper.IntToString(PackedModes));

      if (ResetField != null)
      {
        // Reset is written before change. On reading, setResetField re-applies any ChangeField
        // already read, and a later change_field element then goes through setChangeField.
        XmlHelper.AppendProperty(stringBuilder, i, ResetField, "reset_field");
      }

      if ((ChangeField != null))
      {
        XmlHelper.AppendProperty(stringBuilder, i, ChangeField, "change_field");
      }

      if ((getGroup() != null))
      {
        XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.GroupNumberInstance.name(), XmlHelper.IntToString(getGroup().indexOf()));
      }

      if ((ResetGroup != null))
      {
        XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.ResetGroupNumberInstance.name(), XmlHelper.IntToString(ResetGroup.indexOf()));
      }

      if ((SecondField != null))
      {
        XmlHelper.AppendProperty(stringBuilder, i, SecondField, "2ndField");
      }

      XmlHelper.AppendProperty(stringBuilder, i, Field.FieldAttributeKind.GroupNumberType.name(), XmlHelper.IntToString(FieldId));
      XmlHelper.AppendProperty(stringBuilder, i, SummaryField.SummaryAttribute.ShowAsPercentValueInstance.name(), XmlHelper.BoolToString(showPercentValue));
     
      if (stringBuilder.length() > 0)
      {
        pw.print(stringBuilder);
      }
    }
 
    // Creates a new summary through the definition's field list with the same data field, optional
    // second field and operation under the given name, then copies the settings. The effective
    // getChangeField and getResetField results are copied, not the stored fields. setRunningTotal
    // runs after both, so a source that is not a running total ends with both cleared and the
    // marker 1, whatever those setters did. A ReportException becomes an IllegalArgumentException
    // naming the source.
    [Modifiers(Modifiers.Public)]
    [Signature("(Ljava/lang/String;)Lcom/solrivik/report/Field;")]
    [LineNumberTable(new byte[] {158, 33, 98, 105, 159, 2, 159, 6, 109, 109, 109, 109, 109, 109, 109, 120, 98})]
    public override Field duplicate(string name)
    {
      try
      {
        SummaryField summaryField;
        // Summaries with a second operand use the overload that also takes it.
        if (getField2nd() == null)
        {
          summaryField = Definition.getFields().addSummaryField(getField(), this.getSummaryOperation(), name);
        }
        else
        {
          summaryField = Definition.getFields().addSummaryField(getField(), getField2nd(), this.getSummaryOperation(), name);
        }
        summaryField.setChangeField(getChangeField());
        summaryField.setResetField(getResetField());
        summaryField.setRunningTotal(getRunningTotal());
        summaryField.setShowPercentVal(getShowPercentVal());
        summaryField.setSummaryFieldType(getSummaryFieldType());
        summaryField.setSummaryNth(getSummaryNth());
        summaryField.setSummaryOperation(this.getSummaryOperation());
        return summaryField;
      }
      catch (ReportException ex)
      {        
        ReportException exception = ex;
        string str = new StringBuilder().append("problems duplicating SummaryField ").append(getName()).toString();
        ReportException ex1 = exception;
        throw new IllegalArgumentException(str, ex1);
      }
    }

    // Checks in order and returns at the first problem: a missing data field is an error, then
    // ValidateField runs on the data field, then the type rules of ComputeValueType apply. Last
    // comes ValidateField on the second field when one is present, and its result is returned as
    // is.
    [Modifiers(Modifiers.Public)]
    [Signature("()Lcom/solrivik/report/Validity;")]
    [LineNumberTable(new byte[] {158, 23, 162, 99, 105, 143, 141, 115, 163, 186, 3, 98, 141, 115, 131, 105, 141})]
    public virtual Validity validate()
    {
      Validity validity;
      if (getField() == null)
      {
        validity = new Validity(Validity.States.ErrorState, null);
      }
      else
      {
        validity = ReportRuntimeSupport.ValidateField(getField());
      }
      if (!validity.getState().equals(Validity.States.ValidState))
      {       
        return validity;
      }
      try
      {     
        ComputeValueType();
      }
      catch (ReportException ex)
      {        
        ReportException reportException = ex;
        validity = new Validity(Validity.States.ErrorState, reportException);
      }
      if (!validity.getState().equals(Validity.States.ValidState) )
      {    
        return validity;
      }
      if (getField2nd() != null)
      {        
        validity = ReportRuntimeSupport.ValidateField(getField2nd());
      }
      return validity;
    }
 
    // Uses one of two sources. When the data field has type 16 and the second field is absent or
    // also of type 16, the values come from the prompts' value arrays; otherwise they come from
    // the data source's summary table.
    [Modifiers(Modifiers.Final)]
    [Signature("()Ljava/lang/Object;")]
    [LineNumberTable(new byte[] {158, 16, 162, 141, 191, 8, 120, 131, 104, 106, 140, 109, 105, 131, 115, 100, 105, 112, 115, 131, 191, 0, 163})]
    internal override object getValue()
    {
      ReportRowProcessor u = Definition.GetDataSource();
      if (getField().type == 16 && (getField2nd() == null || getField2nd().type == 16))
      {
        PromptField prompt1 = (PromptField) getField();
        // A single-value prompt as data field gives null.
        if (prompt1.allowMultipleValues)
        {
          object[] firstList = (object[]) prompt1.value;
          object[] secondList = null;
          // A second operand must itself be a multi-value prompt of type 16; otherwise the result
          // is null.
          if (SecondField != null)
          {
            if (SecondField.type == 16)
            {
              PromptField prompt2 = (PromptField) SecondField;
              if (prompt2.allowMultipleValues)
              {
                secondList = (object[]) prompt2.value;
              }
              else
              {
                return null;
              }
            }
            else
            {
              return null;
            }
          }
          // Only positions present in both lists are used: 5 first values and 3 second values give
          // count 3, evaluated from index 0.
          int count = secondList == null ? firstList.Length : Math.Min(firstList.Length, secondList.Length);
          return Definition.GetFormulaContext().GetAstFactory().EvaluateSummary(SummaryOperationCode, firstList, secondList, 0, count, SummaryNthValue);
        }
        return null;
      }
      else
      {
        // For record data, a value exists only when the column count is between 1 and the row
        // count. The last column is then used.
        if (u.GetColumnCount() < 1 || u.GetColumnCount() > u.getRowCount())
        {         
          return null;
        }
        // The first argument is this field's index and the second the last column index; with 4
        // columns and 10 rows that is column 3.
        int i1 = this.indexOf();
        int i2 = u.GetColumnCount() - 1;
        return u.GetSummaryValue(i1,i2);
      }
    }

    [LineNumberTable(new byte[] {158, 6, 97, 67, 104})]
    internal virtual void SetInternal(bool b)
    {
      internalField = b;
    }
   
    // True when marked through SetInternal, or when the formula context's summary field list
    // contains this object. The lookup uses ArrayList.contains and so the equals override above,
    // which means an equal summary in the list also counts.
    [Signature("()Z")]
    [LineNumberTable(new byte[] {158, 4, 130, 114})]
    public virtual bool isInternalField()
    {
      java.util.ArrayList list = Definition.GetFormulaContext().GetSummaryFields();
      return internalField || list != null && list.contains(this);
    }
    
    // The label arrays are indexed by mode 0 to 3 and must stay in that order for DescribeModes.
    [LineNumberTable(new byte[] {159, 93, 130, 255, 13, 81})]
    static SummaryField()
    {
      ResetModeNames = new String[4]
      {
        "RESET_NEVER", "RESET_ON_CHANGE_OF_FIELD", "RESET_ON_CHANGE_OF_GROUP", "RESET_USING_FORMULA"
      };
      ChangeModeNames = new String[4]
      {
        "CHANGE_FOR_EACH_RECORD", "CHANGE_ON_CHANGE_OF_FIELD", "CHANGE_ON_CHANGE_OF_GROUP", "CHANGE_USING_FORMULA"
      };
    }
 
    [HideFromJava]
    protected SummaryField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    // Enumeration of the 21 operations. Each has a numeric code equal to its ordinal and a display
    // name equal to its constant name; getOperationName relies on code and ordinal matching, and
    // getSummaryOperation(String) relies on valueOf.
    [Serializable]
    [InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/SummaryField$b;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class SummaryOperation : java.lang.Enum
    {
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation SumInstance;
     
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation AverageInstance;
     
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation VarianceInstance;
     
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation StdDeviationInstance;
    
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation MaximumInstance;
   
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation MinimumInstance;
  
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation CountInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation PopVarianceInstance;
   
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation PopStdVarianceInstance;
   
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation DistinctCountInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation CorrelationInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation CovarianceInstance;
   
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation WeightedAverageInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation MedianInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation PercentileInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation NthLargestInstance;
  
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation NthSmallestInstance;
  
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation ModeInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation NthMostFrequentInstance;
 
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation PercentageInstance;
  
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryOperation NoSummaryOperationInstance;
   
      /// <summary>
      /// Code returned by GetOperationCode; the name below is returned by GetDisplayName.
      /// </summary>
      private int code;
 
      private string name;

      [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
      [Signature("[Lcom/solrivik/report/SummaryField$b;")]
      private static SummaryField.SummaryOperation[] allValues;

      /// <summary>
      /// str1 and i1 are the enum name and ordinal passed to the base; i2 becomes the code and str2
      /// the display name.
      /// </summary>
      [LineNumberTable(new byte[] {159, 43, 98, 107, 104, 105})]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Private)]
      [Signature("(ILjava/lang/String;)V")]
      private SummaryOperation(string str1, int i1, int i2, string str2)
        : base(str1, i1)
      {
        code = i2;
        name = str2;
        GC.KeepAlive(this);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(367)]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Public | Modifiers.Static)]
      [Signature("()[Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation[] values()
      {
        // A copy is returned, so callers cannot reorder the shared table.
        return (SummaryField.SummaryOperation[]) SummaryField.SummaryOperation.allValues.Clone();
      }

      /// <summary>
      /// Looks up a constant by its exact name; an unknown name throws IllegalArgumentException,
      /// which getSummaryOperation(String) catches.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(367)]
      [ApplicableJavaVersion(15)]
      [Signature("(Ljava/lang/String;)Lcom/solrivik/report/SummaryField$b;")]
      [Modifiers(Modifiers.Public | Modifiers.Static)]
      public static SummaryField.SummaryOperation valueOf(string name)
      {
        return (SummaryField.SummaryOperation) java.lang.Enum.valueOf(ClassLiteral<SummaryField.SummaryOperation>.Value, name);
      }

      [Signature("(Lcom/solrivik/report/SummaryField$b;)Ljava/lang/String;")]
      [LineNumberTable(367)]
      [Modifiers(Modifiers.Static)]
      [ApplicableJavaVersion(15)]
      internal static string GetDisplayName(SummaryField.SummaryOperation sf)
      {
        return sf.name;
      }

      [LineNumberTable(367)]
      [Signature("(Lcom/solrivik/report/SummaryField$b;)I")]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Static)]
      internal static int GetOperationCode(SummaryField.SummaryOperation sf)
      {
        return sf.code;
      }

      [LineNumberTable(new byte[] {159, 50, 66, 119, 119, 119, 119, 119, 119, 119, 119, 119, 121, 121, 121, 121, 121, 121, 121, 121, 121, 121, 121, 121, 249, 43})]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Static)]
      static SummaryOperation()
      {
        // Each constant's ordinal and code are equal, from Sum at 0 to NoSummaryOperation at 20.
        SummaryField.SummaryOperation.SumInstance = new SummaryField.SummaryOperation("Sum", 0, 0, "Sum");
        SummaryField.SummaryOperation.AverageInstance = new SummaryField.SummaryOperation("Average", 1, 1, "Average");
        SummaryField.SummaryOperation.VarianceInstance = new SummaryField.SummaryOperation("Variance", 2, 2, "Variance");
        SummaryField.SummaryOperation.StdDeviationInstance = new SummaryField.SummaryOperation("StdDeviation", 3, 3, "StdDeviation");
        SummaryField.SummaryOperation.MaximumInstance = new SummaryField.SummaryOperation("Maximum", 4, 4, "Maximum");
        SummaryField.SummaryOperation.MinimumInstance = new SummaryField.SummaryOperation("Minimum", 5, 5, "Minimum");
        SummaryField.SummaryOperation.CountInstance = new SummaryField.SummaryOperation("Count", 6, 6, "Count");
        SummaryField.SummaryOperation.PopVarianceInstance = new SummaryField.SummaryOperation("PopVariance", 7, 7, "PopVariance");
        SummaryField.SummaryOperation.PopStdVarianceInstance = new SummaryField.SummaryOperation("PopStdVariance", 8, 8, "PopStdVariance");
        SummaryField.SummaryOperation.DistinctCountInstance = new SummaryField.SummaryOperation("DistinctCount", 9, 9, "DistinctCount");
        SummaryField.SummaryOperation.CorrelationInstance = new SummaryField.SummaryOperation("Correlation", SummaryField.CORRELATION, SummaryField.CORRELATION, "Correlation");
        SummaryField.SummaryOperation.CovarianceInstance = new SummaryField.SummaryOperation("Covariance", SummaryField.COVARIANCE, SummaryField.COVARIANCE, "Covariance");
        SummaryField.SummaryOperation.WeightedAverageInstance = new SummaryField.SummaryOperation("WeightedAverage", SummaryField.WEIGHTED_AVERAGE, SummaryField.WEIGHTED_AVERAGE, "WeightedAverage");
        SummaryField.SummaryOperation.MedianInstance = new SummaryField.SummaryOperation("Median", SummaryField.MEDIAN, SummaryField.MEDIAN, "Median");
        SummaryField.SummaryOperation.PercentileInstance = new SummaryField.SummaryOperation("Percentile", SummaryField.PERCENTILE, SummaryField.PERCENTILE, "Percentile");
        SummaryField.SummaryOperation.NthLargestInstance = new SummaryField.SummaryOperation("NthLargest", SummaryField.NTH_LARGEST, SummaryField.NTH_LARGEST, "NthLargest");
        SummaryField.SummaryOperation.NthSmallestInstance = new SummaryField.SummaryOperation("NthSmallest", SummaryField.NTH_SMALLEST, SummaryField.NTH_SMALLEST, "NthSmallest");
        SummaryField.SummaryOperation.ModeInstance = new SummaryField.SummaryOperation("Mode", SummaryField.MODE, SummaryField.MODE, "Mode");
        SummaryField.SummaryOperation.NthMostFrequentInstance = new SummaryField.SummaryOperation("NthMostFrequent", SummaryField.NTH_MOST_FREQUENT, SummaryField.NTH_MOST_FREQUENT, "NthMostFrequent");
        SummaryField.SummaryOperation.PercentageInstance = new SummaryField.SummaryOperation("Percentage", SummaryField.PERCENTAGE, SummaryField.PERCENTAGE, "Percentage");
        SummaryField.SummaryOperation.NoSummaryOperationInstance = new SummaryField.SummaryOperation("NoSummaryOperation", SummaryField.NO_SUMMARY_OPERATION, SummaryField.NO_SUMMARY_OPERATION, "NoSummaryOperation");
        // The order of allValues must match the ordinals, because values() and getOperationName
        // index into it by code.
        SummaryField.SummaryOperation.allValues = new SummaryField.SummaryOperation[21]
        {
          SummaryField.SummaryOperation.SumInstance,
          SummaryField.SummaryOperation.AverageInstance,
          SummaryField.SummaryOperation.VarianceInstance,
          SummaryField.SummaryOperation.StdDeviationInstance,
          SummaryField.SummaryOperation.MaximumInstance,
          SummaryField.SummaryOperation.MinimumInstance,
          SummaryField.SummaryOperation.CountInstance,
          SummaryField.SummaryOperation.PopVarianceInstance,
          SummaryField.SummaryOperation.PopStdVarianceInstance,
          SummaryField.SummaryOperation.DistinctCountInstance,
          SummaryField.SummaryOperation.CorrelationInstance,
          SummaryField.SummaryOperation.CovarianceInstance,
          SummaryField.SummaryOperation.WeightedAverageInstance,
          SummaryField.SummaryOperation.MedianInstance,
          SummaryField.SummaryOperation.PercentileInstance,
          SummaryField.SummaryOperation.NthLargestInstance,
          SummaryField.SummaryOperation.NthSmallestInstance,
          SummaryField.SummaryOperation.ModeInstance,
          SummaryField.SummaryOperation.NthMostFrequentInstance,
          SummaryField.SummaryOperation.PercentageInstance,
          SummaryField.SummaryOperation.NoSummaryOperationInstance
        };
      }

      /// <summary>
      /// Read-only accessors for the constants, hidden from the Java side; the same pattern repeats
      /// for each operation below.
      /// </summary>
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Sum
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.SumInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Average
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.AverageInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Variance
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.VarianceInstance;
        }
      }

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation StdDeviation
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.StdDeviationInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Maximum
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.MaximumInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Minimum
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.MinimumInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Count
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.CountInstance;
        }
      }

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation PopVariance
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.PopVarianceInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation PopStdVariance
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.PopStdVarianceInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation DistinctCount
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.DistinctCountInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Correlation
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.CorrelationInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Covariance
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.CovarianceInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation WeightedAverage
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.WeightedAverageInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Median
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.MedianInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Percentile
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.PercentileInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation NthLargest
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.NthLargestInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation NthSmallest
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.NthSmallestInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Mode
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.ModeInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation NthMostFrequent
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.NthMostFrequentInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation Percentage
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.PercentageInstance;
        }
      }

       [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$b;")]
      public static SummaryField.SummaryOperation NoSummaryOperation
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryOperation.NoSummaryOperationInstance;
        }
      }

      /// <summary>
      /// Lists the same constants in the same order as allValues.
      /// </summary>
      [Serializable]
      [HideFromJava]
      public enum __Enum
      {
       
        Sum,
      
        Average,
      
        Variance,
       
        StdDeviation,
       
        Maximum,
     
        Minimum,
      
        Count,
      
        PopVariance,
       
        PopStdVariance,
       
        DistinctCount,
       
        Correlation,
       
        Covariance,
       
        WeightedAverage,
       
        Median,
      
        Percentile,
      
        NthLargest,
      
        NthSmallest,
     
        Mode,
       
        NthMostFrequent,
     
        Percentage,
     
        NoSummaryOperation,
      }
    }

    // Translates enum ordinals into the small case numbers used by the switches in ReadAttribute
    // and parseElement. Slots left at 0 send their constants to the default branch.
    [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
    internal class OrdinalMaps : java.lang.Object
    {
     
      [Modifiers(Modifiers.Static)]
      internal static int[] XmlTagOrdinalMap;
     
      [Modifiers(Modifiers.Static)]
      internal static int[] AttributeOrdinalMap;

      [LineNumberTable(new byte[] {158, 51, 130, 255, 160, 238, 159, 189})]
      static OrdinalMaps()
      {
        SummaryField.OrdinalMaps.AttributeOrdinalMap = new int[SummaryField.SummaryAttribute.values().Length];
        try
        {
          // Each assignment is guarded on its own, so if one constant were unavailable only its
          // own slot would stay 0.
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.ExecuteOnDbInstance.ordinal()] = 1;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.GroupNumberInstance.ordinal()] = 2;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.ResetGroupNumberInstance.ordinal()] = 3;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.ShowAsPercentValueInstance.ordinal()] = 4;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.OperationInstance.ordinal()] = 5;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.SummaryNthInstance.ordinal()] = 6;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          SummaryField.OrdinalMaps.AttributeOrdinalMap[SummaryField.SummaryAttribute.SummaryTypeInstance.ordinal()] = 7;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        // Only XMLTag.Reference maps to 1; every other tag goes to ReadAttribute.
        SummaryField.OrdinalMaps.XmlTagOrdinalMap = new int[XMLTag.values().Length];
        try
        {
          SummaryField.OrdinalMaps.XmlTagOrdinalMap[XMLTag.Reference.ordinal()] = 1;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
      }
    }
 
    // Names of the properties a summary writes and reads. WriteContent uses name() as the property
    // key, and ReadAttribute turns the element name back with valueOf. DefaultAttribute is the
    // fallback for names that match none.
    [Serializable]
    [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/SummaryField$a;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class SummaryAttribute : java.lang.Enum
    {
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute DefaultAttributeInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute ExecuteOnDbInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute ResetGroupNumberInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute ShowAsPercentValueInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute GroupNumberInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute OperationInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute SummaryNthInstance;

      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      internal static SummaryField.SummaryAttribute SummaryTypeInstance;
 
      [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
      [Signature("[Lcom/solrivik/report/SummaryField$a;")]
      private static SummaryField.SummaryAttribute[] allValues;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(1366)]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Public | Modifiers.Static)]
      [Signature("(Ljava/lang/String;)Lcom/solrivik/report/SummaryField$a;")]
      public static SummaryField.SummaryAttribute valueOf(string name)
      {
        // Unknown names throw IllegalArgumentException, which ReadAttribute catches to keep
        // DefaultAttribute.
        return (SummaryField.SummaryAttribute) java.lang.Enum.valueOf(ClassLiteral<SummaryField.SummaryAttribute>.Value, name);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(1366)]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Public | Modifiers.Static)]
      [Signature("()[Lcom/solrivik/report/SummaryField$a;")]
      public static SummaryField.SummaryAttribute[] values()
      {
        // Returns a copy, as SummaryOperation.values does, so callers cannot change the shared
        // table.
        return (SummaryField.SummaryAttribute[]) SummaryField.SummaryAttribute.allValues.Clone();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(1366)]
      [Modifiers(Modifiers.Private)]
      [Signature("()V")]
      [ApplicableJavaVersion(15)]
      private SummaryAttribute(string str, int i)
        : base(str, i)
      {
        GC.KeepAlive(this);
      }

      [LineNumberTable(new byte[] {158, 57, 162, 113, 127, 18, 255, 34, 61})]
      [ApplicableJavaVersion(15)]
      [Modifiers(Modifiers.Static)]
      static SummaryAttribute()
      {
        // Ordinals 0 to 7 follow this declaration order, which OrdinalMaps indexes.
        SummaryField.SummaryAttribute.DefaultAttributeInstance = new SummaryField.SummaryAttribute("DefaultAttribute", 0);
        SummaryField.SummaryAttribute.ExecuteOnDbInstance = new SummaryField.SummaryAttribute("ExecuteOnDb", 1);
        SummaryField.SummaryAttribute.ResetGroupNumberInstance = new SummaryField.SummaryAttribute("ResetGroupNumber", 2);
        SummaryField.SummaryAttribute.ShowAsPercentValueInstance = new SummaryField.SummaryAttribute("ShowAsPercentValue", 3);
        SummaryField.SummaryAttribute.GroupNumberInstance = new SummaryField.SummaryAttribute("GroupNumber", 4);
        SummaryField.SummaryAttribute.OperationInstance = new SummaryField.SummaryAttribute("Operation", 5);
        SummaryField.SummaryAttribute.SummaryNthInstance = new SummaryField.SummaryAttribute("SummaryNth", 6);
        SummaryField.SummaryAttribute.SummaryTypeInstance = new SummaryField.SummaryAttribute("SummaryType", 7);
        SummaryField.SummaryAttribute.allValues = new SummaryField.SummaryAttribute[8]
        {
          SummaryField.SummaryAttribute.DefaultAttributeInstance,
          SummaryField.SummaryAttribute.ExecuteOnDbInstance,
          SummaryField.SummaryAttribute.ResetGroupNumberInstance,
          SummaryField.SummaryAttribute.ShowAsPercentValueInstance,
          SummaryField.SummaryAttribute.GroupNumberInstance,
          SummaryField.SummaryAttribute.OperationInstance,
          SummaryField.SummaryAttribute.SummaryNthInstance,
          SummaryField.SummaryAttribute.SummaryTypeInstance
        };
      }

      [HideFromJava]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      public static SummaryField.SummaryAttribute DefaultAttribute
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.DefaultAttributeInstance;
        }
      }

      [HideFromJava]
      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      public static SummaryField.SummaryAttribute ExecuteOnDb
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.ExecuteOnDbInstance;
        }
      }

      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [HideFromJava]
      public static SummaryField.SummaryAttribute ResetGroupNumber
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.ResetGroupNumberInstance;
        }
      }

      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [HideFromJava]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      public static SummaryField.SummaryAttribute ShowAsPercentValue
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.ShowAsPercentValueInstance;
        }
      }

      [HideFromJava]
      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      public static SummaryField.SummaryAttribute GroupNumber
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.GroupNumberInstance;
        }
      }

      [HideFromJava]
      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      public static SummaryField.SummaryAttribute Operation
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.OperationInstance;
        }
      }

      [HideFromJava]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      public static SummaryField.SummaryAttribute SummaryNth
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.SummaryNthInstance;
        }
      }

      [Signature("Lcom/solrivik/report/SummaryField$a;")]
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
      [HideFromJava]
      public static SummaryField.SummaryAttribute SummaryType
      {
        [HideFromJava] get
        {
          return SummaryField.SummaryAttribute.SummaryTypeInstance;
        }
      }

      /// <summary>
      /// Lists the same constants in the same order as allValues.
      /// </summary>
      [Serializable]
      [HideFromJava]
      public enum __Enum
      { 
        DefaultAttribute,
      
        ExecuteOnDb,
      
        ResetGroupNumber,
    
        ShowAsPercentValue,
      
        GroupNumber,
   
        Operation,
     
        SummaryNth,

        SummaryType,
      }
    }
  }
}
