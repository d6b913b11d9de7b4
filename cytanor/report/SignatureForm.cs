/*
 * Represents a signature field element in a report. It holds display options for the signature
 * box, locale-dependent captions, and details read from the signing certificate. Options travel
 * through XML in both directions: WriteElementXml emits the common, border and hyperlink blocks
 * plus the block of named values from WriteAttributes, and parseElement sends the first three
 * kinds to the base class and applies each value in the fourth through ApplyAttribute. Names in
 * that block are SignatureAttributeKey names, and EnumSwitchMaps turns key and tag ordinals into
 * the case numbers the two switches use. Captions are loaded in the constructor, while certificate
 * fields stay unset until InitializeCertificate runs.
 */
using System;
using System.Runtime.Serialization;
using java.io;
using java.security.cert;
using javax.security.auth.x500;
using cytanor.report.i18n;
namespace cytanor.report
{
	[Serializable]
	public class SignatureForm : Element, BorderProperties, SignatureProperties
	{
		public const int INSET_LEFT = 20;
		public const int INSET_RIGHT = 20;
		public const int INSET_TOP = 40;
		public const int INSET_BOTTOM = 20;
		/// <summary>
		/// Captions are looked up once in the constructor, for the locale current at that time. The
		/// reason, location and sign-date captions carry a trailing space so a value can follow
		/// them directly.
		/// </summary>
		private string signedByLabel;
		private string reasonLabel;
		private string locationLabel;
		private string signDateLabel;
		/// <summary>
		/// Filled by InitializeCertificate from an X.509 certificate. They stay null, commonName
		/// included, if it has not run or the certificate is of another type.
		/// </summary>
		private string issuerName;
		private string commonName;
		private string subjectName;
		private java.util.Date notBefore;
		private java.util.Date notAfter;
		private string title;
		private string description;
		private bool divideField;
		private bool showSubjectName;
		/// <summary>
		/// Holds only 0 or 1 when set through setTextPosition; it starts at 0.
		/// </summary>
		private int textPosition;
		private bool writeCertificateDate;
		private bool writeCertificateDistinguishedName;
		private bool writeCertificateLabels;
		private bool writeCertificateLocation;
		private bool writeCertificateReason;
		private bool writeCertificateSubjectName;

		public virtual bool getDivideField()
		{
			return this.divideField;
		}

		public virtual bool getShowSubjectName()
		{
			return this.showSubjectName;
		}

		public virtual int getTextPosition()
		{
			return this.textPosition;
		}

		public virtual bool getWriteCertificateDate()
		{
			return this.writeCertificateDate;
		}

		public virtual bool getWriteCertificateDistinguishedName()
		{
			return this.writeCertificateDistinguishedName;
		}

		public virtual bool getWriteCertificateLabels()
		{
			return this.writeCertificateLabels;
		}

		public virtual bool getWriteCertificateLocation()
		{
			return this.writeCertificateLocation;
		}

		public virtual bool getWriteCertificateReason()
		{
			return this.writeCertificateReason;
		}

		public virtual bool getWriteCertificateSubjectName()
		{
			return this.writeCertificateSubjectName;
		}

		/// <summary>
		/// Messages are fetched with no format arguments. Because this runs from the constructor, a
		/// later change of Renderer.currentLocale does not alter the captions of an existing
		/// instance.
		/// </summary>
		private void InitializeLabels()
		{
			this.signedByLabel = Msg.getMsg(Renderer.currentLocale, "ExportSignSignedby", new object[0]);
			this.reasonLabel = Msg.getMsg(Renderer.currentLocale, "ExportSignReason", new object[0]) + " ";
			this.locationLabel = Msg.getMsg(Renderer.currentLocale, "ExportSignLocation", new object[0]) + " ";
			this.signDateLabel = Msg.getMsg(Renderer.currentLocale, "ExportSignSignDate", new object[0]) + " ";
		}

		/// <summary>
		/// Any value other than 0 is stored as 1, so 0 stays 0 while 2 or -5 both become 1. Values
		/// parsed from XML pass through here too.
		/// </summary>
		public virtual void setTextPosition(int pos)
		{
			this.textPosition = 1;
			if (pos == 0)
			{
				this.textPosition = pos;
			}
		}

