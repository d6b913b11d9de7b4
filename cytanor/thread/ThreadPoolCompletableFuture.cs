/*
 * Makes a CompletableFuture run its async callbacks on its own executor instead of the base
 * class's default when the caller passes none. The constructor builds that executor once from a
 * RunnableSessionFactory and stores it in a read-only field. Each single-argument async method
 * forwards to the base overload that takes an executor, passing that field. The members marked
 * Bridge and Synthetic return CompletionStage and call those overrides, so callers that hold the
 * object as a CompletionStage reach the same executor. The static constructor runs the base
 * class's static initialisation before this type is used.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.lang;
using java.util.concurrent;
using java.util.function;

namespace cytanor.thread
{
	[Signature("<T:Ljava/lang/Object;>Ljava/util/concurrent/CompletableFuture<TT;>;")]
	public class ThreadPoolCompletableFuture : CompletableFuture
	{

        /// <summary>
        /// Assigned only in the constructor and never changed afterwards. Every async override
        /// below reads it, so all callbacks scheduled without an explicit executor share this one
        /// object.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Executor executor;

        /// <summary>
        /// The body is empty. Because the type has an explicit static constructor, calling this
        /// method is enough to force that constructor, and with it CompletableFuture.__clinit__, to
        /// run before any other use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void EnsureStaticInit()
        {
        }

        [LineNumberTable(33)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/concurrent/CompletionStage<+TT;>;Ljava/util/function/Consumer<-TT;>;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        public override CompletableFuture acceptEitherAsync(CompletionStage other, Consumer action)
        {
            return acceptEitherAsync(other, action, executor);
        }

        [Signature("<U:Ljava/lang/Object;>(Ljava/util/concurrent/CompletionStage<+TT;>;Ljava/util/function/Function<-TT;TU;>;)Ljava/util/concurrent/CompletableFuture<TU;>;")]
        [LineNumberTable(41)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture applyToEitherAsync(CompletionStage other, Function fn)
        {
            return applyToEitherAsync(other, fn, executor);
        }

        [LineNumberTable(49)]
        [Signature("<U:Ljava/lang/Object;>(Ljava/util/function/BiFunction<-TT;Ljava/lang/Throwable;+TU;>;)Ljava/util/concurrent/CompletableFuture<TU;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture handleAsync(BiFunction fn)
        {
            return handleAsync(fn, executor);
        }

        [LineNumberTable(57)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/concurrent/CompletionStage<*>;Ljava/lang/Runnable;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        public override CompletableFuture runAfterBothAsync(CompletionStage other, Runnable action)
        {
            return runAfterBothAsync(other, action, executor);
        }

        [Signature("(Ljava/util/concurrent/CompletionStage<*>;Ljava/lang/Runnable;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        [LineNumberTable(65)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture runAfterEitherAsync(CompletionStage other, Runnable action)
        {
            return runAfterEitherAsync(other, action, executor);
        }

        [LineNumberTable(73)]
        [Signature("(Ljava/util/function/Consumer<-TT;>;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture thenAcceptAsync(Consumer action)
        {
            return thenAcceptAsync(action, executor);
        }

        [LineNumberTable(81)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<U:Ljava/lang/Object;>(Ljava/util/concurrent/CompletionStage<+TU;>;Ljava/util/function/BiConsumer<-TT;-TU;>;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        public override CompletableFuture thenAcceptBothAsync(CompletionStage other, BiConsumer action)
        {
            return thenAcceptBothAsync(other, action, executor);
        }

        [Signature("<U:Ljava/lang/Object;>(Ljava/util/function/Function<-TT;+TU;>;)Ljava/util/concurrent/CompletableFuture<TU;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(89)]
        public override CompletableFuture thenApplyAsync(Function fn)
        {
            return thenApplyAsync(fn, executor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<U:Ljava/lang/Object;V:Ljava/lang/Object;>(Ljava/util/concurrent/CompletionStage<+TU;>;Ljava/util/function/BiFunction<-TT;-TU;+TV;>;)Ljava/util/concurrent/CompletableFuture<TV;>;")]
        [LineNumberTable(97)]
        public override CompletableFuture thenCombineAsync(CompletionStage other, BiFunction fn)
        {
            return thenCombineAsync(other, fn, executor);
        }

        [LineNumberTable(105)]
        [Signature("<U:Ljava/lang/Object;>(Ljava/util/function/Function<-TT;+Ljava/util/concurrent/CompletionStage<TU;>;>;)Ljava/util/concurrent/CompletableFuture<TU;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture thenComposeAsync(Function fn)
        {
            return thenComposeAsync(fn, executor);
        }

        [Signature("(Ljava/lang/Runnable;)Ljava/util/concurrent/CompletableFuture<Ljava/lang/Void;>;")]
        [LineNumberTable(113)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletableFuture thenRunAsync(Runnable action)
        {
            return thenRunAsync(action, executor);
        }

        [LineNumberTable(121)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/function/BiConsumer<-TT;-Ljava/lang/Throwable;>;)Ljava/util/concurrent/CompletableFuture<TT;>;")]
        public override CompletableFuture whenCompleteAsync(BiConsumer action)
        {
            return whenCompleteAsync(action, executor);
        }

        /// <summary>
        /// Each instance creates a new CorePoolExecutor object from sessionfactory. No future built
        /// this way is without an executor, so the forwarding overrides never pass a missing field.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 136, 66, 105, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThreadPoolCompletableFuture(RunnableSessionFactory sessionfactory)
        {
            executor = new CorePoolExecutor(sessionfactory);
        }

        /// <summary>
        /// The Bridge and Synthetic members below each return CompletionStage and forward to the
        /// matching override above. A call made through the interface type therefore still ends at
        /// the stored executor. This one leads to handleAsync.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(16)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __nd726ddffafaeeb5063b9ecfe(BiFunction bf)
        {
            return handleAsync(bf);
        }

        /// <summary>
        /// Leads to whenCompleteAsync and from there to the executor-taking overload.
        /// </summary>
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __n7e0e9690192d9ea3cacf556a(BiConsumer bc)
        {
            return whenCompleteAsync(bc);
        }

        /// <summary>
        /// Leads to thenComposeAsync.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(16)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletionStage __n91d468ddd88a580f104c8b9a(Function f)
        {
            return thenComposeAsync(f);
        }

        /// <summary>
        /// Leads to runAfterEitherAsync with the same two arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(16)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __n03ef922cb8cc726639078572(CompletionStage cs, Runnable r)
        {
            return runAfterEitherAsync(cs, r);
        }

        /// <summary>
        /// Leads to acceptEitherAsync.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public override CompletionStage __naf481e524edd4ba96a1f9a8f(CompletionStage cs, Consumer c)
        {
            return acceptEitherAsync(cs, c);
        }

        /// <summary>
        /// Leads to applyToEitherAsync.
        /// </summary>
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public override CompletionStage __n5d761c2431e5abe2029adbdd(CompletionStage cs, Function f)
        {
            return applyToEitherAsync(cs, f);
        }

        /// <summary>
        /// Leads to runAfterBothAsync.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public override CompletionStage __nd0a6253abd7b9dadeffb2787(CompletionStage cs, Runnable r)
        {
            return runAfterBothAsync(cs, r);
        }

        /// <summary>
        /// Leads to thenAcceptBothAsync.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __n576ffb16ebdbce66dba895ec(CompletionStage cs, BiConsumer bc)
        {
            return thenAcceptBothAsync(cs, bc);
        }

        /// <summary>
        /// Leads to thenCombineAsync.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(16)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __nfc8452e8ec3ab5405999c917(CompletionStage cs, BiFunction bf)
        {
            return thenCombineAsync(cs, bf);
        }

        /// <summary>
        /// Leads to thenRunAsync.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(16)]
        public override CompletionStage __n6b86a3ff8516bd0bec503038(Runnable r)
        {
            return thenRunAsync(r);
        }

        /// <summary>
        /// Leads to thenAcceptAsync.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(16)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompletionStage __n6d940752cddf8bb81aae7a22(Consumer c)
        {
            return thenAcceptAsync(c);
        }

        /// <summary>
        /// Leads to thenApplyAsync.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CompletionStage __nfbaf7eb5ffaba0856f56725f(Function f)
        {
            return thenApplyAsync(f);
        }

        /// <summary>
        /// Runs the base CompletableFuture static initialisation before any member of this subclass
        /// executes.
        /// </summary>
        [HideFromJava]
        static ThreadPoolCompletableFuture() => CompletableFuture.__clinit__();
    }
}
