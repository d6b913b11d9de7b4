// Stand-in for javax.naming: an in-memory naming context (JNDI bindings made in this process) and the naming exceptions.
using Generic = global::System.Collections.Generic;

namespace javax.naming
{
    public partial class NamingException : java.lang.Exception
    {
        protected global::System.Exception rootException;
        public NamingException() { }
        public NamingException(string explanation) : base(explanation) { }
        public virtual string getExplanation() => base.getMessage();
        public virtual global::System.Exception getRootCause() => rootException;
        public virtual void setRootCause(global::System.Exception e) => rootException = e;
        public override global::System.Exception getCause() => rootException;
        public override string toString() => base.toString() + (rootException != null ? " [Root exception is " + java.lang.Throwable.instancehelper_toString(rootException) + "]" : "");
    }

    public partial class NameNotFoundException : NamingException
    {
        public NameNotFoundException() { }
        public NameNotFoundException(string explanation) : base(explanation) { }
    }

    public partial class NameAlreadyBoundException : NamingException
    {
        public NameAlreadyBoundException() { }
        public NameAlreadyBoundException(string explanation) : base(explanation) { }
    }

    public partial class NotContextException : NamingException
    {
        public NotContextException() { }
        public NotContextException(string explanation) : base(explanation) { }
    }

    public partial class CommunicationException : NamingException
    {
        public CommunicationException() { }
        public CommunicationException(string explanation) : base(explanation) { }
    }

    public partial class LimitExceededException : NamingException
    {
        public LimitExceededException() { }
        public LimitExceededException(string explanation) : base(explanation) { }
    }

    public partial class SizeLimitExceededException : LimitExceededException
    {
        public SizeLimitExceededException() { }
        public SizeLimitExceededException(string explanation) : base(explanation) { }
    }

    public partial interface NamingEnumeration : java.util.Enumeration
    {
        object next();
        bool hasMore();
        void close();
    }

    public partial class NameClassPair : java.lang.Object
    {
        private string name, className;
        private bool isRel = true;
        public NameClassPair(string name, string className) { this.name = name; this.className = className; }
        public NameClassPair(string name, string className, bool isRelative) { this.name = name; this.className = className; isRel = isRelative; }
        public virtual string getName() => name;
        public virtual void setName(string name) => this.name = name;
        public virtual string getClassName() => className;
        public virtual void setClassName(string name) => className = name;
        public virtual bool isRelative() => isRel;
        public override string toString() => (isRel ? "" : "(not relative)") + getName() + ": " + getClassName();
    }

    public partial class Binding : NameClassPair
    {
        private object obj;
        public Binding(string name, object obj) : base(name, null) { this.obj = obj; }
        public Binding(string name, string className, object obj) : base(name, className) { this.obj = obj; }
        public virtual object getObject() => obj;
        public virtual void setObject(object obj) => this.obj = obj;
        public override string getClassName() => base.getClassName() ?? (obj == null ? null : java.lang.Object.instancehelper_getClass(obj).getName());
        public override string toString() => base.toString() + ":" + (obj == null ? "null" : java.lang.Object.instancehelper_toString(obj));
    }

    public partial interface Context : java.lang.AutoCloseable
    {
        public const string INITIAL_CONTEXT_FACTORY = "java.naming.factory.initial", PROVIDER_URL = "java.naming.provider.url",
            SECURITY_AUTHENTICATION = "java.naming.security.authentication", SECURITY_PRINCIPAL = "java.naming.security.principal",
            SECURITY_CREDENTIALS = "java.naming.security.credentials";
        object lookup(string name);
        void bind(string name, object obj);
        void rebind(string name, object obj);
        void unbind(string name);
        void rename(string oldName, string newName);
        NamingEnumeration list(string name);
        Context createSubcontext(string name);
        string getNameInNamespace();
    }

    internal sealed class ListEnumeration : java.lang.Object, NamingEnumeration
    {
        private readonly Generic.List<object> items;
        private int index;
        internal ListEnumeration(Generic.IEnumerable<object> items) { this.items = new Generic.List<object>(items); }
        public object next() => index < items.Count ? items[index++] : throw new java.util.NoSuchElementException();
        public bool hasMore() => index < items.Count;
        public void close() => index = items.Count;
        public bool hasMoreElements() => hasMore();
        public object nextElement() => next();
    }

    // The process-wide namespace: a tree of contexts keyed by "/"-separated names ("java:comp/env/jdbc/x").
    internal sealed class MemoryContext : java.lang.Object, Context
    {
        internal static readonly MemoryContext Root = new MemoryContext("");
        private readonly string path;
        private readonly Generic.SortedDictionary<string, object> bindings = new Generic.SortedDictionary<string, object>(global::System.StringComparer.Ordinal);

        private MemoryContext(string path) { this.path = path; }

        private static string[] Parts(string name)
        {
            if (name == null) throw new java.lang.NullPointerException();
            // Names are split on "/" and empty components are dropped, so "a//b" is the same as
            // "a/b" and "/a/" is the same as "a". A CompositeName keeps empty components and
            // honors quotes and backslash escapes.
            return name.Split(new[] { '/' }, global::System.StringSplitOptions.RemoveEmptyEntries);
        }