		/// <summary>
		/// An unknown name makes valueOf throw IllegalArgumentException, which is caught, so the
		/// key stays DefaultAttribute. Its map entry is 0, no case matches, and the value is
		/// ignored. The case numbers come from EnumSwitchMaps, not from the ordinals:
		/// WriteCertificateLabels has ordinal 2 but maps to case 7.
		/// </summary>
		private void ApplyAttribute(string attributeName, string attributeValue)
		{
			SignatureAttributeKey key = SignatureAttributeKey.DefaultAttributeValue;
			try
			{
				key = SignatureAttributeKey.valueOf(attributeName);
			}
			catch (java.lang.IllegalArgumentException)
			{
			}
			switch (EnumSwitchMaps.AttributeKeyOrdinalMap[key.ordinal()])
			{
				case 1:
					{
						// parseBoolean yields true only for "true" in any letter case. Any other
						// text, null included, sets the option to false.
						divideField = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 2:
					{
						showSubjectName = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 3:
					{
						writeCertificateSubjectName = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 4:
					{
						writeCertificateDistinguishedName = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 5:
					{
						writeCertificateLocation = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 6:
					{
						writeCertificateReason = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 7:
					{
						writeCertificateLabels = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 8:
					{
						writeCertificateDate = java.lang.Boolean.parseBoolean(attributeValue);
						break;
					}
				case 9:
					{
						// A value that parseInt rejects throws NumberFormatException out of here.
						// parseElement catches it, so the text position keeps its previous value.
						setTextPosition(java.lang.Integer.parseInt(attributeValue));
						break;
					}
			}
		}

		/// <summary>
		/// Writes every option as a named property inside one block tagged XMLTag.euw, with the
		/// properties one indent level deeper than the block. Property names are the
		/// SignatureAttributeKey names, which ApplyAttribute maps back when the block is parsed, so
		/// renaming a key stops existing XML from being read. The distinguished-name flag is stored
		/// under the WriteDistinguishedName key.
		/// </summary>
		internal void WriteAttributes(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.DivideFieldValue.name(), XmlHelper.BoolToString(getDivideField()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.ShowSubjectNameValue.name(), XmlHelper.BoolToString(getShowSubjectName()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteCertificateLabelsValue.name(), XmlHelper.BoolToString(getWriteCertificateLabels()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteCertificateSubjectNameValue.name(), XmlHelper.BoolToString(getWriteCertificateSubjectName()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteDistinguishedNameValue.name(), XmlHelper.BoolToString(getWriteCertificateDistinguishedName()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteCertificateLocationValue.name(), XmlHelper.BoolToString(getWriteCertificateLocation()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteCertificateReasonValue.name(), XmlHelper.BoolToString(getWriteCertificateReason()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.WriteCertificateDateValue.name(), XmlHelper.BoolToString(getWriteCertificateDate()));
			XmlHelper.AppendProperty(stringBuilder, i, SignatureAttributeKey.TextPositionValue.name(), XmlHelper.IntToString(getTextPosition()));
			// All nine options are always appended, so the block is written whenever XmlHelper.AppendProperty
			// appends text for them.
			if (stringBuilder.length() > 0)
			{
				pw.print(indent + "<" + cytanor.report.parser.XMLTag.euw.name() + ">\n");
				pw.print(stringBuilder.toString());
				pw.print(indent + "<" + "/" + cytanor.report.parser.XMLTag.euw.name() + ">\n");
			}
		}

		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void RegisterStatics()
		{
		}

		/// <summary>
		/// Registers as a SIGNATURE element in the engine's report document under the given
		/// section, then loads the captions. Certificate data needs a separate call to
		/// InitializeCertificate.
		/// </summary>
		internal SignatureForm(Engine engine, Section parentSection)
			: base(Element.SIGNATURE, engine.GetReportDocument(), parentSection)
		{
			this.InitializeLabels();
		}

		/// <summary>
		/// Requires a certificate info factory from RenderDataCache and throws
		/// IllegalStateException without one. Only an X.509 certificate sets the validity dates,
		/// issuer, subject and common name; other certificate types leave them untouched. The
		/// common name is the text after the first "CN=" (or, failing that, "cn=") up to the next
		/// comma or the end. For "CN=Signer,O=Unit" the match is at 0 and the comma at 9, so
		/// Substring(3, 6) gives "Signer".
		/// </summary>
		internal virtual void InitializeCertificate()
		{
			cytanor.report.certificate.CertificateInfoFactory certificateFactory = RenderDataCache.getCertificateFactory();
			if (certificateFactory == null)
			{
				throw new java.lang.IllegalStateException("signature parameters are not defined: please define ceritifate info factory");
			}
			cytanor.report.certificate.CertificateInfo certificateInfo = certificateFactory.getCertificateInfo(getEngine());
			Certificate certificate = certificateInfo.getCertificate();
			if (certificate is X509Certificate)
			{
				X509Certificate x509Certificate = (X509Certificate)certificate;
				X500Principal subjectX500Principal = x509Certificate.getSubjectX500Principal();
				X500Principal issuerX500Principal = x509Certificate.getIssuerX500Principal();
				this.notBefore = x509Certificate.getNotBefore();
				this.notAfter = x509Certificate.getNotAfter();
				// X500Principal.getName returns the distinguished name in RFC 2253 form.
				this.issuerName = issuerX500Principal.getName();
				this.subjectName = subjectX500Principal.getName();
				if (this.subjectName != null)
				{
					int num = this.subjectName.IndexOf("CN=", StringComparison.Ordinal);
					if (num == -1)
					{
						num = this.subjectName.IndexOf("cn=", StringComparison.Ordinal);
						// Reached only when upper-case "CN=" is absent. A lower-case match with
						// nothing after it also counts as missing: it logs a warning when warnings
						// are on and leaves commonName empty.
						if (num == -1 || num + "CN=".Length >= this.subjectName.Length)
						{
							if (BaseUtils.isWarning())
							{
								BaseUtils.warning("pdf signature: common name is not defined in the certificate");
							}
							this.commonName = "";
							return;
						}
					}
					// The search starts at the match, so commas earlier in the subject do not cut
					// the name short.
					int num2 = this.subjectName.IndexOf(',', num);
					if (num2 == -1)
					{
						num2 = this.subjectName.Length;
					}
					int start = num + "CN=".Length;
					this.commonName = this.subjectName.Substring(start, num2 - start);
				}
				else
				{
					this.commonName = "";
				}
			}
		}

		/// <summary>
		/// Wraps the element's properties in an Element tag. The tag's type attribute names the
		/// signature form and it carries the position attributes. The nested blocks come in the
		/// order common, border, hyperlink, then this class's own options.
		/// </summary>
		internal override void WriteElementXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", Element.ElementType.SignatureFormInstance.name()) + BuildPositionProperties() + ">\n");
			WriteCommonProperties(pw, i, Element.DefaultProperties);
			WriteBorderProperties(pw, i, Element.DefaultProperties);
			WriteHyperlinkProperties(pw, i);
			WriteAttributes(pw, i);
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}

		/// <summary>
		/// Called for each XML node while the element is read back. Common, border and hyperlink
		/// groups (cases 1 to 3) go to the base parser. Inside the options group, each tag is an
		/// attribute name whose "value" attribute is applied; a missing value, or any exception
		/// during application, is skipped. Every path this class handles itself returns null.
		/// </summary>
		public override cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
		{
			cytanor.report.parser.NodeParser result;
			if (group != null)
			{
				switch (EnumSwitchMaps.XmlTagOrdinalMap[group.ordinal()])
				{
					case 1:
					case 2:
					case 3:
						{
							result = base.parseElement(group, tag, atts, parserMap);
							return result;
						}
					case 4:
						{
							string value = atts.getValue("value");
							if (value == null)
							{
								return null;
							}
							try
							{
								ApplyAttribute(tag, value);
								return null;
							}
							catch (Exception)
							{
								return null;
							}
						}
					default:
						{
							return null;
						}
				}
			}
			else
			{
				// With no group, the tag is looked up and mapped, but nothing is applied and null
				// is returned.
				cytanor.report.parser.XMLTag valueOf = cytanor.report.parser.XMLTag.getValueOf(tag);
				int num = EnumSwitchMaps.XmlTagOrdinalMap[valueOf.ordinal()];
				return null;
			}
		}

		/// <summary>
		/// The detour through an int stores val unchanged.
		/// </summary>
		public virtual void setDivideField(bool val)
		{
			int num = val ? 1 : 0;
			this.divideField = (num != 0);
		}

		public virtual void setShowSubjectName(bool val)
		{
			int num = val ? 1 : 0;
			this.showSubjectName = (num != 0);
		}

		public virtual void setWriteCertificateDate(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateDate = (num != 0);
		}

		public virtual void setWriteCertificateDistinguishedName(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateDistinguishedName = (num != 0);
		}

		public virtual void setWriteCertificateLabels(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateLabels = (num != 0);
		}

		public virtual void setWriteCertificateLocation(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateLocation = (num != 0);
		}

		public virtual void setWriteCertificateReason(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateReason = (num != 0);
		}

		public virtual void setWriteCertificateSubjectName(bool val)
		{
			int num = val ? 1 : 0;
			this.writeCertificateSubjectName = (num != 0);
		}

		internal virtual string GetCommonName()
		{
			return this.commonName;
		}

		internal virtual string GetSubjectName()
		{
			return this.subjectName;
		}

		internal virtual string GetTitle()
		{
			return this.title;
		}

		internal virtual string GetDescription()
		{
			return this.description;
		}

		internal virtual string GetSignedByLabel()
		{
			return this.signedByLabel;
		}

		internal virtual string GetReasonLabel()
		{
			return this.reasonLabel;
		}

		internal virtual string GetLocationLabel()
		{
			return this.locationLabel;
		}

		internal virtual string GetSignDateLabel()
		{
			return this.signDateLabel;
		}

		/// <summary>
		/// Returns null rather than a list: the signature form reports no child components.
		/// </summary>
		public override java.util.List getSubComponents()
		{
			java.util.List result = null;
			return result;
		}

		/// <summary>
		/// InitializeLabels is not called from this constructor, unlike the engine constructor.
		/// </summary>
		protected SignatureForm(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Java-style enumeration of the option names used in the XML block. Each constant's name
		/// is the text written by WriteAttributes and parsed by valueOf, and its ordinal indexes
		/// EnumSwitchMaps.AttributeKeyOrdinalMap.
		/// </summary>
		[Serializable]
		public sealed class SignatureAttributeKey : java.lang.Enum
		{
			internal static SignatureAttributeKey DefaultAttributeValue = new SignatureAttributeKey("DefaultAttribute", 0);

			internal static SignatureAttributeKey DivideFieldValue = new SignatureAttributeKey("DivideField", 1);

			internal static SignatureAttributeKey WriteCertificateLabelsValue = new SignatureAttributeKey("WriteCertificateLabels", 2);

			internal static SignatureAttributeKey ShowSubjectNameValue = new SignatureAttributeKey("ShowSubjectName", 3);

			internal static SignatureAttributeKey WriteCertificateSubjectNameValue = new SignatureAttributeKey("WriteCertificateSubjectName", 4);

			internal static SignatureAttributeKey WriteDistinguishedNameValue = new SignatureAttributeKey("WriteDistinguishedName", 5);

			internal static SignatureAttributeKey WriteCertificateLocationValue = new SignatureAttributeKey("WriteCertificateLocation", 6);

			internal static SignatureAttributeKey WriteCertificateReasonValue = new SignatureAttributeKey("WriteCertificateReason", 7);

			internal static SignatureAttributeKey WriteCertificateDateValue = new SignatureAttributeKey("WriteCertificateDate", 8);

			internal static SignatureAttributeKey TextPositionValue = new SignatureAttributeKey("TextPosition", 9);

			/// <summary>
			/// Kept in ordinal order. values() returns a copy, so callers cannot reorder or replace
			/// the shared array.
			/// </summary>
			private static SignatureAttributeKey[] allValues = new SignatureAttributeKey[] { DefaultAttributeValue, DivideFieldValue, WriteCertificateLabelsValue, ShowSubjectNameValue, WriteCertificateSubjectNameValue, WriteDistinguishedNameValue, WriteCertificateLocationValue, WriteCertificateReasonValue, WriteCertificateDateValue, TextPositionValue };

			/// <summary>
			/// Matches the exact constant name. java.lang.Enum.valueOf throws
			/// IllegalArgumentException for any other name, which ApplyAttribute relies on to fall
			/// back to DefaultAttribute.
			/// </summary>
			public static SignatureForm.SignatureAttributeKey valueOf(string name)
			{
				return (SignatureForm.SignatureAttributeKey)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SignatureForm.SignatureAttributeKey>.Value, name);
			}

			private SignatureAttributeKey(string name, int ordinal)
				: base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			public static SignatureForm.SignatureAttributeKey[] values()
			{
				return (SignatureForm.SignatureAttributeKey[])SignatureForm.SignatureAttributeKey.allValues.Clone();
			}

			static SignatureAttributeKey()
			{
			}
			public static SignatureAttributeKey DefaultAttribute
			{
				get { return SignatureAttributeKey.DefaultAttributeValue; }
			}
			public static SignatureAttributeKey DivideField
			{
				get { return SignatureAttributeKey.DivideFieldValue; }
			}
			public static SignatureAttributeKey WriteCertificateLabels
			{
				get { return SignatureAttributeKey.WriteCertificateLabelsValue; }
			}
			public static SignatureAttributeKey ShowSubjectName
			{
				get { return SignatureAttributeKey.ShowSubjectNameValue; }
			}
			public static SignatureAttributeKey WriteCertificateSubjectName
			{
				get { return SignatureAttributeKey.WriteCertificateSubjectNameValue; }
			}
			public static SignatureAttributeKey WriteDistinguishedName
			{
				get { return SignatureAttributeKey.WriteDistinguishedNameValue; }
			}
			public static SignatureAttributeKey WriteCertificateLocation
			{
				get { return SignatureAttributeKey.WriteCertificateLocationValue; }
			}
			public static SignatureAttributeKey WriteCertificateReason
			{
				get { return SignatureAttributeKey.WriteCertificateReasonValue; }
			}
			public static SignatureAttributeKey WriteCertificateDate
			{
				get { return SignatureAttributeKey.WriteCertificateDateValue; }
			}
			public static SignatureAttributeKey TextPosition
			{
				get { return SignatureAttributeKey.TextPositionValue; }
			}
			/// <summary>
			/// Plain .NET enum whose numbers mirror the ordinals of the constants above.
			/// </summary>
			[Serializable]
			public enum __Enum
			{
				DefaultAttribute = 0,
				DivideField = 1,
				WriteCertificateLabels = 2,
				ShowSubjectName = 3,
				WriteCertificateSubjectName = 4,
				WriteDistinguishedName = 5,
				WriteCertificateLocation = 6,
				WriteCertificateReason = 7,
				WriteCertificateDate = 8,
				TextPosition = 9
			}
		}

		/// <summary>
		/// Lookup tables from an enum ordinal to the case number of a switch in this class. An
		/// entry left at 0 matches no case, so unlisted keys and tags fall through to the default
		/// handling.
		/// </summary>
		internal class EnumSwitchMaps
		{
			internal static int[] XmlTagOrdinalMap;

			internal static int[] AttributeKeyOrdinalMap;

			static EnumSwitchMaps()
			{
				// Sized from values() so every ordinal has a slot. Each assignment has its own
				// try, so a missing constant only leaves its slot at 0.
				SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap = new int[SignatureAttributeKey.values().Length];
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.DivideFieldValue.ordinal()] = 1;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.ShowSubjectNameValue.ordinal()] = 2;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteCertificateSubjectNameValue.ordinal()] = 3;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteDistinguishedNameValue.ordinal()] = 4;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteCertificateLocationValue.ordinal()] = 5;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteCertificateReasonValue.ordinal()] = 6;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteCertificateLabelsValue.ordinal()] = 7;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.WriteCertificateDateValue.ordinal()] = 8;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.AttributeKeyOrdinalMap[SignatureAttributeKey.TextPositionValue.ordinal()] = 9;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				// Only four tags get numbers: the three shared property groups and the euw group
				// that WriteAttributes writes and parseElement applies.
				SignatureForm.EnumSwitchMaps.XmlTagOrdinalMap = new int[cytanor.report.parser.XMLTag.values().Length];
				try
				{
					SignatureForm.EnumSwitchMaps.XmlTagOrdinalMap[cytanor.report.parser.XMLTag.CommonProperties.ordinal()] = 1;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.XmlTagOrdinalMap[cytanor.report.parser.XMLTag.BorderProperties.ordinal()] = 2;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.XmlTagOrdinalMap[cytanor.report.parser.XMLTag.HyperlinkProperties.ordinal()] = 3;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SignatureForm.EnumSwitchMaps.XmlTagOrdinalMap[cytanor.report.parser.XMLTag.euw.ordinal()] = 4;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
			}
		}
	}
}
