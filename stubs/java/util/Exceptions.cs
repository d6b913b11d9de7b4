// Stand-in for the java.util exceptions.
namespace java.util
{
    public partial class ConcurrentModificationException : java.lang.RuntimeException
    {
        public ConcurrentModificationException() { }
        public ConcurrentModificationException(string message) : base(message) { }
        public ConcurrentModificationException(string message, global::System.Exception cause) : base(message, cause) { }
        public ConcurrentModificationException(global::System.Exception cause) : base(cause) { }
    }
    public partial class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }
    public partial class EmptyStackException : java.lang.RuntimeException
    {
        public EmptyStackException() { }
    }
    public partial class InputMismatchException : NoSuchElementException
    {
        public InputMismatchException() { }
        public InputMismatchException(string message) : base(message) { }
    }
    public partial class MissingResourceException : java.lang.RuntimeException
    {
        readonly string className, key;
        public MissingResourceException(string s, string className, string key) : base(s) { this.className = className; this.key = key; }
        public virtual string getClassName() => className;
        public virtual string getKey() => key;
    }
    public partial class IllformedLocaleException : java.lang.RuntimeException
    {
        public IllformedLocaleException(string message) : base(message) { }
    }
    public partial class IllegalFormatException : java.lang.IllegalArgumentException
    {
        public IllegalFormatException() { }
        public IllegalFormatException(string message) : base(message) { }
    }
    public partial class UnknownFormatConversionException : IllegalFormatException
    {
        readonly string s;
        public UnknownFormatConversionException(string s) : base("Conversion = '" + s + "'") => this.s = s;
        public virtual string getConversion() => s;
    }
    public partial class MissingFormatArgumentException : IllegalFormatException
    {
        readonly string s;
        public MissingFormatArgumentException(string s) : base("Format specifier '" + s + "'") => this.s = s;
        public virtual string getFormatSpecifier() => s;
    }
    public partial class IllegalFormatConversionException : IllegalFormatException
    {
        /// <summary>
        /// The character and class only build the message. Java's exception also keeps them for
        /// getConversion and getArgumentClass, which this stub lacks.
        /// </summary>
        public IllegalFormatConversionException(char c, java.lang.Class arg) : base(c + " != " + arg.getName()) { }
    }
    public partial class FormatFlagsConversionMismatchException : IllegalFormatException
    {
        /// <summary>
        /// Keeps neither the flags nor the conversion, while Java returns them from getFlags and
        /// getConversion.
        /// </summary>
        public FormatFlagsConversionMismatchException(string f, char c) : base("Conversion = " + c + ", Flags = " + f) { }
    }
    public partial class TooManyListenersException : java.lang.Exception
    {
        public TooManyListenersException() { }
        public TooManyListenersException(string message) : base(message) { }
    }
    public partial class InvalidPropertiesFormatException : java.io.IOException
    {
        public InvalidPropertiesFormatException(string message) : base(message) { }
        public InvalidPropertiesFormatException(global::System.Exception cause) : base(cause) { }
    }
}
