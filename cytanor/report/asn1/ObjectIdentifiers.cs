/*
 * Converts dotted object identifier strings to their DER content octets, and keeps a static table
 * that maps dotted identifiers to readable names. WriteOid splits the string on dots and folds the
 * first two arcs into one value. It passes each value to WriteBase128, which emits it as
 * big-endian 7-bit groups.
 */
using System;
using cytanor.shared.utils;
using java.util;

namespace cytanor.report.asn1
{
	public class ObjectIdentifiers : Object
	{
		private static HashMap oidNames;

		internal static void WriteBase128(int i, MemoryStream ms)
		{
			// Shift 28 selects the highest 7-bit group of a 32-bit int. Leading zero groups are
			// skipped, but the last group is always written, so 0 yields one byte. Each byte
			// before the last carries the 128 continuation bit; e.g. 113549 splits into 6, 119, 13
			// and is written as 134, 247, 13.
			int shift = 28;
			int started = 0;
			while (shift >= 0)
			{
				int group = i >> shift & 127;
				if (started != 0 || group != 0 || shift == 0)
				{
					if (started == 0)
					{
						started = 1;
					}
					if (shift != 0)
					{
						group |= 128;
					}
					ms.write(group);
				}
				shift += -7;
			}
		}

		internal static void WriteOid(string str, MemoryStream ms)
		{
			// The pattern is a regular expression, so the dot is escaped.
			string[] parts = java.lang.String.instancehelper_split(str, "\\.");
			int count = parts.Length;
			int first = java.lang.Integer.parseInt(parts[0]);
			if (count < 2)
			{
				WriteBase128(first, ms);
			}
			else
			{
				int second = java.lang.Integer.parseInt(parts[1]);
				// The first two arcs share one value, 40 times the first plus the second; e.g. 1.2
				// gives 42.
				WriteBase128(40 * first + second, ms);
				for (int i = 2; i < count; i++)
				{
					int arc = java.lang.Integer.parseInt(parts[i]);
					WriteBase128(arc, ms);
				}
			}
		}

		static ObjectIdentifiers()
		{
			oidNames = new HashMap();
			oidNames.put("1.2.840.113549.1.7.1", "PKCS7 DATA");
			oidNames.put("1.2.840.113549.1.7.2", "PKCS7_SIGNED_DATA");
			oidNames.put("1.2.840.113549.2.5", "MD5");
			oidNames.put("1.2.840.113549.2.2", "MD2");
			oidNames.put("1.3.14.3.2.26", "SHA1");
			oidNames.put("1.2.840.113549.1.1.1", "RSAENCRYPTION");
			oidNames.put("1.2.840.10040.4.1", "DSA");
			oidNames.put("1.2.840.113549.1.9.3", "CONTENT_TYPE");
			oidNames.put("1.2.840.113549.1.9.4", "MESSAGE_DIGEST");
			oidNames.put("1.2.840.113549.1.9.5", "SIGNING_TIME");
			oidNames.put("1.2.840.113549.1.1.2", "MD2RSA");
			oidNames.put("1.2.840.113549.1.1.4", "MD5RSA");
			oidNames.put("1.2.840.113549.1.1.5", "SHA1RSA");
			oidNames.put("2.5.4.3", "AT_COMMON_NAME");
			oidNames.put("2.5.4.4", "AT_SURNAME");
			oidNames.put("2.5.4.5", "AT_SERIAL_NUMBER");
			oidNames.put("2.5.4.6", "AT_COUNTRY_NAME");
			oidNames.put("2.5.4.7", "AT_LOCALITY_NAME");
			oidNames.put("2.5.4.8", "AT_STATE_OF_PROVINCE_NAME");
			oidNames.put("2.5.4.9", "AT_STREET_ADRESS");
			oidNames.put("2.5.4.10", "AT_ORGANIZATION_NAME");
			oidNames.put("2.5.4.11", "AT_ORGANIZATION_UNIT_NAME");
			oidNames.put("2.5.29.14", "SUBJECT_KEY_IDENTIFIER");
			oidNames.put("2.5.29.19", "BASIC_CONSTRAINS");
			oidNames.put("2.5.29.32", "CERTIFICATE_POLICIES");
			oidNames.put("2.5.29.35", "AUTHORITY_KEY_IDENTIFIER");
			oidNames.put("1.3.6.1.5.5.7.1.1", "PE_AUTHORITY_INFO_ACCESS");
			oidNames.put("1.3.6.1.5.5.7.1.2", "PE_BIOMETRIC_INFO");
			oidNames.put("1.3.6.1.5.5.7.1.3", "PE_QC_STATEMENTS");
			oidNames.put("2.5.29.15", "KEY_USAGE");
		}
	}
}
