namespace cytanor.font.truetype
{
    /// <summary>
    /// Metrics and width calculation for one TrueType face, borrowing glyphs from other fonts
    /// through per-character layouts when this face lacks them.
    /// </summary>
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class TrueTypeFont : global::java.lang.Object, global::cytanor.font.IFont2
    {
        /// <summary>
        /// Copied once from font.getAscent() in the constructor; nothing shown updates it
        /// afterwards.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private int ascent;
        
        /// <summary>
        /// Taken from font.GetBoundsWidth() at construction and returned as is by GetMaxWidth.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private int maxWidth;
        
        /// <summary>
        /// Copied from font.getDescent() at construction; getDescent returns it without
        /// recomputing.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private int descent;
        
        /// <summary>
        /// Filled from font.GetLeading() at construction and returned by GetLineGap.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private int lineGap;
        
        /// <summary>
        /// The wrapped face data that every lookup goes through; equals compares this reference, so
        /// two wrappers over the same TrueTypeFont2 object count as equal.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private global::cytanor.font.truetype.TrueTypeFont2 font;
        
        /// <summary>
        /// Characters already reported missing, capped at 100 so logging stays bounded on large
        /// texts.
        /// </summary>
        private global::cytanor.lib.list.IntList missingChars;
        
        /// <summary>
        /// Per character, one layout slot for each of the four styles; created lazily by SetLayout.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/Integer;Lcom/solrivik/font/truetype/TrueTypeFont$StyleLayouts;>;")]
        private global::java.util.Map layoutsByChar;
        
        /// <summary>
        /// True only when the face's FontName is exactly "EUDC"; GetAdvance checks it so this face
        /// does not route characters to the EUDC helper.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Protected)]
        private bool isEudc;
        
        /// <summary>
        /// May be null; in that case the embedded path skips the resolver, and a character with no
        /// stored layout falls through to glyph 0.
        /// </summary>
        private global::cytanor.font.truetype.FontResolver resolver;
        
        /// <summary>
        /// Most recent fallback layout, checked first so runs of missing characters served by the
        /// same font skip the map lookup.
        /// </summary>
        private global::cytanor.font.layout.GlyphLayout lastLayout;
        
        /// <summary>
        /// Returns the field itself, so callers see and can change the live map; it is null until
        /// SetLayout has run at least once.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Map<Ljava/lang/Integer;Lcom/solrivik/font/truetype/TrueTypeFont$StyleLayouts;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(546)]
        public virtual global::java.util.Map GetLayoutsByChar()
        {
            return layoutsByChar;
        }
        
        /// <summary>
        /// Gives direct access to the face data; the bounding-box and units-per-em getters below
        /// read through it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(86)]
        public virtual global::cytanor.font.truetype.TrueTypeFont2 GetFontData()
        {
            return font;
        }
        
        /// <summary>
        /// Used by getFontType as the input to FontMapper.ClassifyFamily when the face has no full
        /// name.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(212)]
        public virtual string GetFontName()
        {
            return font.FontName;
        }
        
        /// <summary>
        /// Both conditions must hold. An instance that is not a FontSubsetWriter returns false even
        /// over embedded data, and it then takes the non-embedded branch of GetCharWidth.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(204)]
        public virtual bool isEmbedded()
        {
            return this is global::cytanor.font.truetype.FontSubsetWriter && font.isEmbedded();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 86, 66, 163, 191, 1, 131, 109, 101, 144, 
                163, 110, 217, 169, 108, 174, 116, 105, 140, 127, 
                2, 127, 67, 173, 108, 140, 124, 111, 111, 147, 
                111, 247, 69, 121, 104, 107, 111, 107, 107, 139, 
                137, 107, 243, 69, 108, 114, 104, 106, 102, 112, 
                139, 109, 111, 139, 105, 164, 134, 108, 121, 107, 
                101, 106, 112, 108, 111, 171, 227, 69, 195, 108, 
                111, 100, 159, 32, 113, 137, 159, 160, 187, 108, 
                108, 134, 108, 108, 108, 134, 108, 108, 108, 134, 
                108, 108, 108, 134, 108, 108, 108, 134, 108, 108, 
                108, 134, 108, 134, 140, 108, 108, 140, 172, 134, 
                108, 108, 140, 108, 108, 140, 108, 108, 108, 134, 
                108, 108, 140, 108, 108, 140, 108, 108, 108, 134, 
                108, 108, 140, 108, 108, 140, 108, 108, 108, 134, 
                108, 108, 140, 108, 108, 140, 108, 108, 108, 134, 
                108, 108, 140, 108, 108, 140, 108, 108, 108, 134, 
                140, 108, 108, 140, 172, 134, 108, 108, 131, 108, 
                108, 131, 108, 108, 131, 108, 108, 131, 108, 236, 
                69})]
        public virtual int GetCharWidth(int ch, int style, int size)
        {
            // Stays 0 for a tab in a face with no width entries, and for a non-embedded miss that
            // has no stored layout.
            int width = 0;
            switch (ch)
            {

                // Line feed and carriage return take no horizontal space.
                case 10:
                case 13:
                    {
                        return 0;
                    }

                // A tab is four times the first width entry; a font with no width entries gives a
                // tab width of 0.
                case 9:
                    {
                        // Checking the count first means GetWidthAt(0) is never called on an empty
                        // width table; for example, a first entry of 250 gives a tab width of
                        // 1000.
                        int count = font.GetWidthCount();
                        if (count > 0)
                        {
                            width = (font.GetWidthAt(0) * 4);
                        }
                        return width;
                    }

                default:
                    {
                        // 65535 is the sentinel for "no glyph in this font" used throughout this
                        // class.
                        int glyph = font.GetChar(ch);
                        // Before giving up, an alternative code point from CharacterHelper is
                        // tried; skipped for substituting fonts.
                        if (!IsSubstituting() && glyph == 65535 && global::cytanor.font.truetype.CharacterHelper.HasStandIn(ch))
                        {
                            // The cast is safe here because HasStandIn already returned true,
                            // which needs ch below 65536. For example, U+2009 maps to 32, the
                            // plain space.
                            int alternative = global::cytanor.font.truetype.CharacterHelper.GetStandIn((char)ch);
                            if (alternative != 0 && global::cytanor.font.truetype.CharacterHelper.IsPrintable(alternative))
                            {
                                glyph = font.GetChar(alternative);
                            }
                        }
                        // Substituting fonts always take this path, even when the glyph exists.
                        if (IsSubstituting() || glyph == 65535)
                        {
                            // Created on the first miss, so faces that never miss a character
                            // never allocate the list.
                            if (missingChars == null)
                            {
                                missingChars = new global::cytanor.lib.list.IntList();
                            }
                            // Each character is logged once, and logging stops after 100 distinct
                            // characters.
                            if ((missingChars.size() < 100 && !missingChars.contains(ch)))
                            {
                                // The log names the face by the first entry of its embeddable
                                // names at tableIndex in the font data.
                                global::cytanor.logging.LogManager.getApplicationLogger().info(new global::java.lang.StringBuilder().append("character ").append(ch).append("=").append(ch).append(" not found in font ").append(GetFontData().GetFontData().getEmbeddableNames()[GetFontData().tableIndex][0]).toString());
                                // Added only after logging, so the contains check above keeps a
                                // character from being logged twice.
                                missingChars.addElement(ch);
                            }
                            // Only embedded subset writers use lastLayout and the resolver; every
                            // other instance looks only at stored layouts.
                            if (isEmbedded())
                            {
                                if (layoutsByChar != null)
                                {
                                    // Reuses the previous fallback when it covers this character
                                    // in the same style, resizing it if the size changed.
                                    if ((lastLayout != null && lastLayout.GetTrueTypeFont().HasGlyph(ch)) && lastLayout.getStyle() == style)
                                    {
                                        // AtSize gives a layout at the new size, and lastLayout is
                                        // replaced by it so later calls at this size match
                                        // directly.
                                        if (lastLayout.GetSize() != size)
                                        {
                                            lastLayout = lastLayout.AtSize(size);
                                        }
                                        // Records the shortcut layout for this character too, so a
                                        // later map lookup finds it; an existing slot is kept.
                                        SetLayout(ch, lastLayout, style);
                                        // Recurses into the borrowing font; since that font
                                        // HasGlyph(ch), its own call finds the glyph directly
                                        // unless it is a substituting font.
                                        return lastLayout.GetTrueTypeFont().GetCharWidth(ch, style, size);
                                    }
                                    // The key is the boxed code point, the same form SetLayout
                                    // uses to store it.
                                    global::cytanor.font.truetype.TrueTypeFont.StyleLayouts layouts = (global::cytanor.font.truetype.TrueTypeFont.StyleLayouts)layoutsByChar.@get(global::java.lang.Integer.valueOf(ch));
                                    if (layouts != null)
                                    {
                                        // Style must be 0 to 3 here; StyleLayouts throws
                                        // IndexOutOfBoundsException for 4 or above.
                                        global::cytanor.font.layout.GlyphLayout layout = layouts.GetLayout(style);
                                        // A layout pointing back at this font is ignored, which
                                        // prevents endless recursion into this same method.
                                        if ((layout != null && layout.GetTrueTypeFont() != this))
                                        {
                                            // A stored layout made at another size is resized
                                            // before use, so the width matches the requested size.
                                            if (layout.GetSize() != size)
                                            {
                                                layout = layout.AtSize(size);
                                                // Rescaled layout is only stored if the slot is
                                                // empty; StyleLayouts never overwrites an existing
                                                // entry.
                                                layouts.SetLayout(layout, style);
                                            }
                                            // Remembered so the next missing character can try
                                            // this font first without a map lookup.
                                            lastLayout = layout;
                                            SetLayout(ch, layout, style);
                                            return layout.GetTrueTypeFont().GetCharWidth(ch, style, size);
                                        }
                                    }
                                }
                                // Reached when there is no map, no stored layout for this
                                // character and style, or only a layout that points back to this
                                // font.
                                if (resolver != null)
                                {
                                    // Asks the resolver for another font covering the character;
                                    // the result is cached via SetLayout so the resolver runs once
                                    // per character and style.
                                    global::cytanor.font.layout.GlyphLayout fallback = resolver.GetLayout(ch, this, style, size);
                                    // A null result ends the fallback search, and the width of
                                    // glyph 0 is used.
                                    if (fallback != null)
                                    {
                                        global::cytanor.font.truetype.TrueTypeFont fallbackFont = fallback.GetTrueTypeFont();
                                        // A resolver answer naming this same font is skipped,
                                        // because asking it again would loop back into this
                                        // method.
                                        if (fallbackFont != this)
                                        {
                                            // The glyph index is read before the width is taken so
                                            // it can be passed to OnGlyphMapped on the borrowing
                                            // font.
                                            int fallbackGlyph = fallbackFont.font.GetChar(ch);
                                            SetLayout(ch, fallback, style);
                                            // Width is taken with style 0 from the fallback font,
                                            // whatever style was requested.
                                            int fallbackWidth = fallbackFont.GetCharWidth(ch, 0, size);
                                            // Only a borrowing font with embedded data is told
                                            // about the glyph; for others the width is returned
                                            // without marking anything.
                                            if (fallbackFont.font.embeddedFlag)
                                            {
                                                // Marks the borrowed glyph as used in the fallback
                                                // font so its embedded subset includes it.
                                                fallbackFont.OnGlyphMapped(ch, fallbackGlyph);
                                            }
                                            // Stored after SetLayout, so the shortcut check on the
                                            // next call can reuse this font.
                                            lastLayout = fallback;
                                            return fallbackWidth;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-embedded fonts only use layouts already stored; they never
                                // query the resolver.
                                if (layoutsByChar != null)
                                {
                                    // A character with no entry gives a null slot, and the method
                                    // then returns the width of 0 set above.
                                    global::cytanor.font.truetype.TrueTypeFont.StyleLayouts layouts = (global::cytanor.font.truetype.TrueTypeFont.StyleLayouts)layoutsByChar.@get(global::java.lang.Integer.valueOf(ch));
                                    global::cytanor.font.layout.GlyphLayout layout = layouts == null ? null : layouts.GetLayout(style);
                                    if (layout != null)
                                    {
                                        global::cytanor.font.truetype.TrueTypeFont layoutFont = layout.GetTrueTypeFont();
                                        // Looked up in the borrowing font's own character map,
                                        // since the glyph index belongs to that font and not to
                                        // this one.
                                        int layoutGlyph = layoutFont.font.GetChar(ch);
                                        // Unlike the resolver path, the stored layout is asked
                                        // with the requested style rather than style 0.
                                        width = layoutFont.GetCharWidth(ch, style, size);
                                        if (layoutFont.font.embeddedFlag)
                                        {
                                            layoutFont.OnGlyphMapped(ch, layoutGlyph);
                                        }
                                    }
                                    // Returns 0 when no stored layout exists rather than falling
                                    // back to glyph 0.
                                    return width;
                                }
                            }
                            // With no substitute found, the width of glyph 0 is used instead.
                            glyph = 0;
                        }
                        // On reaching this point glyph is never 65535, because the block above
                        // either returns or sets it to 0.
                        if (glyph != 65535)
                        {
                            // The result of GetGlyphIndex is used as the width here.
                            width = font.GetGlyphIndex((char)glyph);
                            // A zero width is logged but still returned to the caller.
                            if (width == 0)
                            {
                                global::cytanor.logging.LogManager.getApplicationLogger().info(new global::java.lang.StringBuilder().append("character ").append(ch).append("(").append(ch).append(") has width=0").toString());
                            }
                            // For embedded data the glyph is recorded, and for the Thai characters
                            // below related presentation forms are recorded too so the subset
                            // contains every variant a renderer may pick.
                            if (font.embeddedFlag)
                            {
                                OnGlyphMapped(ch, glyph);
                                // The cases are decimal code points; for example, 3635 is U+0E33.
                                // MarkGlyph records each listed code point only if this face maps
                                // it.
                                switch (ch)
                                {
                                    // Two related code points are marked for U+0E33.
                                    case 3635:
                                        MarkGlyph('ํ');
                                        MarkGlyph('\u0E32');
                                        break;

                                    case 3633:
                                        MarkGlyph('\u0E61');
                                        MarkGlyph('\uF710');
                                        MarkGlyph('\uF884');
                                        break;

                                    case 3636:
                                        MarkGlyph('\u0E64');
                                        MarkGlyph('\uF701');
                                        MarkGlyph('\uF885');
                                        break;

                                    case 3637:
                                        MarkGlyph('\u0E65');
                                        MarkGlyph('\uF702');
                                        MarkGlyph('\uF886');
                                        break;

                                    case 3638:
                                        MarkGlyph('\u0E66');
                                        MarkGlyph('\uF703');
                                        MarkGlyph('\uF887');
                                        break;

                                    case 3639:
                                        MarkGlyph('\u0E67');
                                        MarkGlyph('\uF704');
                                        MarkGlyph('\uF888');
                                        break;

                                    case 3662:
                                        MarkGlyph('\u0E7E');
                                        break;

                                    // U+0E47 marks five related code points.
                                    case 3655:
                                        MarkGlyph('\u0E68');
                                        MarkGlyph('\u0E76');
                                        MarkGlyph('\uF712');
                                        MarkGlyph('\uF889');
                                        MarkGlyph('\u0E6F');
                                        break;

                                    // U+0E48 through U+0E4C each mark nine related code points, in
                                    // three groups of three.
                                    case 3656:
                                        MarkGlyph('\u0E69');
                                        MarkGlyph('\uF70A');
                                        MarkGlyph('\uF88B');
                                        MarkGlyph('\u0E77');
                                        MarkGlyph('\uF705');
                                        MarkGlyph('\uF88C');
                                        MarkGlyph('\u0E70');
                                        MarkGlyph('\uF713');
                                        MarkGlyph('\uF88A');
                                        break;

                                    case 3657:
                                        MarkGlyph('\u0E6A');
                                        MarkGlyph('\uF70B');
                                        MarkGlyph('\uF88E');
                                        MarkGlyph('\u0E78');
                                        MarkGlyph('\uF706');
                                        MarkGlyph('\uF88F');
                                        MarkGlyph('\u0E71');
                                        MarkGlyph('\uF714');
                                        MarkGlyph('\uF88D');
                                        break;

                                    case 3658:
                                        MarkGlyph('\u0E6B');
                                        MarkGlyph('\uF70C');
                                        MarkGlyph('\uF891');
                                        MarkGlyph('\u0E79');
                                        MarkGlyph('\uF707');
                                        MarkGlyph('\uF892');
                                        MarkGlyph('\u0E72');
                                        MarkGlyph('\uF715');
                                        MarkGlyph('\uF890');
                                        break;

                                    case 3659:
                                        MarkGlyph('\u0E6C');
                                        MarkGlyph('\uF70D');
                                        MarkGlyph('\uF894');
                                        MarkGlyph('\u0E7A');
                                        MarkGlyph('\uF708');
                                        MarkGlyph('\uF895');
                                        MarkGlyph('\u0E73');
                                        MarkGlyph('\uF716');
                                        MarkGlyph('\uF893');
                                        break;

                                    case 3660:
                                        MarkGlyph('\u0E6D');
                                        MarkGlyph('\uF70E');
                                        MarkGlyph('\uF897');
                                        MarkGlyph('\u0E7B');
                                        MarkGlyph('\uF709');
                                        MarkGlyph('\uF898');
                                        MarkGlyph('\u0E74');
                                        MarkGlyph('\uF717');
                                        MarkGlyph('\uF896');
                                        break;

                                    case 3661:
                                        MarkGlyph('\u0E6E');
                                        MarkGlyph('\u0E7C');
                                        MarkGlyph('\uF711');
                                        MarkGlyph('\uF899');
                                        MarkGlyph('\u0E75');
                                        break;

                                    case 3640:
                                        MarkGlyph('\u0E3C');
                                        MarkGlyph('\uF718');
                                        break;

                                    case 3641:
                                        MarkGlyph('\u0E3D');
                                        MarkGlyph('\uF719');
                                        break;

                                    case 3642:
                                        MarkGlyph('\u0E3E');
                                        MarkGlyph('\uF71A');
                                        break;

                                    // U+0E0D and U+0E10 (3597 and 3600) each mark one code point
                                    // near U+0E60 and one in the U+F700 range.
                                    case 3597:
                                        MarkGlyph('\u0E60');
                                        MarkGlyph('\uF70F');
                                        break;

                                    case 3600:
                                        MarkGlyph('\u0E63');
                                        MarkGlyph('\uF700');
                                        break;

                                }
                            }
                        }
                        return width;
                    }

            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 15, 66, 223, 1, 131})]
        public virtual bool HasGlyph(int ch)
        {
            // Tab, line feed and carriage return count as present even when the face lacks them,
            // which matches the special cases in GetCharWidth.
            switch (ch)
            {

                case 9:
                case 10:
                case 13:
                {
                    return true;
                }

                default:
                {
                    // Any code point whose lookup gives 65535 counts as missing, including code
                    // points above U+FFFF that the face does not map.
                    return !(font.GetChar(ch) == 65535);
                }

            }
        }
        
        /// <summary>
        /// Records a layout for a character and style, creating the map and slot array on demand;
        /// an existing entry for that style is never replaced, so the first layout wins.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 11, 98, 99, 105, 142, 152, 100, 103, 180, 
                106, 139})]
        public virtual void SetLayout(int ch, global::cytanor.font.layout.GlyphLayout layout, int style)
        {
            // Stays null when the map has just been created, so the null check below then builds
            // the first slot array.
            global::cytanor.font.truetype.TrueTypeFont.StyleLayouts layouts = null;
            if (layoutsByChar == null)
            {
                // Lazily created here; GetLayoutsByChar returns null until the first call reaches
                // this line.
                layoutsByChar = new global::java.util.HashMap();
            }
            else
            {
                layouts = (global::cytanor.font.truetype.TrueTypeFont.StyleLayouts)layoutsByChar.@get(global::java.lang.Integer.valueOf(ch));
            }
            if (layouts == null)
            {
                layouts = new global::cytanor.font.truetype.TrueTypeFont.StyleLayouts();
                layoutsByChar.put(global::java.lang.Integer.valueOf(ch), layouts);
            }
            // StyleLayouts.SetLayout checks the same condition, so an occupied slot is left
            // unchanged either way.
            if (layouts.GetLayout(style) == null)
            {
                layouts.SetLayout(layout, style);
            }
        }
        
        /// <summary>
        /// Base fonts never substitute; subclasses returning true force every character through the
        /// fallback path.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(608)]
        public virtual bool IsSubstituting()
        {
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 21, 161, 67, 110, 105, 139})]
        private void MarkGlyph(char ch)
        {
            // The char is widened to int so it can be passed to GetChar and OnGlyphMapped.
            int code = ch;
            int glyph = font.GetChar(code);
            // Code points the face does not map are skipped, so OnGlyphMapped never receives the
            // 65535 sentinel from here.
            if (glyph != 65535)
            {
                OnGlyphMapped(code, glyph);
            }
        }
        
        /// <summary>
        /// Hook for subclasses that track used glyphs; the base class ignores it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(501)]
        protected internal virtual void OnGlyphMapped(int ch, int glyph)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 125, 66, 105, 136, 109, 109, 109, 109, 119, 
                104})]
        internal TrueTypeFont(global::cytanor.font.truetype.TrueTypeFont2 font, global::cytanor.font.truetype.FontResolver resolver) : 
                base()
        {
            // The face must be non-null, since its metrics are read on the next lines.
            this.font = font;
            ascent = font.getAscent();
            maxWidth = font.GetBoundsWidth();
            descent = font.getDescent();
            lineGap = font.GetLeading();
            // The EUDC face is recognized by exact name, which keeps GetAdvance from redirecting
            // EUDC characters to itself.
            isEudc = global::java.lang.String.instancehelper_equals("EUDC", font.FontName);
            this.resolver = resolver;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(94)]
        public virtual bool IsScalable()
        {
            // Scalability depends only on whether the face data reports table data.
            return font.HasTableData();
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(104)]
        public virtual int getAscent()
        {
            return ascent;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(114)]
        public virtual int GetMaxWidth()
        {
            return maxWidth;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(124)]
        public virtual int getDescent()
        {
            return descent;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(133)]
        public virtual int GetLineGap()
        {
            return lineGap;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(144)]
        public virtual int GetUnitsPerEm()
        {
            // Units per em comes from the face's defaultSize field.
            return GetFontData().defaultSize;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(154)]
        public virtual int GetMinX()
        {
            // The bounding-box getters read the face fields on each call instead of copying them
            // in the constructor.
            return GetFontData().bboxXMin;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(164)]
        public virtual int GetMinY()
        {
            return GetFontData().bboxYMin;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(174)]
        public virtual int GetMaxX()
        {
            return GetFontData().bboxXMax;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(184)]
        public virtual int GetMaxY()
        {
            return GetFontData().bboxYMax;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(194)]
        public virtual int GetStyleFlags()
        {
            return GetFontData().GetGlyphCount();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 1, 130, 127, 2, 105, 137, 107})]
        public virtual int GetAdvance(int ch, int size, int style)
        {
            // EUDC routing needs all four conditions: no glyph here, this face is not the EUDC
            // face, an EUDC font is available, and the code point is in the EUDC range.
            if (!HasGlyph(ch) && !isEudc && global::cytanor.font.EudcFontHelper.IsEudcAvailable() && global::cytanor.font.EudcFontHelper.IsEudcCodePoint(ch))
            {
                int scaled = global::cytanor.font.EudcFontHelper.ScaleToPixels(ch, size);
                // The EUDC result is scaled by 1000 while the normal path is scaled by size. For
                // example, a width of 500 at size 12 gives 6000.
                return (scaled * 1000);
            }
            else
            {
                int width = this.GetCharWidth(ch, style, size);
                return (width * size);
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(579)]
        public virtual int GetGlyphCount()
        {
            // A null face gives 0 instead of throwing.
            return (GetFontData() == null ? 0 : GetFontData().GetMappedCount());
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                158, 250, 162, 109, 100, 141})]
        public virtual string getFontType()
        {
            // The full name is returned when present; only a null full name falls back to
            // classifying the face name.
            string fontType = font.GetFullName();
            if ((object)fontType == null)
            {
                fontType = global::cytanor.font.FontMapper.ClassifyFamily(GetFontName());
            }
            return fontType;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                158, 244, 66, 101, 131, 100, 131, 111, 131})]
        public override bool equals(object obj)
        {
            // An identical reference returns true without any further checks.
            if ((obj == this))
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            // Classes must match exactly, so a subclass instance and a base instance over the same
            // data are never equal.
            if (this.GetType() != (object)obj.GetType())
            {
                return false;
            }
            return font == ((global::cytanor.font.truetype.TrueTypeFont)obj).font;
        }
        
    
        /// <summary>
        /// Fixed array of four layouts, one per style value 0 to 3.
        /// </summary>
        public class StyleLayouts : global::java.lang.Object
        {
            /// <summary>
            /// One slot per style value 0 to 3; an empty slot holds null.
            /// </summary>
            private global::cytanor.font.layout.GlyphLayout[] layouts;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    158, 238, 66, 101, 138})]
            public virtual global::cytanor.font.layout.GlyphLayout GetLayout(int index)
            {
                // Indexes 4 and above throw; a negative index still reaches the array and fails
                // there.
                if (index < 4)
                {
                    // A negative index passes the check above and fails at the array access with
                    // the runtime's own index exception.
                    return layouts[index];
                }
                string message = new global::java.lang.StringBuilder().append("index of layout array is ").append(index).toString();
                throw new global::java.lang.IndexOutOfBoundsException(message);
            }
            
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    158, 235, 66, 107, 138})]
            public virtual void SetLayout(global::cytanor.font.layout.GlyphLayout layout, int index)
            {
                // First assignment wins; later layouts for the same slot are dropped.
                if (layouts[index] == null)
                {
                    // Unlike GetLayout, this method does no bounds check of its own, so an index
                    // outside 0 to 3 fails at the array access.
                    layouts[index] = layout;
                }
            }
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    158, 241, 162, 105})]
            public StyleLayouts() : 
                    base()
            {
                // Every slot starts as null, so the first SetLayout for each style always stores
                // its layout.
                layouts = new global::cytanor.font.layout.GlyphLayout[4];
            }
        }
    }
}
