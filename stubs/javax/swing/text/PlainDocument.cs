// Stand-in for javax.swing.text.PlainDocument: a document whose root holds one element per line, kept up to date on edits.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial class PlainDocument : AbstractDocument
    {
        public const string tabSizeAttribute = "tabSize";
        public const string lineLimitAttribute = "lineLimit";
        private AbstractElement defaultRoot;

        public PlainDocument() : this(new GapContent()) { }
        protected PlainDocument(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public PlainDocument(Content c) : base(c)
        {
            putProperty(tabSizeAttribute, java.lang.Integer.valueOf(8));
            defaultRoot = createDefaultRoot();
        }

        public override void insertString(int offs, string str, AttributeSet a)
        {
            object filterNewlines = getProperty("filterNewlines");
            if (filterNewlines is java.lang.Boolean b && b.booleanValue() && str != null && str.IndexOf('\n') >= 0)
                str = str.Replace('\n', ' ');
            base.insertString(offs, str, a);
        }
        public override Element getDefaultRootElement() => defaultRoot;
        protected virtual AbstractElement createDefaultRoot()
        {
            var map = (BranchElement)createBranchElement(null, null);
            Element line = createLeafElement(map, null, 0, 1);
            map.replace(0, 0, new[] { line });
            return map;
        }
        public override Element getParagraphElement(int pos)
        {
            Element lineMap = getDefaultRootElement();
            return lineMap.getElement(lineMap.getElementIndex(pos));
        }
        protected override void insertUpdate(DefaultDocumentEvent chng, AttributeSet attr)
        {
            // Composed input-method text gets no special line handling here; Swing's PlainDocument
            // passes it to insertComposedTextUpdate.
            RebuildLines(chng, chng.getOffset(), chng.getOffset() + chng.getLength());
            base.insertUpdate(chng, attr);
        }
        protected override void removeUpdate(DefaultDocumentEvent chng)
        {
            var lineMap = (BranchElement)getDefaultRootElement();
            int offset = chng.getOffset(), length = chng.getLength();
            int line0 = lineMap.getElementIndex(offset), line1 = lineMap.getElementIndex(offset + length);
            if (line0 != line1)
            {
                var removed = new Element[line1 - line0 + 1];
                for (int i = line0; i <= line1; i++) removed[i - line0] = lineMap.getElement(i);
                int p0 = removed[0].getStartOffset(), p1 = removed[removed.Length - 1].getEndOffset();
                var added = new[] { createLeafElement(lineMap, null, p0, p1) };
                chng.addEdit(new ElementEdit(lineMap, line0, removed, added));
                lineMap.replace(line0, removed.Length, added);
            }
            // A removal within one line leaves that line's element alone even when it holds
            // composed text, which Swing's PlainDocument would rebuild as one leaf.
            base.removeUpdate(chng);
        }

        private void RebuildLines(DefaultDocumentEvent chng, int start, int end)
        {
            var lineMap = (BranchElement)getDefaultRootElement();
            int index = lineMap.getElementIndex(start);
            Element rmCandidate = lineMap.getElement(index);
            int rmOffs0 = rmCandidate.getStartOffset(), rmOffs1 = rmCandidate.getEndOffset();
            string s = getText(rmOffs0, rmOffs1 - rmOffs0);
            var added = new List<Element>();
            int lastOffset = rmOffs0;
            for (int i = 0; i < s.Length - 1; i++)
                if (s[i] == '\n')
                {
                    added.Add(createLeafElement(lineMap, null, lastOffset, rmOffs0 + i + 1));
                    lastOffset = rmOffs0 + i + 1;
                }
            if (lastOffset < rmOffs1) added.Add(createLeafElement(lineMap, null, lastOffset, rmOffs1));
            if (added.Count > 1)
            {
                var removed = new[] { rmCandidate };
                var addedArr = added.ToArray();
                chng.addEdit(new ElementEdit(lineMap, index, removed, addedArr));
                lineMap.replace(index, 1, addedArr);
            }
        }
    }
}
