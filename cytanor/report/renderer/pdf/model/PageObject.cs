/*
 * Models one page dictionary whose resource maps for fonts, XObjects, patterns and graphics states
 * are created on first use and registered under the page's resources. The adders record whether
 * the page needs transparency, which WriteBody later turns into a transparency group. WriteBody
 * writes the parent reference from source, the content reference, the resources or an empty
 * dictionary, the annotations, and optional media box, StructParents and Tabs entries.
 * CollectReferences hands every sub-object to the reference set, and dispose nulls them all, so
 * dispose must come after the page is written.
 */
using System.Text;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class PageObject : PdfDictionary
	{
		public virtual ExtGStateDictionary GetGraphicsStates()
		{
			if (this.graphicsStates == null)
			{
				this.GetResources().SetEntry("ExtGState", this.graphicsStates = new ExtGStateDictionary(this.GetContext()));
			}
			// The flag is set on every call, even when the dictionary already exists, so merely
			// asking for graphics states marks the page as transparent.
			this.usesTransparency = true;
			return this.graphicsStates;
		}

		public virtual void AddAnnotation(IPdfWritable annotation)
		{
			this.annotations.add(annotation);
		}

		public virtual void AddXObject(PdfImage image)
		{
			if (this.xObjects == null)
			{
				ResourceMap resources = this.GetResources();
				ResourceMap map = this.GetContext().GetResources().CreateOptionalObject(true);
				this.xObjects = map;
				resources.SetEntry("XObject", map);
			}
			this.xObjects.SetEntry(image.getKey(), image);
			// An image with a soft mask also marks the page transparent; the flag is only ever
			// turned on, never off.
			this.usesTransparency |= image.HasSoftMask();
		}

		public virtual string AddPattern(PdfObject pattern)
		{
			if (this.patterns == null)
			{
				this.GetResources().SetEntry("Pattern", this.patterns = new ResourceMap(this.GetContext(), PdfObject.ObjectKind.Direct));
			}
			// Names run p1, p2 and so on, because patternCounter starts at 1 and is incremented
			// after each read.
			string text = new global::java.lang.StringBuilder().append("p").toString();
			int num = this.patternCounter;
			this.patternCounter = num + 1;
			string name = text + num;
			this.patterns.SetEntry(name, pattern);
			return name;
		}

		public virtual ResourceMap GetResources()
		{
			this.EnsureResources();
			return this.resources;
		}

		public virtual void dispose()
		{
			this.content = null;
			this.resources = null;
			this.xObjects = null;
			this.patterns = null;
			this.graphicsStates = null;
			this.annotations = null;
		}

		public virtual PdfContentWriter GetMediaBox()
		{
			return this.content;
		}

		public virtual void SetMediaBox(PdfContentWriter writer)
		{
			this.content = writer;
		}

		protected internal PageObject(PdfContext context, ImageObject source) : base(context, PdfObject.ObjectKind.Indirect)
		{
			this.annotations = new global::java.util.LinkedList();
			this.patternCounter = 1;
			// structParent -1 means no StructParents entry is written.
			this.structParent = -1;
			this.emptyDictionary = Encoding.ASCII.GetBytes("<< >>");
			this.source = source;
			if (source != null)
			{
				this.width = source.SourceWidth();
				this.height = source.SourceHeight();
			}
		}

		public virtual void EnableTabs()
		{
			this.tabsEnabled = true;
		}

		public virtual void SetStructParent(int i)
		{
			this.structParent = i;
		}

		private void EnsureResources()
		{
			if (this.resources == null)
			{
				this.resources = this.GetContext().GetResources().CreateOptionalObject(true);
				// The Font sub-map is created together with the resources, so every page that has
				// resources carries a Font entry.
				this.resources.SetEntry("Font", this.GetContext().GetResources().CreateOptionalObject(true));
			}
		}

		protected internal sealed override void WriteBody(MemoryStream ms)
		{
			ms.write(PdfSyntax.PageParentKeyData);
			// source must be non-null here, since its reference is the Parent value.
			ms.write(this.source.GetReference());
			if (this.content != null)
			{
				ms.write(PdfSyntax.ContentsKeyData);
				ms.write(this.content.GetReference());
			}
			ms.write(PdfSyntax.ResourcesKeyData);
			if (this.resources != null)
			{
				this.resources.WriteTo(ms);
			}
			else
			{
				// A page that never asked for resources still gets an empty dictionary as the
				// Resources value.
				ms.write(this.emptyDictionary);
			}
			if (!this.annotations.isEmpty())
			{
				ms.writeASCII("/Annots [");
				global::java.util.Iterator iterator = this.annotations.iterator();
				while (iterator.hasNext())
				{
					IPdfWritable annotation = (IPdfWritable)iterator.next();
					// Each annotation serializes itself inline into the array.
					annotation.Serialize(ms);
				}
				ms.writeASCII("]\n");
			}
			// The group is left out when GetFlagOne is set, the same flag under which
			// ExtGStateDictionary refuses alpha states.
			if (!this.GetContext().GetRenderer().GetFlagOne() && this.usesTransparency)
			{
				ms.writeASCII("/Group << /Type /Group ");
				ms.writeASCII(" /S /Transparency ");
				ms.writeASCII(" /CS /DeviceRGB  >>\n");
			}
			// A media box is written when GetFlagTwo is set or the source reports that this page's
			// size differs; width and height are in twips, converted to points and truncated to
			// whole numbers.
			if (this.GetContext().GetRenderer().GetFlagTwo() || this.source.SizeDiffers(this.width, this.height))
			{
				ms.write(PdfSyntax.MediaBoxStartData);
				ms.writeIntAsString((int)global::cytanor.report.util.UnitConverter.TwipsToPoints(this.width));
				ms.write(32);
				ms.writeIntAsString((int)global::cytanor.report.util.UnitConverter.TwipsToPoints(this.height));
				ms.write(']');
			}
			if (this.structParent != -1)
			{
				ms.writeASCII("/StructParents ");
				ms.writeIntAsString(this.structParent);
			}
			if (this.tabsEnabled)
			{
				ms.writeASCII("/Tabs/S ");
			}
		}

		public virtual int GetOrderIndex()
		{
			return this.orderIndex;
		}

		public virtual void SetOrderIndex(int i)
		{
			this.orderIndex = i;
		}

		public virtual ResourceMap GetXObjects()
		{
			// This is the same lazy creation as in AddXObject, so whichever runs first registers
			// the XObject map that both use.
			if (this.xObjects == null)
			{
				ResourceMap resources = this.GetResources();
				ResourceMap map = this.GetContext().GetResources().CreateOptionalObject(true);
				this.xObjects = map;
				resources.SetEntry("XObject", map);
			}
			return this.xObjects;
		}

		public override void CollectReferences(global::java.util.Set s)
		{
			base.CollectReferences(s);
			PdfObject.AddReference(s, this.content);
			PdfObject.AddReference(s, this.resources);
			PdfObject.AddReference(s, this.xObjects);
			PdfObject.AddReference(s, this.patterns);
			PdfObject.AddReference(s, this.graphicsStates);
			PdfObject.AddReferences(s, this.annotations);
		}

		private ImageObject source;

		private PdfContentWriter content;

		private ResourceMap resources;

		private ResourceMap xObjects;

		private ResourceMap patterns;

		private ExtGStateDictionary graphicsStates;

		private global::java.util.LinkedList annotations;

		private int patternCounter;

		private int orderIndex;

		private bool usesTransparency;

		private int structParent;

		private bool tabsEnabled;

		private int width;

		private int height;

		private byte[] emptyDictionary;
	}
}
