/*
 * Holds two lists of module-name strings, one for priority modules and one for all other modules,
 * behind plain getters and setters. Both lists start out empty. The setters keep the list object
 * they are given, and the getters return that same object, so any change made by the caller or
 * through a getter is shared with this instance.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using cytanor.annotations;
using cytanor.config;
using IKVM.Attributes;

namespace cytanor.config
{
    [SourceFile("ModulePriority.java")]
    [JsonData]
    public class ModulePriority : java.lang.Object
    {
        // Fields
        [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
        private java.util.ArrayList priorityModules;
        [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
        private java.util.ArrayList otherModules;

        // Methods
        [LineNumberTable(new byte[] {
            159, 137, 98, 233, 58, 108, 236, 70
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public ModulePriority()
        {
            // Because both lists start empty, the getters return non-null lists until a setter
            // replaces them. The setters do not check for null, so passing null puts null back.
            priorityModules = new java.util.ArrayList();
            otherModules = new java.util.ArrayList();
        }

        [Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;)V"), LineNumberTable(new byte[] {
            159, 135, 98, 104
        })]
        public virtual void setPriorityModules(java.util.ArrayList priorityModules)
        {
            // Stores the caller's list by reference, with no copy. Later edits the caller makes to
            // that list show up here as well.
            this.priorityModules = priorityModules;
        }

        [Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;)V"), LineNumberTable(new byte[] {
            159, 133, 98, 104
        })]
        public virtual void setOtherModules(java.util.ArrayList otherModules) 
        { 
            this.otherModules = otherModules; 
        }

        [Signature("()Ljava/util/ArrayList<Ljava/lang/String;>;"), LineNumberTable(0x2d)]
        public virtual java.util.ArrayList getOtherModules()
        {
            return otherModules;
        }

        [LineNumberTable(0x35), Signature("()Ljava/util/ArrayList<Ljava/lang/String;>;")]
        public virtual java.util.ArrayList getPriorityModules()
        {
            return priorityModules;
        }
    }
}
