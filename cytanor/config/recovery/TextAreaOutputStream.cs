using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.swing;
using java.lang;
using java.util;

namespace cytanor.config.recovery
{

	[SourceFile("SourceFile")]
	public class TextAreaOutputStream : java.io.OutputStream {
		private byte[] oneByte;
		private Appender appender;
		
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 105, 101, 191,
			17, 109, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextAreaOutputStream(JTextArea txtara, int maxlin) {
			// The line limit must be at least 1.
			if (maxlin < 1)
			{
				throw new IllegalArgumentException(new StringBuilder().append("TextAreaOutputStream maximum lines must be positive (value=").append(maxlin).append(")").toString());
			}
			this.oneByte = new byte[1];
			this.appender = new Appender(txtara, maxlin);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 105, 155
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public override void write(byte[] ba, int str, int len) {
			if (this.appender != null)
			{
				// Each call is decoded on its own.
				this.appender.append(System.Text.Encoding.UTF8.GetString(ba, str, len));
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextAreaOutputStream(JTextArea txtara) : this(txtara, 1000) {
		}
		
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 104
		})]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void close() {
			// Once the Appender is null, later writes are dropped without an error.
			this.appender = null;
		}
		
		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void flush() {
		}
		
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 107, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public override void write(int val) {
			// Only the low 8 bits are kept. The shared one-byte buffer is used inside synchronized
			// methods.
			this.oneByte[0] = (byte)val;
			this.write(this.oneByte, 0, 1);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 122, 66, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public override void write(byte[] ba) {
			this.write(ba, 0, ba.Length);
		}
		
		internal class Appender : java.lang.Object, Runnable {
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private JTextArea textArea;
			
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int maxLines;
			
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/LinkedList\u003CLjava/lang/Integer;\u003E;")]
			private LinkedList lengths;
			
			[Signature("Ljava/util/List\u003CLjava/lang/String;\u003E;")]
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private List values;
			
			/// <summary>
			/// Counts the characters of the unfinished line so far.
			/// </summary>
			private int currentLength;
			
			/// <summary>
			/// Is true while no run is queued.
			/// </summary>
			private bool clear;
			
			private const string EOL1 = "\n";
			
			[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
			private static string EOL2;
			
			[LineNumberTable(new byte[]
			{
				159, 111, 66, 105, 104, 104,
				108, 140, 104, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Appender(JTextArea jta, int i) {
				this.textArea = jta;
				this.maxLines = i;
				this.lengths = new LinkedList();
				this.values = new ArrayList();
				this.currentLength = 0;
				this.clear = true;
			}
			
			[LineNumberTable(new byte[]
			{
				159, 108, 162, 110, 105, 104,
				137
			})]
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			internal virtual void append(string str) {
				this.values.add(str);
				bool flag = this.clear;
				// Only the first append after a run queues a new run. Later appends join the
				// pending list.
				if (flag)
				{
					this.clear = false;
					java.awt.EventQueue.invokeLater(this);
				}
			}
			
			[LineNumberTable(new byte[]
			{
				159, 104, 98, 127, 5, 116,
				123, 116, 159, 8, 119, 136,
				109, 102, 108, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public virtual void run() {
				Iterator iterator = this.values.iterator();
				for (;;)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					string line;
					line = (string)iterator.next();
					this.currentLength += line.Length;
					// Each string that ends with a line end closes one recorded line, whatever it
					// contains. When the limit is reached, the oldest line is removed from the top
					// before the new one is appended. For example, with maxLines 2 and lengths
					// [4,6], characters 0 to 4 are removed, leaving [6, new].
					if (line.EndsWith(Appender.EOL1, System.StringComparison.Ordinal) || line.EndsWith(Appender.EOL2, System.StringComparison.Ordinal))
					{
						if (this.lengths.size() >= this.maxLines)
						{
							this.textArea.replaceRange("", 0, ((Integer)this.lengths.removeFirst()).intValue());
						}
						this.lengths.addLast(Integer.valueOf(this.currentLength));
						this.currentLength = 0;
					}
					this.textArea.append(line);
				}
				// Clearing the pending list and setting clear back to true lets the next append
				// queue a fresh run.
				this.values.clear();
				this.clear = true;
			}
			
			[LineNumberTable(116)]
			static Appender() {
				// EOL2 is the system line separator, or "\n" if the property is not set.
				Appender.EOL2 = java.lang.System.getProperty("line.separator", "\n");
			}
		}
	}
}
