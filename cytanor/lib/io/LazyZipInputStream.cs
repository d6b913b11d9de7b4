/*
 * Zips the non-directory files from an iterator of File or Path objects into an in-memory ZIP
 * stream, producing compressed bytes only as the reader asks for them. Each nextChunk call either
 * opens the next file as a new entry or copies reads of up to 8192 bytes into the ZipOutputStream,
 * repeating until the compressor has emitted bytes into bos. Those bytes become the next chunk,
 * and bos is then cleared. Entry names are the file paths relative to the base path.
 */
namespace cytanor.lib.io
{
	public class LazyZipInputStream : cytanor.lib.io.ChunkedInputStream
	{
		/// <summary>
		/// Walks the whole tree under dir, and dir itself serves as the base for entry names.
		/// </summary>
		public LazyZipInputStream(global::java.nio.file.Path dir) : this(dir, global::java.nio.file.Files.walk(dir, new global::java.nio.file.FileVisitOption[] {}).iterator())
		{
		}
		
		private byte[] buffer;
		
		private FastByteArrayOutputStream bos;
		
		private global::java.util.zip.ZipOutputStream zipOutputStream;
		
		private global::java.nio.file.Path basePath;
		
		private global::java.util.Iterator input;
		
		private global::java.io.FileInputStream current;
		
		public LazyZipInputStream(global::java.nio.file.Path @base, global::java.util.Iterator input) : base(new byte[0])
		{
			this.buffer = new byte[8192];
			this.bos = new FastByteArrayOutputStream();
			this.zipOutputStream = new global::java.util.zip.ZipOutputStream(this.bos);
			this.basePath = @base;
			this.input = input;
		}
		
		public LazyZipInputStream(global::java.io.File dir) : this(dir.toPath())
		{
		}
		
		public LazyZipInputStream(global::java.io.File @base, global::java.util.Iterator input) : base(new byte[0])
		{
			this.buffer = new byte[8192];
			this.bos = new FastByteArrayOutputStream();
			this.zipOutputStream = new global::java.util.zip.ZipOutputStream(this.bos);
			this.basePath = @base.toPath();
			this.input = input;
		}
		
		protected internal override byte[] nextChunk()
		{
			try
			{
				if (zipOutputStream != null)
				{
					do 
					{
						if (current == null)
						{
							global::java.nio.file.Path p = null;
							global::java.io.File file = null;
							// Skips directories; when the iterator runs out, p is left null, which
							// ends the archive.
							for (; input.hasNext(); )
							{
								object obj = input.next();
								if (obj is global::java.io.File)
								{
									file = (global::java.io.File) obj;
									p = file.toPath();
								}
								else
								{
									p = (global::java.nio.file.Path) obj;
									file = p.toFile();
								}
								if (file.isDirectory())
								{
									p = null;
								}
								else
								{
									break;
								}
							}
							if (p != null)
							{
								zipOutputStream.putNextEntry(new global::java.util.zip.ZipEntry(this.basePath.relativize(p).toString()));
								this.current = new global::java.io.FileInputStream(file);
							}
							else
							{
								// Closing writes the ZIP central directory into bos, and the null
								// stream makes later calls return null to end the input.
								zipOutputStream.close();
								zipOutputStream = null;
								break;
							}
						}
						else
						{
							int count = current.read(buffer);
							if (count > 0)
							{
								zipOutputStream.write(buffer, 0, count);
							}
							else
							{
								current.close();
								current = null;
								zipOutputStream.closeEntry();
							}
						}
					}					while (bos.size() == 0);
					byte[] bytes = bos.toByteArray();
					bos.reset();
					return bytes;
				}
				else
					return null;
			}
			catch (global::java.io.IOException e)
			{
				global::cytanor.error.ErrorCode.throwAny(e);
				return null;
			}
		}
	}
}
