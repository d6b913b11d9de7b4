using cytanor.lib.util;
using ikvm.@internal;
using java.io;
using java.lang;

namespace cytanor.graphics.buffered
{
	/// <summary>Internal class with integer. This class has code for correct equals and hashCode and a flag
	/// that marks it as used.
	/// 
	/// </summary>
    public sealed class CountedInteger : Object {
        private int value;
		
		/// <summary>
		/// The used flag is not serialized and reads false after deserialization.
		/// </summary>
		[System.NonSerialized]
		private bool used;

        /// <seealso cref="Object.hashCode()"/>
        public override int hashCode() {
            // The value itself serves as the hash, so equal values always hash alike.
            return value;
        }


        /// <returns> The primitive representaion
        /// 
        /// </returns>
        public int intValue() {
            return value;
        }

        /// <returns> true if this instance was marked as used
        /// 
        /// </returns>
		internal bool isUsed() {
			return used;
		}
		
        /// <seealso cref="Object.equals(Object)"/>
		public override bool equals(System.Object obj) {
            // Only the value counts; the used flag is ignored, so a used and an unused instance
            // with the same value are equal.
            return obj is CountedInteger && value == ((CountedInteger) obj).value;
        }


        /// <summary>Marks this instance as used.</summary>
		internal void markUsed() {
			// There is no way to clear the flag once set.
			used = true;
		}
		
		// Konstruktoren
		/// <param name="i">The integer
		/// 
		/// </param>
		internal CountedInteger(int i) {
			value = i;
		}
	}
}
