// Stand-in for java.beans introspection: FeatureDescriptor, BeanDescriptor, PropertyDescriptor, BeanInfo, SimpleBeanInfo and Introspector over .NET reflection (getters/setters found by Java bean naming).
using global::System.Collections.Generic;
using global::System.Reflection;

namespace java.beans
{
    public partial class FeatureDescriptor : java.lang.Object
    {
        private string name, displayName, shortDescription;
        private bool expert, hidden, preferred;
        private readonly java.util.HashMap values = new java.util.HashMap();
        public FeatureDescriptor() { }
        public virtual string getName() => name;
        public virtual void setName(string name) => this.name = name;
        public virtual string getDisplayName() => displayName ?? getName();
        public virtual void setDisplayName(string displayName) => this.displayName = displayName;
        public virtual bool isExpert() => expert;
        public virtual void setExpert(bool expert) => this.expert = expert;
        public virtual bool isHidden() => hidden;
        public virtual void setHidden(bool hidden) => this.hidden = hidden;
        public virtual bool isPreferred() => preferred;
        public virtual void setPreferred(bool preferred) => this.preferred = preferred;
        public virtual string getShortDescription() => shortDescription ?? getDisplayName();
        public virtual void setShortDescription(string text) => shortDescription = text;
        public virtual void setValue(string attributeName, object value) => values.put(attributeName, value);
        public virtual object getValue(string attributeName) => attributeName == null ? null : values.get(attributeName);
        public override string toString() => getClass().getName() + "[name=" + name + "]";
    }

    public partial class BeanDescriptor : FeatureDescriptor
    {
        private readonly java.lang.Class beanClass, customizerClass;
        public BeanDescriptor(java.lang.Class beanClass) : this(beanClass, null) { }
        public BeanDescriptor(java.lang.Class beanClass, java.lang.Class customizerClass)
        {
            this.beanClass = beanClass; this.customizerClass = customizerClass;
            // Everything up to the last '$' is also dropped, so a nested class gets only its inner
            // name, where the JDK keeps the text after the last '.' including the '$' part.
            string n = beanClass.getName(); int i = global::System.Math.Max(n.LastIndexOf('.'), n.LastIndexOf('$'));
            setName(n.Substring(i + 1));
        }
        public virtual java.lang.Class getBeanClass() => beanClass;
        public virtual java.lang.Class getCustomizerClass() => customizerClass;
    }

