using System;
using cytanor.lib.search;
using javax.swing;

namespace cytanor.lib.swing.control
{
    /// <summary>
    /// A ControlPanel is a JPanel which implements the <see cref="Control"/> API.
    /// </summary>
    /// <remarks>since v7.1</remarks>
    [Serializable]
    public abstract class ControlPanel : JPanel, Searchable, Control
    {
        // Objects which open this control when a search entry is shown.
        private object[] activateObj = null;
        // Is true if the control is enabled.
        private bool enabled = true;
        // Search Process
        private Searcher searcher;

        protected internal ControlPanel( string name )
        {
            setName( name );
        }

        protected ControlPanel(System.Runtime.Serialization.SerializationInfo serInfo, System.Runtime.Serialization.StreamingContext context) : base(serInfo, context)
        {
        }

        /// <summary>
        /// If the Control has a commit sequence "commit" is called here.
        /// </summary>
        /// <seealso cref="Control.commit"/>
        public virtual void commit()
        {
            //overwrite me
        }

        /// <summary>
        /// If the Control has a cancel sequence "rollback" is called after the
        /// control should be disabled.
        /// </summary>
        /// <seealso cref="Control.rollback"/>
        public virtual void rollback()
        {
            //overwrite me
        }

        /// <seealso cref="Control.help"/>
        public virtual string help()
        {
            return null;
        }

        /// <seealso cref="Control.apply"/>
        public virtual void apply()
        {
        }

        /// <seealso cref="Control.verify"/>
        public virtual Message verify( bool onCommit )
        {
            return null;
        }

        /// <seealso cref="Control.getButtons"/>
        public virtual int getButtons()
        {
            // Returning 7 sets the three lowest bits of the button mask; subclasses override this
            // to offer fewer buttons.
            return 7;
        }

        public virtual javax.swing.Action[] getAdditionalActions()
        {
            // The shared empty array avoids allocating a new one on every call.
            return Control.NO_ACTION;
        }

        /// <seealso cref="Control.requestVerify"/>
        public virtual void requestVerify()
        {
            // The property change event carries this panel as its new value so a listener can tell
            // which control asked to be verified.
            firePropertyChange( "VERIFY", null, this );
        }

        /// <seealso cref="Control.cleanUp"/>
        public virtual void cleanUp()
        {
            //overwrite me
        }

        /// <seealso cref="Control.getIcon"/>
        public virtual Icon getIcon()
        {
            return null;
        }

        /// <summary>
        /// Sets the control 'enabled' or 'disabled'.
        /// </summary>
        /// <param name="enable">if true the buttons (e.g. OK) are enabled</param>
        public void setControlEnabled( bool enable )
        {
            // Only the flag is stored; the panel's own Swing enabled state is left unchanged.
            enabled = enable;
        }

        public virtual bool isControlEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// Implement this method, if you want to do something after the tab select
        /// process.
        /// </summary>
        public virtual void select()
        {
            //overwrite me
        }

        /// <seealso cref="Control.getDescription"/>
        public virtual string getDescription()
        {
            return null;
        }

        public virtual void setActivateObjects( params object[] obj )
        {
            // The array is stored by reference, so a later change by the caller is seen by
            // getSearchEntries.
            activateObj = obj;
        }

        public virtual void setSearcher( Searcher searcher )
        {
            this.searcher = searcher;
        }

        public virtual Searcher getSearcher()
        {
            return searcher;
        }

        public virtual java.util.List getSearchEntries( SearchUtils search )
        {
            java.util.List l_search = search.getSearchEntries( this );
            // Without activate objects the entries are returned with no open step, so showing a
            // search hit does not navigate to this control.
            if( activateObj != null )
            {
                java.util.Iterator it = l_search.iterator();
                while( it.hasNext() )
                {
                    SearchEntry entry = (SearchEntry)it.next();
                    // Each entry gets its own step built from the same array, and its path name is
                    // added so the hit shows where it lives.
                    StepOpenControl control = new StepOpenControl( activateObj );
                    entry.addShowStep( control );
                    entry.addPathName( control.getPathName() );
                }
            }
            return l_search;
        }

        protected internal virtual object[] getActivJateObjects()
        {
            return activateObj;
        }
    }
}
