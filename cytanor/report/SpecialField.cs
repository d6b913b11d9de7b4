#pragma warning disable 109



namespace cytanor.report
{
	[global::System.Serializable]
	public class SpecialField : cytanor.report.Field
	{
		/// <summary>
		/// Return the current date in journal data.
		/// </summary>
		public const int PRINT_DATE = 0;

		/// <summary>
		/// Return the current time in journal data.
		/// </summary>
		public const int PRINT_TIME = 1;

		/// <summary>
		/// Return the date of the last saved modification in the active report.
		/// </summary>
		public const int MODIFICATION_DATE = 2;

		/// <summary>
		/// Return the time of the last saved modification in the active report.
		/// </summary>
		public const int MODIFICATION_TIME = 3;

		/// <summary>
		/// Return the date from the current database file.
		/// </summary>
		public const int DATA_DATE = 4;

		/// <summary>
		/// Return the time from the current database file.
		/// </summary>
		public const int DATA_TIME = 5;

		/// <summary>
		/// Return record number within the job being printed.
		/// </summary>
		public const int RECORD_NUMBER = 6;

		/// <summary>
		/// Return the current page number.
		/// </summary>
		public const int PAGE_NUMBER = 7;

		/// <summary>
		/// Return the current group number.
		/// </summary>
		public const int GROUP_NUMBER = 8;

		/// <summary>
		/// Return the total number of pages in journal.
		/// </summary>
		public const int TOTAL_PAGE_COUNT = 9;

		/// <summary>
		/// Return the report title as defined in the Report tab of Summary Info.
		/// </summary>
		public const int REPORT_TITLE = 10;

		/// <summary>
		/// Return the comments as defined in the Report tab of Summary Info.
		/// </summary>
		public const int REPORT_COMMENTS = 11;

		/// <summary>
		/// Return the current record selection formula.
		/// </summary>
		public const int RECORD_SELECTION_FORMULA = 12;

		/// <summary>
		/// Return the current group selection formula.
		/// </summary>
		public const int GROUP_SELECTION_FORMULA = 13;

		/// <summary>
		/// Return the full path for the current .SRX file.
		/// </summary>
		public const int REPORT_FILE = 14;

		/// <summary>
		/// Return the author defined in the Report tab of Summary Info.
		/// </summary>
		public const int REPORT_AUTHOR = 15;

		/// <summary>
		/// Return the file creation date for the current .SRX file.
		/// </summary>
		public const int CREATION_DATE = 16;

		/// <summary>
		/// Return the page number in the format Page N of M.
		/// </summary>
		public const int PAGE_N_OF_M = 17;

		/// <summary>
		/// Return the record count.
		/// </summary>
		public const int RECORD_COUNT = 18;

		/// <summary>
		/// Return the horizontal page number within a very wide report.
		/// </summary>
		public const int HORIZONTAL_PAGE_NUMBER = 19;

		/// <summary>
		/// Return the login name of the user who is currently logged onto the system.
		/// </summary>
		public const int CURRENT_USER_NAME = 20;

		/// <summary>
		/// Return the user Id of the user who is currently logged onto the system.
		/// </summary>
		public const int CURRENT_USER_ID = 21;

		/// <summary>
		/// Returns the current time zone of the server on which the report has been created.
		/// </summary>
		public const int CURRENT_USER_TIME_ZONE = 22;

		/// <summary>
		/// Returns the time zone used in the <see cref="PRINT_TIME">PrintTime</see> field on the server used to start the report printing process.
		/// </summary>
		public const int PRINT_TIME_ZONE = 23;

		/// <summary>
		/// Returns the time zone used in the <see cref="DATA_TIME">DataTime</see> field.
		/// </summary>
		public const int DATA_TIME_ZONE = 24;

		/// <summary>
		/// Returns the locale of the report content. This becomes relevant if the report is created on one machine but is localized by a seperate machine.
		/// </summary>
		public const int CONTENT_LOCALE = 25;

