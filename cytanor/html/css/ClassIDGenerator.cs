/*
 * Gives out unique integer ids for CSS class names written as "jwe-style" followed by digits, and
 * keeps a set of the ids already taken for each generator. Names or ints that already exist are
 * registered first, so later random ids skip them. A ClassID keeps its generator and gets its id
 * either when it is created or when it is first turned into a string.
 */
using cytanor.html.css;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.regex;
namespace cytanor.html.css
{
    public class ClassIDGenerator : Object
    {
        [LineNumberTable(12)]
        public ClassIDGenerator()
        { }

        [LineNumberTable(17)]
        static ClassIDGenerator()
        {
            // The match must cover the whole string, and the greedy leading part takes the last
            // "jwe-style" that has digits after it, so "a jwe-style42 b" captures "42".
            prefixPattern = Pattern.compile(".*jwe-style(\\d+).*");
        }

        public static Pattern WEBENGINE_PREFIX_PATTERN
        {
            get { return prefixPattern; }
        }

        [LineNumberTable(new byte[] {
            159, 132, 98, 115
        })]
        public virtual void register(int id)
        {
            getIDs().add(Integer.valueOf(id));
        }

        [LineNumberTable(new byte[] {
            159, 130, 98, 105, 140, 131, 123, 111,
            110, 106
        })]
        public virtual void generateID(ClassID classID)
        {
            if (knownIDs == null)
            {
                knownIDs = new TreeSet();
            }
            Integer num;
            do
            {
                // Truncating the product gives a value from 0 to 9999998. The loop keeps drawing
                // until it finds one that is not already in the set.
                num = Integer.valueOf(ByteCodeHelper.d2i(Math.random() * 9999999.0));
            }
            while (knownIDs.contains(num));
            knownIDs.add(num);
            classID.setId(num);
        }

        [LineNumberTable(new byte[] { 159, 123, 162, 105, 140 })]
        [Signature("()Ljava/util/Set<Ljava/lang/Integer;>;")]
        private Set getIDs()
        {
            if (knownIDs == null)
            {
                knownIDs = new TreeSet();
            }
            return knownIDs;
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 130, 125, 137, 191, 12,
            3, 195
        })]
        public virtual void register(string id)
        {
            Matcher matcher = prefixPattern.matcher(id);
            if(matcher.matches())
            {
                try
                {
                    // Digits too large for an int, such as "jwe-style99999999999", throw
                    // NumberFormatException, and that name is then skipped without registering
                    // anything.
                    getIDs().add(Integer.valueOf(matcher.group(1)));
                }
                catch(NumberFormatException)
                {
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 126, 161, 67, 104, 100, 136
        })]
        public virtual ClassID getClassID(bool preset)
        {
            bool flag = preset;
            ClassID classID = new ClassID(this);
            // When preset is false, id stays null until toString assigns it.
            if(flag)
            {
                generateID(classID);
            }
            return classID;
        }

        public class ClassID : Object
        {
            [Modifiers(Modifiers.Final)]
            internal ClassIDGenerator generator;

            [LineNumberTable(new byte[] { 159, 116, 98, 105, 141 })]
            public override string toString()
            {
                if (id == null)
                {
                    // Turning the object into a string can therefore add an entry to the
                    // generator's shared set.
                    generator.generateID(this);
                }
                // For example, an id of 42 gives "jwe-style42".
                return string.Concat(ClassIDGenerator.WEBENGINE_PREFIX, id);
            }

            [LineNumberTable(new byte[] { 159, 118, 98, 104 })]
            public virtual void setId(Integer id)
            {
                this.id = id;
            }

            [LineNumberTable(88)]
            public ClassID(ClassIDGenerator generator)
            {
                this.generator = generator;
            }

            private Integer id;
        }

        internal static Pattern prefixPattern;

        [Signature("Ljava/util/Set<Ljava/lang/Integer;>;")]
        private Set knownIDs;

        public const string WEBENGINE_PREFIX = "jwe-style";
    }
}
