/*
 * Runs file-system operations (copy, move, delete and copying a URL's contents to a file) up to
 * five times each, pausing between attempts and rethrowing the last IOException once all five
 * fail. copyDirectory walks a source tree with a nested visitor that holds the source and target
 * roots. The visitor recreates each directory under the target and sends each file through the
 * retrying copyFile with REPLACE_EXISTING. The class keeps no state between calls.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.nio.file;
using java.nio.file.attribute;

namespace cytanor.lib.util
{
	[Obsolete]
	[SourceFile("SourceFile")]
	[global::java.lang.DeprecatedAttribute(new object[] { (byte) 64, "Ljava/lang/Deprecated;" })]
	public class FileHelper : global::java.lang.Object
	{
		[LineNumberTable(62)]
		private static long retryDelay(int i)
		{
			return 5 * (4 ^ (long) i);
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileHelper()
		{
		}

		// Sleeps for the delay retryDelay gives for this attempt number; if the thread is
		// interrupted, the pause just ends early and the caller moves on to its next attempt. It
		// is also called after the fifth failure, before the error is rethrown.
		private static void pause(int attempt)
		{
			try
			{
				global::java.lang.Thread.sleep(retryDelay(attempt));
			}
			catch (global::java.lang.InterruptedException)
			{
			}
		}

		[Throws(new string[] {"java.io.IOException"})]
		[LineNumberTable(new byte[] {159, 133, 66, 99, 138, 124, 98, 98, 163, 191, 1, 3,
			227, 55, 234, 78, 100, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void copyFile(Path from, Path to, params CopyOption[] options)
		{
			// Holds the most recent failure. Only IOException is caught, so any other exception
			// leaves on the first attempt without a retry.
			IOException lastError = null;
			for (int attempt = 0; attempt < 5; attempt++)
			{
				try
				{
					Files.copy(from, to, options);
					return;
				}
				catch (IOException ex)
				{
					lastError = ex;
				}
				pause(attempt);
			}
			// Control reaches here only when all five attempts threw, so lastError is set by then
			// and the last error is what the caller sees.
			if (lastError != null)
				throw lastError;
		}

		[Throws(new string[] {"java.io.IOException"})]
		[LineNumberTable(new byte[] {159, 124, 162, 99, 138, 124, 98, 98, 163, 191, 1, 3,
			227, 55, 234, 78, 100, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void moveFile(Path from, Path to, params CopyOption[] options)
		{
			IOException lastError = null;
			for (int attempt = 0; attempt < 5; attempt++)
			{
				try
				{
					// Same retry pattern as copyFile. A move that failed partway is simply
					// attempted again with the same options.
					Files.move(from, to, options);
					return;
				}
				catch (IOException ex)
				{
					lastError = ex;
				}
				pause(attempt);
			}
			if (lastError != null)
				throw lastError;
		}

		[Throws(new string[] {"java.io.IOException"})]
		[LineNumberTable(new byte[] {159, 117, 162, 111, 142, 239, 100})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void copyDirectory(Path srcDir, Path targetDir)
		{
			// Creates the target root and any missing parents only when the source is a directory.
			// If srcDir is a plain file, the walk calls onFile once: srcDir.relativize(srcDir) is
			// an empty path, so the file is copied to targetDir itself.
			if (Files.isDirectory(srcDir))
				Files.createDirectories(targetDir);
			Files.walkFileTree(srcDir, new CopyDirectoryVisitor(targetDir, srcDir));
		}

		[Throws(new string[] {"java.io.IOException"})]
		[LineNumberTable(new byte[]
		{
			159, 104, 66, 99, 106, 127, 0, 159, 11, 63, 161, 36, 18, 191, 53, byte.MaxValue, 160, 212, 61, 191, 18,
			127, 118, 164, 191, 1,
			3, 227, 55, 234, 78, 100, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void copyResource(global::java.net.URL resource, Path targetPath)
		{
			IOException lastError = null;
			for (int attempt = 0; attempt < 5; attempt++)
			{
				try
				{
					// The stream and output file are reopened on every attempt. Opening the
					// resource, creating the file, and the copy all count as failures of the same
					// attempt.
					InputStream stream = resource.openStream();
					try
					{
						// FileOutputStream truncates an existing target, so a retry after a
						// partial write starts from an empty file.
						FileOutputStream output = new FileOutputStream(targetPath.toFile());
						try
						{
							IOFunctions.copyData(stream, output);
						}
						finally
						{
							output.close();
						}
					}
					finally
					{
						stream.close();
					}
					// Reached only after both finally blocks have closed the output and then the
					// input, so a failure while closing is also retried.
					return;
				}
				catch (IOException ex)
				{
					lastError = ex;
				}
				pause(attempt);
			}
			if (lastError != null)
				throw lastError;
		}

		[Throws(new string[] {"java.io.IOException"})]
		[LineNumberTable(new byte[] {159, 97, 66, 99, 138, 122, 98, 98, 163, 191, 1, 3,
			227, 55, 234, 78, 100, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void deleteFileIfExists(Path file)
		{
			IOException lastError = null;
			for (int attempt = 0; attempt < 5; attempt++)
			{
				try
				{
					// A missing file is not an error here, so only real deletion failures use up
					// attempts.
					Files.deleteIfExists(file);
					return;
				}
				catch (IOException ex)
				{
					lastError = ex;
				}
				pause(attempt);
			}
			if (lastError != null)
				throw lastError;
		}

		// Maps each visited path to the same relative place under targetDir.
		[SpecialName]
		[EnclosingMethod(null, "copyDirectory", "(Ljava.nio.file.Path;Ljava.nio.file.Path;)V")]
		[Signature("Ljava/lang/Object;Ljava/nio/file/FileVisitor<Ljava/nio/file/Path;>;")]
		internal sealed class CopyDirectoryVisitor : global::java.lang.Object, FileVisitor
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Path targetDir;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Path srcDir;

			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CopyDirectoryVisitor(Path targetDir, Path srcDir)
			{
				this.targetDir = targetDir;
				this.srcDir = srcDir;
			}

			[LineNumberTable(132)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult afterDirectory(Path dir, IOException ioe)
			{
				return FileVisitResult.CONTINUE;
			}

			[Throws(new string[] {"java.io.IOException"})]
			[LineNumberTable(new byte[] {159, 114, 66, 136, 153, 188, 3, 162})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult beforeDirectory(Path dir, BasicFileAttributes bfa)
			{
				CopyOption[] copyOptionArray = new CopyOption[0];
				// Example: srcDir /a, dir /a/b/c and targetDir /t give /t/b/c.
				Path path = targetDir.resolve(srcDir.relativize(dir));
				try
				{
					// Copying a directory with Files.copy creates an empty directory at the target
					// and copies none of its entries; files come later through onFile. The target
					// root already made by copyDirectory raises FileAlreadyExistsException, which
					// is ignored so the walk goes on.
					Files.copy(dir, path, copyOptionArray);
				}
				catch (FileAlreadyExistsException)
				{
				}
				return FileVisitResult.CONTINUE;
			}

			[Throws(new string[] {"java.io.IOException"})]
			[LineNumberTable(137)]
			public FileVisitResult onFileFailed(Path file, IOException ioe)
			{
				// Rethrowing ends walkFileTree, so copyDirectory stops with this file's error.
				throw ioe;
			}

			[Throws(new string[] {"java.io.IOException"})]
			[LineNumberTable(new byte[] {159, 111, 98, 127, 13})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult onFile(Path file, BasicFileAttributes bfa)
			{
				// REPLACE_EXISTING lets a copy into an existing tree overwrite files, and copyFile
				// retries each file up to five times.
				copyFile(file, targetDir.resolve(srcDir.relativize(file)), new CopyOption[1]
				{
					StandardCopyOption.REPLACE_EXISTING
				});
				return FileVisitResult.CONTINUE;
			}

			/// <summary>
			/// Each of the four FileVisitor methods below casts the visited object to Path and
			/// forwards to the handler with the matching role above.
			/// </summary>
			[Throws(new string[] {"java.io.IOException"})]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult postVisitDirectory(object obj, IOException ioe)
			{
				return afterDirectory((Path) obj, ioe);
			}

			[Throws(new string[] {"java.io.IOException"})]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult visitFileFailed(object obj, IOException ioe)
			{
				return onFileFailed((Path) obj, ioe);
			}

			[Throws(new string[] {"java.io.IOException"})]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult visitFile(object obj, BasicFileAttributes bfa)
			{
				return onFile((Path) obj, bfa);
			}

			[Throws(new string[] {"java.io.IOException"})]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FileVisitResult preVisitDirectory(object obj, BasicFileAttributes bfa)
			{
				return beforeDirectory((Path) obj, bfa);
			}
		}
	}
}
