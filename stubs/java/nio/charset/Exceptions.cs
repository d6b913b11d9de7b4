// Stand-in for the java.nio.charset exceptions.
namespace java.nio.charset
{
    public partial class IllegalCharsetNameException : java.lang.IllegalArgumentException
    {
        private readonly string charsetName;
        public IllegalCharsetNameException(string charsetName) : base(charsetName) { this.charsetName = charsetName; }
        public virtual string getCharsetName() => charsetName;
    }
    public partial class UnsupportedCharsetException : java.lang.IllegalArgumentException
    {
        private readonly string charsetName;
        public UnsupportedCharsetException(string charsetName) : base(charsetName) { this.charsetName = charsetName; }
        public virtual string getCharsetName() => charsetName;
    }
    public partial class CharacterCodingException : java.io.IOException
    {
        public CharacterCodingException() { }
        /// <summary>
        /// Java's CharacterCodingException has only the no-argument constructor; this stub adds one
        /// taking a message.
        /// </summary>
        public CharacterCodingException(string message) : base(message) { }
    }
    public partial class MalformedInputException : CharacterCodingException
    {
        private readonly int inputLength;
        public MalformedInputException(int inputLength) { this.inputLength = inputLength; }
        public virtual int getInputLength() => inputLength;
        public override string getMessage() => "Input length = " + inputLength;
    }
    public partial class UnmappableCharacterException : CharacterCodingException
    {
        private readonly int inputLength;
        public UnmappableCharacterException(int inputLength) { this.inputLength = inputLength; }
        public virtual int getInputLength() => inputLength;
        public override string getMessage() => "Input length = " + inputLength;
    }
}
