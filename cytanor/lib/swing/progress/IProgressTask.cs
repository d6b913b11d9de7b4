/*
 * Declares a Callable task whose progress can be followed and that can be cancelled. call() is
 * redeclared to return the task's type parameter and may throw any Exception, as Callable allows.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util.concurrent;

namespace cytanor.lib.swing.progress
{
    [Implements(new string[] { "java.util.concurrent.Callable" })]
    [SourceFile("SourceFile")]
    [Signature("<V:Ljava/lang/Object;>Ljava/lang/Object;Ljava/util/concurrent/Callable<TV;>;")]
    public interface IProgressTask : Callable
    {
        // Listeners added here are given message and value updates, and
        // removeProgressChangeListener takes them back out.
        void addProgressChangeListener(IProgressChangeListener ipcl);

        void cancel();

        void removeProgressChangeListener(IProgressChangeListener ipcl);

        /// <exception cref="java.lang.Exception">Exception</exception>
        [Signature("()TV;")]
        [Throws(new string[] { "java.lang.Exception" })]
        object call();
    }
}
