/*
 * Holds an attribute's object identifier and its data bytes.
 */
using System;

namespace cytanor.report.asn1
{
	public class SignedAttribute : Object
	{
		private string oid;

		private byte[] data;

		internal SignedAttribute(string str, byte[] barr)
		{
			oid = str;
			data = barr;
		}
	}
}