        private (MemoryContext ctx, string last) Parent(string name, bool create)
        {
            string[] parts = Parts(name);
            if (parts.Length == 0) throw new javax.naming.InvalidNameException("Cannot bind empty name");
            MemoryContext ctx = this;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                lock (ctx.bindings)
                {
                    if (!ctx.bindings.TryGetValue(parts[i], out object next))
                    {
                        if (!create) throw new NameNotFoundException(name);
                        next = new MemoryContext(ctx.path + parts[i] + "/");
                        ctx.bindings[parts[i]] = next;
                    }
                    ctx = next as MemoryContext ?? throw new NotContextException(parts[i]);
                }
            }
            return (ctx, parts[parts.Length - 1]);
        }

        public object lookup(string name)
        {
            // An empty name returns this same instance. The Context contract returns a new
            // instance of the context instead.
            if (Parts(name).Length == 0) return this;
            var (ctx, last) = Parent(name, false);
            lock (ctx.bindings) return ctx.bindings.TryGetValue(last, out object v) ? v : throw new NameNotFoundException("Name [" + name + "] is not bound in this Context. Unable to find [" + last + "].");
        }

        public void bind(string name, object obj)
        {
            // Missing intermediate contexts are created here, as in rebind. The Context contract
            // makes bind throw NameNotFoundException when an intermediate context does not exist.
            var (ctx, last) = Parent(name, true);
            lock (ctx.bindings)
            {
                if (ctx.bindings.ContainsKey(last)) throw new NameAlreadyBoundException(name);
                ctx.bindings[last] = obj;
            }
        }

        public void rebind(string name, object obj)
        {
            var (ctx, last) = Parent(name, true);
            lock (ctx.bindings) ctx.bindings[last] = obj;
        }

        public void unbind(string name)
        {
            var (ctx, last) = Parent(name, false);
            lock (ctx.bindings) ctx.bindings.Remove(last);
        }

        public void rename(string oldName, string newName)
        {
            object obj = lookup(oldName);
            bind(newName, obj);
            unbind(oldName);
        }

        public NamingEnumeration list(string name)
        {
            var ctx = lookup(name) as MemoryContext ?? throw new NotContextException(name);
            var items = new Generic.List<object>();
            lock (ctx.bindings)
                foreach (var b in ctx.bindings)
                    items.Add(new NameClassPair(b.Key, b.Value == null ? null : java.lang.Object.instancehelper_getClass(b.Value).getName()));
            return new ListEnumeration(items);
        }

        public Context createSubcontext(string name)
        {
            var ctx = new MemoryContext(path + name.Trim('/') + "/");
            bind(name, ctx);
            return ctx;
        }

        public string getNameInNamespace() => path.TrimEnd('/');
        public void close() { }
        void global::System.IDisposable.Dispose() => close();
    }

    public partial class InvalidNameException : NamingException
    {
        public InvalidNameException() { }
        public InvalidNameException(string explanation) : base(explanation) { }
    }

    public partial class InitialContext : java.lang.Object, Context
    {
        protected java.util.Hashtable myProps;
        protected Context defaultInitCtx;

        /// <summary>
        /// Every InitialContext here shares the one in-memory MemoryContext.Root of the process, so
        /// lookups succeed with no provider configured. In Java SE, a missing
        /// java.naming.factory.initial makes the first operation throw NoInitialContextException.
        /// </summary>
        public InitialContext() { defaultInitCtx = MemoryContext.Root; }
        /// <summary>
        /// The environment is only stored. Its factory and provider URL entries select no provider
        /// here, so every environment reaches the same in-memory root.
        /// </summary>
        public InitialContext(java.util.Hashtable environment) { myProps = environment; defaultInitCtx = MemoryContext.Root; }
        protected InitialContext(bool lazy) { if (!lazy) defaultInitCtx = MemoryContext.Root; }

        protected virtual Context getDefaultInitCtx() => defaultInitCtx ?? throw new NoInitialContextException("Context is closed");
        internal string Env(string key) => myProps?.get(key) as string;

        public virtual object lookup(string name) => getDefaultInitCtx().lookup(name);
        public virtual void bind(string name, object obj) => getDefaultInitCtx().bind(name, obj);
        public virtual void rebind(string name, object obj) => getDefaultInitCtx().rebind(name, obj);
        public virtual void unbind(string name) => getDefaultInitCtx().unbind(name);
        public virtual void rename(string oldName, string newName) => getDefaultInitCtx().rename(oldName, newName);
        public virtual NamingEnumeration list(string name) => getDefaultInitCtx().list(name);
        public virtual Context createSubcontext(string name) => getDefaultInitCtx().createSubcontext(name);
        public virtual string getNameInNamespace() => getDefaultInitCtx().getNameInNamespace();
        public virtual java.util.Hashtable getEnvironment() => myProps ?? (myProps = new java.util.Hashtable());
        public virtual void close() { defaultInitCtx = null; }
        void global::System.IDisposable.Dispose() => close();
    }

    public partial class NoInitialContextException : NamingException
    {
        public NoInitialContextException() { }
        public NoInitialContextException(string explanation) : base(explanation) { }
    }
}
