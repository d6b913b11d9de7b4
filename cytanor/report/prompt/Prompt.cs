/*
 * Holds one report prompt's definition in plain fields behind Java-style get and set pairs. Each
 * setter stores its argument unchanged and each getter returns the stored field, with no checks or
 * links between fields. The public constructor gives subreportName, editMask and descs non-null
 * starting values and marks the prompt editable; the other strings and defaultValues start null,
 * the ints 0 and the other flags false. .NET serialization goes through GetObjectData and the
 * protected serialization constructor, which both hand off to IKVM's helpers, and an implicit
 * conversion lets a Prompt be passed where java.io.Serializable is expected.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.annotations;
using IKVM.Attributes;

#pragma warning disable 1718

namespace cytanor.report.prompt
{
	/// <summary>
	/// Serializable prompt definition: name, texts, value type, default values with descriptions,
	/// limits and the discrete, range and multi-value flags. Setters store arrays as given, without
	/// copying.
	/// </summary>
	[JsonData]
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public class Prompt : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		
		// Flag bits, kept separate from the boolean fields below; this class never combines them
		// with valueType itself.
		public const int RANGE = 128;
		
		// RANGE and ARRAY are different powers of two, so they can share one int without clashing:
		// 128 | 256 gives 384, and 384 & ARRAY gives 256, which is nonzero.
		public const int ARRAY = 256;
		
		private string name;
		
		private string displayName;
		
		private string subreportName;
		
		private string promptText;
		
		private string value;
		
		private string[] defaultValues;
		
		// Stored exactly as given, with no range check, so any int is kept, including one that
		// already has RANGE or ARRAY bits set.
		private int valueType;
		
		// Kept apart from valueType: setting one never changes the other.
		private int valueTypeNewProt;
		
		// Backs isEditable/setEditable, and is true after construction, so a new prompt counts as
		// editable.
		private bool djb;
		
		// A plain flag; nothing here checks it against the contents of descs.
		private bool onlyDescs;
		
		private string editMask;
		
		// minValue and maxValue are strings and are never compared, so a minimum above the maximum
		// is accepted; both stay null until set.
		private string minValue;
		
		private string maxValue;
		
		// No length check ties this array to defaultValues; the two are stored and returned
		// separately.
		private string[] descs;
		
		// discrete, range and multi are independent: any combination, including all true or all
		// false, is accepted.
		private bool discrete;
		
		private bool range;
		
		private bool multi;
		
		private bool notUsed;
		
		// Not derived from value; setValue leaves it alone, so callers have to call setIsValueSet
		// themselves.
		private bool valueSet;
		
		private bool informixPrompt;
		
		private string cascadingParent;
		
		[LineNumberTable(new byte[] { 
			159, 139, 162, 233, 74, 236, 82, 200, 
			236, 70 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Prompt()
		{
			// Starts as an empty string rather than null, so a prompt not tied to a subreport
			// reads as "".
			this.subreportName = "";
			this.djb = true;
			// Starts empty rather than null; setEditMask can still store null.
			this.editMask = "";
			// Starts as an empty array so getDescs never returns null until setDescs is given
			// null.
			this.descs = new string[0];
		}
		
		[LineNumberTable(235)]
		public virtual string[] getDescs()
		{
			// Returns the stored array itself, so changes by the caller reach this prompt.
			return this.descs;
		}
		
		[LineNumberTable(75)]
		public virtual string getPromptText()
		{
			return this.promptText;
		}
		
		[LineNumberTable(new byte[] { 159, 61, 162, 104 })]
		public virtual void setCascadingParent(string cascadingParent)
		{
			this.cascadingParent = cascadingParent;
		}
		
		[LineNumberTable(new byte[] { 159, 114, 162, 104 })]
		public virtual void setDefaultValues(string[] defaultValues)
		{
			this.defaultValues = defaultValues;
		}
		
		[LineNumberTable(new byte[] { 159, 82, 162, 104 })]
		public virtual void setDescs(string[] descs)
		{
			// Passing null replaces the empty array from the constructor, and getDescs then
			// returns null.
			this.descs = descs;
		}
		
		[LineNumberTable(new byte[] { 159, 78, 161, 67, 104 })]
		public virtual void setDiscrete(bool discrete)
		{
			// The round trip through an int leaves the value unchanged: true gives 1, and 1 != 0
			// is true again.
			int num = discrete ? 1 : 0;
			this.discrete = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 58, 162, 104 })]
		public virtual void setDisplayName(string displayName)
		{
			this.displayName = displayName;
		}
		
		[LineNumberTable(new byte[] { 159, 94, 162, 104 })]
		public virtual void setEditMask(string editMask)
		{
			this.editMask = editMask;
		}
		
		[LineNumberTable(new byte[] { 159, 102, 161, 67, 104 })]
		public virtual void setEditable(bool isEditable)
		{
			int num = isEditable ? 1 : 0;
			this.djb = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 62, 161, 67, 104 })]
		public virtual void setInformixPrompt(bool informixPrompt)
		{
			int num = informixPrompt ? 1 : 0;
			this.informixPrompt = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 46, 161, 67, 104 })]
		public virtual void setIsValueSet(bool valueSet)
		{
			int num = valueSet ? 1 : 0;
			this.valueSet = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 86, 162, 104 })]
		public virtual void setMaxValue(string maxValue)
		{
			this.maxValue = maxValue;
		}
		
		[LineNumberTable(new byte[] { 159, 90, 162, 104 })]
		public virtual void setMinValue(string minValue)
		{
			this.minValue = minValue;
		}
		
		[LineNumberTable(new byte[] { 159, 70, 161, 67, 104 })]
		public virtual void setMulti(bool multi)
		{
			int num = multi ? 1 : 0;
			this.multi = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 54, 162, 104 })]
		public virtual void setName(string name)
		{
			this.name = name;
		}
		
		[LineNumberTable(new byte[] { 159, 66, 161, 67, 104 })]
		public virtual void setNotUsed(bool notUsed)
		{
			int num = notUsed ? 1 : 0;
			this.notUsed = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 98, 161, 67, 104 })]
		public virtual void setOnlyDescs(bool onlyDescs)
		{
			int num = onlyDescs ? 1 : 0;
			this.onlyDescs = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 122, 162, 104 })]
		public virtual void setPromptText(string promptText)
		{
			this.promptText = promptText;
		}
		
		[LineNumberTable(new byte[] { 159, 74, 161, 67, 104 })]
		public virtual void setRange(bool range)
		{
			int num = range ? 1 : 0;
			this.range = (num != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 50, 162, 104 })]
		public virtual void setSubreportName(string subreportName)
		{
			// Passing null here replaces the "" default, so getSubreportName can then return null.
			this.subreportName = subreportName;
		}
		
		[LineNumberTable(new byte[] { 159, 118, 162, 104 })]
		public virtual void setValue(string value)
		{
			// Does not update valueSet.
			this.value = value;
		}
		
		[LineNumberTable(new byte[] { 159, 110, 162, 104 })]
		public virtual void setValueType(int valueType)
		{
			// No validation; the int is kept as passed.
			this.valueType = valueType;
		}
		
		[LineNumberTable(new byte[] { 159, 106, 162, 104 })]
		public virtual void setValueTypeNewProt(int valueTypeNewProt)
		{
			this.valueTypeNewProt = valueTypeNewProt;
		}
		
		[LineNumberTable(91)]
		public virtual string getValue()
		{
			return this.value;
		}
		
		[LineNumberTable(107)]
		public virtual string[] getDefaultValues()
		{
			// May be null when setDefaultValues was never called, unlike getDescs.
			return this.defaultValues;
		}
		
		[LineNumberTable(123)]
		public virtual int getValueType()
		{
			return this.valueType;
		}
		
		[LineNumberTable(139)]
		public virtual int getValueTypeNewProt()
		{
			return this.valueTypeNewProt;
		}
		
		[LineNumberTable(155)]
		public virtual bool isEditable()
		{
			// Defaults to true; see the constructor.
			return this.djb;
		}
		
		[LineNumberTable(171)]
		public virtual bool isOnlyDescs()
		{
			return this.onlyDescs;
		}
		
		[LineNumberTable(187)]
		public virtual string getEditMask()
		{
			return this.editMask;
		}
		
		[LineNumberTable(203)]
		public virtual string getMinValue()
		{
			return this.minValue;
		}
		
		[LineNumberTable(219)]
		public virtual string getMaxValue()
		{
			return this.maxValue;
		}
		
		[LineNumberTable(251)]
		public virtual bool isDiscrete()
		{
			return this.discrete;
		}
		
		[LineNumberTable(267)]
		public virtual bool isRange()
		{
			return this.range;
		}
		
		[LineNumberTable(283)]
		public virtual bool isMulti()
		{
			return this.multi;
		}
		
		[LineNumberTable(299)]
		public virtual bool isNotUsed()
		{
			return this.notUsed;
		}
		
		[LineNumberTable(315)]
		public virtual bool isInformixPrompt()
		{
			return this.informixPrompt;
		}
		
		[LineNumberTable(331)]
		public virtual string getCascadingParent()
		{
			return this.cascadingParent;
		}
		
		[LineNumberTable(347)]
		public virtual string getDisplayName()
		{
			return this.displayName;
		}
		
		[LineNumberTable(363)]
		public virtual string getName()
		{
			return this.name;
		}
		
		[LineNumberTable(379)]
		public virtual string getSubreportName()
		{
			return this.subreportName;
		}
		
		[LineNumberTable(395)]
		public virtual bool isValueSet()
		{
			return this.valueSet;
		}
		
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(Prompt prompt)
		{
			// Casts through the IKVM interface type so that Java-side code expecting
			// java.io.Serializable can take a Prompt directly.
			return global::java.io.Serializable.Cast(prompt);
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// .NET serialization goes through the IKVM bridge, which writes the fields the Java
			// way; the constructor below reads them back in the same way.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}
		[SecurityCritical]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The explicit interface method only forwards to the protected virtual one, so an
			// override in a subclass is the one .NET formatters reach.
			GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected Prompt(SerializationInfo info, StreamingContext context)
		{
			// The public constructor does not run on this path, so its defaults (editable true,
			// empty descs, empty subreportName and editMask) apply only if the serialized data
			// carries them; every field comes from readObject.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