    public partial class PropertyDescriptor : FeatureDescriptor
    {
        private MethodInfo read, write;
        private global::System.Type type;
        private bool bound, constrained;
        private java.lang.Class editorClass;
        private static string Cap(string s) => s.Length == 0 ? s : char.ToUpperInvariant(s[0]) + s.Substring(1);
        public PropertyDescriptor(string propertyName, java.lang.Class beanClass) : this(propertyName, beanClass, "is" + Cap(propertyName ?? ""), "set" + Cap(propertyName ?? "")) { }
        public PropertyDescriptor(string propertyName, java.lang.Class beanClass, string readMethodName, string writeMethodName)
        {
            if (beanClass == null) throw new java.lang.NullPointerException("Target Bean class is null");
            if (string.IsNullOrEmpty(propertyName)) throw new IntrospectionException("bad property name");
            setName(propertyName);
            var t = Introspector.TypeOf(beanClass);
            if (readMethodName != null)
            {
                read = Find(t, readMethodName, 0);
                if (read == null && readMethodName.StartsWith("is")) read = Find(t, "get" + Cap(propertyName), 0);
                if (read == null) throw new IntrospectionException("Method not found: " + readMethodName);
            }
            type = read?.ReturnType;
            if (writeMethodName != null)
            {
                write = Find(t, writeMethodName, 1, type);
                if (write == null) throw new IntrospectionException("Method not found: " + writeMethodName);
                type ??= write.GetParameters()[0].ParameterType;
            }
        }
        public PropertyDescriptor(string propertyName, java.lang.reflect.Method readMethod, java.lang.reflect.Method writeMethod)
        {
            if (string.IsNullOrEmpty(propertyName)) throw new IntrospectionException("bad property name");
            setName(propertyName); read = readMethod?.getMethodInfo(); write = writeMethod?.getMethodInfo();
            type = read?.ReturnType ?? write?.GetParameters()[0].ParameterType;
        }
        internal PropertyDescriptor(string name, MethodInfo read, MethodInfo write) { setName(name); this.read = read; this.write = write; type = read?.ReturnType ?? write?.GetParameters()[0].ParameterType; }
        private static MethodInfo Find(global::System.Type t, string name, int args, global::System.Type argType = null)
        {
            foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != name) continue;
                var ps = m.GetParameters();
                if (ps.Length != args) continue;
                if (args == 1 && argType != null && ps[0].ParameterType != argType) continue;
                if (args == 0 && m.ReturnType == typeof(void)) continue;
                return m;
            }
            return null;
        }
        public virtual java.lang.Class getPropertyType() => type == null ? null : java.lang.Class.forType(type);
        public virtual java.lang.reflect.Method getReadMethod() => read == null ? null : new java.lang.reflect.Method(read);
        /// <summary>
        /// No signature check here, whereas the JDK throws IntrospectionException for a read method
        /// that takes parameters or returns void.
        /// </summary>
        public virtual void setReadMethod(java.lang.reflect.Method readMethod) { read = readMethod?.getMethodInfo(); if (read != null) type = read.ReturnType; }
        public virtual java.lang.reflect.Method getWriteMethod() => write == null ? null : new java.lang.reflect.Method(write);
        /// <summary>
        /// Unlike the JDK, this checks neither the argument count nor the argument type, and it
        /// takes the property type from the writer only when no type is known yet.
        /// </summary>
        public virtual void setWriteMethod(java.lang.reflect.Method writeMethod) { write = writeMethod?.getMethodInfo(); if (write != null) type ??= write.GetParameters()[0].ParameterType; }
        public virtual bool isBound() => bound;
        public virtual void setBound(bool bound) => this.bound = bound;
        public virtual bool isConstrained() => constrained;
        public virtual void setConstrained(bool constrained) => this.constrained = constrained;
        public virtual void setPropertyEditorClass(java.lang.Class propertyEditorClass) => editorClass = propertyEditorClass;
        public virtual java.lang.Class getPropertyEditorClass() => editorClass;
        /// <summary>
        /// Bound, constrained and editor-class settings are left out of the comparison, though the
        /// JDK compares them too.
        /// </summary>
        public override bool equals(object obj) => obj is PropertyDescriptor p && p.getName() == getName() && p.read == read && p.write == write && p.type == type;
        public override int hashCode() => (getName()?.GetHashCode() ?? 0) ^ (read?.GetHashCode() ?? 0) ^ (write?.GetHashCode() ?? 0);
    }

    public partial class MethodDescriptor : FeatureDescriptor
    {
        private readonly java.lang.reflect.Method method;
        public MethodDescriptor(java.lang.reflect.Method method) { this.method = method; setName(method.getName()); }
        public virtual java.lang.reflect.Method getMethod() => method;
    }

    public partial class EventSetDescriptor : FeatureDescriptor { }

    public partial interface BeanInfo
    {
        BeanDescriptor getBeanDescriptor();
        EventSetDescriptor[] getEventSetDescriptors();
        int getDefaultEventIndex();
        PropertyDescriptor[] getPropertyDescriptors();
        int getDefaultPropertyIndex();
        MethodDescriptor[] getMethodDescriptors();
        BeanInfo[] getAdditionalBeanInfo();
        java.awt.Image getIcon(int iconKind);
        public static partial class __Fields { public const int ICON_COLOR_16x16 = 1, ICON_COLOR_32x32 = 2, ICON_MONO_16x16 = 3, ICON_MONO_32x32 = 4; }
    }

    public partial class SimpleBeanInfo : java.lang.Object, BeanInfo
    {
        public SimpleBeanInfo() { }
        public virtual BeanDescriptor getBeanDescriptor() => null;
        public virtual PropertyDescriptor[] getPropertyDescriptors() => null;
        public virtual int getDefaultPropertyIndex() => -1;
        public virtual EventSetDescriptor[] getEventSetDescriptors() => null;
        public virtual int getDefaultEventIndex() => -1;
        public virtual MethodDescriptor[] getMethodDescriptors() => null;
        public virtual BeanInfo[] getAdditionalBeanInfo() => null;
        public virtual java.awt.Image getIcon(int iconKind) => null;
        /// <summary>
        /// Always null in this stub, where the JDK loads the named resource as an image.
        /// </summary>
        public virtual java.awt.Image loadImage(string resourceName) => null;
    }

    public partial class IntrospectionException : java.lang.Exception
    {
        public IntrospectionException(string mess) : base(mess) { }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.Method | global::System.AttributeTargets.Property)]
    public sealed partial class TransientAttribute : global::System.Attribute
    {
        public TransientAttribute() { }
        public TransientAttribute(bool value) { this.value = value; }
        public bool value = true;
    }

    public partial interface Transient { }

    public partial class Introspector : java.lang.Object
    {
        public const int USE_ALL_BEANINFO = 1, IGNORE_IMMEDIATE_BEANINFO = 2, IGNORE_ALL_BEANINFO = 3;
        private static readonly Dictionary<global::System.Type, BeanInfo> cache = new();
        private Introspector() { }
        internal static global::System.Type TypeOf(java.lang.Class c) => c.getType();
        public static string decapitalize(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            if (name.Length > 1 && char.IsUpper(name[1]) && char.IsUpper(name[0])) return name;
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
        public static BeanInfo getBeanInfo(java.lang.Class beanClass) => getBeanInfo(beanClass, (java.lang.Class)null);
        public static BeanInfo getBeanInfo(java.lang.Class beanClass, int flags) => getBeanInfo(beanClass, null, flags);
        public static BeanInfo getBeanInfo(java.lang.Class beanClass, java.lang.Class stopClass) => getBeanInfo(beanClass, stopClass, USE_ALL_BEANINFO);
        public static BeanInfo getBeanInfo(java.lang.Class beanClass, java.lang.Class stopClass, int flags)
        {
            var t = TypeOf(beanClass);
            var stop = stopClass == null ? null : TypeOf(stopClass);
            if (stop == null) lock (cache) if (cache.TryGetValue(t, out var cached) && flags == USE_ALL_BEANINFO) return cached;
            BeanInfo explicitInfo = null;
            // Any flag other than USE_ALL_BEANINFO skips explicit BeanInfo entirely, whereas the
            // JDK's IGNORE_IMMEDIATE_BEANINFO still uses the BeanInfo of superclasses.
            if (flags == USE_ALL_BEANINFO)
            {
                // Looks only in the bean's own assembly, for a type named after the bean's full
                // name plus BeanInfo, whereas the JDK also searches its BeanInfo search path.
                var infoType = t.Assembly.GetType(t.FullName + "BeanInfo");
                if (infoType != null && typeof(BeanInfo).IsAssignableFrom(infoType)) explicitInfo = (BeanInfo)global::System.Activator.CreateInstance(infoType);
            }
            var result = new Generic(beanClass, t, stop, explicitInfo);
            if (stop == null && flags == USE_ALL_BEANINFO) lock (cache) cache[t] = result;
            return result;
        }
        public static void flushCaches() { lock (cache) cache.Clear(); }
        public static void flushFromCaches(java.lang.Class clz) { lock (cache) cache.Remove(TypeOf(clz)); }

        private sealed class Generic : SimpleBeanInfo
        {
            private readonly BeanDescriptor bean;
            private readonly PropertyDescriptor[] props;
            private readonly MethodDescriptor[] methods;
            private readonly BeanInfo explicitInfo;
            internal Generic(java.lang.Class beanClass, global::System.Type t, global::System.Type stop, BeanInfo explicitInfo)
            {
                this.explicitInfo = explicitInfo;
                bean = explicitInfo?.getBeanDescriptor() ?? new BeanDescriptor(beanClass);
                var getters = new SortedDictionary<string, MethodInfo>(global::System.StringComparer.Ordinal);
                var setters = new Dictionary<string, List<MethodInfo>>();
                var ms = new List<MethodDescriptor>();
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (stop != null && m.DeclaringType != null && (m.DeclaringType == stop || m.DeclaringType.IsAssignableFrom(stop))) continue;
                    if (m.DeclaringType == typeof(object) || m.IsSpecialName) continue;
                    ms.Add(new MethodDescriptor(new java.lang.reflect.Method(m)));
                    var ps = m.GetParameters(); string n = m.Name;
                    // No indexed properties are recognized here, whereas the JDK also builds
                    // IndexedPropertyDescriptor entries from getters and setters that take an int
                    // index.
                    if (ps.Length == 0 && n.StartsWith("get") && n.Length > 3 && m.ReturnType != typeof(void)) { string p = decapitalize(n.Substring(3)); if (!getters.ContainsKey(p) || !getters[p].Name.StartsWith("is")) getters[p] = m; }
                    else if (ps.Length == 0 && n.StartsWith("is") && n.Length > 2 && m.ReturnType == typeof(bool)) getters[decapitalize(n.Substring(2))] = m;
                    else if (ps.Length == 1 && n.StartsWith("set") && n.Length > 3 && m.ReturnType == typeof(void))
                    { string p = decapitalize(n.Substring(3)); if (!setters.TryGetValue(p, out var l)) setters[p] = l = new(); l.Add(m); }
                }
                var names = new SortedSet<string>(getters.Keys, global::System.StringComparer.Ordinal);
                foreach (var k in setters.Keys) names.Add(k);
                var list = new List<PropertyDescriptor>();
                foreach (var name in names)
                {
                    getters.TryGetValue(name, out var g);
                    MethodInfo s = null;
                    if (setters.TryGetValue(name, out var cands)) s = g == null ? cands[0] : cands.Find(c => c.GetParameters()[0].ParameterType == g.ReturnType);
                    if (g == null && s == null) continue;
                    var pd = new PropertyDescriptor(name, g, s);
                    if (t.GetMethod("addPropertyChangeListener", new[] { typeof(PropertyChangeListener) }) != null) pd.setBound(true);
                    list.Add(pd);
                }
                // An explicit BeanInfo's non-null arrays replace the reflected ones outright,
                // whereas the JDK merges them with descriptors from superclasses.
                props = explicitInfo?.getPropertyDescriptors() ?? list.ToArray();
                methods = explicitInfo?.getMethodDescriptors() ?? ms.ToArray();
            }
            public override BeanDescriptor getBeanDescriptor() => bean;
            public override PropertyDescriptor[] getPropertyDescriptors() => (PropertyDescriptor[])props.Clone();
            public override MethodDescriptor[] getMethodDescriptors() => (MethodDescriptor[])methods.Clone();
            /// <summary>
            /// No event sets are found by reflection here, whereas the JDK builds them from add and
            /// remove listener method pairs, so without an explicit BeanInfo this is always empty.
            /// </summary>
            public override EventSetDescriptor[] getEventSetDescriptors() => explicitInfo?.getEventSetDescriptors() ?? new EventSetDescriptor[0];
            public override int getDefaultPropertyIndex() => explicitInfo?.getDefaultPropertyIndex() ?? -1;
            public override int getDefaultEventIndex() => explicitInfo?.getDefaultEventIndex() ?? -1;
            public override java.awt.Image getIcon(int iconKind) => explicitInfo?.getIcon(iconKind);
        }
    }

    public partial interface PropertyEditor
    {
        void setValue(object value);
        object getValue();
        bool isPaintable();
        void paintValue(java.awt.Graphics gfx, java.awt.Rectangle box);
        string getJavaInitializationString();
        string getAsText();
        void setAsText(string text);
        string[] getTags();
        java.awt.Component getCustomEditor();
        bool supportsCustomEditor();
        void addPropertyChangeListener(PropertyChangeListener listener);
        void removePropertyChangeListener(PropertyChangeListener listener);
    }

    public partial class PropertyEditorSupport : java.lang.Object, PropertyEditor
    {
        private object value, source;
        private readonly PropertyChangeSupport pcs;
        public PropertyEditorSupport() { source = this; pcs = new PropertyChangeSupport(this); }
        public PropertyEditorSupport(object source) { this.source = source ?? throw new java.lang.NullPointerException(); pcs = new PropertyChangeSupport(source); }
        public virtual object getSource() => source;
        public virtual void setSource(object source) => this.source = source;
        public virtual void setValue(object value) { this.value = value; firePropertyChange(); }
        public virtual object getValue() => value;
        public virtual bool isPaintable() => false;
        public virtual void paintValue(java.awt.Graphics gfx, java.awt.Rectangle box) { }
        public virtual string getJavaInitializationString() => "???";
        public virtual string getAsText() => value?.ToString();
        public virtual void setAsText(string text)
        {
            if (value is string) { setValue(text); return; }
            throw new java.lang.IllegalArgumentException(text);
        }
        public virtual string[] getTags() => null;
        public virtual java.awt.Component getCustomEditor() => null;
        public virtual bool supportsCustomEditor() => false;
        public virtual void addPropertyChangeListener(PropertyChangeListener listener) => pcs.addPropertyChangeListener(listener);
        public virtual void removePropertyChangeListener(PropertyChangeListener listener) => pcs.removePropertyChangeListener(listener);
        public virtual void firePropertyChange() => pcs.firePropertyChange(new PropertyChangeEvent(source, null, null, null));
    }
}
