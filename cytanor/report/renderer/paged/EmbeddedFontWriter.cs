/*
 * Gathers the fonts, text runs and box line styles that paged output refers to by index, and
 * serialises them into a MemoryStream as tagged records. Each record is written as a tag and then
 * its payload, after which insertUTF8Int places the payload length at the position saved before
 * it, giving tag, length, payload. Runs and line styles are deduplicated into lists whose
 * positions are the indexes returned by GetRunIndex, GetOrAddRun and IndexOfLineStyle, and WriteTo
 * writes those lists in the same order. For runs on an embedded TrueType layout, GetOrAddFont
 * builds a separate checksummed font block for DocumentOutput, and the run record refers to it by
 * id.
 */
using System;
using System.Collections;

using cytanor.config;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.report.layout;
using cytanor.report.output;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;

namespace cytanor.report.renderer.paged
{
    public class EmbeddedFontWriter : global::java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static global::cytanor.config.ConfigValue compressFonts;

        [global::IKVM.Attributes.Signature("Ljava/util/Map<Lcom/solrivik/font/truetype/m;Lcom/solrivik/font/layout/t;>;")]
        private global::java.util.Map fontsBySubset;
        [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/c;>;")]
        private global::java.util.ArrayList lineStyles;
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/font/layout/m;>;")]
        private global::java.util.List runs;
        [global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Integer;>;")]
        private global::java.util.HashMap runIndexes;
        [global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/font/layout/t;>;")]
        private global::java.util.HashMap fontsByKey;

        /// <summary>
        /// Shared with the renderer that created this writer. Font names are added to it when
        /// native fonts are in use.
        /// </summary>
        private cytanor.report.renderer.UniqueStringList textMeasurer;

        private cytanor.font.truetype.FontResolver fontEngine;

        private int nextId;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeTypes()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 82, 66, 120, 135, 105, 104, 109, 144, 105,
			104, 109, 144, 105, 136, 119, 105, 113, 106, 105,
			112, 103
		})]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        private byte[] BuildFontData(cytanor.font.layout.EmbeddedFont font)
        {
            // Capacity is only a starting size of 500 bytes per glyph; for example, 40 glyphs
            // start at 20000 bytes.
            global::cytanor.shared.utils.MemoryStream memoryStream = new global::cytanor.shared.utils.MemoryStream(font.glyphCount * 500);
            ExportDataWriter.WriteHeader(memoryStream);
            memoryStream.writeUTF8Int(52);
            // Each of the three records below saves the position after its tag, then inserts the
            // payload length there once the payload is written.
            int num = memoryStream.size();
            memoryStream.writeUTF8Int(font.id);
            memoryStream.insertUTF8Int(num, memoryStream.size() - num);
            memoryStream.writeUTF8Int(53);
            int num2 = memoryStream.size();
            memoryStream.writeUTF8Int(font.glyphCount);
            memoryStream.insertUTF8Int(num2, memoryStream.size() - num2);
            memoryStream.writeUTF8Int(54);
            int num3 = memoryStream.size();
            // The same flag is stored in the block ahead of the byte count and is also used to
            // build the subset bytes.
            bool compress = ((global::java.lang.Boolean)compressFonts.get()).booleanValue();
            memoryStream.writeUTF8Boolean(compress);
            byte[] array = font.subset.BuildBytes(compress, false);
            memoryStream.writeUTF8Int(array.Length);
            memoryStream.write(array);
            memoryStream.insertUTF8Int(num3, memoryStream.size() - num3);
            // The checksum is added last, after all records are complete.
            ExportDataWriter.AppendAdler32Checksum(memoryStream);
            return memoryStream.toByteArray();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 89, 98, 115, 100, 179, 100, 111, 106, 111,
			111, 111, 99, 106, 104, 183
		})]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        internal virtual global::cytanor.font.layout.EmbeddedFont GetOrAddFont(cytanor.font.truetype.FontSubsetWriter subset, string key, int glyphCount, global::cytanor.report.output.DocumentOutput output)
        {
            // Lookup is by key first and then by subset object. A font found only through its
            // subset is not stored under the new key.
            global::cytanor.font.layout.EmbeddedFont t = (global::cytanor.font.layout.EmbeddedFont)fontsByKey.get(key);
            if (t == null)
            {
                t = (global::cytanor.font.layout.EmbeddedFont)fontsBySubset.get(subset);
            }
            if (t == null)
            {
                // Ids start at 1 and follow the order of addFontData calls, so id - 1 is the slot
                // that setFontData replaces below.
                int count = fontsByKey.size() + 1;
                t = new global::cytanor.font.layout.EmbeddedFont(subset, count, glyphCount);
                output.addFontData(this.BuildFontData(t));
                // Key and subset are stored after addFontData, so a failed build leaves no entry
                // behind and the next new font takes the same id.
                fontsByKey.put(key, t);
                fontsBySubset.put(subset, t);
            }
            else
            {
                // A font only grows. For example, a font with id 3 holding 40 glyphs asked for 55
                // is raised to 55 and its block rebuilt into slot 2, while a request for 30
                // changes nothing.
                if (t.glyphCount < glyphCount)
                {
                    t.glyphCount = glyphCount;
                    output.setFontData(this.BuildFontData(t), t.id - 1);
                }
            }
            return t;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 108, 130, 99, 122, 100, 105, 131, 163, 104,
			175, 169
		})]
        public virtual global::cytanor.font.layout.FontMetrics GetLayoutFont(string fontName, int style, int size, string text)
        {
            // Set when a TrueType layout exists but is not embedded, and passed on to
            // GetFontLayout.
            bool flag = false;
            // An embedded TrueType layout from the resolver is returned as is. Otherwise the font
            // cache builds a layout by name.
            global::cytanor.font.layout.GlyphLayout layout = cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetTrueTypeLayout(fontName, style, size, fontEngine);
            if (layout != null)
            {
                if (layout.isEmbedded())
                {
                    return layout;
                }
                flag = true;
            }
            // With native fonts, the requested name is recorded in the shared textMeasurer and
            // used unchanged. Without them, FontMapper first maps it to a family.
            if (global::cytanor.report.ReportRuntimeSupport.UseNativeFonts())
            {
                textMeasurer.AddIfAbsent(fontName);
            }
            else
            {
                fontName = cytanor.font.FontMapper.ResolveFamily(fontName);
            }
            return cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetFontLayout(fontName, style, size, flag);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/solrivik/font/layout/m;>;Lcom/solrivik/report/output/DocumentOutput;Lcom/solrivik/shared/utils/MemoryStream;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 74, 98, 105, 104, 127, 0, 99, 100, 105,
			110, 158, 159, 1, 116, 170, 102, 112, 233, 69,
			255, 9, 72, 227, 58, 131, 127, 17, 104, 99,
			164, 105, 105, 127, 1, 105, 110, 104, 105, 114,
			102, 112
		})]
        internal virtual void WriteRuns(global::java.util.List list, global::cytanor.report.output.DocumentOutput output, global::cytanor.shared.utils.MemoryStream ms)
        {
            // Tag 10 wraps the whole run list, and its length is inserted after the last run.
            ms.writeUTF8Int(10);
            int num = ms.size();
            global::java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                global::cytanor.font.layout.FontLayout run = (global::cytanor.font.layout.FontLayout)iterator.next();
                // Zero in both fields is written for runs without an embedded font, for subsets
                // with no mapped glyphs, and after a failure.
                int fontId = 0;
                int glyphCount = 0;
                int style = run.GetStyle();
                // GetBaseFont unwraps a FontModeWrapper, and its result is resolved once more with
                // GetTarget.
                global::cytanor.font.layout.FontMetrics metrics = GetBaseFont(run).GetTarget();
                if (metrics is cytanor.font.layout.GlyphLayout && ((cytanor.font.layout.GlyphLayout)metrics).isEmbedded())
                {
                    try
                    {
                        // The key joins name and style with no separator; for example, "Serif" and
                        // style 1 give "Serif1".
                        string key = new global::java.lang.StringBuilder().append(metrics.getName()).append(style).toString();
                        global::cytanor.font.truetype.FontSubsetWriter subset = (cytanor.font.truetype.FontSubsetWriter)(object)((cytanor.font.layout.GlyphLayout)metrics).GetTrueTypeFont();
                        glyphCount = subset.CountMappedGlyphs();
                        // Subsets with no mapped glyphs get no font block and are written with id
                        // 0.
                        if (glyphCount > 0)
                        {
                            global::cytanor.font.layout.EmbeddedFont t = GetOrAddFont(subset, key, glyphCount, output);
                            fontId = t.id;
                            // Clears the face style bits from the run style, since x ^ -1 is ~x;
                            // for example, style 3 with face style 1 becomes 2. This runs only
                            // after the font was added, so an earlier failure leaves style
                            // untouched.
                            style &= ((cytanor.font.layout.GlyphLayout)metrics).GetFaceStyle() ^ -1;
                        }
                    }
                    catch (global::System.Exception ex)
                    {
                        // A failure is logged and the run is still written, with no embedded font.
                        BaseUtils.error(new global::java.lang.StringBuilder().append("problem while creating embedded font '").append(metrics.getName()).append("':").toString());
                        BaseUtils.error(ex);
                        fontId = 0;
                        glyphCount = 0;
                    }
                }
                // Each tag 13 record holds name, style, size, font id and glyph count, with its
                // length inserted after the tag.
                ms.writeUTF8Int(13);
                int num4 = ms.size();
                ms.writeStringJava2(global::java.lang.CharSequence.Cast(metrics.getName()));
                ms.writeUTF8Int(style);
                ms.writeUTF8Int(metrics.GetSize());
                ms.writeUTF8Int(fontId);
                ms.writeUTF8Int(glyphCount);
                ms.insertUTF8Int(num4, ms.size() - num4);
            }
            ms.insertUTF8Int(num, ms.size() - num);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 62, 162, 141, 105, 143, 131
		})]
        private static cytanor.font.layout.FontMetrics GetBaseFont(cytanor.font.layout.FontLayout run)
        {
            // Returns the resolved target of the run's metrics, or the inner font when that target
            // is a FontModeWrapper.
            cytanor.font.layout.FontMetrics metrics = run.GetMetrics().GetTarget();
            if (metrics is cytanor.report.layout.FontModeWrapper)
            {
                return ((cytanor.report.layout.FontModeWrapper)(object)metrics).GetInnerFont();
            }
            return metrics;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 128, 66, 233, 50, 140, 108, 108, 108, 236,
			74, 109, 109
        })]
        public EmbeddedFontWriter(cytanor.report.renderer.paged.FontTextRenderer renderer)
		{
			this.fontsBySubset = new global::java.util.HashMap();
			this.lineStyles = new global::java.util.ArrayList();
			this.runs = new global::java.util.ArrayList();
			this.runIndexes = new global::java.util.HashMap();
			this.fontsByKey = new global::java.util.HashMap();
			// The renderer's resolver and name list are assigned by reference, so fonts resolved
			// here and names added here go through the same objects.
			this.textMeasurer = renderer.textMeasurer;
			this.fontEngine = renderer.fontEngine;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 125, 66, 115, 122, 3, 231, 69, 110
		})]
		internal virtual int IndexOfLineStyle(cytanor.report.renderer.doc.BoxStyle lineStyle)
        {
            // Searches from the newest entry using equals. A new style is appended and gets the
            // next index, so the first style gets 0. Indexes refer to the batch written by the
            // next WriteTo, since that call clears the list.
            for (int i = lineStyles.size() - 1; i >= 0; i--)
            {
                if (((cytanor.report.renderer.doc.BoxStyle)lineStyles.get(i)).equals(lineStyle))
                {
                    return i;
                }
            }
            lineStyles.add(lineStyle);
            return lineStyles.size() - 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 120, 130, 127, 9, 115, 100, 202, 108, 117,
			111, 148
		})]
        internal int GetRunIndex(string fontName, int style, int size)
        {
            // The key is name, style, a space and size; for example, "Serif", 1 and 12 give
            // "Serif1 12". GetOrAddRun builds the same key from a run, so both methods find each
            // other's entries.
            string key = new global::java.lang.StringBuilder().append(fontName).append(style).append(" ").append(size).toString();
            global::java.lang.Integer integer = (global::java.lang.Integer)this.runIndexes.get(key);
            if (integer != null)
            {
                return integer.intValue();
            }
            // A new run is created around the layout from GetLayoutFont and stored at the next
            // position.
            cytanor.font.layout.FontMetrics metrics = this.GetLayoutFont(fontName, style, size, null);
            this.runs.add(new cytanor.font.layout.FontLayout(metrics, 0, style));
            int num = this.runs.size() - 1;
            this.runIndexes.put(key, global::java.lang.Integer.valueOf(num));
            return num;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 114, 130, 104, 127, 24, 115, 100, 202, 110,
			111, 148
		})]
        internal virtual int GetOrAddRun(global::cytanor.font.layout.FontLayout run)
        {
            cytanor.font.layout.FontMetrics metrics = run.GetMetrics();
            // Only name, style and size form the key, so a later run matching on those gets the
            // earlier index and is not itself stored.
            string key = new global::java.lang.StringBuilder().append(metrics.getName()).append(run.GetStyle()).append(" ").append(metrics.GetSize()).toString();
            global::java.lang.Integer integer = (global::java.lang.Integer)this.runIndexes.get(key);
            if (integer != null)
            {
                return integer.intValue();
            }
            this.runs.add(run);
            int num = this.runs.size() - 1;
            this.runIndexes.put(key, new global::java.lang.Integer(num));
            return num;
        }

        [global::IKVM.Attributes.LineNumberTable(162)]
        public virtual int NextId()
        {
            // Pre-increment, so the first id returned is 1.
            return ++this.nextId;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 100, 162, 111, 105, 104, 116, 115, 104, 159,
			5, 132, 105, 105, 109, 109, 109, 109, 104, 109,
			109, 115, 242, 47, 234, 83, 112, 110
		})]
        public virtual void WriteTo(global::cytanor.shared.utils.MemoryStream ms, cytanor.report.output.DocumentOutput output)
        {
            // Runs are written in full on every call because their list is kept, while line styles
            // are written only for the current batch.
            this.WriteRuns(this.runs, output, ms);
            ms.writeUTF8Int(12);
            int num = ms.size();
            for (int i = 0; i < this.lineStyles.size(); i++)
            {
                cytanor.report.renderer.doc.BoxStyle lineStyle = (cytanor.report.renderer.doc.BoxStyle)this.lineStyles.get(i);
                int num2 = lineStyle.getLineWidth();
                // A style with all four sides at 0 and width 0 is written with width 20 instead.
                if (lineStyle.getLeftStyle() == 0 && lineStyle.getRightStyle() == 0 && lineStyle.getTopStyle() == 0 && lineStyle.getBottomStyle() == 0 && num2 == 0)
                {
                    num2 = 20;
                }
                // Each tag 15 record lists the left, right, top and bottom styles, then width, arc
                // width, arc height, and finally 4 for a shadow or 0.
                ms.writeUTF8Int(15);
                int num3 = ms.size();
                ms.writeUTF8Int(lineStyle.getLeftStyle());
                ms.writeUTF8Int(lineStyle.getRightStyle());
                ms.writeUTF8Int(lineStyle.getTopStyle());
                ms.writeUTF8Int(lineStyle.getBottomStyle());
                ms.writeUTF8Int(num2);
                ms.writeUTF8Int(lineStyle.GetArcWidth());
                ms.writeUTF8Int(lineStyle.GetArcHeight());
                ms.writeUTF8Int(lineStyle.HasShadow() ? 4 : 0);
                ms.insertUTF8Int(num3, ms.size() - num3);
            }
            ms.insertUTF8Int(num, ms.size() - num);
            // Clearing restarts line style indexes at 0 for the next batch.
            this.lineStyles.clear();
        }

        [global::IKVM.Attributes.LineNumberTable(38)]
        static EmbeddedFontWriter()
		{
			compressFonts = new ConfigValue(cytanor.config.ConfigKey.COMPRESS_FONT_VIEWER);
		}
    }
}
