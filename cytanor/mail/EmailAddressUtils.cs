using cytanor.id;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;
using javax.mail.internet;
using Object = java.lang.Object;
using String = java.lang.String;

namespace cytanor.mail {
	/// <summary>
	/// <para>Utility class that can be used to convert array of email addresses to the string, where elements (email addresses)
	/// are separated by semicolons.</para>
	/// </summary>
	public class EmailAddressUtils : Object
	{
		/// <summary>
		/// <para>Converts array of email addresses to the string, where elements (email addresses) are separated by semicolon and
		/// optionally filters out strings that are not valid email addresses. While checking the validity of email address,
		/// following format will be allowed: name &lt;email@address.domain&gt;, e.g.: Name &lt;address@example.com&gt;.
		/// Please note that in some places ASCII space character is not valid. Instead a non-breaking space must be used to not break
		/// solrivik-api.js toBase64.</para>
		/// </summary>
		/// <param name="emailAddresses">Array of email addresses.</param>
		/// <param name="filterOutInvalidEntries">If true, empty entries as well as all strings that are not valid email addresses
		/// will be filtered out.</param>
		/// <returns>String, where elements (email addresses) are separated by semicolons.</returns>
		public static string convertEmailAddressesToString(List emailAddresses, bool filterOutInvalidEntries)
		{
			// A null list becomes an empty string rather than null. Without filtering, entries are
			// joined exactly as given, including blanks and invalid strings.
			int num = (filterOutInvalidEntries ? 1 : 0);
			if (emailAddresses == null)
			{
				return "";
			}
			Stream stream = emailAddresses.stream();
			if (num != 0)
			{
				stream = stream.filter((Predicate)(object)new ValidEntryFilter());
			}
			Stream stream2 = stream;
			object text = ";";
			CharSequence delimiter;
			delimiter.__ref__ = text;
			// Entries are joined with ";" and no trailing separator; an empty list or a fully
			// filtered list gives "".
			return (string)stream2.collect(Collectors.joining(delimiter));
		}

		/// <summary>
		/// <para>Creates list of the valid email addresses from the string sequence, where elements (email addresses) are separated by
		/// commas or semicolons. While checking the validity of email address, following format will be allowed:
		/// name &lt;email@address.domain&gt;, e.g.: Name &lt;address@example.com&gt;.
		/// Please note that in some places ASCII space character is not valid. Instead a non-breaking space must be used to not break
		/// solrivik-api.js toBase64.</para>
		/// </summary>
		/// <param name="value">Email address list.</param>
		/// <returns>List of valid email addresses.</returns>
		public static List getValidEmailAddressesFrom(string value)
		{
			// Order is kept from the input, and duplicate addresses are not merged.
			return (List)splitEmailAddresses(value).stream().filter((Predicate)(object)new ValidAddressFilter()).collect(Collectors.toList());
		}

		/// <summary>
		/// <para>Get first email address from string.</para>
		/// </summary>
		/// <param name="value">Email addresses string. The formate is the same like for 
		/// <see cref="M:cytanor.mail.EmailAddressUtils.getValidEmailAddressesFrom(System.String)">getValidEmailAddressesFrom</see></param>
		/// <returns>first email address or null</returns>
		public static string getFirstEmailAddress(string value)
		{
			List validEmailAddressesFrom = getValidEmailAddressesFrom(value);
			if (validEmailAddressesFrom.isEmpty())
			{
				return null;
			}
			// The entry is returned as written, including any display name, not the bare address
			// extracted during validation.
			return (string)validEmailAddressesFrom.get(0);
		}

