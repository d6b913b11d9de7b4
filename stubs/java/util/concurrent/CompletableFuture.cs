// Stand-in for java.util.concurrent CompletionStage/CompletableFuture (real completion, dependents run inline or on the given executor).
using java.util.function;
using Sys = global::System;
using ST = global::System.Threading;
using SCG = global::System.Collections.Generic;

namespace java.util.concurrent
{
    public partial interface CompletionStage
    {
        CompletionStage thenApply(Function fn);
        CompletionStage thenApplyAsync(Function fn);
        CompletionStage thenApplyAsync(Function fn, Executor executor);
        CompletionStage thenAccept(Consumer action);
        CompletionStage thenAcceptAsync(Consumer action);
        CompletionStage thenAcceptAsync(Consumer action, Executor executor);
        CompletionStage thenRun(java.lang.Runnable action);
        CompletionStage thenRunAsync(java.lang.Runnable action);
        CompletionStage thenRunAsync(java.lang.Runnable action, Executor executor);
        CompletionStage thenCombine(CompletionStage other, BiFunction fn);
        CompletionStage thenCombineAsync(CompletionStage other, BiFunction fn);
        CompletionStage thenCombineAsync(CompletionStage other, BiFunction fn, Executor executor);
        CompletionStage thenAcceptBoth(CompletionStage other, BiConsumer action);
        CompletionStage thenAcceptBothAsync(CompletionStage other, BiConsumer action);
        CompletionStage thenAcceptBothAsync(CompletionStage other, BiConsumer action, Executor executor);
        CompletionStage runAfterBoth(CompletionStage other, java.lang.Runnable action);
        CompletionStage runAfterBothAsync(CompletionStage other, java.lang.Runnable action);
        CompletionStage runAfterBothAsync(CompletionStage other, java.lang.Runnable action, Executor executor);
        CompletionStage applyToEither(CompletionStage other, Function fn);
        CompletionStage applyToEitherAsync(CompletionStage other, Function fn);
        CompletionStage applyToEitherAsync(CompletionStage other, Function fn, Executor executor);
        CompletionStage acceptEither(CompletionStage other, Consumer action);
        CompletionStage acceptEitherAsync(CompletionStage other, Consumer action);
        CompletionStage acceptEitherAsync(CompletionStage other, Consumer action, Executor executor);
        CompletionStage runAfterEither(CompletionStage other, java.lang.Runnable action);
        CompletionStage runAfterEitherAsync(CompletionStage other, java.lang.Runnable action);
        CompletionStage runAfterEitherAsync(CompletionStage other, java.lang.Runnable action, Executor executor);
        CompletionStage thenCompose(Function fn);
        CompletionStage thenComposeAsync(Function fn);
        CompletionStage thenComposeAsync(Function fn, Executor executor);
        CompletionStage handle(BiFunction fn);
        CompletionStage handleAsync(BiFunction fn);
        CompletionStage handleAsync(BiFunction fn, Executor executor);
        CompletionStage whenComplete(BiConsumer action);
        CompletionStage whenCompleteAsync(BiConsumer action);
        CompletionStage whenCompleteAsync(BiConsumer action, Executor executor);
        CompletionStage exceptionally(Function fn);
        CompletableFuture toCompletableFuture();
    }

    public partial class CompletableFuture : java.lang.Object, Future, CompletionStage
    {
        object result; Sys.Exception ex; bool done;
        SCG.List<Sys.Action> deps;

        public CompletableFuture() { }
        // Forces the static setup (IKVM's class initialisation hook); nothing to do here.
        public static void __clinit__() { }

        internal bool Finish(object v, Sys.Exception e)
        {
            SCG.List<Sys.Action> run;
            lock (this)
            {
                if (done) return false;
                result = v; ex = e; done = true;
                run = deps; deps = null;
                ST.Monitor.PulseAll(this);
            }
            if (run != null) foreach (var a in run) a();
            return true;
        }
        void When(Sys.Action a)
        {
            lock (this) { if (!done) { (deps ??= new SCG.List<Sys.Action>()).Add(a); return; } }
            a();
        }
        static Sys.Exception Wrap(Sys.Exception e) => e is CompletionException ? e : new CompletionException(e);
        static void Run(Executor e, CompletableFuture d, Sys.Action a)
        {
            if (e == null) { a(); return; }
            try { e.execute(new Fn.R(a)); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); }
        }
        public virtual CompletableFuture newIncompleteFuture() => new CompletableFuture();
        public virtual Executor defaultExecutor() => ForkJoinPool.commonPool();

