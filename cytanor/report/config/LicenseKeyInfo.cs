/*
 * Keeps one shared wrapper around the active LicenseInfo and answers license questions from it:
 * validity, display text, licensee, error message, expiry, watermark and attribute flags.
 * getCurrent creates the wrapper on first use. Before that, once the plugin manager has left INIT,
 * it builds cytanor.report.Engine by reflection. The static constructor registers a
 * LicenseChangeListener, so every license change passes through licenseChanged and replaces the
 * shared wrapper. The string constructor picks one LicenseInfo from the key's parsed candidates,
 * or builds an invalid placeholder when there are none.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using cytanor.config;
using cytanor.plugin;

namespace cytanor.report.config
{
	[SourceFile("SourceFile")]
	public sealed class LicenseKeyInfo : java.lang.Object
	{
		private static LicenseKeyInfo current;

		private LicenseInfo licenseInfo;

		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 203, 121, 223, 52, 3, 98, 167,
			144
		})]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static LicenseKeyInfo getCurrent()
		{
			// The wrapper is built only when unset; after that the cached one is returned until a
			// license change replaces it.
			if (current == null)
			{
				try
				{
					// The reflective Engine construction is skipped while the plugin manager is
					// still in INIT, and the created object is not kept.
					if (current == null && ServerPluginManager.getInstance().getState() != ServerPluginManager.ServerPluginManagerState.INIT)
					{
						Class.forName("cytanor.report.Engine", GetCallerId()).getConstructor(new Class[]
						{
							ClassLiteral<java.lang.String>.Value
						}, GetCallerId()).newInstance(new object[]
						{
							"java"
						}, GetCallerId());
					}
				}
				catch (System.Exception t)
				{
					// A failure in the reflective call is only logged through BaseUtils.error, and
					// the wrapper is still built below.
					System.Exception e = ByteCodeHelper.MapException<System.Exception>(t, ByteCodeHelper.MapFlags.None);
					BaseUtils.error(e);
				}
				// This runs whether or not the Engine call succeeded; the internal constructor
				// throws if ConfigKeyParser.getCurrent() returns null.
				current = new LicenseKeyInfo(ConfigKeyParser.getCurrent());
			}
			return current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(137)]
		public string getErrorMessage()
		{
			return licenseInfo.getErrorMessage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(110)]
		public string getLicenseText()
		{
			return licenseInfo.getDisplayName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(128)]
		public bool isValid()
		{
			return licenseInfo.isValid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(155)]
		public string getWaterMark()
		{
			// Gives null when the attribute map has no "watermark" entry.
			return (string)licenseInfo.getAttributes().get("watermark");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 105, 100, 108, 130, 109, 124, 105,
			104, 130, 99, 106, 152, 109, 111, 106, 159, 42
		})]
		public LicenseKeyInfo(string licenseKey)
		{
			// A null key falls back to the license parsed from the current configuration.
			if (licenseKey == null)
			{
				licenseInfo = ConfigKeyParser.getCurrent();
				return;
			}
			// validate can yield several candidates; the first valid one wins, otherwise the first
			// entry is kept so that its error message can be reported.
			List list = new ConfigKeyParser().validate(licenseKey);
			Iterator iterator = list.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				LicenseInfo candidate = (LicenseInfo)iterator.next();
				if (candidate.isValid())
				{
					licenseInfo = candidate;
					return;
				}
			}
			if (list.size() > 0)
			{
				licenseInfo = (LicenseInfo)list.get(0);
				return;
			}
			// With no candidates at all, an invalid LicenseInfo is built whose message names the
			// active configuration as scope/name.
			Configuration configuration = ConfigurationManager.getInstance().getCurrent();
			string scopeName = ConfigurationManager.getScopeName(configuration.getScope());
			string name = configuration.getName();
			licenseInfo = new LicenseInfo(null, null, "No license key in the current configuration: \"" + scopeName + "/" + name + "\". You need to set a license key. You can request a trial license key from: https://licensing.example/products/clear-reports/trial-license-request.", new HashMap());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(31)]
		private static void licenseChanged(LicenseInfo li)
		{
			// Replaces the shared wrapper, so later getCurrent calls see the new license; a null
			// li makes the constructor throw.
			current = new LicenseKeyInfo(li);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(101)]
		public bool isPlus()
		{
			// parseBoolean gives false for a missing (null) value and for any text other than
			// "true" in any case, so only a valid license with crplus=true passes.
			return licenseInfo.isValid() && java.lang.Boolean.parseBoolean((string)licenseInfo.getAttributes().get("crplus"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(119)]
		public string getLicensee()
		{
			return licenseInfo.getLicensee();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(164)]
		public bool isSite()
		{
			// Only the absence of the "ip" key matters here; its value is never examined.
			return licenseInfo.isValid() && licenseInfo.getAttributes().get("ip") == null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(146)]
		public bool hasExpiredDate()
		{
			return licenseInfo.hasExpiredDate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 105, 104, 104
		})]
		internal LicenseKeyInfo([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] LicenseInfo license)
		{
			Objects.requireNonNull(license);
			licenseInfo = license;
		}

		[LineNumberTable(175)]
		public LicenseInfo getLicenseInfo()
		{
			return licenseInfo;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 119
		})]
		static LicenseKeyInfo()
		{
			// Runs once, on first use of the class, so the listener stays registered for the life
			// of the process.
			LicenseManager.getInstance().addLicenseListener(new LicenseChangeListener());
		}

		internal static CallerID GetCallerId()
		{
			// Created lazily and reused as the caller identity for the reflective calls in
			// getCurrent.
			if (callerId == null)
			{
				callerId = new LicenseCallerId();
			}
			return callerId;
		}

		private sealed class LicenseCallerId : CallerID
		{
			internal LicenseCallerId()
			{
			}
		}

		[SpecialName]
		private sealed class LicenseChangeListener : LicenseListener
		{
			internal LicenseChangeListener()
			{
			}

			public void licenseChanged(LicenseInfo license)
			{
				LicenseKeyInfo.licenseChanged(license);
			}
		}
	}
}