		/// <summary>
		/// Returns the locale of the user created the selection. This becomes relevant if the user is at a seperate machine than the report is created.
		/// </summary>
		public const int SELECTION_LOCALE = 26;

		/// <summary>
		/// This holds one of the type constants above. It is read when naming, evaluating, writing
		/// and comparing the field.
		/// </summary>
		internal int SpecialType;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			117,
			98,
			105,
			105,
			104
		})]
		internal SpecialField(cytanor.report.ReportRendererBase renderer) : base()
		{
			type = 10;
			Definition = renderer;
		}

		/// <summary>
		/// Sets the type of special field. Possible types are found at the top of this file. 
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			82,
			130,
			104
		})]
		public virtual void setSpecialType(int type)
		{
			// No range check is made here. An unlisted code is only noticed later, as an empty
			// name or an "Unknown SpecialField" value.
			SpecialType = type;
		}

		/// <summary>
		/// Returns the operation type. Possible types are found at the top of this file. 
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(276)]
		public virtual int getSpecialType()
		{
			return SpecialType;
		}

		/// <summary>
		/// Returns the operation name.
		/// 
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			127,
			94,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103,
			103
		})]
		public virtual string getOperationName()
		{
			// Type codes with no name, such as CURRENT_USER_ID (21) or any out-of-range value,
			// give an empty string.
			switch (SpecialType)
			{
				case PRINT_DATE:
					return "PrintDate";
				case PRINT_TIME:
					return "PrintTime";
				case PRINT_TIME_ZONE:
					return "PrintTimeZone";
				case MODIFICATION_DATE:
					return "ModificationDate";
				case MODIFICATION_TIME:
					return "ModificationTime";
				case DATA_DATE:
					return "DataDate";
				case DATA_TIME:
					return "DataTime";
				case DATA_TIME_ZONE:
					return "DataTimeZone";
				case RECORD_NUMBER:
					return "RecordNumber";
				case RECORD_COUNT:
					return "RecordCount";
				case PAGE_NUMBER:
					return "PageNumber";
				case GROUP_NUMBER:
					return "GroupNumber";
				case TOTAL_PAGE_COUNT:
					return "TotalPageCount";
				case REPORT_TITLE:
					return "ReportTitle";
				case REPORT_COMMENTS:
					return "ReportComments";
				case RECORD_SELECTION_FORMULA:
					return "RecordSelection";
				case GROUP_SELECTION_FORMULA:
					return "GroupSelection";
				case REPORT_FILE:
					return "Filename";
				case REPORT_AUTHOR:
					return "FileAuthor";
				case CREATION_DATE:
					return "FileCreationDate";
				case PAGE_N_OF_M:
					return "PageNOfM";
				case HORIZONTAL_PAGE_NUMBER:
					return "HorizontalPageNumber";
				case CURRENT_USER_NAME:
					return "CurrentUserName";
				case CURRENT_USER_TIME_ZONE:
					return "CurrentUserTimeZone";
				case CONTENT_LOCALE:
					return "ContentLocale";
				case SELECTION_LOCALE:
					return "SelectionLocale";
				default:
					return "";
			}
		}

		/// <summary>
		/// Sets the formula/field/parameter/... name.
		/// </summary>
		/// <param name="newValue"> the new name </param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(117)]
		public override void setName(string newValue)
		{
			// Special fields are identified by their type code alone, so renaming is always
			// rejected. getName derives the name from the type.
			throw new global::java.lang.IllegalStateException("A special field does not have a name.");
		}

		[global::IKVM.Attributes.LineNumberTable(281)]
		internal override global::cytanor.report.Field[] GetChildren(int count)
		{
			// This gives an empty array of this subtype with the requested length.
			return new global::cytanor.report.SpecialField[count];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			70,
			130,
			135,
			152,
			106,
			138
		})]
		protected internal override void WriteContent(global::java.io.PrintWriter writer, int indent)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			// This writes the type code as the "Operation" attribute. Output is printed only when
			// the helper produced text.
			global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, indent, "Operation", global::cytanor.report.XmlHelper.IntToString(SpecialType));
			if (stringBuilder.length() > 0)
			{
				writer.print(stringBuilder);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			67,
			130,
			144,
			109,
			131,
			140
		})]
		internal sealed override void ApplyAttribute(int attribute, string value, global::cytanor.report.ReportParser parser)
		{
			// This attribute carries the numeric type code. Integer.parseInt throws
			// NumberFormatException for non-numeric text, so a malformed value aborts parsing of
			// this field.
			if (attribute == 176)
			{
				SpecialType = global::java.lang.Integer.parseInt(value);
			}
			else
			{
				base.ApplyAttribute(attribute, value, parser);
			}
		}

		/// <returns> the name for the field reference (for example: formula name or field name) </returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(321)]
		public override string getRefName()
		{
			// The reference name has the form "Specialfield:" plus the code, for example
			// "Specialfield:7".
			return new global::java.lang.StringBuilder().append("Specialfield:").append(SpecialType).toString();
		}

		/// <summary>
		/// Determines that objects are equal.
		/// @undocumented
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			59,
			98,
			114,
			116,
			163
		})]
		public override bool equals(object obj)
		{
			// Two special fields are equal only if the base field state matches and the type codes
			// are the same. Any other Field subclass is never equal to a special field.
			return obj is global::cytanor.report.SpecialField && base.equals(obj) && ((global::cytanor.report.SpecialField)obj).SpecialType == SpecialType;
		}

		/// <summary>
		/// Gets the name of this object (not the object id). This may be the name of the
		/// field, formula or special name depending on the type of object this is.
		/// To get the object id call the method <code>getRefName()</code>.
		/// @undocumented Return
		/// </summary>
		/// <returns> The name of this field. </returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(347)]
		public override string getName()
		{
			// The name is always derived from the type code, so it changes whenever setSpecialType
			// is called.
			return getOperationName();
		}

		/// <summary>
		/// The data value of the field, function, formula, ect.
		/// @undocumented
		/// </summary>
		/// <returns> the value </returns>
		/// <exception cref="ReportException"> if eval failed or any error occurred.
		///  </exception>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			54,
			162,
			109,
			223,
			94,
			223,
			4,
			223,
			4,
			222,
			190,
			103,
			115,
			122,
			127,
			6,
			120,
			138,
			148,
			148,
			159,
			6,
			148,
			110,
			146,
			153,
			148,
			148,
			159,
			3,
			159,
			3,
			159,
			110,
			180,
			153,
			180,
			148,
			159,
			4,
			143,
			104,
			101,
			139,
			199,
			167,
			138,
			141,
			110,
			137,
			173
		})]
		internal override object getValue()
		{
			cytanor.report.ReportRowProcessor rowProcessor = Definition.GetDataSource();
			// The cases follow the numeric type codes. Constants that share a source (print and
			// data date, print and data time, print and data time zone) fall through to one
			// branch.
			switch (SpecialType)
			{
				case 2:
					return new global::java.sql.Date(this.Definition.getSummaryInfo().getLastSaved().getTime());
				case 3:
					return new global::java.sql.Time(this.Definition.getSummaryInfo().getLastSaved().getTime());
				case 4:
				case 0:
					return new global::java.sql.Date(this.Definition.GetReportDate().getTime());
				case 5:
				case 1:
					return new global::java.sql.Time(this.Definition.GetReportDate().getTime());
				case 24:
				case 23:
					{
						// This uses the JVM default time zone, not one stored with the report.
						// Daylight time is judged at the report date. The result has the form
						// "short name, long name, zone ID".
						global::java.util.TimeZone timeZone = global::java.util.TimeZone.getDefault();
						int flag = timeZone.inDaylightTime(this.Definition.GetReportDate()) ? 1 : 0;
						global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(timeZone.getDisplayName(flag != 0, 0, this.Definition.currentLocale));
						stringBuilder.append(", ").append(timeZone.getDisplayName(flag != 0, 1, this.Definition.currentLocale));
						stringBuilder.append(", ").append(timeZone.getID());
						return stringBuilder.toString();
					}
				case 6:
					return new global::java.lang.Integer(rowProcessor.GetColumnCount());
				case 18:
					return new global::java.lang.Integer(rowProcessor.getRowCount());
				case 7:
					return new global::java.lang.Integer(this.Definition.printWidth - this.Definition.printHeight);
				case 8:
					return new global::java.lang.Integer(rowProcessor.GetRowIndexBase());
				case 9:
					// The total page count is only known when page numbering is active. Without
					// it, evaluation fails instead of returning a partial count.
					if (!Definition.HasPageNumbering())
					{
						// This exception carries the report definition, so the caller can tell
						// which report could not be evaluated.
						throw new global::cytanor.report.FormulaEvalException(Definition);
					}
					return new global::java.lang.Integer(Definition.GetTotalPages());
				case 10:
					return Definition.getSummaryInfo().getReportTitle();
				case 11:
					return Definition.getSummaryInfo().getComments();
				case 12:
					// This returns null when no primary formula is set, rather than an empty
					// string.
					return (Definition.GetPrimaryFormula() == null) ? null : Definition.GetPrimaryFormula().getFormula();
				case 13:
					// This returns null when no secondary formula is set.
					return (Definition.GetSecondaryFormula() == null) ? null : Definition.GetSecondaryFormula().getFormula();
				case 14:
					{
						// For a "file" URL, only the file name is returned. For "repo" and "jndi"
						// URLs, the URL-decoded path is returned. Any other protocol gets the raw
						// file part of the URL.
						string protocol = Definition.reportUrl.getProtocol();
						int num = -1;
						switch (protocol)
						{
							case "file":
								num = 0;
								break;
							case "repo":
								num = 1;
								break;
							case "jndi":
								num = 2;
								break;
						}
						switch (num)
						{
							case 0:
								return cytanor.lib.util.IOFunctions.getFileName(Definition.reportUrl);
							case 1:
							case 2:
								return cytanor.lib.util.EncodingFunctions.decodeUrlPath(Definition.reportUrl.getPath());
							default:
								return Definition.reportUrl.getFile();
						}
					}
				case 15:
					return Definition.getSummaryInfo().getAuthor();
				case 16:
					return new global::java.sql.Date(this.Definition.getSummaryInfo().getCreated().getTime());
				case 17:
					return Definition.GetPageOfText();
				case 20:
					{
						cytanor.authentication.LoginProcessor loginProcessor = cytanor.authentication.LoginProcessor.getCurrent();
						// When no login processor is active for the current context, the value is
						// an empty string, never null.
						if (loginProcessor == null)
						{
							return "";
						}
						return loginProcessor.getLoginID();
					}
				case 22:
					// The current-user time zone is always returned as an empty string.
					return "";
				case 19:
					// The horizontal page number is always 1 here.
					return new global::java.lang.Integer(1);
				case 25:
					return Definition.currentLocale;
				case 26:
					// When no default locale is set on the report, this falls back to the JVM
					// default locale.
					if (Definition.defaultLocale == null)
					{
						return global::java.util.Locale.getDefault();
					}
					return Definition.defaultLocale;
				// Unknown codes, including CURRENT_USER_ID, produce a text value such as "Unknown
				// SpecialField: 21" instead of throwing.
				default:
					return new global::java.lang.StringBuilder().append("Unknown SpecialField: ").append(SpecialType).toString();
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		protected SpecialField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		
		[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/report/SpecialField$a;>;")]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::System.Serializable]
		public sealed class SpecialFieldType : global::java.lang.Enum
		{
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PrintDateInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PrintTimeInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType ModificationDateInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType ModificationTimeInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType DataDateInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType DataTimeInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType RecordNumberInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PageNumberInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType GroupNumberInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType TotalPageCountInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType ReportTitleInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType ReportCommentsInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType RecordSelectionInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType GroupSelectionInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType FileNameInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType FileAuthorInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType FileCreationDateInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PageNOfMInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PageNofMInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType RecordCountInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType HorizontalPageNumberInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType CurrentUserNameInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType CurrentUserTimeZoneInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType PrintTimeZoneInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType DataTimeZoneInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType ContentLocaleInstance;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.SpecialField.SpecialFieldType SelectionLocaleInstance;

			private int code;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			private static global::cytanor.report.SpecialField.SpecialFieldType[] allValues;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void InitializeTypes()
			{
			}

			[global::IKVM.Attributes.LineNumberTable(205)]
			internal int GetCode()
			{
				return code;
			}

			/// <param name="name"> name </param>
			/// <returns> the value </returns>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(162)]
			public static global::cytanor.report.SpecialField.SpecialFieldType valueOf(string name)
			{
				// The name must match the enum constant exactly, for example "PageNOfM" or
				// "PageNofM". Otherwise Enum.valueOf throws IllegalArgumentException.
				return (global::cytanor.report.SpecialField.SpecialFieldType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.SpecialField.SpecialFieldType>.Value, name);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Signature("(I)V")]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				93,
				98,
				107,
				104
			})]
			private SpecialFieldType(string str, int i1, int code) : base(str, i1)
			{
				this.code = code;
				global::System.GC.KeepAlive(this);
			}

			/// <returns> the array </returns>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(162)]
			public static global::cytanor.report.SpecialField.SpecialFieldType[] values()
			{
				// A copy is returned so that callers cannot reorder or replace the shared constant
				// array.
				return (global::cytanor.report.SpecialField.SpecialFieldType[])allValues.Clone();
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				101,
				66,
				114,
				114,
				114,
				114,
				114,
				114,
				114,
				114,
				114,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				116,
				244,
				36
			})]
			static SpecialFieldType()
			{
				PrintDateInstance = new cytanor.report.SpecialField.SpecialFieldType("PrintDate", 0, 0);
				PrintTimeInstance = new cytanor.report.SpecialField.SpecialFieldType("PrintTime", 1, 1);
				ModificationDateInstance = new cytanor.report.SpecialField.SpecialFieldType("ModificationDate", 2, 2);
				ModificationTimeInstance = new cytanor.report.SpecialField.SpecialFieldType("ModificationTime", 3, 3);
				DataDateInstance = new cytanor.report.SpecialField.SpecialFieldType("DataDate", 4, 4);
				DataTimeInstance = new cytanor.report.SpecialField.SpecialFieldType("DataTime", 5, 5);
				RecordNumberInstance = new cytanor.report.SpecialField.SpecialFieldType("RecordNumber", 6, 6);
				PageNumberInstance = new cytanor.report.SpecialField.SpecialFieldType("PageNumber", 7, 7);
				GroupNumberInstance = new cytanor.report.SpecialField.SpecialFieldType("GroupNumber", 8, 8);
				TotalPageCountInstance = new cytanor.report.SpecialField.SpecialFieldType("TotalPageCount", 9, 9);
				ReportTitleInstance = new cytanor.report.SpecialField.SpecialFieldType("ReportTitle", 10, 10);
				ReportCommentsInstance = new cytanor.report.SpecialField.SpecialFieldType("ReportComments", 11, 11);
				RecordSelectionInstance = new cytanor.report.SpecialField.SpecialFieldType("RecordSelection", 12, 12);
				GroupSelectionInstance = new cytanor.report.SpecialField.SpecialFieldType("GroupSelection", 13, 13);
				FileNameInstance = new cytanor.report.SpecialField.SpecialFieldType("FileName", 14, 14);
				FileAuthorInstance = new cytanor.report.SpecialField.SpecialFieldType("FileAuthor", 15, 15);
				FileCreationDateInstance = new cytanor.report.SpecialField.SpecialFieldType("FileCreationDate", 16, 16);
				PageNOfMInstance = new cytanor.report.SpecialField.SpecialFieldType("PageNOfM", 17, 17);
				// Two constants share code 17, so PageNofM is a second spelling of PageNOfM. From
				// here on, the ordinal runs ahead of the code: RecordCount has ordinal 19 and code
				// 18.
				PageNofMInstance = new cytanor.report.SpecialField.SpecialFieldType("PageNofM", 18, 17);
				RecordCountInstance = new cytanor.report.SpecialField.SpecialFieldType("RecordCount", 19, 18);
				HorizontalPageNumberInstance = new cytanor.report.SpecialField.SpecialFieldType("HorizontalPageNumber", 20, 19);
				CurrentUserNameInstance = new cytanor.report.SpecialField.SpecialFieldType("CurrentUserName", 21, 20);
				// No instance has code 21, so CURRENT_USER_ID has no enum value. Ordinal and code
				// line up again from here to the end.
				CurrentUserTimeZoneInstance = new cytanor.report.SpecialField.SpecialFieldType("CurrentUserTimeZone", 22, 22);
				PrintTimeZoneInstance = new cytanor.report.SpecialField.SpecialFieldType("PrintTimeZone", 23, 23);
				DataTimeZoneInstance = new cytanor.report.SpecialField.SpecialFieldType("DataTimeZone", 24, 24);
				ContentLocaleInstance = new cytanor.report.SpecialField.SpecialFieldType("ContentLocale", 25, 25);
				SelectionLocaleInstance = new cytanor.report.SpecialField.SpecialFieldType("SelectionLocale", 26, 26);
				// The array order must match the ordinals passed above, because values() and the
				// ordinals rely on it.
				allValues = new global::cytanor.report.SpecialField.SpecialFieldType[]
				{
					PrintDateInstance,
					PrintTimeInstance,
					ModificationDateInstance,
					ModificationTimeInstance,
					DataDateInstance,
					DataTimeInstance,
					RecordNumberInstance,
					PageNumberInstance,
					GroupNumberInstance,
					TotalPageCountInstance,
					ReportTitleInstance,
					ReportCommentsInstance,
					RecordSelectionInstance,
					GroupSelectionInstance,
					FileNameInstance,
					FileAuthorInstance,
					FileCreationDateInstance,
					PageNOfMInstance,
					PageNofMInstance,
					RecordCountInstance,
					HorizontalPageNumberInstance,
					CurrentUserNameInstance,
					CurrentUserTimeZoneInstance,
					PrintTimeZoneInstance,
					DataTimeZoneInstance,
					ContentLocaleInstance,
					SelectionLocaleInstance
				};
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PrintDateValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PrintDateInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PrintTimeValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PrintTimeInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType ModificationDateValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return ModificationDateInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType ModificationTimeValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return ModificationTimeInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType DataDateValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return DataDateInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType DataTimeValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return DataTimeInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType RecordNumberValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return RecordNumberInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PageNumberValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PageNumberInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType GroupNumberValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return GroupNumberInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType TotalPageCountValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return TotalPageCountInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType ReportTitleValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return ReportTitleInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType ReportCommentsValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return ReportCommentsInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType RecordSelectionValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return RecordSelectionInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType GroupSelectionValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return GroupSelectionInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType FileNameValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FileNameInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType FileAuthorValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FileAuthorInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType FileCreationDateValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FileCreationDateInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PageNOfMValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PageNOfMInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PageNofMValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PageNofMInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType RecordCountValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return RecordCountInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType HorizontalPageNumberValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return HorizontalPageNumberInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType CurrentUserNameValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return CurrentUserNameInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType CurrentUserTimeZoneValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return CurrentUserTimeZoneInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType PrintTimeZoneValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return PrintTimeZoneInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType DataTimeZoneValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return DataTimeZoneInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType ContentLocaleValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return ContentLocaleInstance;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.SpecialField.SpecialFieldType SelectionLocaleValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return SelectionLocaleInstance;
				}
			}

			/// <summary>
			/// These numbers are the enum ordinals, not the SpecialField type codes. From PageNofM
			/// to CurrentUserName they differ from the codes that GetCode returns, so never cast
			/// between this enum and SpecialType.
			/// </summary>
			[global::System.Serializable]
			[global::IKVM.Attributes.HideFromJava]
			public enum __Enum : int
			{
				/// <summary>
				/// Return the current date in journal data.
				/// </summary>
				PrintDate = 0, 

				/// <summary>
				/// Return the current time in journal data.
				/// </summary>
				PrintTime = 1, 

				/// <summary>
				/// Return the date of the last saved modification in the active report.
				/// </summary>
				ModificationDate = 2, 

				/// <summary>
				/// Return the time of the last saved modification in the active report.
				/// </summary>
				ModificationTime = 3, 

				/// <summary>
				/// Return the date from the current database file.
				/// </summary>
				DataDate = 4, 

				/// <summary>
				/// Return the time from the current database file.
				/// </summary>
				DataTime = 5, 

				/// <summary>
				/// Return record number within the job being printed.
				/// </summary>
				RecordNumber = 6, 

				/// <summary>
				/// Return the current page number.
				/// </summary>
				PageNumber = 7, 

				/// <summary>
				/// Return the current group number.
				/// </summary>
				GroupNumber = 8, 

				/// <summary>
				/// Return the total number of pages in journal.
				/// </summary>
				TotalPageCount = 9, 

				/// <summary>
				/// Return the report title as defined in the Report tab of Summary Info.
				/// </summary>
				ReportTitle = 10, 

				/// <summary>
				/// Return the comments as defined in the Report tab of Summary Info.
				/// </summary>
				ReportComments = 11, 

				/// <summary>
				/// Return the current record selection formula.
				/// </summary>
				RecordSelection = 12, 

				/// <summary>
				/// Return the current group selection formula.
				/// </summary>
				GroupSelection = 13, 

				/// <summary>
				/// Return the full path for the current .SRX file.
				/// </summary>
				FileName = 14, 

				/// <summary>
				/// Return the author defined in the Report tab of Summary Info.
				/// </summary>
				FileAuthor = 15, 

				/// <summary>
				/// Return the file creation date for the current .SRX file.
				/// </summary>
				FileCreationDate = 16, 

				/// <summary>
				/// Return the page number in the format Page N of M.
				/// </summary>
				PageNOfM = 17, 

				/// <summary>
				/// Return the page number in the format Page N of M.
				/// </summary>
				PageNofM = 18, 

				/// <summary>
				/// Return the record count.
				/// </summary>
				RecordCount = 19, 

				/// <summary>
				/// Return the horizontal page number within a very wide report.
				/// </summary>
				HorizontalPageNumber = 20, 

				/// <summary>
				/// Return the login name of the user who is currently logged onto the system.
				/// </summary>
				CurrentUserName = 21, 

				/// <summary>
				/// Returns the current time zone of the server on which the report has been created.
				/// </summary>
				CurrentUserTimeZone = 22, 

				/// <summary>
				/// Returns the time zone used in the PrintTime field on the server used to start the report printing process.
				/// </summary>
				PrintTimeZone = 23, 

				/// <summary>
				/// Returns the time zone used in the DataTime field.
				/// </summary>
				DataTimeZone = 24, 

				/// <summary>
				/// Returns the locale of the report content. This becomes relevant if the report is created on one machine but is localized by a seperate machine.
				/// </summary>
				ContentLocale = 25, 

				/// <summary>
				/// Returns the locale of the user created the selection. This becomes relevant if the user is at a seperate machine than the report is created.
				/// </summary>
				SelectionLocale = 26, 
			}
		}
	}
}
