/*
 * Builds parts of an OpenDocument spreadsheet package: the manifest that lists stored files, and
 * cell and style objects that write themselves through a shared OdsWriter. ManifestWriter collects
 * file paths, picture paths and a thumbnail flag, then emits them all as manifest:file-entry
 * elements in WriteBody, so every Add or Set call must come before that. RangeSegment cuts a span
 * into RenderNode cells from a boundary array and keeps two counters. The cell classes and
 * DateStyle override WriteOpen and WriteAttributes, adding their own output before the base output
 * or, for covered cells, in place of it.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal class ManifestWriter : OdfPartBase
    {
        /// <summary>
        /// Numbers pictures for AddPicture; it is incremented before use, so the first picture is
        /// numbered 1.
        /// </summary>
        private int pictureCount;

        /// <summary>
        /// Paths from AddFile, written in insertion order after the package entry; duplicates are
        /// kept.
        /// </summary>
        private readonly global::java.util.List files;

        private bool hasThumbnail;

        /// <summary>
        /// Paths built by AddPicture, written under the Pictures/ entry in insertion order.
        /// </summary>
        private readonly global::java.util.List pictures;

        /// <summary>
        /// Maps a path to a manifest media type by suffix only; any other suffix, including
        /// upper-case ones, yields null. GetFileExtension maps caller-supplied picture types to
        /// suffixes separately.
        /// </summary>
        internal virtual string GetMediaType(string str)
        {
            string mediaType = null;
            if (global::java.lang.String.instancehelper_endsWith(str, ".xml"))
            {
                mediaType = "text/xml";
            }
            else
            {
                if (global::java.lang.String.instancehelper_endsWith(str, ".png"))
                {
                    mediaType = "image/png";
                }
                else
                {
                    if (global::java.lang.String.instancehelper_endsWith(str, ".gif"))
                    {
                        mediaType = "image/gif";
                    }
                    else
                    {
                        if (global::java.lang.String.instancehelper_endsWith(str, ".jpg"))
                        {
                            mediaType = "image/jpeg";
                        }
                    }
                }
            }
            return mediaType;
        }

        /// <summary>
        /// Maps a caller-supplied picture type to a file suffix; an unrecognised media type returns null.
        /// </summary>
        internal virtual string GetFileExtension(string str)
        {
            string extension = null;
            // Matching is exact and case-sensitive, so only these four literal strings produce a
            // suffix.
            if (global::java.lang.String.instancehelper_equals(str, "text/xml"))
            {
                extension = ".xml";
            }
            else
            {
                if (global::java.lang.String.instancehelper_equals(str, "text/png"))
                {
                    extension = ".png";
                }
                else
                {
                    if (global::java.lang.String.instancehelper_equals(str, "text/gif"))
                    {
                        extension = ".gif";
                    }
                    else
                    {
                        if (global::java.lang.String.instancehelper_equals(str, "text/jpg"))
                        {
                            extension = ".jpg";
                        }
                    }
                }
            }
            return extension;
        }

        /// <summary>
        /// Passes the fixed part path and root element name to the base; the namespace declaration
        /// is stored as an attribute and written out by WriteBody.
        /// </summary>
        internal ManifestWriter(OdsWriter writer)
            : base(writer, "META-INF/manifest.xml", "manifest:manifest")
        {
            this.pictureCount = 0;
            this.files = new global::java.util.ArrayList();
            this.hasThumbnail = false;
            this.pictures = new global::java.util.ArrayList();
            this.AddAttribute("xmlns:manifest", "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0");
        }

        internal override void WriteBody()
        {
            OdsWriter writer = this.GetWriter();
            global::java.util.Map attributes = this.GetAttributes();
            // Root attributes go first, because WriteAttribute attaches to the newest element and
            // any later EmptyElement would take them instead.
            global::java.util.Iterator attributeIterator = attributes.entrySet().iterator();
            while (attributeIterator.hasNext())
            {
                global::java.util.Map.Entry entry = (global::java.util.Map.Entry)attributeIterator.next();
                writer.WriteAttribute((string)entry.getKey(), (string)entry.getValue());
            }
            // The first entry describes the whole package at path "/" with the spreadsheet media
            // type and version 1.2.
            writer.EmptyElement("manifest:file-entry");
            writer.WriteAttribute("manifest:media-type", "application/vnd.oasis.opendocument.spreadsheet");
            writer.WriteAttribute("manifest:version", "1.2");
            writer.WriteAttribute("manifest:full-path", "/");
            global::java.util.Iterator fileIterator = this.files.iterator();
            while (fileIterator.hasNext())
            {
                string file = (string)fileIterator.next();
                writer.EmptyElement("manifest:file-entry");
                // The media type follows the path suffix, e.g. "content.xml" gets text/xml; a
                // suffix GetMediaType does not know gives null here.
                writer.WriteAttribute("manifest:media-type", this.GetMediaType(file));
                writer.WriteAttribute("manifest:full-path", file);
            }
            // When the flag is set, a directory entry and a thumbnail file entry are both written,
            // each with an empty media type.
            if (this.hasThumbnail)
            {
                writer.EmptyElement("manifest:file-entry");
                writer.WriteAttribute("manifest:media-type", "");
                writer.WriteAttribute("manifest:full-path", "Thumbnails/");
                writer.EmptyElement("manifest:file-entry");
                writer.WriteAttribute("manifest:media-type", "");
                writer.WriteAttribute("manifest:full-path", "Thumbnails/thumbnail.png");
            }
            // The Pictures/ directory entry is written only when at least one picture was added.
            if (this.pictures.size() > 0)
            {
                writer.EmptyElement("manifest:file-entry");
                writer.WriteAttribute("manifest:media-type", "");
                writer.WriteAttribute("manifest:full-path", "Pictures/");
                global::java.util.Iterator pictureIterator = this.pictures.iterator();
                while (pictureIterator.hasNext())
                {
                    string picture = (string)pictureIterator.next();
                    writer.EmptyElement("manifest:file-entry");
                    // Each picture path comes from AddPicture, so its media type depends on the
                    // suffix GetFileExtension chose.
                    writer.WriteAttribute("manifest:media-type", this.GetMediaType(picture));
                    writer.WriteAttribute("manifest:full-path", picture);
                }
            }
        }

        internal virtual void AddFile(string str)
        {
            this.files.add(str);
        }

        /// <summary>
        /// Builds, records and returns the next picture path; e.g. the first call with "text/png"
        /// returns "Picture/Picture_1.png". An unrecognised type makes GetFileExtension return
        /// null, which java.lang.StringBuilder appends as the text "null".
        /// </summary>
        internal virtual string AddPicture(string str)
        {
            global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder().append("Picture/Picture_");
            this.pictureCount = this.pictureCount + 1;
            string path = builder.append(this.pictureCount).append(this.GetFileExtension(str)).toString();
            this.pictures.add(path);
            return path;
        }

        internal virtual void SetHasThumbnail(bool b)
        {
            this.hasThumbnail = b;
        }
    }

    internal class RangeSegment : global::java.lang.Object
    {
        private readonly global::java.util.ArrayList cells;

        private readonly int startIndex;

        private readonly int endIndex;

        private readonly int height;

        private readonly int index;

        private int firstCount;

        private int secondCount;

        /// <summary>
        /// Makes one RenderNode per adjacent pair of boundaries, each knowing this segment and its
        /// own position; e.g. start 2, end 5 and boundaries {0, 3, 7} give height 3 and cells
        /// (0,3,0) and (3,7,1). Fewer than two boundaries give no cells.
        /// </summary>
        internal RangeSegment(int start, int end, int[] boundaries, int index)
        {
            this.cells = new global::java.util.ArrayList();
            this.startIndex = start;
            this.endIndex = end;
            this.height = end - start;
            int i = 0;
            // Stops one short of the array end because each node reads boundaries[i + 1].
            while (i < boundaries.Length - 1)
            {
                RenderNode node = new RenderNode(this, boundaries[i], boundaries[i + 1], i);
                this.cells.add(node);
                i++;
            }
            this.index = index;
        }

        internal virtual int GetStartIndex()
        {
            return this.startIndex;
        }

        internal virtual int GetEndIndex()
        {
            return this.endIndex;
        }

        internal virtual global::java.util.ArrayList GetCells()
        {
            return this.cells;
        }

        internal virtual int getHeight()
        {
            return this.height;
        }

        internal virtual int GetIndex()
        {
            return this.index;
        }

        /// <summary>
        /// Both counters start at zero and only ever go up; callers read them back through the
        /// matching getters.
        /// </summary>
        internal virtual void IncrementFirstCount()
        {
            this.firstCount = this.firstCount + 1;
        }

        internal virtual int GetFirstCount()
        {
            return this.firstCount;
        }

        internal virtual void IncrementSecondCount()
        {
            this.secondCount = this.secondCount + 1;
        }

        internal virtual int GetSecondCount()
        {
            return this.secondCount;
        }
    }

    internal class CoveredTableCell : TableCell
    {
        private readonly int repeatCount;

        /// <summary>
        /// i is the repeat count written to the covered-cell element; style and second argument are
        /// null, and the cell is marked hidden.
        /// </summary>
        internal CoveredTableCell(OdsWriter writer, int i)
            : base(writer, null, null)
        {
            this.repeatCount = i;
            this.SetHidden(true);
        }

        /// <summary>
        /// Left empty so no element is started here; WriteAttributes opens and closes the
        /// covered-cell element on its own.
        /// </summary>
        internal override void WriteOpen()
        {
        }

        /// <summary>
        /// Does not call the base, so only the covered-cell element, its repeat count and its
        /// children are written.
        /// </summary>
        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            writer.StartElement("table:covered-table-cell");
            // A count of 1 or less omits the repeat attribute, which then means a single column.
            if (this.repeatCount > 1)
            {
                writer.WriteAttribute("table:number-columns-repeated", cytanor.report.renderer.od.OdFormatter.FormatInt(this.repeatCount));
            }
            global::java.util.Iterator children = this.GetChildren().iterator();
            while (children.hasNext())
            {
                // Every child must be a HyperlinkGroup, or the cast throws.
                HyperlinkGroup child = (HyperlinkGroup)children.next();
                child.WriteElement();
            }
            writer.EndElement();
        }
    }

    internal class CurrencyCell : TableCell
    {
        private readonly float value;

        private readonly cytanor.report.renderer.doc.NumberFormatSettings numberFormat;

        /// <summary>
        /// The number is narrowed to float, so values with more digits than a float holds are
        /// rounded; the string goes to the base unchanged.
        /// </summary>
        internal CurrencyCell(OdsWriter writer, TableCellStyle style, global::java.lang.Number n, string str, cytanor.report.renderer.doc.NumberFormatSettings format)
            : base(writer, style, str)
        {
            this.value = n.floatValue();
            this.numberFormat = format;
        }

        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // The currency value type and value are written before the base attributes.
            writer.WriteAttribute("office:value-type", "currency");
            writer.WriteAttribute("office:value", cytanor.report.renderer.od.OdFormatter.FormatFloat(this.value));
            base.WriteAttributes();
        }
    }

    internal class DateStyle : DateFormatBase
    {
        private global::java.util.List dateElements;

        private global::java.util.List timeElements;

        private int dateTimeOrder;

        private string dateTimeSeparator;

        /// <summary>
        /// Reads the date/time order and separator, then builds date and time element lists from
        /// the two format settings.
        /// </summary>
        internal DateStyle(OdsWriter writer, global::java.util.Locale locale, cytanor.report.renderer.doc.DateOrderSeparator order, cytanor.report.renderer.doc.DateFormatSettings dateFormat, cytanor.report.renderer.doc.TimeFormatInfo timeFormat)
            : base(writer, "date", locale)
        {
            this.dateTimeOrder = order.getDateTimeOrder();
            this.dateTimeSeparator = order.getDateTimeSeparator();
            // Type 2 builds elements from the custom settings; 0, 3 and 1 parse the locale's LONG,
            // MEDIUM and SHORT date pattern; any other type leaves dateElements null. The cast
            // assumes the locale formatter is a SimpleDateFormat.
            switch (dateFormat.getDateFormatType())
            {
                case 2:
                {
                    this.dateElements = this.CreateDateElements(dateFormat);
                    break;
                }
                case 0:
                {
                    global::java.text.SimpleDateFormat longFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getDateInstance(global::java.text.DateFormat.LONG, locale);
                    this.dateElements = DatePatternParser.ParsePattern(longFormat);
                    break;
                }
                case 3:
                {
                    global::java.text.SimpleDateFormat mediumFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getDateInstance(global::java.text.DateFormat.MEDIUM, locale);
                    this.dateElements = DatePatternParser.ParsePattern(mediumFormat);
                    break;
                }
                case 1:
                {
                    global::java.text.SimpleDateFormat shortFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getDateInstance(global::java.text.DateFormat.SHORT, locale);
                    this.dateElements = DatePatternParser.ParsePattern(shortFormat);
                    break;
                }
            }
            // Same mapping as for the date: 2 custom, 0 LONG, 3 MEDIUM, 1 SHORT; any other type
            // leaves timeElements null.
            switch (timeFormat.getTimeFormatType())
            {
                case 2:
                {
                    this.timeElements = this.CreateTimeElements(timeFormat);
                    break;
                }
                case 0:
                {
                    global::java.text.SimpleDateFormat longFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getTimeInstance(global::java.text.DateFormat.LONG, locale);
                    this.timeElements = DatePatternParser.ParsePattern(longFormat);
                    break;
                }
                case 3:
                {
                    global::java.text.SimpleDateFormat mediumFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getTimeInstance(global::java.text.DateFormat.MEDIUM, locale);
                    this.timeElements = DatePatternParser.ParsePattern(mediumFormat);
                    break;
                }
                case 1:
                {
                    global::java.text.SimpleDateFormat shortFormat = (global::java.text.SimpleDateFormat)global::java.text.DateFormat.getTimeInstance(global::java.text.DateFormat.SHORT, locale);
                    this.timeElements = DatePatternParser.ParsePattern(shortFormat);
                    break;
                }
            }
        }

        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // Order 0 writes date, separator, time; 1 writes time, separator, date; 2 writes date
            // only; 3 writes time only; any other order writes no elements before the base output.
            switch (this.dateTimeOrder)
            {
                case 0:
                {
                    this.WriteElements(writer, this.dateElements);
                    this.WriteNumberText(writer, this.dateTimeSeparator);
                    this.WriteElements(writer, this.timeElements);
                    break;
                }
                case 1:
                {
                    this.WriteElements(writer, this.timeElements);
                    this.WriteNumberText(writer, this.dateTimeSeparator);
                    this.WriteElements(writer, this.dateElements);
                    break;
                }
                case 2:
                {
                    this.WriteElements(writer, this.dateElements);
                    break;
                }
                case 3:
                {
                    this.WriteElements(writer, this.timeElements);
                    break;
                }
            }
            base.WriteAttributes();
        }

        /// <summary>
        /// Folds the base hash and four fields with multiplier 31, null counting as 0; e.g. base 1,
        /// order 2 and all else null gives 31, 963, 29853, then 925443.
        /// </summary>
        public override int hashCode()
        {
            int baseHash = base.hashCode();
            int dateHash = 31 * baseHash + ((this.dateElements == null) ? 0 : this.dateElements.hashCode());
            int orderHash = 31 * dateHash + this.dateTimeOrder;
            int separatorHash = 31 * orderHash + ((this.dateTimeSeparator == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.dateTimeSeparator));
            return 31 * separatorHash + ((this.timeElements == null) ? 0 : this.timeElements.hashCode());
        }

        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // The base check runs before the type check, so base fields are compared first and the
            // cast below only runs on an exact same-type object.
            if (!base.equals(obj))
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            DateStyle other = (DateStyle)obj;
            // Compares the same four fields hashCode uses, so equal styles also hash alike; a null
            // list equals only another null list.
            if (this.dateElements == null)
            {
                if (other.dateElements != null)
                {
                    return false;
                }
            }
            else if (!this.dateElements.equals(other.dateElements))
            {
                return false;
            }
            if (this.dateTimeOrder != other.dateTimeOrder)
            {
                return false;
            }
            if (this.dateTimeSeparator == null)
            {
                if (other.dateTimeSeparator != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.dateTimeSeparator, other.dateTimeSeparator))
            {
                return false;
            }
            if (this.timeElements == null)
            {
                if (other.timeElements != null)
                {
                    return false;
                }
            }
            else if (!this.timeElements.equals(other.timeElements))
            {
                return false;
            }
            return true;
        }
    }
}
