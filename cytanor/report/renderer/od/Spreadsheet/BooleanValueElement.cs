/*
 * Describes a boolean number-style element for the ODS writer. It keeps an IntKey alongside the
 * writer and locale, which go to the NumberStyle2 base with the "boolean" family. WriteAttributes
 * emits an empty number:boolean child through the shared OdsWriter and then delegates to the base
 * attributes; WriteOpen only delegates. Equality and hashing extend the base versions with the
 * key, so two elements match only when the base considers them equal and their keys are equal or
 * both null.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class BooleanValueElement : NumberStyle2
	{
		/// <summary>
		/// Part of the identity used by equals and hashCode; it may be null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IntKey key;

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 112, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BooleanValueElement(OdsWriter writer, Locale locale, IntKey key)
			: base(writer, "boolean", locale)
		{
			this.key = key;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 104, 108, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			// The number:boolean element is written empty, before any attributes the base writes.
			writer.EmptyElement("number:boolean");
			base.WriteAttributes();
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 100, 104, 125
		})]
		public override int hashCode()
		{
			int result = base.hashCode();
			// Standard 31-multiplier combination, where a null key contributes 0: for a base hash
			// of 5 and a null key the result is 155.
			return 31 * result + ((this.key != null) ? this.key.hashCode() : 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 162, 101, 131, 106, 131, 111, 131, 104,
			105, 105, 131, 116, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			// Base equality is checked first, so any difference the base compares ends the test
			// before the type and key are examined.
			if (!base.equals(obj))
			{
				return false;
			}
			// Exact runtime type comparison, so an instance of a subclass is not equal to a
			// BooleanValueElement even with the same key.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			BooleanValueElement other = (BooleanValueElement)obj;
			// Null keys match only each other; otherwise the key's own equals decides.
			if (this.key == null)
			{
				if (other.key != null)
				{
					return false;
				}
			}
			else
			{
				if (!this.key.equals(other.key))
				{
					return false;
				}
			}
			return true;
		}
	}
}
