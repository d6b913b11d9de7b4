using System;
using System.Collections.Generic;

namespace cytanor.plugin
{
    // @Target(ElementType.TYPE)
    // @Retention(RetentionPolicy.RUNTIME)
    // @Inherited

    /// <summary>
    /// This Annotation is used to define the properties of a ServerPlugin.
    /// </summary>
    public interface PluginInfo : java.lang.annotation.Annotation
    {
        /// <summary>
        /// the id defines the plugin name used inte the documentation. The id must be uniqe.
        ///</summary>
        String id();
        /// <summary>
        ///  the id defines a uniqe list of othe plugin ids which must be loaded before this plugin. 
        ///  The List consists of pluginId:Version where Version is a valid Version string.
        /// </summary>
        String dependencies() /* default "" */;
        /// <summary>
        ///  defines a list of other plugin ids which are optional dependencies of this plugin. 
        ///  The List consists of pluginId:Version where Version is a valid Version string.
        /// </summary>
        String optionalDependencies() /* default "" */;
        /// <summary>
        ///  the id defines a uniqe list of othe plugin ids which must be loaded before this plugin. 
        ///  Only use this in very special cases. All plugins which depending on this plugin should add the information into @dependencies.
        ///  The List consists of pluginId:Version where Version is a valid Version string.
        /// </summary>
        String initAfter() /* default "" */;
        /// <summary>
        ///  this plugin defines the classes which can be used external in JAVA clients. This should contain the
        ///  API objet but not the communication.
        ///  The List consists of classpath! where. Use ! for inner classes.
        /// </summary>
        String external() /* default "" */;
        /// <summary>
        ///  this plugin defines the classes which can be used internal in JAVA clients. This should contain the 
        ///  communication classes not the API objects
        ///  The List consists of classpath! where. Use ! for inner classes.
        /// </summary>
        String @internal() /* default "" */;
        /// <summary>
        ///  this plugin defines the packages which used to collect the emial version hashes.
        /// </summary>
        String packages() /* default "" */;
        /// <summary>
        ///  this plugin derfines the version. This should follow the Versions of the FenneRo.
        /// </summary>
        String version();
        /// <summary>
        /// the description of the plugin
        /// </summary>
        String description() /* default "" */;
        /// <summary>
        ///  the plugin description in german
        /// </summary>
        String description_de() /* default "" */;
        /// <summary>
        ///  this field defines the plugin flags
        ///  <li>CONFIGURATION: if the plugin contains a configuration option panel </li>
        ///  <li>UPDATE: if the plugin contains diagrams also the diagram must be installed </li>
        ///  <li>SERVER: if this plugin is a server plugin </li>
        ///  <li>CLIENT: if this plugin is a client plugin</li>
        /// </summary>
        String flags() /* default "" */;
        /// <summary>
        ///  this field defines the group name of the plugin which is used for grouped up git repos. Use My. as Prefix.
        ///   Else the gruop is set to fennero
        /// </summary>
        String group();
        /// <summary>
        ///  this field defines the relative icon path if the plugin contains a configuration
        /// </summary>
        String icon() /* default "" */;
        /// <summary>
        /// defines the plugin number with which this plugin is supported in restricted plugin environment
        /// </summary>
        String permissions() /* default "" */;
    }
}
