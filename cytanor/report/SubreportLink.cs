/*
 * Links a field of the main report (MainField) to a prompt field in the subreport
 * (SubreportPrompt), and optionally to a subreport field (SubField). Loading from XML, through
 * parseElement or ApplyAttribute, only records pending values: a prompt linkId, a field index or
 * ref name, and a field-list type. getPromptField and getSubField resolve these against the
 * subreport engine's report model on first access. The Set...Pending methods clear the resolved
 * field so that the next getter resolves it again. The public setters keep reference-holder
 * registrations and the prompt's subreportLinkCount in step with the current ends, and WriteXml
 * writes the resolved ends back as XML.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using org.xml.sax;
using System.Runtime.CompilerServices;

#nullable disable
namespace cytanor.report
{
	/// <summary>
	/// ReferenceHolder is served by delegating to a ReferenceTracker owned by this link. NodeParser
	/// is served as an element-driven parser, since isDOMParser returns false.
	/// </summary>
	[Implements(new string[] { "cytanor.report.ReferenceHolder", "cytanor.report.parser.NodeParser", "java.io.Serializable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class SubreportLink : Object, ReferenceHolder, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface
	{
		// The owning subreport supplies the sub engine, the main report and the SubreportLinks
		// array that indexOf searches.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Subreport subreport;

		// Null until it is set directly or resolved from pendingPromptIndex by getPromptField.
		internal PromptField SubreportPrompt;

		// Resolved lazily by getSubField from the pending index or ref name plus pendingFieldType.
		internal Field SubField;

		internal Field MainField;

		// A prompt linkId, not an array position. It is null when nothing is pending and is
		// cleared by setPromptField.
		private Integer pendingPromptIndex;

		// Set from XML with a major version below 6. It is read either as a PlacementIndex or as
		// an array position.
		private Integer pendingFieldIndex;

		// Set from XML version 6 or later. When it is present, getSubField uses it instead of
		// pendingFieldIndex.
		private string pendingFieldRefName;

		// Selects which field list of the sub model getSubField searches. A value of -1 means no
		// type is pending.
		private int pendingFieldType;

		private ReferenceTracker referenceTracker;

		public const string SUBFIELD_SYMBOL = "subreportField";

		// Attribute code handled by ApplyAttribute. It is stored as a pending index or ref name
		// depending on the XML version.
		public const int SUBFIELD = 4127;

		public const string SUBFIELD_TYPE_SYMBOL = "subreportFieldType";

		public const int SUBFIELD_TYPE = 41271;

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 136, 113, 114, 104, 146, 127, 22,
			189, 105, 232, 69, 200, 127, 3, 136, 99, 159,
			17, 124, 134, 119, 131, 119, 131, 119, 131, 119,
			227, 69, 227, 71, 137, 104, 118, 10, 231, 69,
			104, 104, 104, 168, 127, 18, 114, 104, 146, 110,
			106, 110, 107, 227, 61, 233, 71, 105, 139, 104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual Field getSubField()
		{
			// The prompt is resolved first so that the null check below sees a prompt that may
			// still have been pending.
			getPromptField();
			object[] array;
			// A link without both ends is invalid. It removes itself from the subreport's link
			// list before throwing, so the broken link does not stay in the list.
			if (MainField == null || SubreportPrompt == null)
			{
				subreport.removeSubreportLink(indexOf());
				array = new object[0];
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fnk, array);
			}
			if (!String.instancehelper_startsWith(SubreportPrompt.name, "Pm-") || !String.instancehelper_endsWith(SubreportPrompt.name, MainField.getName()))
			{
				if (!MainField.Definition.getEngine().getReportProperties().isCCFormat() || SubField != null)
				{
					return SubField;
				}
			}
			// Returns without resolving when a field is already resolved, when no index or ref
			// name is pending, or when no type is pending.
			if (SubField != null || (pendingFieldIndex == null && pendingFieldRefName == null) || pendingFieldType < 0)
			{
				return SubField;
			}
			Field[] array2;
			// Any type code outside these five returns null and leaves the pending state
			// untouched.
			switch (pendingFieldType)
			{
			case 14:
				array2 = subreport.getEngine().ReportModel.GetRecordList().ToArray();
				break;
			case 13:
				array2 = subreport.getEngine().ReportModel.formulaFields;
				break;
			case 12:
				array2 = subreport.getEngine().ReportModel.groupFields;
				break;
			case 11:
				array2 = subreport.getEngine().ReportModel.summaryFields;
				break;
			case 17:
				array2 = subreport.getEngine().ReportModel.sqlFields;
				break;
			default:
				return null;
			}
			// The loop does not break, so the last field with a matching ref name wins. The
			// pending state is cleared even when nothing matched, so later calls return null
			// without searching again.
			if (pendingFieldRefName != null)
			{
				for (int i = 0; i < array2.Length; i++)
				{
					if (String.instancehelper_equals(array2[i].getRefName(), pendingFieldRefName))
					{
						SubField = array2[i];
					}
				}
				pendingFieldIndex = null;
				pendingFieldType = -1;
				pendingFieldRefName = null;
				return SubField;
			}
			// An index is accepted if it is non-negative and either equals some field's
			// PlacementIndex or lies within the array. For example, with 3 fields, index 5 passes
			// only if some field has PlacementIndex 5; otherwise the link removes itself and
			// throws.
			if (pendingFieldIndex.intValue() < 0 || (!ContainsPlacementIndex(array2, pendingFieldIndex.intValue()) && pendingFieldIndex.intValue() >= array2.Length))
			{
				subreport.removeSubreportLink(indexOf());
				array = new object[0];
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fnk, array);
			}
			int num = pendingFieldIndex.intValue();
			// A matching PlacementIndex takes priority over the array position. For example, with
			// placements 2, 0, 1 and index 1, the third element is chosen, not array2[1].
			for (int j = 0; j < array2.Length; j++)
			{
				if (array2[j].PlacementIndex == num)
				{
					SubField = array2[j];
					break;
				}
			}
			if (SubField == null)
			{
				// This fallback is reached only when no PlacementIndex matched, and the check
				// above then guarantees that num is within bounds.
				SubField = array2[num];
			}
			pendingFieldIndex = null;
			pendingFieldType = -1;
			return SubField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 51, 98, 113, 159, 8
		})]
		public virtual PromptField getPromptField()
		{
			// If no prompt carries this linkId, SubreportPrompt stays null and the index stays
			// pending, so every call searches again.
			if (SubreportPrompt == null && pendingPromptIndex != null)
			{
				SetPromptFieldByIndex(pendingPromptIndex.intValue(), subreport.getEngine().ReportModel.GetPromptFields());
			}
			return SubreportPrompt;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 233, 56, 136, 136, 136, 232, 161,
			217, 237, 158, 42, 104
		})]
		internal SubreportLink(Subreport subrep) : base()
		{
			pendingPromptIndex = null;
			pendingFieldIndex = null;
			pendingFieldRefName = null;
			// -1 marks that no field type is pending. The other pending values start as null.
			pendingFieldType = -1;
			referenceTracker = new ReferenceTracker(this);
			subreport = subrep;
		}

		[LineNumberTable(new byte[]
		{
			159, 69, 162, 104, 104
		})]
		internal virtual void SetPendingFieldIndex(Integer i)
		{
			pendingFieldIndex = i;
			// Clearing SubField makes the next getSubField resolve again using the new index.
			SubField = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 66, 98, 104, 104
		})]
		internal virtual void SetPendingFieldType(int i)
		{
			pendingFieldType = i;
			SubField = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 58, 98, 109, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetPendingPromptIndex(int i)
		{
			pendingPromptIndex = new Integer(i);
			// Clearing the prompt makes the next getPromptField look up this linkId.
			SubreportPrompt = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 112, 65, 67, 141, 104, 102, 140, 144, 106,
			209, 105, 205, 136, 108, 147, 109
		})]
		public virtual PromptField setMainField(Field field, bool generatePrompt)
		{
			// Fields of type 12 go through IndexOfField. Other types must be found in the main
			// report by name and type as this same instance, except type 10. Otherwise the call
			// throws before any state changes.
			int num = (generatePrompt ? 1 : 0);
			ReportRendererBase renderer = getMainEngine().ReportModel;
			int type = field.getType();
			if (type == 12)
			{
				renderer.IndexOfField(true, field);
			}
			else
			{
				Field field2 = Fields.FindFieldByTypeAndIndex(field.getName(), type, -1, renderer);
				if (field2 != field && type != 10)
				{
					throw new IllegalArgumentException("The parameter field doesnt exist in main report!");
				}
			}
			if (MainField != null)
			{
				// This link's registration is moved from the old main field to the new one.
				MainField.removeReferenceHolder(this);
			}
			MainField = field;
			// A prompt is created only on request and only when none exists. parseElement passes
			// false because the prompt arrives in its own element.
			if (num != 0 && SubreportPrompt == null)
			{
				setPromptField(CreatePromptField(MainField));
			}
			MainField.addReferenceHolder(this);
			return SubreportPrompt;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 19, 130, 191, 13, 191, 5, 6, 98, 136,
			166, 106, 143, 223, 0, 3, 98, 136, 163, 191,
			7, 3, 99, 169
		})]
		internal virtual void ApplyAttribute(int i, string str, ReportParser parser)
		{
			// Each attribute code updates one pending value. A parse failure is recorded with
			// parser.AddError instead of aborting, and the pending value is left unchanged.
			if (i == 214)
			{
				try
				{
					SetPendingPromptIndex(Integer.parseInt(str));
				}
				catch (System.Exception x)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					parser.AddError(ex);
				}
			}
			else if (i == SUBFIELD)
			{
				try
				{
					// XML before major version 6 stores the sub field as a numeric index; later
					// versions store its ref name.
					if (parser.MajorXmlVersion < 6)
					{
						SetPendingFieldIndex(new Integer(str));
					}
					else
					{
						SetPendingFieldRefName(str);
					}
				}
				catch (System.Exception x)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					parser.AddError(ex);
				}
			}
			else if (i == SUBFIELD_TYPE)
			{
				try
				{
					SetPendingFieldType(Integer.parseInt(str));
				}
				catch (System.Exception x)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					parser.AddError(ex);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 27, 98, 104, 102, 135, 127, 22, 105, 147,
			131, 110, 223, 10, 3, 99, 136, 120, 137, 125,
			223, 3, 106, 168, 159, 32
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// i is the nesting depth; properties are written one level deeper than the
			// SubreportLink tags.
			string indent = BaseUtils.getIndent(i);
			i++;
			// Properties are collected here first and printed only when at least one was appended.
			StringBuilder stringBuilder = new StringBuilder();
			pw.print(new StringBuilder().append(indent).append("<").append("SubreportLink").append(">\n").toString());
			if (MainField != null)
			{
				XmlHelper.AppendProperty(stringBuilder, i, MainField, "id");
			}
			// The Id falls back to 0 when the prompt has no linkId. It also falls back to 0 when
			// getPromptField or the dereference throws, in which case the exception is printed.
			int num = 0;
			try
			{
				if (getPromptField().linkId != null)
				{
					num = (getPromptField().linkId).intValue();
				}
			}
			catch (System.Exception x)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(ex);
			}
			XmlHelper.AppendProperty(stringBuilder, i, SubreportLinkTag.Id.name(), XmlHelper.IntToString(num));
			// The sub field is written as a ref name and type, which parseElement reads back as
			// pending values. A field still pending and unresolved is not written.
			if (SubField != null)
			{
				XmlHelper.AppendProperty(stringBuilder, i, SubreportLinkTag.SubreportField.name(), SubField.getRefName());
				XmlHelper.AppendProperty(stringBuilder, i, SubreportLinkTag.SubreportFieldType.name(), XmlHelper.IntToString(SubField.type));
			}
			if ((stringBuilder).length() > 0)
			{
				pw.print(stringBuilder);
			}
			pw.print(new StringBuilder().append(indent).append("<").append("/").append("SubreportLink").append(">\n").toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 250, 130, 110
		})]
		public void resetReferences()
		{
			referenceTracker.resetReferences();
		}

		[LineNumberTable(new byte[]
		{
			159, 63, 162, 105, 109, 116, 184, 104, 136, 100,
			115, 104, 175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPromptField(PromptField p)
		{
			// The old prompt is released: the link unregisters, decrements its link count and
			// requests a refresh in the sub model.
			if (SubreportPrompt != null)
			{
				// Called from setMainField with CreatePromptField's result, the old and new prompt
				// are the same object. In that case the count goes 1→0 here and 0→1 below, so the
				// net effect is a single link.
				SubreportPrompt.removeReferenceHolder(this);
				SubreportPrompt.subreportLinkCount--;
				Fields.NotifyRefreshSafely(getSubEngine().ReportModel, SubreportPrompt, 2);
			}
			SubreportPrompt = p;
			// Clearing the pending index stops getPromptField from replacing an explicitly set
			// prompt.
			pendingPromptIndex = null;
			if (p != null)
			{
				Fields.NotifyRefreshSafely(getSubEngine().ReportModel, p, 2);
				p.addReferenceHolder(this);
				p.subreportLinkCount++;
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 248, 130, 105, 173, 104, 105, 141, 104, 105,
			223, 5, 3, 98, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setReferences()
		{
			// Re-registers this link on each resolved end. Resolving the sub field can throw and
			// even remove the link from its subreport.
			if (MainField != null)
			{
				MainField.addReferenceHolder(this);
			}
			// If getSubField throws, the prompt registration below is skipped and the exception is
			// only printed.
			try
			{
				getSubField();
				if (SubField != null)
				{
					SubField.addReferenceHolder(this);
				}
				getPromptField();
				if (SubreportPrompt != null)
				{
					SubreportPrompt.addReferenceHolder(this);
				}
			}
			catch (System.Exception x)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 98, 105, 120, 141, 104, 104, 104, 105,
			120, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSubField(Field field)
		{
			// Mirrors setPromptField for the sub field: the old field is unregistered and
			// refreshed before the new one is registered.
			if (SubField != null)
			{
				Fields.NotifyRefreshSafely(getSubEngine().ReportModel, SubField, 2);
				SubField.removeReferenceHolder(this);
			}
			SubField = field;
			pendingFieldIndex = null;
			// pendingFieldRefName is not cleared here. With the type reset to -1, however,
			// getSubField will not resolve that ref name again.
			pendingFieldType = -1;
			if (SubField != null)
			{
				Fields.NotifyRefreshSafely(getSubEngine().ReportModel, SubField, 2);
				SubField.addReferenceHolder(this);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 66, 104, 107, 131, 113, 131, 106, 227,
			56, 231, 74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetPromptFieldByIndex(int i, PromptField[] pfarr)
		{
			// Prompts are matched by linkId, not by position. Prompts with no linkId are skipped,
			// the first match wins, and no match leaves the state unchanged.
			for (int j = 0; j < pfarr.Length; j++)
			{
				if (pfarr[j].linkId == null || (pfarr[j].linkId).intValue() != i)
				{
					continue;
				}
				setPromptField(pfarr[j]);
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 66, 104, 104
		})]
		internal virtual void SetPendingFieldRefName(string str)
		{
			pendingFieldRefName = str;
			SubField = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 71, 98, 104, 108, 3, 231, 69
		})]
		private static bool ContainsPlacementIndex(Field[] farr, int i)
		{
			// Used by getSubField to accept an index that is out of array bounds but names an
			// existing PlacementIndex.
			for (int j = 0; j < farr.Length; j++)
			{
				if (farr[j].PlacementIndex == i)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(81)]
		public virtual Engine getMainEngine()
		{
			return subreport.MainReport.getEngine();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 162, 127, 8, 98, 103
		})]
		public virtual Engine getSubEngine()
		{
			// A failure to obtain the engine is printed and null is returned instead of an
			// exception.
			try
			{
				return subreport.getEngine();
			}
			catch (System.Exception x)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 31, 130, 114, 113, 3, 231, 69
		})]
		public virtual int indexOf()
		{
			// Compares by reference. It returns -1 when the link is not in the array, and
			// getSubField passes that value straight to removeSubreportLink.
			for (int i = 0; i < subreport.SubreportLinks.Length; i++)
			{
				if (subreport.SubreportLinks[i] == this)
				{
					return i;
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 49, 98, 114, 104, 105, 146, 127, 2, 111,
			151, 150, 108, 104, 114, 114, 114, 114, 114, 118,
			107, 106, 107, 107, 170, 152, 114, 114, 119, 146,
			116
		})]
		internal virtual PromptField CreatePromptField(Field f)
		{
			// Builds a prompt named "Pm-" plus the field name in the subreport. For example, field
			// "Region" gives "Pm-Region". An existing prompt with that name is reused rather than
			// duplicated.
			ReportRendererBase renderer = subreport.getEngine().ReportModel;
			Fields fields = renderer.getFields();
			if (SubreportPrompt != null)
			{
				// Any prompt this link already holds is removed from the sub model's prompt list
				// first.
				fields.removePromptField(SubreportPrompt.indexOf());
			}
			string text = new StringBuilder().append("Pm-").append(f.getName()).toString();
			if (!Fields.ContainsFieldName(renderer.GetPromptFields(), text))
			{
				// The new prompt takes the source field's value type as its own.
				SubreportPrompt = fields.addPromptField(text, text, f.valueType);
			}
			else
			{
				SubreportPrompt = (PromptField)renderer.FindField(false, 16, text);
			}
			// When the main field is itself a prompt, its settings are copied. Min and max range
			// values are copied only when ranges are used and the value type is one of the six
			// listed codes.
			if (f is PromptField)
			{
				PromptField promptField = (PromptField)f;
				SubreportPrompt.setAllowMultipleValues(promptField.getAllowMultipleValues());
				SubreportPrompt.setDefaultValues(promptField.getDefaultValues());
				SubreportPrompt.setDescriptionOnly(promptField.isDescriptionOnly());
				SubreportPrompt.setDiscreteOrRangeType(promptField.getDiscreteOrRangeType());
				SubreportPrompt.setEditable(promptField.isEditable());
				if (promptField.getUseRange() && (promptField.getValueType() == 6 || promptField.getValueType() == 10 || promptField.getValueType() == 7 || promptField.getValueType() == 11 || promptField.getValueType() == 9 || promptField.getValueType() == 15))
				{
					SubreportPrompt.setMinMaxRangeValues(promptField.getMinRangeValue(), promptField.getMaxRangeValue());
				}
				SubreportPrompt.setPasswordField(promptField.isPasswordField());
				SubreportPrompt.setPromptText(promptField.getPromptText());
				SubreportPrompt.setPromptValueDescriptions(promptField.getPromptValueDescriptions());
				SubreportPrompt.setUseRange(promptField.getUseRange());
			}
			// The link count goes up once here, independent of setPromptField's own bookkeeping.
			SubreportPrompt.subreportLinkCount++;
			return SubreportPrompt;
		}

		[LineNumberTable(104)]
		public virtual Field getMainField()
		{
			return MainField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 103, 130, 106
		})]
		public virtual void setMainField(Field field)
		{
			// The single-argument form always generates a prompt if none exists.
			setMainField(field, generatePrompt: true);
		}

		[LineNumberTable(new byte[]
		{
			159, 38, 162, 105, 131, 104, 111, 131, 111, 131,
			111, 131, 111, 131
		})]
		public override bool equals(object obj)
		{
			// Equality uses reference identity of the owning subreport and the three resolved
			// ends. Pending values are not compared, so two links that are both unresolved compare
			// equal if they share a subreport and a main field.
			if (!(obj is SubreportLink subreportLink))
			{
				return false;
			}
			if (subreport != subreportLink.subreport)
			{
				return false;
			}
			if (MainField != subreportLink.MainField)
			{
				return false;
			}
			if (SubField != subreportLink.SubField)
			{
				return false;
			}
			if (SubreportPrompt != subreportLink.SubreportPrompt)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 10, 98, 104, 105, 223, 7, 3, 98, 135
		})]
		internal virtual void ChangeAliases(string str1, string str2, Datasource d)
		{
			try
			{
				// The sub field is resolved first so that a link still pending also has its
				// aliases changed. Any failure is printed, not thrown.
				getSubField();
				if (SubField != null)
				{
					SubField.changeAllAliases(str1, str2, d);
				}
			}
			catch (System.Exception x)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 5, 162, 143
		})]
		public void addReferencedObject(ReferencedObject reference)
		{
			// All ReferenceHolder members delegate to the tracker created in the constructor.
			referenceTracker.addReferencedObject(reference);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 2, 98, 143
		})]
		public void removeReferencedObject(ReferencedObject reference)
		{
			referenceTracker.removeReferencedObject(reference);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(571)]
		public int getRealReferencedObjectCount()
		{
			return referenceTracker.getRealReferencedObjectCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(578)]
		public int getReferencedObjectCount()
		{
			return referenceTracker.getReferencedObjectCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(586)]
		public ReferencedObject[] getReferencedObjects()
		{
			return referenceTracker.getReferencedObjects();
		}

		[LineNumberTable(657)]
		public virtual bool isDOMParser()
		{
			// This parser is driven element by element, so parseDOM has nothing to do.
			return false;
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(669)]
		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[LineNumberTable(new byte[]
		{
			158, 229, 162, 104, 159, 10, 141, 111, 145, 109,
			110, 121, 109, 112, 116, 223, 0, 6, 99, 220,
			110, 105, 131, 120, 105, 131, 120, 105, 195
		})]
		public virtual cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// The tag name is mapped through TagSwitchMap. An unregistered name becomes Unknown,
			// maps to 0 and matches no case. Null is returned for every tag.
			SubreportLinkTag linkTag = SubreportLinkTag.ParseTag(tag);
			switch (TagSwitchMap.CaseIndexByTag[linkTag.ordinal()])
			{
			case 1:
				try
				{
					string value = atts.getValue("value");
					// The first and last characters are stripped when the value starts with a
					// brace. For example, "{Pm-Region}" becomes "Pm-Region".
					if (value != null && String.instancehelper_charAt(value, 0) == '{')
					{
						value = String.instancehelper_substring(value, 1, String.instancehelper_length(value) - 1);
					}
					string value2 = atts.getValue("name");
					// "SubreportParam" looks up the prompt by name in the sub model. "id" parses
					// the main field from the attributes without generating a prompt.
					if (String.instancehelper_equals("SubreportParam", value2))
					{
						Field field = subreport.getEngine().ReportModel.FindField(false, value);
						setPromptField((PromptField)field);
					}
					else if (String.instancehelper_equals("id", value2))
					{
						Field field2 = Fields.ParseFieldElement(atts, subreport.Renderer);
						setMainField(field2, generatePrompt: false);
					}
				}
				catch (ReportException ex)
				{
					// A ReportException becomes a FatalParserException that keeps the tag, the
					// attributes, the message and the error code.
					string text = tag;
					Attributes attributes = atts;
					string message = Throwable.instancehelper_getMessage(ex);
					int errorCode = ex.getErrorCode();
					throw new cytanor.report.parser.FatalParserException(text, attributes, message, errorCode);
				}
				break;
			case 2:
			{
				string value3 = atts.getValue("value");
				SetPendingFieldRefName(value3);
				break;
			}
			case 3:
			{
				// A non-numeric value throws here, unlike in ApplyAttribute, where parse errors
				// are recorded and skipped.
				int num2 = Integer.valueOf(atts.getValue("value")).intValue();
				SetPendingFieldType(num2);
				break;
			}
			case 4:
			{
				int num = Integer.valueOf(atts.getValue("value")).intValue();
				SetPendingPromptIndex(num);
				break;
			}
			}
			return null;
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(725)]
		public virtual void parseEndElement(cytanor.report.parser.XMLTag group, string tag, Map parserMap)
		{
		}

		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(737)]
		public virtual void parseText(string text, Map parserMap)
		{
		}

		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		internal class TagSwitchMap : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] CaseIndexByTag;

			[LineNumberTable(680)]
			static TagSwitchMap()
			{
				// Maps each enum ordinal to a case number in parseElement's switch. Unknown keeps
				// the default 0, so it matches no case.
				CaseIndexByTag = new int[SubreportLinkTag.values().Length];
				try
				{
					CaseIndexByTag[SubreportLinkTag.Reference.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					CaseIndexByTag[SubreportLinkTag.SubreportField.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					CaseIndexByTag[SubreportLinkTag.SubreportFieldType.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					CaseIndexByTag[SubreportLinkTag.Id.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}

		[System.Serializable]
		[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/SubreportLink$a;>;")]
		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal sealed class SubreportLinkTag : Enum
		{
			/// <summary>
			/// Names the child elements of SubreportLink. The names of Id, SubreportField and
			/// SubreportFieldType are also used by WriteXml, so written output parses back to the
			/// same tags.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SubreportLinkTag Reference;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SubreportLinkTag Id;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SubreportLinkTag SubreportField;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SubreportLinkTag SubreportFieldType;

			/// <summary>
			/// Returned by Lookup for any name not in tagsByName. The name "Unknown" is itself not
			/// registered.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SubreportLinkTag Unknown;

			[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/SubreportLink$a;>;")]
			private static HashMap tagsByName;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static SubreportLinkTag[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(623)]
			public static SubreportLinkTag[] values()
			{
				// Returns a clone so that callers cannot change allValues.
				return (SubreportLinkTag[])allValues.Clone();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(623)]
			internal static SubreportLinkTag ParseTag(string str)
			{
				return Lookup(str);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			[LineNumberTable(623)]
			private SubreportLinkTag(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 239, 162, 114, 100, 135
			})]
			private static SubreportLinkTag Lookup(string str)
			{
				// Unlike valueOf, an unregistered name does not throw here; it yields Unknown.
				SubreportLinkTag tag = (SubreportLinkTag)tagsByName.get(str);
				if (tag == null)
				{
					tag = Unknown;
				}
				return tag;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(623)]
			public static SubreportLinkTag valueOf(string name)
			{
				// Enum.valueOf throws IllegalArgumentException for names that are not constants,
				// so the lookup used for parsing is ParseTag.
				return (SubreportLinkTag)Enum.valueOf(ikvm.@internal.ClassLiteral<SubreportLinkTag>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				158, 242, 66, 113, 113, 113, 113, 241, 59, 255,
				21, 71, 171, 118, 118, 118, 118
			})]
			static SubreportLinkTag()
			{
				// Ordinals follow declaration order, 0 to 4, and index
				// TagSwitchMap.CaseIndexByTag.
				Reference = new SubreportLinkTag("Reference", 0);
				Id = new SubreportLinkTag("Id", 1);
				SubreportField = new SubreportLinkTag("SubreportField", 2);
				SubreportFieldType = new SubreportLinkTag("SubreportFieldType", 3);
				Unknown = new SubreportLinkTag("Unknown", 4);
				allValues = new SubreportLinkTag[]
				{
					Reference,
					Id,
					SubreportField,
					SubreportFieldType,
					Unknown
				};
				// Only the four real tags are registered, so Unknown can only be reached through
				// Lookup's fallback.
				tagsByName = new HashMap();
				tagsByName.put("Reference", Reference);
				tagsByName.put("Id", Id);
				tagsByName.put("SubreportField", SubreportField);
				tagsByName.put("SubreportFieldType", SubreportFieldType);
			}
		}
	}
}
