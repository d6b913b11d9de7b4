/*
 * Collects cmap subtable records in the order they are added and picks one of them for character
 * mapping. AddSubtable appends one record per platform, encoding and offset triple.
 * FindBestSubtable asks Find for a fixed series of platform and encoding pairs and returns the
 * first pair that matches. If none matches, it logs every record. Subtables must be added before a
 * lookup, because the search sees only records already in the list.
 */
using System;
namespace cytanor.font.truetype;

[global::IKVM.Attributes.SourceFile("SourceFile")]
public class CmapTable : global::java.lang.Object
{
    private TableRecord best;

    [global::IKVM.Attributes.Signature("Ljava/util/List<LTableRecord;>;")]
    private global::java.util.List subtables;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 139, 98, 137
	})]
    public CmapTable()
    {
        this.subtables = new global::java.util.LinkedList();
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 130, 130, 105, 136, 107, 103, 106, 103, 106, 
		103, 106, 103, 106, 103, 127, 2, 118, 63, 16, 
		166, 227, 70
	})]
    internal virtual TableRecord FindBestSubtable()
    {
        if (this.best != null)
        {
            return this.best;
        }
        // Pairs are tried in a fixed order, each only if the one before found nothing: (3,10),
        // (3,1), (3,0), (1,0), then platform 0 with any encoding through the -1 wildcard.
        TableRecord subtable = this.Find(3, 10);
        if (subtable == null)
        {
            subtable = this.Find(3, 1);
            if (subtable == null)
            {
                subtable = this.Find(3, 0);
                if (subtable == null)
                {
                    subtable = this.Find(1, 0);
                    if (subtable == null)
                    {
                        subtable = this.Find(0, -1);
                        if (subtable == null)
                        {
                            // No preferred pair matched, so each record is logged as an error and
                            // null is still returned; callers must handle a missing subtable.
                            global::java.util.Iterator iterator = this.subtables.iterator();
                            while (true)
                            {
                                if (!iterator.hasNext())
                                {
                                    break;
                                }
                                TableRecord record = (TableRecord)iterator.next();
                                global::cytanor.logging.LogManager.getApplicationLogger().error(new global::java.lang.StringBuilder().append((object)"character mapping with platformID ").append(record.Start()).append((object)", and specific encoding ").append(record.Length()).append((object)" is not supported").toString());
                            }
                        }
                    }
                }
            }
        }
        return subtable;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 136, 66, 117
	})]
    internal virtual void AddSubtable(int platformId, int encodingId, int offset)
    {
        // Only stores the triple; ids and duplicates are not checked here.
        this.subtables.add(new TableRecord(platformId, encodingId, offset));
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 134, 162, 127, 2, 106, 110, 163, 99
	})]
    private TableRecord Find(int platformId, int encodingId)
    {
        global::java.util.Iterator iterator = this.subtables.iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            TableRecord record = (TableRecord)iterator.next();
            // Start() is compared as the platform id and Length() as the encoding id, the same way
            // the error log reports them.
            if (record.Start() == platformId)
            {
                // An encodingId of -1 accepts any encoding, so Find(0, -1) returns the first
                // record whose Start() is 0.
                if (encodingId == -1 || encodingId == record.Length())
                {
                    return record;
                }
            }
        }
        // Null when the list is empty or no record matches.
        return null;
    }
}
