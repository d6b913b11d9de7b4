/*
 * Static guard methods check one field value each and throw FieldValidationException with a
 * localized message from UsersAndGroups.MSG when the value breaks a rule. The checks share no
 * state, so callers can run them in any order, and the first one that fails stops the chain. A bad
 * limit argument is reported with IllegalArgumentException instead, which keeps caller mistakes
 * apart from bad field input.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api
{
	/// <summary>
	/// Provides common validation functionality for fields.
	/// </summary>
	[SourceFile("SourceFile")]
	public class BasicFieldValidation : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			100,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfNull(object value)
		{
			if (value == null)
			{
				throw new FieldValidationException(UsersAndGroups.MSG.getMsg("fieldvalidation.null", new object[0]));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			101,
			145,
			104,
			101,
			159,
			20
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfLengthExceedsLimit([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string value, int maxLength)
		{
			// A negative limit is a caller mistake, not bad input. A limit of zero admits only the
			// empty string.
			if (maxLength < 0)
			{
				throw new java.lang.IllegalArgumentException("max length must not be negative");
			}
			// The length counts UTF-16 code units, so a character outside the Basic Multilingual
			// Plane counts as two.
			int num = java.lang.String.instancehelper_length(value);
			if (num > maxLength)
			{
				// The limit is passed first and the actual length second. For "abcdef" with
				// maxLength 5 the arguments are 5 and 6, and a string of exactly five characters
				// passes.
				string msg = UsersAndGroups.MSG.getMsg("fieldvalidation.toolong", new object[]
				{
					java.lang.Integer.valueOf(maxLength),
					java.lang.Integer.valueOf(num)
				});
				throw new FieldValidationException(msg);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			106,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfNegative(double value)
		{
			// NaN and negative zero both compare false here, so neither one is rejected.
			if ((double)value < 0.0)
			{
				throw new FieldValidationException(UsersAndGroups.MSG.getMsg("fieldvalidation.negative", new object[0]));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			102,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfNegative(long value)
		{
			if (value < 0L)
			{
				throw new FieldValidationException(UsersAndGroups.MSG.getMsg("fieldvalidation.negative", new object[0]));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			101,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfNegative(int value)
		{
			if (value < 0)
			{
				throw new FieldValidationException(UsersAndGroups.MSG.getMsg("fieldvalidation.negative", new object[0]));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			123,
			66,
			106,
			145,
			103,
			159,
			22
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfExceedsLimit(double value, double limit)
		{
			// A NaN limit gets past this check, and after that no value can exceed it.
			if ((double)limit < 0.0)
			{
				throw new java.lang.IllegalArgumentException("limit must not be negative");
			}
			// A value equal to the limit passes. For value 10.5 and limit 10 the message gets 10.0
			// and then 10.5.
			if ((double)value > (double)limit)
			{
				string msg = UsersAndGroups.MSG.getMsg("fieldvalidation.toolarge", new object[]
				{
					java.lang.Double.valueOf((double)limit),
					java.lang.Double.valueOf((double)value)
				});
				throw new FieldValidationException(msg);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			100,
			191,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwIfZero(int value)
		{
			// Only zero is rejected and negative values pass, so throwIfNegative must also be
			// called when both rules apply.
			if (value == 0)
			{
				throw new FieldValidationException(UsersAndGroups.MSG.getMsg("fieldvalidation.zero", new object[0]));
			}
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BasicFieldValidation()
		{
		}
	}
}
