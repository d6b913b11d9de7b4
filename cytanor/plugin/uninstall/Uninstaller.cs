namespace cytanor.plugin.uninstall
{
    /// <summary>
    /// Uninstalls an application of the server: runs the uninstall tasks of its core plugin and of the plugins in
    /// the plugins folder (ServerPluginManager.uninstall; a full uninstall, which also drops the plugins' data, when
    /// the arguments hold "-full"), then removes the installed files (removeAllFilesFromInstallDir). The picture
    /// and the owner are those of an uninstall dialog, which a server without a display does not show.
    /// </summary>
    public abstract class Uninstaller : java.lang.Object
    {
        private readonly string[] args;
        private readonly string appName;
        private readonly ServerPluginManager manager;

        protected Uninstaller(string[] args, string appName, ServerPluginManager spm)
        {
            this.args = args;
            this.appName = appName;
            this.manager = spm;
        }

        public virtual void uninstall(ServerPlugin corePlugin, java.net.URL extraImage, object owner)
        {
            bool full = java.util.Arrays.asList(args).contains("-full");
            cytanor.logging.LogManager.getConfigLogger().info("Uninstalling " + appName + (full ? " with its data" : ""));
            manager.uninstall(ServerPluginDescription.create(corePlugin, java.lang.Object.instancehelper_getClass(corePlugin).getClassLoader()), full);
            removeAllFilesFromInstallDir();
        }

        protected internal abstract void removeAllFilesFromInstallDir();

        /// <summary>Deletes a file, or a folder with everything in it.</summary>
        protected internal static void removeFileOrDir(java.nio.file.Path path)
        {
            string name = path.toString();
            if (global::System.IO.Directory.Exists(name))
                global::System.IO.Directory.Delete(name, true);
            else if (global::System.IO.File.Exists(name))
                global::System.IO.File.Delete(name);
        }
    }
}
