// Stand-in for java.awt.image.DataBuffer and its typed forms: real pixel storage.
namespace java.awt.image
{
    public abstract partial class DataBuffer : java.lang.Object
    {
        public const int TYPE_BYTE = 0, TYPE_USHORT = 1, TYPE_SHORT = 2, TYPE_INT = 3, TYPE_FLOAT = 4, TYPE_DOUBLE = 5, TYPE_UNDEFINED = 32;
        protected int dataType, banks, offset, size;
        protected int[] offsets;
        protected DataBuffer(int dataType, int size) : this(dataType, size, 1, 0) { }
        protected DataBuffer(int dataType, int size, int numBanks) : this(dataType, size, numBanks, 0) { }
        protected DataBuffer(int dataType, int size, int numBanks, int offset) { this.dataType = dataType; banks = numBanks; this.size = size; this.offset = offset; offsets = new int[numBanks]; for (int i = 0; i < numBanks; i++) offsets[i] = offset; }
        protected DataBuffer(int dataType, int size, int numBanks, int[] offsets) { this.dataType = dataType; banks = numBanks; this.size = size; offset = offsets[0]; this.offsets = (int[])offsets.Clone(); }
        public static int getDataTypeSize(int type) => type switch
        {
            TYPE_BYTE => 8, TYPE_USHORT or TYPE_SHORT => 16, TYPE_INT or TYPE_FLOAT => 32, TYPE_DOUBLE => 64,
            _ => throw new java.lang.IllegalArgumentException("Unknown data type " + type)
        };
        public virtual int getDataType() => dataType;
        public virtual int getSize() => size;
        public virtual int getOffset() => offset;
        public virtual int[] getOffsets() => (int[])offsets.Clone();
        public virtual int getNumBanks() => banks;
        public virtual int getElem(int i) => getElem(0, i);
        public abstract int getElem(int bank, int i);
        public virtual void setElem(int i, int val) => setElem(0, i, val);
        public abstract void setElem(int bank, int i, int val);
        public virtual float getElemFloat(int i) => getElem(i);
        public virtual float getElemFloat(int bank, int i) => getElem(bank, i);
        public virtual void setElemFloat(int i, float val) => setElem(i, (int)val);
        public virtual void setElemFloat(int bank, int i, float val) => setElem(bank, i, (int)val);
        public virtual double getElemDouble(int i) => getElem(i);
        public virtual double getElemDouble(int bank, int i) => getElem(bank, i);
        public virtual void setElemDouble(int i, double val) => setElem(i, (int)val);
        public virtual void setElemDouble(int bank, int i, double val) => setElem(bank, i, (int)val);
        internal static T[][] Banks<T>(int n, int size) { var b = new T[n][]; for (int i = 0; i < n; i++) b[i] = new T[size]; return b; }
    }

    public sealed partial class DataBufferByte : DataBuffer
    {
        private readonly byte[][] bankdata;
        public DataBufferByte(int size) : base(TYPE_BYTE, size) { bankdata = Banks<byte>(1, size); }
        public DataBufferByte(int size, int numBanks) : base(TYPE_BYTE, size, numBanks) { bankdata = Banks<byte>(numBanks, size); }
        public DataBufferByte(byte[] dataArray, int size) : base(TYPE_BYTE, size) { bankdata = new[] { dataArray }; }
        public DataBufferByte(byte[] dataArray, int size, int offset) : base(TYPE_BYTE, size, 1, offset) { bankdata = new[] { dataArray }; }
        public DataBufferByte(byte[][] dataArray, int size) : base(TYPE_BYTE, size, dataArray.Length) { bankdata = dataArray; }
        public DataBufferByte(byte[][] dataArray, int size, int[] offsets) : base(TYPE_BYTE, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public byte[] getData() => bankdata[0];
        public byte[] getData(int bank) => bankdata[bank];
        public byte[][] getBankData() => (byte[][])bankdata.Clone();
        public override int getElem(int bank, int i) => bankdata[bank][i + offsets[bank]] & 0xff;
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = (byte)val;
    }

