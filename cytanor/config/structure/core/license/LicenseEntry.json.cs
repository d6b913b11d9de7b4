/*
 * Holds one license as shown in the configuration screen. The main constructor flattens a
 * LicenseInfo's attribute map into a key, display name, error, validity flag, expiry time and a
 * list of translated label/value details. Attributes that have dedicated fields are removed from a
 * copy of the map first, so the final loop turns only the leftover attributes into details. The
 * other two constructors only create the details list, optionally setting a key, and leave every
 * other field at its default.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.config.structure.model;
using cytanor.config.structure.provider;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;

namespace cytanor.config.structure.core.license
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class LicenseEntry : Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			127,
			97,
			68,
			233,
			30,
			236,
			99,
			104,
			109,
			119,
			109,
			109,
			109,
			109,
			141,
			114,
			108,
			115,
			157,
			100,
			114,
			127,
			5,
			191,
			7,
			115,
			127,
			7,
			127,
			9,
			111,
			159,
			163,
			66,
			115,
			111,
			230,
			87,
			116,
			149,
			116,
			149,
			127,
			39,
			131,
			191,
			11,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseEntry(LicenseInfo license, CoreSystemStructureProvider instance, [DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] ConfigStructureSettings settings, bool active)
		{
			this.details = new ArrayList();
			this.active = active;
			// Copies the attributes so the removals below do not alter the LicenseInfo's own map.
			HashMap hashMap = new HashMap(license.getAttributes());
			this.currentlicensekey = (string)((Map)hashMap).remove("key");
			this.displayname = license.getDisplayName();
			((Map)hashMap).remove("displayname");
			((Map)hashMap).remove("error");
			this.error = license.getErrorMessage();
			this.valid = license.isValid();
			// java.sql.Date.valueOf expects a yyyy-[m]m-[d]d string and throws
			// IllegalArgumentException for anything else.
			string text = (string)((Map)hashMap).remove("expires");
			if (text != null && this.displayname != null)
			{
				// The display name is treated as a MessageFormat pattern whose {0} receives the
				// expiry date in the default locale's format.
				string text2 = DateFormat.getDateInstance().format(java.sql.Date.valueOf(text));
				this.displayname = MessageFormat.format(this.displayname, new object[]
				{
					text2
				});
			}
			if (text != null)
			{
				// Stored as epoch milliseconds, then shown in LONG format using the settings'
				// locale rather than the default one.
				this.expires = java.sql.Date.valueOf(text).getTime();
				string formattedExpires = DateFormat.getDateInstance(DateFormat.LONG, settings.getLocale()).format(new Date(this.expires));
				this.details.add(new LocalizedKey(instance.translate(settings, "license.info.expires", new object[0]), formattedExpires));
			}
			string text3 = (string)((Map)hashMap).remove("licensee");
			// The licensee detail is added even when the attribute is absent, in which case its
			// value is null.
			this.details.add(new LocalizedKey(instance.translate(settings, "license.info.licensee", new object[0]), text3));
			Iterator iterator = ((Map)hashMap).entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string text4 = (string)entry.getValue();
				string key = (string)entry.getKey();
				bool known;
				switch (key)
				{
				// "crplus" is listed only when the "app" attribute equals the fixed name below;
				// otherwise continue drops it without adding any detail.
				case "crplus":
				{
					string appName = (string)((Map)hashMap).get("app");
					if (!"solrivik Clear Reports".Equals(appName))
					{
						continue;
					}
					known = true;
					break;
				}
				case "app":
				case "watermark":
				case "additional":
				case "hwid":
				case "domain":
				case "email":
				case "ip":
				case "clientcount":
				case "cpu":
				case "api":
				case "server":
				case "commandline":
				case "gui":
				case "trial":
				case "version":
				case "namedusers":
				case "usercount":
				case "rent":
				case "fqdn":
				case "nodecount":
					known = true;
					break;
				default:
					known = false;
					break;
				}
				if (known)
				{
					// Known attributes get a translated "license.info." label, and true/false
					// values in any case or padding are replaced by translated words.
					if (string.Equals("true", text4.Trim(), System.StringComparison.OrdinalIgnoreCase))
					{
						text4 = instance.translate(settings, "license.info.true", new object[0]);
					}
					if (string.Equals("false", text4.Trim(), System.StringComparison.OrdinalIgnoreCase))
					{
						text4 = instance.translate(settings, "license.info.false", new object[0]);
					}
					this.details.add(new LocalizedKey(instance.translate(settings, "license.info." + (string)entry.getKey(), new object[0]), text4));
				}
				else
				{
					// Unknown attributes are listed with their raw key and value, untranslated.
					this.details.add(new LocalizedKey((string)entry.getKey(), (string)entry.getValue()));
				}
			}
		}

		[LineNumberTable(133)]
		public virtual string getLicenseKey()
		{
			return this.currentlicensekey;
		}

		/// <summary>
		/// This constructor sets only the details list, leaving the key, display name and every
		/// flag at its default.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			233,
			48,
			236,
			81
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LicenseEntry()
		{
			this.details = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			233,
			41,
			236,
			88,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseEntry(string licenseKey)
		{
			this.details = new ArrayList();
			this.currentlicensekey = licenseKey;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/config/structure/model/LocalizedKey;>;")]
		[LineNumberTable(141)]
		public virtual List getDetails()
		{
			return this.details;
		}

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/LocalizedKey;>;")]
		private ArrayList details;

		private string currentlicensekey;

		private string displayname;

		private string error;

		private bool valid;

		private bool active;

		private long expires;
	}
}
