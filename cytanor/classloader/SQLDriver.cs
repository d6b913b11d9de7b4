/*
 * Wraps another java.sql.Driver and forwards each Driver call, plus toString, to it unchanged. The
 * wrapper therefore answers exactly as the wrapped driver does, and its results and exceptions
 * pass straight through to the caller.
 */
namespace cytanor.classloader
{
	[global::IKVM.Attributes.SourceFileAttribute("SQLDriver.java")]
	internal sealed class SQLDriver : global::java.lang.Object
		, global::java.sql.Driver
	{
		/// <summary>
		/// The wrapped driver: set once in the constructor and never replaced.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.sql.Driver driver;

		/// <summary>
		/// The driver is stored as given, and each method below dereferences it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 162, 105, 104 })]
		internal SQLDriver(global::java.sql.Driver d)
			: base()
		{
			this.driver = d;
		}

		/// <summary>
		/// Under the Driver contract, a driver returns null for a URL it does not handle. That
		/// null, like any SQLException, is passed back as is.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.sql.SQLException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(32)]
		public global::java.sql.Connection connect(string url, global::java.util.Properties info)
		{
			return this.driver.connect(url, info);
		}

		/// <summary>
		/// Answers with the wrapped driver's own URL test, so any scan over registered drivers
		/// treats the wrapper as that driver.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.sql.SQLException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(40)]
		public bool acceptsURL(string url)
		{
			return this.driver.acceptsURL(url);
		}

		/// <summary>
		/// Property descriptions for the URL come from the wrapped driver.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.sql.SQLException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(48)]
		public global::java.sql.DriverPropertyInfo[] getPropertyInfo(string url, global::java.util.Properties info)
		{
			return this.driver.getPropertyInfo(url, info);
		}

		/// <summary>
		/// Version numbers are the wrapped driver's, not the wrapper's own.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(56)]
		public int getMajorVersion()
		{
			return this.driver.getMajorVersion();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(64)]
		public int getMinorVersion()
		{
			return this.driver.getMinorVersion();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(72)]
		public bool jdbcCompliant()
		{
			// Compliance is reported by the wrapped driver.
			return this.driver.jdbcCompliant();
		}

		/// <summary>
		/// A SQLFeatureNotSupportedException from the wrapped driver propagates unchanged.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.sql.SQLFeatureNotSupportedException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(80)]
		public global::java.util.logging.Logger getParentLogger()
		{
			return this.driver.getParentLogger();
		}

		/// <summary>
		/// The Java toString is answered with the wrapped object's ToString, so log lines show the
		/// wrapped driver's text rather than the wrapper's.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(88)]
		public override string toString()
		{
			return this.driver.ToString();
		}
	}
}