    public sealed partial class DataBufferUShort : DataBuffer
    {
        private readonly short[][] bankdata;
        public DataBufferUShort(int size) : base(TYPE_USHORT, size) { bankdata = Banks<short>(1, size); }
        public DataBufferUShort(int size, int numBanks) : base(TYPE_USHORT, size, numBanks) { bankdata = Banks<short>(numBanks, size); }
        public DataBufferUShort(short[] dataArray, int size) : base(TYPE_USHORT, size) { bankdata = new[] { dataArray ?? throw new java.lang.NullPointerException("dataArray is null") }; }
        /// <summary>
        /// Java's DataBufferUShort throws NullPointerException for a null dataArray and
        /// IllegalArgumentException when size plus offset exceeds its length; this stub stores the
        /// array without either check, so such input fails only later, on element access.
        /// </summary>
        public DataBufferUShort(short[] dataArray, int size, int offset) : base(TYPE_USHORT, size, 1, offset) { bankdata = new[] { dataArray }; }
        /// <summary>
        /// Java throws NullPointerException here when any bank of dataArray is null; this stub
        /// keeps the banks unchecked.
        /// </summary>
        public DataBufferUShort(short[][] dataArray, int size) : base(TYPE_USHORT, size, dataArray.Length) { bankdata = dataArray; }
        /// <summary>
        /// As in the constructor above, Java rejects a null bank with NullPointerException, while
        /// this stub accepts it and fails only when that bank is read or written.
        /// </summary>
        public DataBufferUShort(short[][] dataArray, int size, int[] offsets) : base(TYPE_USHORT, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public short[] getData() => bankdata[0];
        public short[] getData(int bank) => bankdata[bank];
        public short[][] getBankData() => (short[][])bankdata.Clone();
        public override int getElem(int bank, int i) => bankdata[bank][i + offsets[bank]] & 0xffff;
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = (short)val;
    }

    public sealed partial class DataBufferShort : DataBuffer
    {
        private readonly short[][] bankdata;
        public DataBufferShort(int size) : base(TYPE_SHORT, size) { bankdata = Banks<short>(1, size); }
        public DataBufferShort(int size, int numBanks) : base(TYPE_SHORT, size, numBanks) { bankdata = Banks<short>(numBanks, size); }
        public DataBufferShort(short[] dataArray, int size) : base(TYPE_SHORT, size) { bankdata = new[] { dataArray }; }
        public DataBufferShort(short[] dataArray, int size, int offset) : base(TYPE_SHORT, size, 1, offset) { bankdata = new[] { dataArray }; }
        public DataBufferShort(short[][] dataArray, int size) : base(TYPE_SHORT, size, dataArray.Length) { bankdata = dataArray; }
        public DataBufferShort(short[][] dataArray, int size, int[] offsets) : base(TYPE_SHORT, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public short[] getData() => bankdata[0];
        public short[] getData(int bank) => bankdata[bank];
        public short[][] getBankData() => (short[][])bankdata.Clone();
        public override int getElem(int bank, int i) => bankdata[bank][i + offsets[bank]];
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = (short)val;
    }

    public sealed partial class DataBufferInt : DataBuffer
    {
        private readonly int[][] bankdata;
        public DataBufferInt(int size) : base(TYPE_INT, size) { bankdata = Banks<int>(1, size); }
        public DataBufferInt(int size, int numBanks) : base(TYPE_INT, size, numBanks) { bankdata = Banks<int>(numBanks, size); }
        public DataBufferInt(int[] dataArray, int size) : base(TYPE_INT, size) { bankdata = new[] { dataArray }; }
        public DataBufferInt(int[] dataArray, int size, int offset) : base(TYPE_INT, size, 1, offset) { bankdata = new[] { dataArray }; }
        public DataBufferInt(int[][] dataArray, int size) : base(TYPE_INT, size, dataArray.Length) { bankdata = dataArray; }
        public DataBufferInt(int[][] dataArray, int size, int[] offsets) : base(TYPE_INT, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public int[] getData() => bankdata[0];
        public int[] getData(int bank) => bankdata[bank];
        public int[][] getBankData() => (int[][])bankdata.Clone();
        public override int getElem(int bank, int i) => bankdata[bank][i + offsets[bank]];
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = val;
    }

