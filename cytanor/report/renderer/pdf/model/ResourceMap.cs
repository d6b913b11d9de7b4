/*
 * Stores named resource writers in a hash map, writes them as /key value pairs in a dictionary
 * body, and reports the values that are PDF objects as references.
 */
using java.lang;
using java.util;
using cytanor.font;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model;

public class ResourceMap : PdfDictionary
{
	private Map entries;

	public virtual void SetEntry(string key, IPdfStreamWriter value)
	{
		// Setting a key that already exists replaces its writer.
		entries.put(key, value);
	}

	public virtual IPdfStreamWriter GetEntry(string key)
	{
		return (IPdfStreamWriter)entries.get(key);
	}

	protected internal ResourceMap(PdfContext context, PdfObject.ObjectKind kind)
		: base(context, kind)
	{
		entries = new HashMap();
	}

	protected internal override void WriteBody(MemoryStream stream)
	{
		// Pairs come out in hash map order, not insertion order, and entries with a null key or
		// value are skipped.
		Iterator iterator = entries.entrySet().iterator();
		while (iterator.hasNext())
		{
			Map.Entry entry = (Map.Entry)iterator.next();
			if (entry.getKey() != null && entry.getValue() != null)
			{
				stream.write(FontMapper.getBytes(new StringBuilder().append("/").append((string)entry.getKey()).toString()));
				stream.write(32);
				((IPdfStreamWriter)entry.getValue()).WriteTo(stream);
				stream.write(32);
			}
		}
	}

	public override void CollectReferences(Set references)
	{
		base.CollectReferences(references);
		Iterator iterator = entries.entrySet().iterator();
		while (iterator.hasNext())
		{
			Map.Entry entry = (Map.Entry)iterator.next();
			if (entry.getValue() is PdfObject)
			{
				PdfObject.AddReference(references, (PdfObject)entry.getValue());
			}
		}
	}
}
