/*
 * Chains several enumerations so their elements come out in array order, skipping null or
 * exhausted ones.
 */
using java.lang;

namespace cytanor.shared.utils
{
	public class CompoundEnumeration : Object, java.util.Enumeration
	{
		private java.util.Enumeration[] enums;

		private int index;

		[SafeVarargs(new object[] { (byte)64, "Ljava/lang/SafeVarargs;" })]
		public CompoundEnumeration(params java.util.Enumeration[] @enum)
		{
			index = 0;
			enums = @enum;
		}

		/// <summary>
		/// Moves index past null or exhausted members so that, on true, index names one with an
		/// element left; the index never moves back.
		/// </summary>
		public virtual bool hasMoreElements()
		{
			while (true)
			{
				if (index >= enums.Length)
				{
					break;
				}
				java.util.Enumeration @enum = enums[index];
				if (@enum != null && @enum.hasMoreElements())
				{
					return true;
				}
				index++;
			}
			return false;
		}

		public virtual object nextElement()
		{
			if (!hasMoreElements())
			{
				throw new java.util.NoSuchElementException();
			}
			return enums[index].nextElement();
		}
	}
}