    public sealed partial class DataBufferFloat : DataBuffer
    {
        private readonly float[][] bankdata;
        public DataBufferFloat(int size) : base(TYPE_FLOAT, size) { bankdata = Banks<float>(1, size); }
        public DataBufferFloat(int size, int numBanks) : base(TYPE_FLOAT, size, numBanks) { bankdata = Banks<float>(numBanks, size); }
        public DataBufferFloat(float[] dataArray, int size) : base(TYPE_FLOAT, size) { bankdata = new[] { dataArray }; }
        public DataBufferFloat(float[] dataArray, int size, int offset) : base(TYPE_FLOAT, size, 1, offset) { bankdata = new[] { dataArray }; }
        public DataBufferFloat(float[][] dataArray, int size) : base(TYPE_FLOAT, size, dataArray.Length) { bankdata = dataArray; }
        public DataBufferFloat(float[][] dataArray, int size, int[] offsets) : base(TYPE_FLOAT, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public float[] getData() => bankdata[0];
        public float[] getData(int bank) => bankdata[bank];
        public float[][] getBankData() => (float[][])bankdata.Clone();
        public override int getElem(int bank, int i) => (int)bankdata[bank][i + offsets[bank]];
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = val;
        public override float getElemFloat(int bank, int i) => bankdata[bank][i + offsets[bank]];
        public override void setElemFloat(int bank, int i, float val) => bankdata[bank][i + offsets[bank]] = val;
        public override double getElemDouble(int bank, int i) => bankdata[bank][i + offsets[bank]];
        public override void setElemDouble(int bank, int i, double val) => bankdata[bank][i + offsets[bank]] = (float)val;
    }

    public sealed partial class DataBufferDouble : DataBuffer
    {
        private readonly double[][] bankdata;
        public DataBufferDouble(int size) : base(TYPE_DOUBLE, size) { bankdata = Banks<double>(1, size); }
        public DataBufferDouble(int size, int numBanks) : base(TYPE_DOUBLE, size, numBanks) { bankdata = Banks<double>(numBanks, size); }
        public DataBufferDouble(double[] dataArray, int size) : base(TYPE_DOUBLE, size) { bankdata = new[] { dataArray }; }
        public DataBufferDouble(double[] dataArray, int size, int offset) : base(TYPE_DOUBLE, size, 1, offset) { bankdata = new[] { dataArray }; }
        public DataBufferDouble(double[][] dataArray, int size) : base(TYPE_DOUBLE, size, dataArray.Length) { bankdata = dataArray; }
        public DataBufferDouble(double[][] dataArray, int size, int[] offsets) : base(TYPE_DOUBLE, size, dataArray.Length, offsets) { bankdata = dataArray; }
        public double[] getData() => bankdata[0];
        public double[] getData(int bank) => bankdata[bank];
        public double[][] getBankData() => (double[][])bankdata.Clone();
        public override int getElem(int bank, int i) => (int)bankdata[bank][i + offsets[bank]];
        public override void setElem(int bank, int i, int val) => bankdata[bank][i + offsets[bank]] = val;
        public override float getElemFloat(int bank, int i) => (float)bankdata[bank][i + offsets[bank]];
        public override void setElemFloat(int bank, int i, float val) => bankdata[bank][i + offsets[bank]] = val;
        public override double getElemDouble(int bank, int i) => bankdata[bank][i + offsets[bank]];
        public override void setElemDouble(int bank, int i, double val) => bankdata[bank][i + offsets[bank]] = val;
    }
}
