using System;

namespace cytanor.plugin.extensionpoint.abstracts
{
    /// <summary>
    /// This interface must be implemented if an extension contains an icon. The icon pathes
    /// return from this method must following the rules:
    /// <li/> if the plugin is a flatjar plugin the path must be accessible via  getClassLoader().getResource(path)
    /// <li/> if the plugin is a jar plugin you need to add the path to Plugin with @external!path or getClassLoader().getResource(path) must work
    /// </summary>
    [cytanor.annotations.JsonData]
    public interface IconExtension
    {
        String getIconPath();
    }
}
