/*
 * Wraps a reflected Java method as a formula function signature, splitting its parameters into
 * visible ones, which callers supply, and injected ones, whose types appear in a given set. The
 * constructor does this split once, recording each visible parameter's class, type code and
 * original position in three parallel arrays. The getters expose those arrays along with the name,
 * return type and help link. invoke rebuilds the full argument list from the visible arguments
 * plus objects from the map given to setInjectInstances, so that map should be set before invoking
 * a method that has injected parameters.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;

namespace cytanor.report.formula.javafunctions
{
  [SourceFile("SourceFile")]
  public class MethodBasedSignature : Object, Signature
  {
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Method method;

    /// <summary>
    /// Every declared parameter type in declaration order, injected ones included.
    /// </summary>
    [Signature("[Ljava/lang/Class<*>;")]
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Class[] allParameterTypes;

    /// <summary>
    /// Same length and order as parameterTypes and parameterIndexes: entry i describes the i-th
    /// visible parameter.
    /// </summary>
    [Signature("[Ljava/lang/Class<*>;")]
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Class[] parameterClasses;

    /// <summary>
    /// Maps each injectable parameter type to its position in the full parameter list, and is null
    /// when there are none; if two parameters share an injectable type, put keeps only the later
    /// position.
    /// </summary>
    [Signature("Ljava/util/Map<Ljava/lang/Class<*>;Ljava/lang/Integer;>;")]
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Map injectIndexes;

    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private int[] parameterTypes;

    /// <summary>
    /// Original position of each visible parameter, used by invoke to place caller arguments back
    /// into the full list.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private int[] parameterIndexes;

    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private URL helpUrl;

    /// <summary>
    /// Keyed by parameter type; looked up by invoke for each entry of injectIndexes.
    /// </summary>
    [Signature("Ljava/util/Map<Ljava/lang/Class<*>;Ljava/lang/Object;>;")]
    private Map injectInstances;

    private string sourceClass;
    /// <summary>
    /// Target for non-static calls; if null, it is created on the first non-static invoke and then
    /// reused.
    /// </summary>
    private object instance;

    [SpecialName]
    private static CallerID callerId;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("()[Ljava/lang/Class<*>;")]
    [LineNumberTable(new byte[] {159, 118, 130, 105, 159, 8})]
    public virtual Class[] getInjectTypes()
    {
      // Returns null rather than an empty array when nothing is injectable.
      if (this.injectIndexes != null)
        return (Class[]) this.injectIndexes.keySet().toArray((Object[]) new Class[this.injectIndexes.size()]);
      return null;
    }

    [Signature("(Ljava/util/Map<Ljava/lang/Class<*>;Ljava/lang/Object;>;)V")]
    [LineNumberTable(new byte[] {159, 120, 130, 104})]
    public virtual void setInjectInstances(Map instances)
    {
      this.injectInstances = instances;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("(Ljava/lang/reflect/Method;Ljava/net/URL;Ljava/util/Set<Ljava/lang/Class<*>;>;Ljava/lang/Object;)V")]
    [LineNumberTable(new byte[] {159, 132, 98, 105, 104, 105, 109, 99, 100, 109, 113, 5, 231, 70, 117, 117, 117, 101, 142, 168, 99, 114, 117, 159, 0, 119, 114, 107, 229, 57, 236, 74, 104, 114})]
    public MethodBasedSignature(Method method, URL help, Set injectableTypes, object instance)
    {
      this.method = method;
      this.instance = instance;
      this.allParameterTypes = method.getParameterTypes();
      // A first counting pass is needed so the visible-parameter arrays can be sized exactly
      // before they are filled.
      int injectCount = 0;
      if (injectableTypes != null)
      {
        for (int index = 0; index < this.allParameterTypes.Length; ++index)
        {
          if (injectableTypes.contains(this.allParameterTypes[index]))
            ++injectCount;
        }
      }
      int count = this.allParameterTypes.Length - injectCount;
      this.parameterTypes = new int[count];
      this.parameterClasses = new Class[count];
      this.parameterIndexes = new int[count];
      // LinkedHashMap keeps the injected types in declaration order for getInjectTypes.
      this.injectIndexes = injectCount > 0 ? new LinkedHashMap() : null;
      int visible = 0;
      for (int index = 0; index < this.allParameterTypes.Length; ++index)
      {
        if (injectableTypes != null && injectableTypes.contains(this.allParameterTypes[index]))
        {
          this.injectIndexes.put(this.allParameterTypes[index], Integer.valueOf(index));
        }
        else
        {
          // The type code comes from the declared class, so getParameterTypes and
          // getParameterClasses line up by index.
          this.parameterTypes[visible] = ast.UserDefinedFunction2.GetValueTypeCode(this.allParameterTypes[index]);
          this.parameterClasses[visible] = this.allParameterTypes[index];
          this.parameterIndexes[visible] = index;
          ++visible;
        }
      }
      this.helpUrl = help;
      this.sourceClass = method.getDeclaringClass().getName();
    }

    [Signature("()Ljava/lang/Class<*>;")]
    [LineNumberTable(118)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Class getReturnClass()
    {
      return this.method.getReturnType();
    }

    [Signature("()[Ljava/lang/Class<*>;")]
    [LineNumberTable(82)]
    public virtual Class[] getParameterClasses()
    {
      return this.parameterClasses;
    }

    [LineNumberTable(110)]
    public virtual int[] getParameterTypes()
    {
      return this.parameterTypes;
    }

    [LineNumberTable(126)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int getReturnType()
    {
      return ast.UserDefinedFunction2.GetValueTypeCode(this.getReturnClass());
    }

    [LineNumberTable(134)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string getName()
    {
      return this.method.getName();
    }

    [LineNumberTable(new byte[] {159, 107, 130, 108, 122, 139, 142, 127, 7, 116, 101, 149, 227, 55, 234, 75, 132, 115, 150, 105, 156})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.lang.IllegalArgumentException", "java.lang.IllegalAccessException", "java.lang.reflect.InvocationTargetException", "java.lang.InstantiationException"})]
    public virtual object invoke(params object[] parameters)
    {
      if (this.injectIndexes != null)
      {
        // Example: for m(Context c, String s, int n) with Context injectable, parameterIndexes is
        // {1,2} and injectIndexes is {Context→0}, so invoke("a", 3) builds [ctx, "a", 3].
        object[] objArray = new object[this.parameterClasses.Length + this.injectIndexes.size()];
        for (int index = 0; index < parameters.Length; ++index)
          objArray[this.parameterIndexes[index]] = parameters[index];
        Iterator iterator = this.injectIndexes.entrySet().iterator();
        while (iterator.hasNext())
        {
          Map.Entry entry = (Map.Entry) iterator.next();
          object obj = this.injectInstances.get(entry.getKey());
          // A type with no registered instance leaves its slot null, so the method receives null
          // there.
          if (obj != null)
            objArray[((Integer) entry.getValue()).intValue()] = obj;
        }
        parameters = objArray;
      }
      // Static methods are called with no target, and the instance field is ignored.
      if (Modifier.isStatic(this.method.getModifiers()))
        return this.method.invoke(null, parameters, MethodBasedSignature.GetCallerId());
      // No-argument construction of the declaring class; the result is cached in the field for
      // later calls.
      if (this.instance == null)
        this.instance = this.method.getDeclaringClass().newInstance(MethodBasedSignature.GetCallerId());
      return this.method.invoke(this.instance, parameters, MethodBasedSignature.GetCallerId());
    }

    [LineNumberTable(172)]
    public virtual URL getHelpUrl()
    {
      return this.helpUrl;
    }

    [LineNumberTable(180)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string toString()
    {
      return this.method.toString();
    }

    [LineNumberTable(188)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool isDeprecated()
    {
      // True only when the Deprecated annotation is present on the method itself.
      return this.method.getAnnotation(ClassLiteral<Deprecated>.Value) != null;
    }

    [LineNumberTable(196)]
    public virtual string getSourceClassName()
    {
      return this.sourceClass;
    }

    internal static CallerID GetCallerId()
    {
      // One CallerID is created lazily and shared by all signatures for reflective calls.
      if (MethodBasedSignature.callerId == null)
        MethodBasedSignature.callerId = new MethodBasedSignature.CallerIdImpl();
      return MethodBasedSignature.callerId;
    }

    private sealed class CallerIdImpl : CallerID
    {
      internal CallerIdImpl()
      {
      }
    }
  }
}
