// Stand-in for the java.net exceptions.
namespace java.net
{
    public partial class MalformedURLException : java.io.IOException
    {
        public MalformedURLException() { }
        public MalformedURLException(string message) : base(message) { }
    }
    public partial class UnknownHostException : java.io.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }
    public partial class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
        public SocketException(string message, global::System.Exception cause) : base(message, cause) { }
        public SocketException(global::System.Exception cause) : base(cause) { }
    }
    public partial class ProtocolException : java.io.IOException
    {
        public ProtocolException() { }
        public ProtocolException(string message) : base(message) { }
    }
    public partial class UnknownServiceException : java.io.IOException
    {
        public UnknownServiceException() { }
        public UnknownServiceException(string message) : base(message) { }
    }
    public partial class HttpRetryException : java.io.IOException
    {
        private readonly int code;
        public HttpRetryException(string detail, int code) : base(detail) { this.code = code; }
        public virtual int responseCode() => code;
        public virtual string getReason() => getMessage();
    }
    public partial class SocketTimeoutException : java.io.InterruptedIOException
    {
        public SocketTimeoutException() { }
        public SocketTimeoutException(string message) : base(message) { }
    }
    public partial class ConnectException : SocketException
    {
        public ConnectException() { }
        public ConnectException(string message) : base(message) { }
    }
    public partial class BindException : SocketException
    {
        public BindException() { }
        public BindException(string message) : base(message) { }
    }
    public partial class NoRouteToHostException : SocketException
    {
        public NoRouteToHostException() { }
        public NoRouteToHostException(string message) : base(message) { }
    }
    public partial class PortUnreachableException : SocketException
    {
        public PortUnreachableException() { }
        public PortUnreachableException(string message) : base(message) { }
    }
    public partial class URISyntaxException : java.lang.Exception
    {
        private readonly string input; private readonly int index;
        /// <summary>
        /// This stub checks no arguments: Java throws NullPointerException when input or reason is
        /// null and IllegalArgumentException when index is below -1, while this stub stores them as
        /// given.
        /// </summary>
        public URISyntaxException(string input, string reason, int index) : base(reason) { this.input = input; this.index = index; }
        public URISyntaxException(string input, string reason) : this(input, reason, -1) { }
        public virtual string getInput() => input;
        public virtual string getReason() => base.getMessage();
        public virtual int getIndex() => index;
        public override string getMessage() => getReason() + (index > -1 ? " at index " + index : "") + ": " + input;
    }
}
