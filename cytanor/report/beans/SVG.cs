/*
 * A component that renders an SVG file from a URL or file path. It resolves the svgSalamander
 * classes SVGUniverse and SVGDiagram by name on every paint and calls them only through
 * reflection. If those classes cannot be found, paint draws a message and a red cross instead. A
 * source that fails the ReportLoaderHelper check also gets a red cross. Otherwise the diagram is
 * loaded, optionally scaled to the component, clipped and rendered. The constructor's defaults
 * are: scale to the component, keep the aspect ratio, antialias.
 */
namespace cytanor.report.beans
{
    [global::System.Serializable]
    public class SVG : global::java.awt.Component
    {
        /// <summary>
        /// Created on the first GetCallerId call and then shared by every instance for all
        /// reflective calls.
        /// </summary>
        private static global::ikvm.@internal.CallerID callerId;

        private bool originalSize;

        private bool keepRatio;

        private string pathOrUrl;

        private bool drawAntialiased;

        public override void paint(global::java.awt.Graphics g)
        {
            // Assumes the supplied Graphics is a Graphics2D, since scaling and rendering hints
            // need it.
            global::java.awt.Graphics2D graphics2D = (global::java.awt.Graphics2D)(object)g;
            global::java.lang.Class universeClass;
            global::java.lang.Class diagramClass;
            try
            {
                universeClass = global::cytanor.classloader.LoaderUtils.classForName("com.kitfox.svg.SVGUniverse", this);
                diagramClass = global::cytanor.classloader.LoaderUtils.classForName("com.kitfox.svg.SVGDiagram", this);
            }
            catch (global::java.lang.ClassNotFoundException)
            {
                graphics2D.setColor(global::java.awt.Color.BLACK);
                string message = "svgSalamander-tiny.jar not found.";
                // Centres the text assuming about 6 pixels per character. The message has 33
                // characters, so in a 300-pixel-wide component it starts at (300-198)/2 = 51.
                g.drawString(message, (getWidth() - global::java.lang.String.instancehelper_length(message) * 6) / 2, 20);
                graphics2D.setColor(global::java.awt.Color.RED);
                graphics2D.drawLine(getX(), getY(), getX() + getWidth(), getY() + getHeight());
                graphics2D.drawLine(getX(), getY() + getHeight(), getX() + getWidth(), getY());
                return;
            }
            // Painting needs a non-empty source, a positive width and a resolvable URL. getUrl is
            // evaluated again for each use below.
            if (pathOrUrl != null && getWidth() > 0 && !global::java.lang.String.instancehelper_equals(pathOrUrl, "") && getUrl() != null)
            {
                try
                {
                    // The return value is ignored; only whether the call throws matters. Any Java
                    // exception marks the source as unusable and draws a red cross.
                    global::cytanor.report.util.ReportLoaderHelper.IsReportFile(getUrl());
                }
                catch (global::System.Exception ex) when (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null)
                {
                    graphics2D.setColor(global::java.awt.Color.RED);
                    graphics2D.drawLine(getX(), getY(), getX() + getWidth(), getY() + getHeight());
                    graphics2D.drawLine(getX(), getY() + getHeight(), getX() + getWidth(), getY());
                    return;
                }
                if (drawAntialiased)
                {
                    // The antialiasing hint is left set on the graphics object after painting.
                    graphics2D.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
                }
                try
                {
                    // loadSVG(URL) returns the URI under which the universe stores the diagram,
                    // and getDiagram(URI) retrieves it. Each paint uses a new universe, so the
                    // file is reloaded every time.
                    object universe = universeClass.newInstance(GetCallerId());
                    object uri = universeClass.getMethod("loadSVG", new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<global::java.net.URL>.Value }, GetCallerId()).invoke(universe, new object[] { getUrl() }, GetCallerId());
                    object diagram = universeClass.getMethod("getDiagram", new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<global::java.net.URI>.Value }, GetCallerId()).invoke(universe, new object[] { uri }, GetCallerId());
                    diagramClass.getMethod("setIgnoringClipHeuristic", new global::java.lang.Class[] { global::java.lang.Boolean.TYPE }, GetCallerId()).invoke(diagram, new object[] { global::java.lang.Boolean.TRUE }, GetCallerId());
                    double width = ((global::java.lang.Number)diagramClass.getMethod("getWidth", new global::java.lang.Class[0], GetCallerId()).invoke(diagram, new object[0], GetCallerId())).doubleValue();
                    double height = ((global::java.lang.Number)diagramClass.getMethod("getHeight", new global::java.lang.Class[0], GetCallerId()).invoke(diagram, new object[0], GetCallerId())).doubleValue();
                    if (!originalSize)
                    {
                        if (keepRatio)
                        {
                            // Uses the smaller of the two axis factors so the whole diagram fits.
                            // With a 200x100 component and a 100x100 diagram, 2 >= 1, so both axes
                            // are scaled by 1. With 100x200, 1 >= 2 is false, so both are scaled
                            // by 1 taken from the width.
                            if (getWidth() / width >= getHeight() / height)
                            {
                                graphics2D.scale(getHeight() / height, getHeight() / height);
                            }
                            else
                            {
                                graphics2D.scale(getWidth() / width, getWidth() / width);
                            }
                        }
                        else
                        {
                            // Without keepRatio, each axis is stretched independently to fill the
                            // component.
                            graphics2D.scale(getWidth() / width, getHeight() / height);
                        }
                    }
                    // The clip is given in diagram units, after any scaling. A 100x50 diagram
                    // scaled by 2 is clipped to 200x100 device pixels. d2i truncates fractional
                    // sizes.
                    graphics2D.setClip(0, 0, global::IKVM.Runtime.ByteCodeHelper.d2i(width), global::IKVM.Runtime.ByteCodeHelper.d2i(height));
                    diagramClass.getMethod("render", new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<global::java.awt.Graphics2D>.Value }, GetCallerId()).invoke(diagram, new object[] { graphics2D }, GetCallerId());
                }
                catch (global::java.lang.reflect.InvocationTargetException ex)
                {
                    // A RuntimeException thrown inside an SVG method is rethrown without its
                    // wrapper. Any other wrapped cause, and any other exception, is dropped and
                    // nothing further is drawn.
                    if (ex.getTargetException() is global::java.lang.RuntimeException)
                    {
                        throw (global::java.lang.RuntimeException)(object)ex.getTargetException();
                    }
                }
                catch (global::System.Exception)
                {
                }
            }
        }

        public virtual string getPathOrUrlToSVG()
        {
            return pathOrUrl;
        }

        public virtual void setPathOrUrlToSVG(string pathOrUrl)
        {
            // An empty string is stored as null, which paint treats as "no source".
            if (global::java.lang.String.instancehelper_equals("", pathOrUrl))
            {
                this.pathOrUrl = default;
            }
            else
            {
                this.pathOrUrl = pathOrUrl;
            }
        }

        public virtual bool getDrawAntialiased()
        {
            return drawAntialiased;
        }

        public virtual void setDrawAntialiased(bool drawAntialiased)
        {
            this.drawAntialiased = drawAntialiased;
        }

        public virtual bool getOriginalSize()
        {
            return originalSize;
        }

        public virtual void setOriginalSize(bool originalSize)
        {
            this.originalSize = originalSize;
        }

        public virtual bool getKeepRatio()
        {
            return keepRatio;
        }

        public virtual void setKeepRatio(bool keepRatio)
        {
            this.keepRatio = keepRatio;
        }

        private global::java.net.URL getUrl()
        {
            // Tries the text as a URL first, then as a file path turned into a file: URL. The
            // method returns null if neither works.
            global::java.net.URL result = default;
            try
            {
                result = new global::java.net.URL(pathOrUrl);
            }
            catch (global::java.net.MalformedURLException)
            {
            }
            if (result == null)
            {
                try
                {
                    result = new global::java.io.File(pathOrUrl).toURI().toURL();
                }
                catch (global::java.net.MalformedURLException)
                {
                }
            }
            return result;
        }

        internal static global::ikvm.@internal.CallerID GetCallerId()
        {
            // Creates the shared CallerIdentity lazily and returns the same instance afterwards.
            if (callerId == null)
            {
                callerId = new CallerIdentity();
            }
            return callerId;
        }

        public SVG()
        {
            // Defaults: scale to the component, keep the aspect ratio and antialias.
            originalSize = false;
            keepRatio = true;
            drawAntialiased = true;
        }

        /// <summary>
        /// Serialization constructor that leaves the field restoration to the base component.
        /// </summary>
        protected SVG(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Empty subclass used only to obtain a CallerID instance for the reflective calls.
        /// </summary>
        private sealed class CallerIdentity : global::ikvm.@internal.CallerID
        {
            internal CallerIdentity()
            {
            }
        }
    }
}
