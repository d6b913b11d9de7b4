using java.io;

namespace cytanor.report.renderer.pdf.model.linear
{
	/// <summary>
	/// Writes values of any bit width, most significant bit first, as the hint tables of a
	/// linearized pdf need; flush pads the last byte with zero bits.
	/// </summary>
	public class BitWriter : java.lang.Object
	{
		private readonly OutputStream output;
		private int current;
		private int count;

		public BitWriter(OutputStream output)
		{
			this.output = output;
		}

		public virtual void WriteBit(bool bit)
		{
			current = (current << 1) | (bit ? 1 : 0);
			if (++count == 8)
			{
				output.write(current);
				current = 0;
				count = 0;
			}
		}

		/// <summary>The low <paramref name="bits"/> bits of the value, the highest first.</summary>
		public virtual void WriteBits(int bits, int value)
		{
			for (int i = bits - 1; i >= 0; i--)
				WriteBit(((value >> i) & 1) != 0);
		}

		/// <summary>A 32-bit field of a hint table header.</summary>
		public virtual void WriteInt32(int value) => WriteBits(32, value);

		/// <summary>A 16-bit field of a hint table header.</summary>
		public virtual void WriteInt16(int value) => WriteBits(16, value);

		/// <summary>Fills the started byte with zero bits and writes it.</summary>
		public virtual void flush()
		{
			if (count > 0)
			{
				output.write(current << (8 - count));
				current = 0;
				count = 0;
			}
			output.flush();
		}
	}
}