		/// <summary>
		/// <para>Removes all invalid email addresses from the field value. If the value becomes empty, returns default value for this
		/// field, otherwise returns filtered value.</para>
		/// </summary>
		/// <param name="field">User/Group field for removing invalid email addresses.</param>
		/// <param name="value">Field value to validate and, if necessary, change.</param>
		/// <param name="lengthLimit">Value length limit in DB.</param>
		/// <param name="entryID">Guid for the User/Group entry in implementation.</param>
		/// <returns>Value with removed invalid email addresses or default value for the field if all email addresses are invalid.</returns>
		public static string getValidOrDefaultValue(Field @field, string value, int lengthLimit, [DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] GUID entryID)
		{
			// Each log action is wrapped in a Runnable so it runs only on the branch that needs
			// it. entryID may be null, and the messages then leave out the ID.
			Runnable logInvalidEmailAddressException = (Runnable)(object)new NoValidAddressLogger(entryID, value, @field);
			Runnable logEmailAddressesWithLengthFitting = (Runnable)(object)new IgnoredAddressesLogger(entryID, @field);
			Runnable logTooManyEmailAddressesException = (Runnable)(object)new TooLongValueLogger(entryID, @field);
			List emailAddresses = splitEmailAddresses(value);
			if (emailAddresses.isEmpty())
			{
				// A null, blank or separator-only value gives "" rather than the field default,
				// because the default is reserved for values that contain entries but no valid
				// address.
				return "";
			}
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			Iterator iterator = emailAddresses.iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				if (testEmailAddressString(text))
				{
					((List)arrayList).add(text);
				}
				else
				{
					((List)arrayList2).add(text);
				}
			}
			// Invalid entries are logged as ignored only when at least one valid entry survives;
			// otherwise the whole value falls back to the default.
			if (!((List)arrayList2).isEmpty())
			{
				if (((List)arrayList).isEmpty())
				{
					logInvalidEmailAddressException.run();
					// The default is returned as it is, without being checked against lengthLimit
					// or validated as an address.
					return (string)@field.getDefaultValue();
				}
				logEmailAddressesWithLengthFitting.run();
			}
			string text2 = ";";
			StringBuilder stringBuilder = new StringBuilder();
			Iterator iterator2 = ((List)arrayList).iterator();
			while (iterator2.hasNext())
			{
				string text3 = (string)iterator2.next();
				if (stringBuilder.length() + String.instancehelper_length(text2) + String.instancehelper_length(text3) <= lengthLimit)
				{
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append(text2);
					}
					stringBuilder.append(text3);
				}
				else
				{
					logTooManyEmailAddressesException.run();
					// Entries are dropped whole and never cut. Once one does not fit, it and all
					// later ones are discarded, even if a shorter later entry would still have
					// fit.
					break;
				}
			}
			// The result can be "" if even the first valid address exceeds the limit; only a
			// too-long warning is logged in that case.
			return stringBuilder.toString();
		}

		/// <summary>
		/// <para>Checks if the string contains one or more invalid email addresses. If so, throws an exception.</para>
		/// </summary>
		/// <param name="value">String where elements (email addresses) are separated by commas or semicolons.</param>
		/// <exception cref="T:java.lang.Exception">If the value contains one or more invalid email addresses.</exception>
		public static void throwIfContainsInvalidEmailAddresses(string value)
		{
			List invalidEmailAddressesFrom = getInvalidEmailAddressesFrom(value);
			if (!invalidEmailAddressesFrom.isEmpty())
			{
				Stream stream = invalidEmailAddressesFrom.stream();
				object text = ", ";
				CharSequence delimiter;
				delimiter.__ref__ = text;
				string text2 = (string)stream.collect(Collectors.joining(delimiter));
				// The offending entries, joined with ", ", are placed into the localized message
				// so the user sees each rejected string. A null or blank value throws nothing.
				string msg = UsersAndGroups.MSG.getMsg("fieldvalidation.invalidemailaddresses", new object[]
				{
					text2
				});
				Throwable.__suppressFillInStackTrace__();
				throw new FieldValidationException(msg);
			}
		}

		/// <summary>
		/// Stream predicate for getValidEmailAddressesFrom; keeps entries that
		/// testEmailAddressString accepts.
		/// </summary>
		private sealed class ValidAddressFilter : Predicate
		{
			internal ValidAddressFilter()
			{
			}

			public bool test(object e)
			{
				return EmailAddressUtils.isValidEmailAddress((string)e);
			}

			public Predicate and(Predicate e)
			{
				return Predicate.__DefaultMethods.and(this, e);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate e)
			{
				return Predicate.__DefaultMethods.or(this, e);
			}
		}

		/// <summary>
		/// The inverse of ValidAddressFilter, used by getInvalidEmailAddressesFrom, so the two
		/// lists split the entries with no overlap.
		/// </summary>
		private sealed class InvalidAddressFilter : Predicate
		{
			internal InvalidAddressFilter()
			{
			}

			public bool test(object e)
			{
				return EmailAddressUtils.isInvalidEmailAddress((string)e);
			}

			public Predicate and(Predicate e)
			{
				return Predicate.__DefaultMethods.and(this, e);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate e)
			{
				return Predicate.__DefaultMethods.or(this, e);
			}
		}

		private sealed class NoValidAddressLogger : Runnable
		{
			private readonly GUID entryID;

			private readonly string value;

			private readonly Field field;

			internal NoValidAddressLogger(GUID e, string f, Field g)
			{
				entryID = e;
				value = f;
				field = g;
			}

			public void run()
			{
				EmailAddressUtils.logNoValidEmailAddress(entryID, value, field);
			}
		}

		private sealed class IgnoredAddressesLogger : Runnable
		{
			private readonly GUID entryID;

			private readonly Field field;

			internal IgnoredAddressesLogger(GUID e, Field f)
			{
				entryID = e;
				field = f;
			}

			public void run()
			{
				EmailAddressUtils.logInvalidEmailAddressesIgnored(entryID, field);
			}
		}

		private sealed class TooLongValueLogger : Runnable
		{
			private readonly GUID entryID;

			private readonly Field field;

			internal TooLongValueLogger(GUID e, Field f)
			{
				entryID = e;
				field = f;
			}

			public void run()
			{
				EmailAddressUtils.logValueTooLong(entryID, field);
			}
		}

		/// <summary>
		/// Used only by convertEmailAddressesToString when filtering is requested; blank entries
		/// fail it because the length check rejects them.
		/// </summary>
		private sealed class ValidEntryFilter : Predicate
		{
			internal ValidEntryFilter()
			{
			}

			public bool test(object e)
			{
				return EmailAddressUtils.isValidEntry((string)e);
			}

			public Predicate and(Predicate e)
			{
				return Predicate.__DefaultMethods.and(this, e);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate e)
			{
				return Predicate.__DefaultMethods.or(this, e);
			}
		}

		/// <summary>
		/// Consumer that discards parse exceptions, so that validity tests stay quiet and do not
		/// log.
		/// </summary>
		private sealed class IgnoringExceptionConsumer : Consumer
		{
			internal IgnoringExceptionConsumer()
			{
			}

			public void accept(object e)
			{
				EmailAddressUtils.ignoreException((Exception)e);
			}

			public Consumer andThen(Consumer e)
			{
				return Consumer.__DefaultMethods.andThen(this, e);
			}
		}

		private static void logValueTooLong(GUID guid, Field f)
		{
			string message;
			if (guid != null)
			{
				message = String.format("Value of the field \"%s\" defined for entry with ID \"%s\" is too long. Shortened value will be used instead.", new object[]
				{
					f.getKey(),
					guid
				});
			}
			else
			{
				message = String.format("Value of the field \"%s\" is too long. Shortened value will be used instead.", new object[]
				{
					f.getKey()
				});
			}
			UsersAndGroups.LOGGER.warn(message);
		}

		private static void logNoValidEmailAddress(GUID guid, string str, Field f)
		{
			string message;
			if (guid != null)
			{
				message = String.format("Value \"%s\" of the field \"%s\" defined for entry with ID \"%s\" does not include valid email address. Default value will be used instead.", new object[]
				{
					str,
					f.getKey(),
					guid
				});
			}
			else
			{
				message = String.format("Value \"%s\" of the field \"%s\" does not include valid email address. Default value will be used instead.", new object[]
				{
					str,
					f.getKey()
				});
			}
			UsersAndGroups.LOGGER.warn(message);
		}

		private static void ignoreException(Exception e)
		{
		}

		/// <summary>
		/// <para>Creates list of the email addresses from the string sequence, where elements (email addresses) are separated 
		/// by commas or semicolons.</para>
		/// </summary>
		/// <param name="str">Email address list</param>
		/// <returns>List of the trimmed, non-empty entries</returns>
		private static List splitEmailAddresses(string str)
		{
			ArrayList arrayList = new ArrayList();
			if (str == null)
			{
				return arrayList;
			}
			StringTokenizer stringTokenizer = new StringTokenizer(str, ";,");
			while (stringTokenizer.hasMoreTokens())
			{
				// Entries are trimmed and blanks dropped, so a value with only separators or
				// spaces yields an empty list and never null.
				string text = String.instancehelper_trim(stringTokenizer.nextToken());
				if (!String.instancehelper_isEmpty(text))
				{
					((List)arrayList).add(text);
				}
			}
			return arrayList;
		}

		/// <summary>
		/// <para>Writes a warning with a detailed description for the passed field to the logs. Is used to report an invalid email address 
		/// in a particular field.</para>
		/// </summary>
		/// <param name="guid">The standalone ID of the user/group object</param>
		/// <param name="f">The field that is logged</param>
		private static void logInvalidEmailAddressesIgnored(GUID guid, Field f)
		{
			string message;
			if (guid != null)
			{
				message = String.format("Value of the field \"%s\" defined for entry with ID \"%s\" includes at least one invalid email address, which will be ignored.", new object[]
				{
					f.getKey(),
					guid
				});
			}
			else
			{
				message = String.format("Value of the field \"%s\" includes at least one invalid email address, which will be ignored.", new object[]
				{
					f.getKey()
				});
			}
			UsersAndGroups.LOGGER.warn(message);
		}

		private static bool isValidEntry(string str)
		{
			return testEmailAddressString(str);
		}

		private static bool isInvalidEmailAddress(string str)
		{
			return !testEmailAddressString(str);
		}

		private static bool isValidEmailAddress(string str)
		{
			return testEmailAddressString(str);
		}

		/// <summary>
		/// <para>Converts string representation of an email address to a <see cref="T:javax.mail.internet.InternetAddress"></see>.
		/// This method has the following notations:</para>
		/// <para>An address can either be a simple address - 'address@example.com' - or a fancy 
		/// address - 'Name &lt;address@example.com&gt;' - the prefix is too be ignored.'</para>
		/// </summary>
		/// <param name="addr">a simple string address, can be null</param>
		/// <param name="exceptionConsumer">a exception consumer who's exceptions should be notified.</param>
		/// <returns>A internet address or null if the address is not valid</returns>
		public static InternetAddress getEmailAddress(string addr, Consumer exceptionConsumer)
		{
			bool flag = addr != null && String.instancehelper_length(String.instancehelper_trim(addr)) > 5;
			InternetAddress result;
			if (flag)
			{
				try
				{
					addr = String.instancehelper_replace(addr, '\u00A0', ' ');
					// 60 and 62 are the char codes of '<' and '>'; only the first occurrence of
					// each is used.
					int num = String.instancehelper_indexOf(addr, 60);
					int num2 = String.instancehelper_indexOf(addr, 62);
					if (num > -1)
					{
						if (num2 > num)
						{
							addr = String.instancehelper_substring(addr, num + 1, num2);
						}
						else
						{
							addr = String.instancehelper_substring(addr, num + 1);
						}
					}
					else
					{
						if (num2 > -1)
						{
							addr = String.instancehelper_substring(addr, 0, num2);
						}
					}
					addr = String.instancehelper_trim(addr);
					// Strict parsing rejects anything that is not exactly one address, so input
					// that still holds a list or extra text after the cut is reported as invalid.
					InternetAddress internetAddress = new InternetAddress(addr, true);
					result = internetAddress;
					return result;
				}
				catch (System.Exception e)
				{
					// Only Java exceptions are handled here; a CLR exception that has no Java
					// mapping is rethrown unchanged.
					Exception e2 = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
					if (e2 == null)
					{
						throw;
					}
					Exception ex = e2;
					// A null consumer is allowed, and then a parse failure silently results in
					// null.
					if (exceptionConsumer != null)
					{
						exceptionConsumer.accept(ex);
					}
				}
			}
			result = null;
			return result;
		}

		/// <summary>
		/// <para>Returns invalid email addresses in the provided value.</para>
		/// </summary>
		/// <param name="value">String where elements (email addresses) are separated by commas or semicolons</param>
		/// <returns>List of the invalid email addresses</returns>
		public static List getInvalidEmailAddressesFrom(string value)
		{
			return (List)splitEmailAddresses(value).stream().filter((Predicate)(object)new InvalidAddressFilter()).collect(Collectors.toList());
		}

		/// <summary>
		/// <para>Test the string that it contains only one email address.
		/// This method has the following notations:</para>
		/// <para>An address can either be a simple address - 'address@example.com' - or a fancy 
		/// address - 'Name &lt;address@example.com&gt;' - the prefix is too be ignored.'</para>
		/// </summary>
		/// <param name="in">a simple string address, can be null</param>
		/// <returns>true if the input is a valid email address</returns>
		public static bool testEmailAddressString(string @in)
		{
			// Validity means only that getEmailAddress returns a non-null address; the exception
			// text is thrown away because the caller needs just the yes/no answer.
			return getEmailAddress(@in, (Consumer)(object)new IgnoringExceptionConsumer()) != null;
		}

		public EmailAddressUtils()
		{
		}
	}
}
