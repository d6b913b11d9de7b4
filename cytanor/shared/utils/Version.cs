/*
 * Parses a dotted version string into up to four integer parts and orders versions by comparing
 * those parts in turn. The constructor scans the trimmed text with a dot appended and treats each
 * non-digit character as the end of a number. The raw input is kept for toString, and a shared
 * instance holds the parsed version of the running Java runtime.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.shared.utils
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/shared/utils/Version;>;")]
	[Implements(new string[]
	{
		"java.lang.Comparable"
	})]
	public class Version : java.lang.Object, java.lang.Comparable
	{
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 105, 100, 109, 130, 104, 159, 0, 99, 99, 111, 138, 106, 230, 69, 139, 254, 72, 227, 57, 99, 157,
			138, 164, 153, 105, 131, 105, 131, 105, 131, 105, 130, 101, 165, 103, 226, 25, 234, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Version(string version)
		{
			// For null input, the text comes from String.valueOf and all four parts stay at their
			// default of zero.
			if (version == null)
			{
				this.text = java.lang.String.valueOf(version);
				return;
			}
			this.text = version;
			// The appended dot ends the last number. For example, "1.8.0_292" sets major 1 and
			// minor 8 at the dots, then the underscore stores build 0 and stops parsing.
			version = new java.lang.StringBuilder().append(java.lang.String.instancehelper_trim(version)).append('.').toString();
			int part = 0;
			int start = 0;
			for (int index = 0; index < java.lang.String.instancehelper_length(version); index++)
			{
				int character = java.lang.String.instancehelper_charAt(version, index);
				if (java.lang.Character.isDigit((char)character))
				{
					continue;
				}
				string number = java.lang.String.instancehelper_substring(version, start, index);
				int value;
				try
				{
					value = java.lang.Integer.parseInt(number);
				}
				catch (java.lang.NumberFormatException)
				{
					// An empty number followed by text matching a ${...} placeholder becomes
					// int.MaxValue, so it sorts above real numbers. Any other unparsable piece
					// becomes 0.
					if (java.lang.String.instancehelper_isEmpty(number) && java.lang.String.instancehelper_matches(java.lang.String.instancehelper_substring(version, index), "\\$\\{.+\\}.*?"))
					{
						value = int.MaxValue;
					}
					else
					{
						value = 0;
					}
				}
				switch (part)
				{
				case 0:
					this.major = value;
					break;
				case 1:
					this.minor = value;
					break;
				case 2:
					this.build = value;
					break;
				// The fourth part ends parsing whatever follows it.
				case 3:
					this.microBuild = value;
					return;
				}
				part++;
				start = index + 1;
				// A separator other than a dot ends parsing, and later parts stay zero.
				if (character != '.')
				{
					return;
				}
			}
		}

		[LineNumberTable(127)]
		public virtual int getMajor()
		{
			return this.major;
		}

		[LineNumberTable(162)]
		public override string toString()
		{
			return this.text;
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 98, 111, 143, 111, 143, 111, 143
		})]
		public virtual int compareTo(Version @ref)
		{
			// Parts are compared from major down to microBuild. The difference of the first
			// unequal pair is returned, so only its sign matters.
			if (this.major != @ref.major)
			{
				return this.major - @ref.major;
			}
			if (this.minor != @ref.minor)
			{
				return this.minor - @ref.minor;
			}
			if (this.build != @ref.build)
			{
				return this.build - @ref.build;
			}
			return this.microBuild - @ref.microBuild;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(91)]
		public virtual bool isHigherOrEquals(Version @ref)
		{
			return this.compareTo(@ref) >= 0;
		}

		[LineNumberTable(101)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isHigherThan(Version @ref)
		{
			return this.compareTo(@ref) > 0;
		}

		[LineNumberTable(136)]
		public virtual int getMinor()
		{
			return this.minor;
		}

		[LineNumberTable(145)]
		public virtual int getBuild()
		{
			return this.build;
		}

		[LineNumberTable(154)]
		public virtual int getMicroBuild()
		{
			return this.microBuild;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(10)]
		public virtual int compareTo(object obj)
		{
			// Casts to Version, so a non-Version argument fails the cast.
			return this.compareTo((Version)obj);
		}

		[LineNumberTable(171)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static Version getJavaVersion()
		{
			return Version.javaVersion;
		}

		[LineNumberTable(23)]
		static Version()
		{
			// Runs once, on first use of the class, from the runtime's java.version property.
			Version.javaVersion = new Version(java.lang.System.getProperty("java.version"));
		}

		// Routes .NET comparisons through the object overload to the same ordering.
		int IComparable.CompareTo(object obj) => this.compareTo(obj);

		private string text;

		private int major;

		private int minor;

		private int build;

		private int microBuild;

		private static Version javaVersion;
	}
}
