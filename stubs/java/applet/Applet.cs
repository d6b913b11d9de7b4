// Stand-in for java.applet: Applet is a Panel whose context comes from its stub; none is attached here, so Java's headless constructor refuses it.
namespace java.applet
{
    public partial class Applet : java.awt.Panel
    {
        private AppletStub stub;
        public Applet() { java.awt.GraphicsEnvironment.checkHeadless(); }
        public void setStub(AppletStub stub) => this.stub = stub;
        public virtual bool isActive() => stub != null && stub.isActive();
        /// <summary>
        /// Without a stub these return null here, where Java's Applet throws NullPointerException.
        /// </summary>
        public virtual java.net.URL getDocumentBase() => stub?.getDocumentBase();
        public virtual java.net.URL getCodeBase() => stub?.getCodeBase();
        public virtual string getParameter(string name) => stub?.getParameter(name);
        public virtual AppletContext getAppletContext() => stub?.getAppletContext();
        public virtual void showStatus(string msg) => getAppletContext()?.showStatus(msg);
        public virtual string getAppletInfo() => null;
        public virtual string[][] getParameterInfo() => null;
        public virtual void init() { }
        public virtual void start() { }
        public virtual void stop() { }
        public virtual void destroy() { }
    }

    public partial interface AppletStub
    {
        bool isActive();
        java.net.URL getDocumentBase();
        java.net.URL getCodeBase();
        string getParameter(string name);
        AppletContext getAppletContext();
        void appletResize(int width, int height);
    }

    public partial interface AppletContext
    {
        Applet getApplet(string name);
        void showDocument(java.net.URL url);
        void showDocument(java.net.URL url, string target);
        void showStatus(string status);
    }
}
