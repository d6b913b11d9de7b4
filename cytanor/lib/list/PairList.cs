/*
 * Keeps an insertion-ordered list of pairs that stores each distinct pair once. Each new pair
 * takes the next position in values. That position is also filed under its first value in keyToSet
 * and under its second value in valueToSet. contains looks for a position shared by the two sets,
 * and add calls contains first, so a repeated pair is dropped. count grows in step with values, so
 * it equals the list's length.
 */
using IKVM.Attributes;

using System;
using System.Runtime.CompilerServices;


#pragma warning disable 109, 1591

namespace cytanor.lib.list
{
    [Signature("<E:Ljava/lang/Object;F:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public class PairList : global::java.lang.Object
    {
        /// <summary>
        /// Maps each first value to the ascending positions in values where it occurs. A key gets
        /// its set when its first pair is added, so every set present holds at least one position.
        /// </summary>
        [Signature("Ljava/util/Map<TE;Ljava/util/SortedSet<Ljava/lang/Integer;>;>;")]
        private global::java.util.Map keyToSet;
        
        /// <summary>
        /// Does the same for second values. With keyToSet, this lets contains find a pair by
        /// intersecting two position sets instead of scanning values.
        /// </summary>
        [Signature("Ljava/util/Map<TF;Ljava/util/SortedSet<Ljava/lang/Integer;>;>;")]
        private global::java.util.Map valueToSet;
        
        /// <summary>
        /// Holds the pairs in insertion order. Position i holds the pair whose index i appears in
        /// both maps.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/lib/list/PairList$Pair<TE;TF;>;>;")]
        private global::java.util.List values;
        
        /// <summary>
        /// The position the next new pair will take. add bumps it right after appending, so it
        /// equals the number of stored pairs.
        /// </summary>
        private int count;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(I)Lcom/solrivik/lib/list/PairList$Pair<TE;TF;>;")]
        [LineNumberTable(123)]
        public virtual PairList.Pair get(int index)
        {
            // The list itself checks the index. Valid positions run from 0 to size() - 1, in the
            // order pairs were first added.
            return (PairList.Pair)values.get(index);
        }
        
        [LineNumberTable(113)]
        public virtual int size()
        {
            return count;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 138, 66, 233, 102, 140, 140, 
            140})]
        public PairList()
        {
            this.keyToSet = new global::java.util.HashMap();
            this.valueToSet = new global::java.util.HashMap();
            this.values = new global::java.util.ArrayList();
            this.count = 0;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TE;TF;)Z")]
        [LineNumberTable(new byte[] {
            159, 118, 66, 127, 1, 115, 115, 
            124, 106, 131, 131})]
        public virtual new bool contains(object v1,
                                         object v2)
        {
            // If either value is unknown, the pair was never added. Example: after add("a",1),
            // add("b",1), add("a",2), key "a" holds {0,2} and value 2 holds {2}. So
            // contains("a",2) finds 2 in both sets and returns true, while contains("b",2)
            // compares {1} with {2} and returns false.
            if (keyToSet.containsKey(v1) && valueToSet.containsKey(v2))
            {
                global::java.util.SortedSet sortedset1 = (global::java.util.SortedSet)keyToSet.get(v1);
                global::java.util.SortedSet sortedset2 = (global::java.util.SortedSet)valueToSet.get(v2);
                global::java.util.Iterator iterator = sortedset1.iterator();
                // Walks the first value's positions and stops at the first one the second value
                // shares. A shared position means the pair stored there is exactly (v1, v2).
                while (iterator.hasNext())
                {
                    global::java.lang.Integer integer = (global::java.lang.Integer)iterator.next();
                    if (sortedset2.contains(integer))
                        return true;
                }
            }
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TE;TF;)V")]
        [LineNumberTable(new byte[] {
            159, 125, 66, 107, 130, 111, 159, 
            6, 103, 115, 143, 111, 159, 6, 
            103, 115, 143, 117, 111})]
        public virtual new void add(object v1,
                                    object v2)
        {
            // A pair already present is ignored, so equal pairs occupy one position and one entry
            // in each map.
            if (contains(v1, v2))
                return;
            // The new pair's position is count. It is recorded under v1 before values grows, so
            // the index matches the slot the pair is about to take.
            if (keyToSet.containsKey(v1))
            {
                ((global::java.util.SortedSet)keyToSet.get(v1)).add(global::java.lang.Integer.valueOf(count));
            }
            else
            {
                // A TreeSet keeps positions ascending, so contains tests earlier occurrences
                // first.
                global::java.util.TreeSet treeset = new global::java.util.TreeSet();
                treeset.add(global::java.lang.Integer.valueOf(count));
                keyToSet.put(v1, treeset);
            }
            if (valueToSet.containsKey(v2))
            {
                ((global::java.util.SortedSet)valueToSet.get(v2)).add(global::java.lang.Integer.valueOf(count));
            }
            else
            {
                global::java.util.TreeSet treeset1 = new global::java.util.TreeSet();
                treeset1.add(global::java.lang.Integer.valueOf(count));
                valueToSet.put(v2, treeset1);
            }
            // Appends the pair at position count, matching the index just stored in both maps.
            // count is bumped only after the append.
            values.add(new PairList.Pair(v1, v2, null));
            count = count + 1;
        }

        /// <summary>
        /// An empty class used as the parameter type of Pair's internal constructor, which keeps
        /// that constructor distinct from the private one.
        /// </summary>
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        internal class PairAccess : global::java.lang.Object
        {
            internal PairAccess()
            {
            }
        }
        
        /// <summary>
        /// Holds one pair whose two values are set in the constructor and have no setters, so they
        /// only change by building a new Pair.
        /// </summary>
        [Signature("<E:Ljava/lang/Object;F:Ljava/lang/Object;>Ljava/lang/Object;")]
        public class Pair : global::java.lang.Object
        {
            [Signature("TE;")]
            private object first;
            
            [Signature("TF;")]
            private object second;
            
            [Signature("()TE;")]
            [LineNumberTable(42)]
            public virtual object getFirst()
            {
                return first;
            }
            
            [Signature("()TF;")]
            [LineNumberTable(49)]
            public virtual object getSecond()
            {
                return second;
            }


            /// <summary>
            /// Lets PairList reach the private constructor. The access argument is ignored, and add
            /// passes null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(23)]
            [Modifiers(Modifiers.Synthetic)]
            internal Pair(object first, object second, PairList.PairAccess access)

                : this(first, second)
            {
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Signature("(TE;TF;)V")]
            [LineNumberTable(new byte[] {
                159, 134, 66, 105, 104, 104})]
            private Pair(object first, object second)
            {
                this.first = first;
                this.second = second;
            }
        }
    }
}
