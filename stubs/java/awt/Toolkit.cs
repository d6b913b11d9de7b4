// Stand-in for java.awt.Toolkit: a headless toolkit; images are decoded for real, anything needing a screen reports HeadlessException.
namespace java.awt
{
    public abstract partial class Toolkit : java.lang.Object
    {
        private static Toolkit toolkit;
        private readonly java.beans.PropertyChangeSupport desktopProps;
        protected Toolkit() { desktopProps = new java.beans.PropertyChangeSupport(this); }
        public static Toolkit getDefaultToolkit() { lock (typeof(Toolkit)) return toolkit ??= new Headless(); }

        public virtual Dimension getScreenSize() => throw new HeadlessException();
        public virtual int getScreenResolution() => throw new HeadlessException();
        public virtual Insets getScreenInsets(GraphicsConfiguration gc) => throw new HeadlessException();
        public virtual image.ColorModel getColorModel() => throw new HeadlessException();
        // The platform's menu shortcut modifier: Command (Meta) on macOS, Ctrl elsewhere.
        public virtual int getMenuShortcutKeyMask() => global::System.OperatingSystem.IsMacOS() ? @event.InputEvent.META_MASK : @event.InputEvent.CTRL_MASK;
        public virtual int getMenuShortcutKeyMaskEx() => global::System.OperatingSystem.IsMacOS() ? @event.InputEvent.META_DOWN_MASK : @event.InputEvent.CTRL_DOWN_MASK;
        public virtual datatransfer.Clipboard getSystemClipboard() => throw new HeadlessException();
        public virtual datatransfer.Clipboard getSystemSelection() => throw new HeadlessException();
        public virtual Cursor createCustomCursor(Image cursor, Point hotSpot, string name) => throw new HeadlessException();
        public virtual Dimension getBestCursorSize(int preferredWidth, int preferredHeight) => throw new HeadlessException();
        public virtual bool isModalityTypeSupported(Dialog.ModalityType modalityType) => false;
        public virtual bool isModalExclusionTypeSupported(object modalExclusionType) => false;
        public virtual bool isFrameStateSupported(int state) => throw new HeadlessException();
        public virtual void beep() { }
        public virtual void sync() { }
        public virtual string[] getFontList() => new[] { Font.DIALOG, Font.SANS_SERIF, Font.SERIF, Font.MONOSPACED, Font.DIALOG_INPUT };
        public virtual FontMetrics getFontMetrics(Font font) => FontMetrics.forFont(font);
        public EventQueue getSystemEventQueue() => EventQueue.Instance;
        public virtual java.util.Map mapInputMethodHighlight(object highlight) => throw new HeadlessException();

        /// <summary>
        /// No image cache: each call decodes again, whereas java.awt.Toolkit.getImage returns the
        /// same image for the same name or URL.
        /// </summary>
        public virtual Image getImage(string filename) => createImage(filename);
        public virtual Image createImage(string filename)
        {
            byte[] data = null;
            try { data = global::System.IO.File.ReadAllBytes(filename); } catch (global::System.Exception) { }
            return FromBytes(data);
        }
        public virtual Image getImage(java.net.URL url) => createImage(url);
        public virtual Image createImage(java.net.URL url)
        {
            byte[] data = null;
            try { data = image.ImageCodec.ReadUrl(url); } catch (global::System.Exception) { }
            return FromBytes(data);
        }
        public virtual Image createImage(byte[] imagedata) => createImage(imagedata, 0, imagedata.Length);
        public virtual Image createImage(byte[] imagedata, int imageoffset, int imagelength)
        {
            var d = new byte[imagelength]; global::System.Array.Copy(imagedata, imageoffset, d, 0, imagelength);
            return FromBytes(d);
        }
        private static Image FromBytes(byte[] data)
        {
            image.BufferedImage img = null;
            if (data != null) try { img = image.ImageCodec.Decode(data); } catch (global::System.Exception) { }
            return new ToolkitImage(img, img == null);
        }
        public virtual Image createImage(image.ImageProducer producer) => new ToolkitImage(producer);
        /// <summary>
        /// prepareImage and checkImage report an image as already complete or failed and ignore the
        /// observer; java.awt.Toolkit loads asynchronously and reports progress through it.
        /// </summary>
        public virtual bool prepareImage(Image image, int width, int height, image.ImageObserver observer) => !(image is ToolkitImage t) || !t.Failed;
        public virtual int checkImage(Image image, int width, int height, image.ImageObserver observer)
            => image is ToolkitImage t && t.Failed ? global::java.awt.image.ImageObserver.__Fields.ERROR | global::java.awt.image.ImageObserver.__Fields.ABORT
             : global::java.awt.image.ImageObserver.__Fields.WIDTH | global::java.awt.image.ImageObserver.__Fields.HEIGHT | global::java.awt.image.ImageObserver.__Fields.ALLBITS;

        public void addPropertyChangeListener(string name, java.beans.PropertyChangeListener pcl) => desktopProps.addPropertyChangeListener(name, pcl);
        public void removePropertyChangeListener(string name, java.beans.PropertyChangeListener pcl) => desktopProps.removePropertyChangeListener(name, pcl);
        public java.beans.PropertyChangeListener[] getPropertyChangeListeners() => desktopProps.getPropertyChangeListeners();
        public java.beans.PropertyChangeListener[] getPropertyChangeListeners(string name) => desktopProps.getPropertyChangeListeners(name);
        public object getDesktopProperty(string propertyName) => null;
        /// <summary>
        /// Always the default; java.awt.Toolkit first looks the key up in its AWT properties.
        /// </summary>
        public static string getProperty(string key, string defaultValue) => defaultValue;

        private sealed class Headless : Toolkit { }
    }
}