        CompletableFuture Uni(Executor e, Sys.Func<object, object> f)
        {
            var d = newIncompleteFuture();
            When(() =>
            {
                if (ex != null) d.Finish(null, Wrap(ex));
                else Run(e, d, () => { try { d.Finish(f(result), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } });
            });
            return d;
        }
        CompletableFuture Both(CompletionStage other, Executor e, Sys.Func<object, object, object> f)
        {
            var d = newIncompleteFuture();
            var o = other.toCompletableFuture();
            When(() => o.When(() =>
            {
                if (ex != null) d.Finish(null, Wrap(ex));
                else if (o.ex != null) d.Finish(null, Wrap(o.ex));
                else Run(e, d, () => { try { d.Finish(f(result, o.result), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } });
            }));
            return d;
        }
        CompletableFuture Either(CompletionStage other, Executor e, Sys.Func<object, object> f)
        {
            var d = newIncompleteFuture();
            var o = other.toCompletableFuture();
            int fired = 0;
            Sys.Action<CompletableFuture> go = src =>
            {
                if (ST.Interlocked.Exchange(ref fired, 1) != 0) return;
                if (src.ex != null) d.Finish(null, Wrap(src.ex));
                else Run(e, d, () => { try { d.Finish(f(src.result), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } });
            };
            When(() => go(this));
            o.When(() => go(o));
            return d;
        }
        CompletableFuture Compose(Executor e, Function fn)
        {
            var d = newIncompleteFuture();
            When(() =>
            {
                if (ex != null) { d.Finish(null, Wrap(ex)); return; }
                Run(e, d, () =>
                {
                    try
                    {
                        // If fn returns null, d fails with a CompletionException whose cause is a
                        // .NET NullReferenceException. In Java the cause is a
                        // NullPointerException.
                        var s = ((CompletionStage)fn.apply(result)).toCompletableFuture();
                        s.When(() => { if (s.ex != null) d.Finish(null, Wrap(s.ex)); else d.Finish(s.result, null); });
                    }
                    catch (Sys.Exception x) { d.Finish(null, Wrap(x)); }
                });
            });
            return d;
        }
        CompletableFuture Handle(Executor e, BiFunction fn)
        {
            var d = newIncompleteFuture();
            When(() => Run(e, d, () => { try { d.Finish(fn.apply(result, ex), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } }));
            return d;
        }
        CompletableFuture WhenComplete(Executor e, BiConsumer action)
        {
            var d = newIncompleteFuture();
            When(() => Run(e, d, () =>
            {
                try { action.accept(result, ex); }
                catch (Sys.Exception x) { if (ex == null) { d.Finish(null, Wrap(x)); return; } }
                if (ex != null) d.Finish(null, Wrap(ex)); else d.Finish(result, null);
            }));
            return d;
        }

        /// <summary>
        /// A null fn is not rejected up front as Java does, by throwing NullPointerException at
        /// once. Here the stage fails later when it runs, and the other dependent methods check no
        /// argument up front either.
        /// </summary>
        public virtual CompletableFuture thenApply(Function fn) { Executor e = null; return Uni(e, v => fn.apply(v)); }
        public virtual CompletableFuture thenApplyAsync(Function fn) => thenApplyAsync(fn, defaultExecutor());
        public virtual CompletableFuture thenApplyAsync(Function fn, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Uni(e, v => fn.apply(v)); }
        CompletionStage CompletionStage.thenApply(Function fn) => thenApply(fn);
        public virtual CompletionStage __nfbaf7eb5ffaba0856f56725f(Function fn) => thenApplyAsync(fn);
        CompletionStage CompletionStage.thenApplyAsync(Function fn) => __nfbaf7eb5ffaba0856f56725f(fn);
        CompletionStage CompletionStage.thenApplyAsync(Function fn, Executor executor) => thenApplyAsync(fn, executor);
        public virtual CompletableFuture thenAccept(Consumer action) { Executor e = null; return Uni(e, v => { action.accept(v); return null; }); }
        public virtual CompletableFuture thenAcceptAsync(Consumer action) => thenAcceptAsync(action, defaultExecutor());
        public virtual CompletableFuture thenAcceptAsync(Consumer action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Uni(e, v => { action.accept(v); return null; }); }
        CompletionStage CompletionStage.thenAccept(Consumer action) => thenAccept(action);
        public virtual CompletionStage __n6d940752cddf8bb81aae7a22(Consumer action) => thenAcceptAsync(action);
        CompletionStage CompletionStage.thenAcceptAsync(Consumer action) => __n6d940752cddf8bb81aae7a22(action);
        CompletionStage CompletionStage.thenAcceptAsync(Consumer action, Executor executor) => thenAcceptAsync(action, executor);
        public virtual CompletableFuture thenRun(java.lang.Runnable action) { Executor e = null; return Uni(e, v => { action.run(); return null; }); }
        public virtual CompletableFuture thenRunAsync(java.lang.Runnable action) => thenRunAsync(action, defaultExecutor());
        public virtual CompletableFuture thenRunAsync(java.lang.Runnable action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Uni(e, v => { action.run(); return null; }); }
        CompletionStage CompletionStage.thenRun(java.lang.Runnable action) => thenRun(action);
        public virtual CompletionStage __n6b86a3ff8516bd0bec503038(java.lang.Runnable action) => thenRunAsync(action);
        CompletionStage CompletionStage.thenRunAsync(java.lang.Runnable action) => __n6b86a3ff8516bd0bec503038(action);
        CompletionStage CompletionStage.thenRunAsync(java.lang.Runnable action, Executor executor) => thenRunAsync(action, executor);
        public virtual CompletableFuture thenCombine(CompletionStage other, BiFunction fn) { Executor e = null; return Both(other, e, (a, b) => fn.apply(a, b)); }
        public virtual CompletableFuture thenCombineAsync(CompletionStage other, BiFunction fn) => thenCombineAsync(other, fn, defaultExecutor());
        public virtual CompletableFuture thenCombineAsync(CompletionStage other, BiFunction fn, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Both(other, e, (a, b) => fn.apply(a, b)); }
        CompletionStage CompletionStage.thenCombine(CompletionStage other, BiFunction fn) => thenCombine(other, fn);
        public virtual CompletionStage __nfc8452e8ec3ab5405999c917(CompletionStage other, BiFunction fn) => thenCombineAsync(other, fn);
        CompletionStage CompletionStage.thenCombineAsync(CompletionStage other, BiFunction fn) => __nfc8452e8ec3ab5405999c917(other, fn);
        CompletionStage CompletionStage.thenCombineAsync(CompletionStage other, BiFunction fn, Executor executor) => thenCombineAsync(other, fn, executor);
        public virtual CompletableFuture thenAcceptBoth(CompletionStage other, BiConsumer action) { Executor e = null; return Both(other, e, (a, b) => { action.accept(a, b); return null; }); }
        public virtual CompletableFuture thenAcceptBothAsync(CompletionStage other, BiConsumer action) => thenAcceptBothAsync(other, action, defaultExecutor());
        public virtual CompletableFuture thenAcceptBothAsync(CompletionStage other, BiConsumer action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Both(other, e, (a, b) => { action.accept(a, b); return null; }); }
        CompletionStage CompletionStage.thenAcceptBoth(CompletionStage other, BiConsumer action) => thenAcceptBoth(other, action);
        public virtual CompletionStage __n576ffb16ebdbce66dba895ec(CompletionStage other, BiConsumer action) => thenAcceptBothAsync(other, action);
        CompletionStage CompletionStage.thenAcceptBothAsync(CompletionStage other, BiConsumer action) => __n576ffb16ebdbce66dba895ec(other, action);
        CompletionStage CompletionStage.thenAcceptBothAsync(CompletionStage other, BiConsumer action, Executor executor) => thenAcceptBothAsync(other, action, executor);
        public virtual CompletableFuture runAfterBoth(CompletionStage other, java.lang.Runnable action) { Executor e = null; return Both(other, e, (a, b) => { action.run(); return null; }); }
        public virtual CompletableFuture runAfterBothAsync(CompletionStage other, java.lang.Runnable action) => runAfterBothAsync(other, action, defaultExecutor());
        public virtual CompletableFuture runAfterBothAsync(CompletionStage other, java.lang.Runnable action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Both(other, e, (a, b) => { action.run(); return null; }); }
        CompletionStage CompletionStage.runAfterBoth(CompletionStage other, java.lang.Runnable action) => runAfterBoth(other, action);
        public virtual CompletionStage __nd0a6253abd7b9dadeffb2787(CompletionStage other, java.lang.Runnable action) => runAfterBothAsync(other, action);
        CompletionStage CompletionStage.runAfterBothAsync(CompletionStage other, java.lang.Runnable action) => __nd0a6253abd7b9dadeffb2787(other, action);
        CompletionStage CompletionStage.runAfterBothAsync(CompletionStage other, java.lang.Runnable action, Executor executor) => runAfterBothAsync(other, action, executor);
        public virtual CompletableFuture applyToEither(CompletionStage other, Function fn) { Executor e = null; return Either(other, e, v => fn.apply(v)); }
        public virtual CompletableFuture applyToEitherAsync(CompletionStage other, Function fn) => applyToEitherAsync(other, fn, defaultExecutor());
        public virtual CompletableFuture applyToEitherAsync(CompletionStage other, Function fn, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Either(other, e, v => fn.apply(v)); }
        CompletionStage CompletionStage.applyToEither(CompletionStage other, Function fn) => applyToEither(other, fn);
        public virtual CompletionStage __n5d761c2431e5abe2029adbdd(CompletionStage other, Function fn) => applyToEitherAsync(other, fn);
        CompletionStage CompletionStage.applyToEitherAsync(CompletionStage other, Function fn) => __n5d761c2431e5abe2029adbdd(other, fn);
        CompletionStage CompletionStage.applyToEitherAsync(CompletionStage other, Function fn, Executor executor) => applyToEitherAsync(other, fn, executor);
        public virtual CompletableFuture acceptEither(CompletionStage other, Consumer action) { Executor e = null; return Either(other, e, v => { action.accept(v); return null; }); }
        public virtual CompletableFuture acceptEitherAsync(CompletionStage other, Consumer action) => acceptEitherAsync(other, action, defaultExecutor());
        public virtual CompletableFuture acceptEitherAsync(CompletionStage other, Consumer action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Either(other, e, v => { action.accept(v); return null; }); }
        CompletionStage CompletionStage.acceptEither(CompletionStage other, Consumer action) => acceptEither(other, action);
        public virtual CompletionStage __naf481e524edd4ba96a1f9a8f(CompletionStage other, Consumer action) => acceptEitherAsync(other, action);
        CompletionStage CompletionStage.acceptEitherAsync(CompletionStage other, Consumer action) => __naf481e524edd4ba96a1f9a8f(other, action);
        CompletionStage CompletionStage.acceptEitherAsync(CompletionStage other, Consumer action, Executor executor) => acceptEitherAsync(other, action, executor);
        public virtual CompletableFuture runAfterEither(CompletionStage other, java.lang.Runnable action) { Executor e = null; return Either(other, e, v => { action.run(); return null; }); }
        public virtual CompletableFuture runAfterEitherAsync(CompletionStage other, java.lang.Runnable action) => runAfterEitherAsync(other, action, defaultExecutor());
        public virtual CompletableFuture runAfterEitherAsync(CompletionStage other, java.lang.Runnable action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Either(other, e, v => { action.run(); return null; }); }
        CompletionStage CompletionStage.runAfterEither(CompletionStage other, java.lang.Runnable action) => runAfterEither(other, action);
        public virtual CompletionStage __n03ef922cb8cc726639078572(CompletionStage other, java.lang.Runnable action) => runAfterEitherAsync(other, action);
        CompletionStage CompletionStage.runAfterEitherAsync(CompletionStage other, java.lang.Runnable action) => __n03ef922cb8cc726639078572(other, action);
        CompletionStage CompletionStage.runAfterEitherAsync(CompletionStage other, java.lang.Runnable action, Executor executor) => runAfterEitherAsync(other, action, executor);
        public virtual CompletableFuture thenCompose(Function fn) { Executor e = null; return Compose(e, fn); }
        public virtual CompletableFuture thenComposeAsync(Function fn) => thenComposeAsync(fn, defaultExecutor());
        public virtual CompletableFuture thenComposeAsync(Function fn, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Compose(e, fn); }
        CompletionStage CompletionStage.thenCompose(Function fn) => thenCompose(fn);
        public virtual CompletionStage __n91d468ddd88a580f104c8b9a(Function fn) => thenComposeAsync(fn);
        CompletionStage CompletionStage.thenComposeAsync(Function fn) => __n91d468ddd88a580f104c8b9a(fn);
        CompletionStage CompletionStage.thenComposeAsync(Function fn, Executor executor) => thenComposeAsync(fn, executor);
        public virtual CompletableFuture handle(BiFunction fn) { Executor e = null; return Handle(e, fn); }
        public virtual CompletableFuture handleAsync(BiFunction fn) => handleAsync(fn, defaultExecutor());
        public virtual CompletableFuture handleAsync(BiFunction fn, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return Handle(e, fn); }
        CompletionStage CompletionStage.handle(BiFunction fn) => handle(fn);
        public virtual CompletionStage __nd726ddffafaeeb5063b9ecfe(BiFunction fn) => handleAsync(fn);
        CompletionStage CompletionStage.handleAsync(BiFunction fn) => __nd726ddffafaeeb5063b9ecfe(fn);
        CompletionStage CompletionStage.handleAsync(BiFunction fn, Executor executor) => handleAsync(fn, executor);
        public virtual CompletableFuture whenComplete(BiConsumer action) { Executor e = null; return WhenComplete(e, action); }
        public virtual CompletableFuture whenCompleteAsync(BiConsumer action) => whenCompleteAsync(action, defaultExecutor());
        public virtual CompletableFuture whenCompleteAsync(BiConsumer action, Executor executor) { Executor e = executor ?? throw new java.lang.NullPointerException(); return WhenComplete(e, action); }
        CompletionStage CompletionStage.whenComplete(BiConsumer action) => whenComplete(action);
        public virtual CompletionStage __n7e0e9690192d9ea3cacf556a(BiConsumer action) => whenCompleteAsync(action);
        CompletionStage CompletionStage.whenCompleteAsync(BiConsumer action) => __n7e0e9690192d9ea3cacf556a(action);
        CompletionStage CompletionStage.whenCompleteAsync(BiConsumer action, Executor executor) => whenCompleteAsync(action, executor);
        public virtual CompletableFuture exceptionally(Function fn)
        {
            var d = newIncompleteFuture();
            When(() =>
            {
                if (ex == null) { d.Finish(result, null); return; }
                try { d.Finish(fn.apply(ex), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); }
            });
            return d;
        }
        CompletionStage CompletionStage.exceptionally(Function fn) => exceptionally(fn);
        public virtual CompletableFuture toCompletableFuture() => this;

        public static CompletableFuture supplyAsync(Supplier supplier) => supplyAsync(supplier, ForkJoinPool.commonPool());
        /// <summary>
        /// A null executor makes the supplier run at once on the calling thread. Java throws
        /// NullPointerException instead. runAsync below behaves the same way.
        /// </summary>
        public static CompletableFuture supplyAsync(Supplier supplier, Executor executor)
        {
            var d = new CompletableFuture();
            Run(executor, d, () => { try { d.Finish(supplier.get(), null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } });
            return d;
        }
        public static CompletableFuture runAsync(java.lang.Runnable runnable) => runAsync(runnable, ForkJoinPool.commonPool());
        public static CompletableFuture runAsync(java.lang.Runnable runnable, Executor executor)
        {
            var d = new CompletableFuture();
            Run(executor, d, () => { try { runnable.run(); d.Finish(null, null); } catch (Sys.Exception x) { d.Finish(null, Wrap(x)); } });
            return d;
        }
        public static CompletableFuture completedFuture(object value) { var d = new CompletableFuture(); d.Finish(value, null); return d; }
        public static CompletableFuture failedFuture(Sys.Exception ex) { var d = new CompletableFuture(); d.Finish(null, ex ?? throw new java.lang.NullPointerException()); return d; }
        public static CompletionStage completedStage(object value) => completedFuture(value);
        public static CompletableFuture allOf(params CompletableFuture[] cfs)
        {
            var d = new CompletableFuture();
            int left = cfs.Length;
            if (left == 0) { d.Finish(null, null); return d; }
            foreach (var c in cfs)
                c.When(() =>
                {
                    if (ST.Interlocked.Decrement(ref left) != 0) return;
                    foreach (var x in cfs) if (x.ex != null) { d.Finish(null, Wrap(x.ex)); return; }
                    d.Finish(null, null);
                });
            return d;
        }
        public static CompletableFuture anyOf(params CompletableFuture[] cfs)
        {
            var d = new CompletableFuture();
            foreach (var c in cfs) c.When(() => { if (c.ex != null) d.Finish(null, Wrap(c.ex)); else d.Finish(c.result, null); });
            return d;
        }

        public virtual bool complete(object value) => Finish(value, null);
        public virtual bool completeExceptionally(Sys.Exception ex) => Finish(null, ex ?? throw new java.lang.NullPointerException());
        public virtual bool cancel(bool mayInterruptIfRunning) { Finish(null, new CancellationException()); return isCancelled(); }
        public virtual bool isCancelled() { lock (this) return done && ex is CancellationException; }
        public virtual bool isDone() { lock (this) return done; }
        public virtual bool isCompletedExceptionally() { lock (this) return done && ex != null; }
        /// <summary>
        /// Unlike Java, which completes pending dependents after an obtrude, no dependents run
        /// here. Unlike Finish, no PulseAll is made either. obtrudeException also accepts null
        /// here, which Java rejects with NullPointerException.
        /// </summary>
        public virtual void obtrudeValue(object value) { lock (this) { result = value; ex = null; done = true; } }
        public virtual void obtrudeException(Sys.Exception e) { lock (this) { result = null; ex = e; done = true; } }
        public virtual int getNumberOfDependents() { lock (this) return deps?.Count ?? 0; }
        bool Await(long millis)
        {
            long end = Waits.Now() + millis;
            lock (this)
            {
                while (!done)
                {
                    if (millis < 0) { Waits.Wait(this, -1); continue; }
                    long left = end - Waits.Now();
                    if (left <= 0) return false;
                    Waits.Wait(this, left);
                }
                return true;
            }
        }
        object ReportGet()
        {
            if (ex == null) return result;
            if (ex is CancellationException) throw ex;
            Sys.Exception cause = ex is CompletionException ce && ce.getCause() != null ? ce.getCause() : ex;
            throw new ExecutionException(cause);
        }
        public virtual object get() { Await(-1); return ReportGet(); }
        public virtual object get(long timeout, TimeUnit unit) { if (!Await(unit.toMillis(timeout))) throw new TimeoutException(); return ReportGet(); }
        public virtual object join()
        {
            Await(-1);
            if (ex == null) return result;
            if (ex is CancellationException || ex is CompletionException) throw ex;
            throw new CompletionException(ex);
        }
        public virtual object getNow(object valueIfAbsent)
        {
            lock (this) { if (!done) return valueIfAbsent; }
            return join();
        }
        public override string toString()
        {
            lock (this)
                return base.toString() + (done ? (ex != null ? "[Completed exceptionally: " + JU.Str(ex) + "]" : "[Completed normally]") : "[Incomplete]");
        }
    }
}
