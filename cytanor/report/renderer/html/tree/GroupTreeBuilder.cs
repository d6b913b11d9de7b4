/*
 * Builds the group tree from a stream of headings, each given with an absolute level, and returns
 * a section name for each heading. The levels list holds the path from the root list to the newest
 * node at each relative depth. Each heading cuts the path back to its parent, adds itself under
 * that parent and extends the path. GetTextContent serializes the root list, and through it the
 * whole tree, as JSON.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html.tree
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class GroupTreeBuilder : global::java.lang.Object, IHtmlTagWriter
	{
		/// <summary>
		/// Smallest level seen so far, or -1 before the first heading.
		/// </summary>
		private int baseLevel;

		/// <summary>
		/// Index 0 is the root list; index d is the newest node at relative depth d.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/html/tree/IGroupNodeCollection;>;")]
		private global::java.util.ArrayList levels;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 233, 56, 168, 236, 70, 114 })]
		public GroupTreeBuilder()
		{
			baseLevel = -1;
			levels = new global::java.util.ArrayList();
			levels.add(new GroupNodeList());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 162, 140, 103, 100, 138, 254, 60, 231, 70 })]
		private string BuildSectionName(int depth)
		{
			// The name lists each ancestor collection's current child count: headings at levels 1,
			// 2, 1 give G1, then G1-1, then G2.
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder("G");
			int num = 0;
			while (true)
			{
				if (num < depth)
				{
					if (num != 0)
					{
						builder.append('-');
					}

					builder.append(((IGroupNodeCollection)levels.get(num)).size());
					num++;
					continue;
				}

				break;
			}

			return builder.toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 162, 115, 46, 167 })]
		private void TruncateLevels(int depth)
		{
			// Removes entries from the end until only indices below depth remain; a list that is
			// already that short is left unchanged.
			int num = levels.size() - 1;
			while (true)
			{
				if (num < depth)
				{
					break;
				}

				levels.remove(num);
				num += -1;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 98, 101, 223, 7, 106, 168, 101, 168, 140, 136, 125, 110,
			105, 110
		})]
		public virtual string ResolveStyle(int level, string page, string name, string requestUrl)
		{
			// Levels start at 1; a zero or negative level throws IllegalArgumentException.
			if (level <= 0)
			{
				string message = new global::java.lang.StringBuilder().append("invalid node level: ").append(level)
					.toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}

			if (baseLevel == -1 || level < baseLevel)
			{
				baseLevel = level;
			}

			if (requestUrl == null)
			{
				requestUrl = "";
			}

			// Relative depth. With baseLevel 3, level 3 maps to 1 and level 5 maps to 3. A level
			// below baseLevel becomes the new baseLevel above, so it maps to 1.
			int num = level - baseLevel + 1;
			TruncateLevels(num);
			// The parent is the entry at num - 1, so a heading may go at most one level deeper
			// than the deepest node still on the path.
			GroupNode @object = ((IGroupNodeCollection)levels.get(num - 1)).addGroupNode(name, requestUrl);
			levels.add(@object);
			string text = BuildSectionName(num);
			// The link pairs the page with the generated name, and the same name is returned to
			// the caller.
			@object.setLink(new LinkHtml(page, text));
			return text;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 162, 135, 103, 148, 136 })]
		public virtual string GetTextContent()
		{
			global::java.lang.StringBuilder @object = new global::java.lang.StringBuilder();
			new global::cytanor.lib.json.Json().toJson(levels.get(0), @object);
			return @object.toString();
		}
	}
}
