/*
 * Holds the outcome of reading a license: an optional display name, licensee and error message, a
 * trial flag, and a non-null map of string attributes. Validity depends only on the error message.
 * The four-argument constructor derives the trial flag from whether the map holds an "expires"
 * value, then delegates to the five-argument one, which sets every field once. hasExpiredDate
 * repeats that lookup each time it is called. Because the map is shared with callers, it and
 * isTrial can disagree if the map changes after construction.
 */
using System;
using IKVM.Attributes;
using java.lang;
using java.util;
using CharSequence = java.lang.CharSequence;
using Comparable = java.lang.Comparable;
using Runnable = java.lang.Runnable;
using String = System.String;
using System.Runtime.CompilerServices;

namespace cytanor.config
{
	[SourceFile("SourceFile")]
	public class LicenseInfo : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string displayName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string licensee;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string errorMessage;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool trial;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		private Map attributes;

		/// <summary>
		/// attributes must not be null, because its get runs before delegation. An "expires" key
		/// that maps to null counts the same as a missing key, so that license is not a trial. For
		/// example, a map containing expires gives trial true, and an empty map gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			127,
			1
		})]
		public LicenseInfo([DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string licensee, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string error, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})] Map attributes) : this(displayName, licensee, error, ((string) attributes.@get("expires") == null ? 0 : 1) != 0, attributes)
		{
		}

		[DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[LineNumberTable(117)]
		public virtual Map getAttributes()
		{
			// Returns the stored map itself, so a caller who changes it also changes what
			// hasExpiredDate reports later.
			return attributes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(100)]
		public bool hasExpiredDate()
		{
			// Checks only that an "expires" value is present; no date is parsed or compared with
			// the current time.
			return ((string) attributes.@get("expires") == null ? 0 : 1) != 0;
		}

		[LineNumberTable(62)]
		public virtual bool isValid()
		{
			// True exactly when the error message is null; the display name, licensee and
			// attributes play no part.
			return ((object) errorMessage != null ? 0 : 1) != 0;
		}

		[DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(72)]
		public virtual string getDisplayName()
		{
			return displayName;
		}

		[DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(92)]
		public virtual string getErrorMessage()
		{
			return errorMessage;
		}

		[LineNumberTable(108)]
		public bool isTrial()
		{
			// Fixed at construction, either passed in directly or inferred from "expires" by the
			// four-argument constructor.
			return trial;
		}

		/// <summary>
		/// Stores each argument as given, with no null checks or copying.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZLjava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			65,
			68,
			105,
			104,
			104,
			104,
			105,
			104
		})]
		public LicenseInfo([DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string displayName, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string licensee, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})] string error, bool trial, [DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})] Map attributes)
		{
			// Passing the flag through an int and back leaves its value unchanged.
			int num = trial ? 1 : 0;
			this.displayName = displayName;
			this.licensee = licensee;
			errorMessage = error;
			this.attributes = attributes;
			this.trial = (num != 0);
		}

		[DynamicAnnotation(new object[]
		{
			(byte) 64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(82)]
		public virtual string getLicensee()
		{
			return this.licensee;
		}
	}
}
