/*
 * Declares the annotation on three nested classes: once through the raw object-array form, once
 * with named arguments and once not at all. Each class is then read back through java.lang.Class.
 * Members left unset come back as empty strings, and the class without the annotation yields null.
 */
using cytanor.plugin;
using ikvm.@internal;
using Xunit;

namespace tests.core
{
    // A built-in plugin declares itself through the PluginInfo annotation, which the plugin host
    // reads back with Class.getAnnotation (both the raw IKVM form and the named-argument form).
    public class PluginInfoTests
    {
        /// <summary>
        /// After its two leading items, the array alternates member names and their values. The
        /// test checks id, version and flags from here, and checks that dependencies, which is
        /// never given, defaults to an empty string.
        /// </summary>
        [PluginInfo(new object[] { (byte)64, "Lcom/solrivik/plugin/PluginInfo;", "group", "", "id", "fennero", "version", "5.2", "flags", "core;designer" })]
        private class RawDeclared
        {
        }

        [PluginInfo(id = "reporting", version = "18.1", flags = "core", group = "reporting")]
        private class NamedDeclared
        {
        }

        private class Undeclared
        {
        }

        private static PluginInfo read(System.Type type)
        {
            return (PluginInfo)(object)((java.lang.Class)type).getAnnotation(ClassLiteral<PluginInfo>.Value);
        }

        [Fact]
        public void BothFormsAreReadBackWithDefaults()
        {
            PluginInfo raw = read(typeof(RawDeclared));
            Assert.Equal("fennero", raw.id());
            Assert.Equal("5.2", raw.version());
            Assert.Equal("core;designer", raw.flags());
            Assert.Equal("", raw.dependencies());

            PluginInfo named = read(typeof(NamedDeclared));
            Assert.Equal("reporting", named.id());
            Assert.Equal("reporting", named.group());
            // The @ prefix lets the member named internal be called, because internal is a C#
            // keyword.
            Assert.Equal("", named.@internal());

            Assert.Null(read(typeof(Undeclared)));
        }
    }
}
