/*
 * Encodes an algorithm as a DER SEQUENCE holding its object identifier followed by a NULL
 * parameter.
 */
using System;

namespace cytanor.report.asn1
{
	public class AlgorithmIdentifier : Object
	{
		private string algorithmOid;

		public virtual Asn1Node Encode(DerWriter writer, Asn1Node parent)
		{
			Asn1Node node = writer.BeginSequence(parent);
			writer.WriteOidString(algorithmOid, node);
			writer.WriteNull(node);
			return node;
		}

		internal AlgorithmIdentifier(string str, object obj)
		{
			algorithmOid = str;
		}
	}
}
