/*
 * Holds the description of one resource within a combined bundle: an app key, a resource name, an
 * optional language, a priority and the combined file it belongs to. The three shorter
 * constructors supply defaults for the five-argument form. Two of them chain to it with priority
 * 0. The four-argument form with a priority copies its steps but leaves language null. The
 * priority, resource name and combined file can be replaced later through setters, while app key
 * and language are fixed at construction.
 */
using cytanor.error;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.file
{
    /// <summary>
    /// Describes one resource that belongs to a combined bundle, with an optional language and a
    /// priority.
    /// </summary>
    [SourceFile("SourceFile")]
    public class CombinedFileDescription : java.lang.Object
    {
        /// <summary>
        /// The bundle this resource belongs to; it can be swapped later through setCombinedFile.
        /// </summary>
        private FileCombiner.CombinedFile combinedFile;
        private string resourceName;
        /// <summary>
        /// Has no setter, so it keeps its constructor value, which is null for the two constructors
        /// without a language argument.
        /// </summary>
        private string language;
        /// <summary>
        /// Set only in the constructors and never changed afterwards.
        /// </summary>
        private string appKey;
        /// <summary>
        /// No range is enforced: any int, including a negative one, is stored as given.
        /// </summary>
        private int prio;

        /// <summary>
        /// Stores app key and language directly but routes the other three values through the
        /// virtual setters. A subclass that overrides a setter therefore changes what gets stored
        /// during construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 98, 233, 54, 232, 75, 104, 104, 104,
            105, 107
        })]
        public CombinedFileDescription(string appKey, int prio, string language, string ressourceName, FileCombiner.CombinedFile combinedFile)
        {
            // Priority defaults to 0; the two overloads without a priority chain to this with 0.
            this.prio = 0;
            this.appKey = appKey;
            // This overwrites the zero assigned just above, so the stored priority is always the
            // argument.
            this.setPrio(prio);
            this.language = language;
            this.setResourceName(ressourceName);
            this.setCombinedFile(combinedFile);
        }

        [LineNumberTable(new byte[]
        {
            159, 121, 98, 104
        })]
        public virtual void setCombinedFile(FileCombiner.CombinedFile combinedFile)
        {
            this.combinedFile = combinedFile;
        }

        [LineNumberTable(new byte[]
        {
            159, 109, 98, 104
        })]
        public virtual void setPrio(int prio)
        {
            this.prio = prio;
        }

        [LineNumberTable(new byte[]
        {
            159, 117, 98, 104
        })]
        public virtual void setResourceName(string resourceName)
        {
            this.resourceName = resourceName;
        }

        /// <summary>
        /// Leaves language null, like the overload that also omits priority.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 131, 66, 233, 39, 232, 90, 104, 104, 104,
            107
        })]
        public CombinedFileDescription(string appKey, int prio, string ressourceName, FileCombiner.CombinedFile combinedFile)
        {
            this.prio = 0;
            this.appKey = appKey;
            this.setPrio(prio);
            this.setResourceName(ressourceName);
            this.setCombinedFile(combinedFile);
        }

        /// <summary>
        /// Language is left null for resources that are not language-specific.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 128, 130, 110
        })]
        public CombinedFileDescription(string appKey, string ressourceName, FileCombiner.CombinedFile combinedFile) : this(appKey, 0, null, ressourceName, combinedFile)
        {
        }

        /// <summary>
        /// Only the type of the second argument separates this from the four-argument overload with
        /// a priority. A string selects this one, with priority 0; an int selects the other one,
        /// with no language.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 125, 98, 111
        })]
        public CombinedFileDescription(string appKey, string language, string ressourceName, FileCombiner.CombinedFile combinedFile) : this(appKey, 0, language, ressourceName, combinedFile)
        {
        }

        [LineNumberTable(77)]
        public virtual FileCombiner.CombinedFile getCombinedFile()
        {
            return this.combinedFile;
        }

        [LineNumberTable(93)]
        public virtual string getResourceName()
        {
            return this.resourceName;
        }

        /// <summary>
        /// Returns null when the object was built without a language.
        /// </summary>
        [LineNumberTable(109)]
        public virtual string getLanguage()
        {
            return this.language;
        }

        [LineNumberTable(117)]
        public virtual string getAppKey()
        {
            return this.appKey;
        }

        [LineNumberTable(125)]
        public virtual int getPrio()
        {
            return this.prio;
        }
    }
}
