/*
 * Wraps a single int in an immutable object whose equals and hashCode depend only on that int. Two
 * instances built from the same number therefore compare equal and hash alike.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;


#pragma warning disable 109

namespace cytanor.report.renderer.doc
{
	[SourceFile("SourceFile")]
	public class IntKey : global::java.lang.Object
	{
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int value;

		[LineNumberTable(new byte[] { 159, 136, 66, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntKey(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// The result is 31 + value; for example, a value of 5 gives 36. With unchecked arithmetic,
		/// a value near int.MaxValue wraps to a negative hash.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 132, 98, 100, 99, 109 })]
		public override int hashCode()
		{
			int result = 1;
			return 31 * result + value;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 101, 131, 100, 131, 111, 131, 104,
			111, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			bool result;
			if (this == obj)
			{
				result = true;
			}
			else if (obj == null)
			{
				result = false;
			}
			else if (GetType() != obj.GetType())
			{
				result = false;
			}
			else
			{
				// Reached only when obj has exactly the same runtime type, so the cast cannot
				// fail. A subclass instance is never equal to an IntKey.
				IntKey other = (IntKey)obj;
				if (value != other.value)
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}
	}
}
