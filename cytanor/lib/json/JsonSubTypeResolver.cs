/*
 * Declares one method that picks a class from a map of string keys to values and a second hash
 * map. The class it returns is a subclass of the type parameter.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.lib.json
{
    [SourceFile("SourceFile")]
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface JsonSubTypeResolver
    {
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/lang/Class<+TT;>;")]
        java.lang.Class getTypeFor(Map m, HashMap hm);
    }
}
