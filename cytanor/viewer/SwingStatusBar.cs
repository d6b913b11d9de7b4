/*
 * Swing status bar made of a message area, four progress item panels and an optional memory bar,
 * laid out in one row. The constructor creates the labels and change support, then InitComponents
 * builds the row and subscribes the progress panels to the viewer's progress pool. The status and
 * info texts feed a single label through UpdateMessage. unregister detaches the panels and empties
 * the change support, and AttachListeners subscribes and registers the panels again.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace cytanor.viewer {
    [Implements(new String[] {"cytanor.viewer.StatusBar"})]
    [SourceFile("SourceFile")]
	[Serializable()]
    public class SwingStatusBar : javax.swing.JPanel, StatusBar, ViewerComponent {
        private javax.swing.JLabel iconLabel;
        private javax.swing.JLabel messageLabel;
        private javax.swing.JPanel messagePanel;
        private String statusMessage;
        private String infoMessage;
        private bool statusIsError;
        // Uses this bar as the event source. addStateChangeListener and removeStateChangeListener
        // manage it, and unregister empties it.
        protected internal global::java.beans.PropertyChangeSupport changeSupport;
        // The labels and panel are created before InitComponents, which adds them to the layout;
        // if they were created later, null children would be added.
        [LineNumberTable(new byte[] {159, 126, 98, 233, 29, 140, 145, 236, 76, 237, 84, 106 
        })]
        public SwingStatusBar(ReportView view) 
        {
            iconLabel = new javax.swing.JLabel();
            messageLabel = new javax.swing.JLabel("");
            messagePanel = new javax.swing.JPanel();
            changeSupport = new global::java.beans.PropertyChangeSupport(this);
            InitComponents(view);
        }

        
        // Reverses unregister for the four progress panels. Listeners that unregister removed from
        // changeSupport are not restored and must be added again through addStateChangeListener.
        [LineNumberTable(new byte[] {159, 98, 66, 114, 114, 114, 146, 108, 108, 108, 
        110 })]
        internal  virtual void AttachListeners()
        {
            progressPool.addStateChangeListener(printProgress);
            progressPool.addStateChangeListener(saveProgress);
            progressPool.addStateChangeListener(searchProgress);
            progressPool.addStateChangeListener(pageProgress);
            saveProgress.Register();
            pageProgress.Register();
            printProgress.Register();
            searchProgress.Register();
        }

        [LineNumberTable(new byte[] {159, 90, 98, 104, 105
        })]
        public  virtual void clearInfoMessage()
        {
            infoMessage = null;
            UpdateMessage();
        }

        [LineNumberTable(new byte[] {159, 88, 130, 104, 105
        })]
        public  virtual void clearStatusMessage()
        {
            statusMessage = null;
            UpdateMessage();
        }

        // The listener array is a snapshot, so removing entries inside the loop does not disturb
        // the iteration.
        [LineNumberTable(new byte[] {159, 104, 130, 114, 114, 114, 178, 108, 108, 108, 
        140, 109, 104, 47, 199
        })]
        internal  virtual void unregister()
        {
            progressPool.removeStateChangeListener(printProgress);
            progressPool.removeStateChangeListener(saveProgress);
            progressPool.removeStateChangeListener(searchProgress);
            progressPool.removeStateChangeListener(pageProgress);
            saveProgress.unregister();
            pageProgress.unregister();
            printProgress.unregister();
            searchProgress.unregister();
            global::java.beans.PropertyChangeListener[] array = changeSupport.getPropertyChangeListeners();
            for (int i = 0; i < array.Length; i++)
            {
                global::java.beans.PropertyChangeListener l = array[i];
                changeSupport.removePropertyChangeListener(l);
            }
        }

        // An info message always wins. A status message shows only when no info is set, in red
        // when flagged as an error, and otherwise the text is emptied. Example: status "Failed"
        // with the error flag and info "Saving" shows "Saving" in black; clearing the info then
        // shows "Failed" in red.
        [LineNumberTable(new byte[] {159, 78, 130, 113, 105, 147, 145, 116, 105, 113, 
        148, 147
        })]
        private  void UpdateMessage()
        {
            if (infoMessage == null && statusMessage != null)
            {
                if (statusIsError)
                {
                    messageLabel.setForeground(global::java.awt.Color.RED);
                }
                else
                {
                    messageLabel.setForeground(global::java.awt.Color.BLACK);
                }
                messageLabel.setText(statusMessage);
            }
            else
            {
                if (infoMessage != null)
                {
                    messageLabel.setForeground(global::java.awt.Color.BLACK);
                    messageLabel.setText(infoMessage);
                }
                else
                {
                    // The foreground colour is left as it was, which has no visible effect on
                    // empty text.
                    messageLabel.setText("");
                }
            }
        }

        
        // The memory bar is created hidden. The final SetSearchPanelVisible call compares the
        // request against its visibility, so it inserts the bar when the viewer's group tree is
        // toggled on.
        [LineNumberTable(new byte[] {159, 123, 66, 125, 125, 125, 125, 108, 141, 110, 
        108, 141, 113, 120, 152, 112, 114, 127, 20, 159, 20, 141, 110, 110, 
        110, 110, 142, 146, 114, 114, 114, 114, 121
        })]
        private  void InitComponents(ReportView rv)
        {
            printProgress = new ProgressItemPanel(rv, 1, ViewerUtils.getImageIcon("print.gif"));
            saveProgress = new ProgressItemPanel(rv, 2, ViewerUtils.getImageIcon("save.gif"));
            pageProgress = new ProgressItemPanel(rv, 0, ViewerUtils.getImageIcon("page.gif"));
            searchProgress = new ProgressItemPanel(rv, 3, ViewerUtils.getImageIcon("search.gif"));
            memoryBar = new cytanor.viewer.widgets.MemoryBar();
            memoryBar.setVisible(false);
            // Axis 0 is BoxLayout.X_AXIS, so the children sit in one row in the order they are
            // added below.
            this.setLayout(new global::javax.swing.BoxLayout(this, 0));
            global::javax.swing.ImageIcon icon = ViewerUtils.getImageIcon("cc_doc_16.gif");
            iconLabel.setIcon(icon);
            messagePanel.setLayout(new global::java.awt.GridBagLayout());
            // Pinning the minimum and preferred sizes keeps the message area at 200 by 25 pixels
            // whatever the text length.
            messagePanel.setMinimumSize(new java.awt.Dimension(200, 25));
            messagePanel.setPreferredSize(new java.awt.Dimension(200, 25));
            this.setBounds(0, 0, 300, 25);
            messagePanel.setBorder(global::javax.swing.BorderFactory.createBevelBorder(1));
            // The icon keeps its own size in column 0, anchored east. The message label in column
            // 1 takes all spare weight and fills both ways.
            messagePanel.add(iconLabel, 
                new global::java.awt.GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 13, 0, 
                                                        new global::java.awt.Insets(2, 1, 2, 1), 0, 0));
            messagePanel.add(messageLabel, 
                new global::java.awt.GridBagConstraints(1, 0, 1, 1, 1.0, 1.0, 13, 1, 
                                                        new global::java.awt.Insets(2, 5, 2, 5), 0, 0));
            saveProgress.SetTextMode(0);
            this.add(messagePanel);
            this.add(printProgress);
            this.add(saveProgress);
            this.add(searchProgress);
            this.add(pageProgress);
            // unregister and AttachListeners later use this same pool reference.
            progressPool = rv.getReportViewer().getProgressPool();
            progressPool.addStateChangeListener(printProgress);
            progressPool.addStateChangeListener(saveProgress);
            progressPool.addStateChangeListener(searchProgress);
            progressPool.addStateChangeListener(pageProgress);
            // rv must be a SwingReportView here, or the cast throws.
            SetSearchPanelVisible(((SwingReportView)rv).GetSwingViewer().IsGroupTreeToggled());
        }

        
        // Because BoxLayout orders children by insertion, the children are removed and re-added to
        // put the memory bar second, after the message panel. The rebuild happens only when the
        // request differs from the bar's current visibility; repeating the same value only
        // revalidates.
        [LineNumberTable(new byte[] {159, 112, 65, 67, 113, 103, 110, 110, 110, 110, 
        110, 110, 111, 113, 103, 110, 110, 110, 110, 110, 141, 103, 105
        })]
        internal  virtual void SetSearchPanelVisible(bool b)
        {
            int num = b ? 1 : 0;
            if (!memoryBar.isVisible() && num != 0)
            {
                removeAll();
                add(messagePanel);
                add(memoryBar);
                add(printProgress);
                add(saveProgress);
                add(searchProgress);
                add(pageProgress);
                memoryBar.setVisible(true);
            }
            else if (memoryBar.isVisible() && num == 0)
            {
                removeAll();
                add(messagePanel);
                add(printProgress);
                add(saveProgress);
                add(searchProgress);
                add(pageProgress);
                memoryBar.setVisible(false);
            }
            // Makes the container redo the row layout after its children change.
            invalidate();
            revalidate();
        }

        
        [LineNumberTable(147)]
        public  virtual global::java.awt.Component getComponent()
        {
            return this;
        }

        
        [LineNumberTable(new byte[] {159, 94, 66, 143
        })]
        public  virtual void addStateChangeListener(global::java.beans.PropertyChangeListener l)
        {
            changeSupport.addPropertyChangeListener(l);
        }

        
        [LineNumberTable(new byte[] {159, 92, 98, 111
        })]
        public  virtual void removeStateChangeListener(global::java.beans.PropertyChangeListener l)
        {
            changeSupport.removePropertyChangeListener(l);
        }

        
        [LineNumberTable(227)]
        public  virtual String getInfoMessage()
        {
            return infoMessage;
        }

        
        [LineNumberTable(235)]
        public  virtual String getStatusMessage()
        {
            return statusMessage;
        }

        
        [LineNumberTable(new byte[] {159, 82, 162, 104, 105
        })]
        public  virtual void setInfoMessage(String message)
        {
            infoMessage = message;
            UpdateMessage();
        }

        
        // The error flag is replaced together with the text, so a later non-error status turns the
        // label black again.
        [LineNumberTable(new byte[] {159, 79, 65, 67, 104, 104, 105
        })]
        public  virtual void setStatusMessage(String message, bool isError)
        {
            int num = isError ? 1 : 0;
            statusMessage = message;
            statusIsError = num != 0;
            UpdateMessage();
        }

        
        [LineNumberTable(new byte[] {159, 72, 130, 111
        })]
        public  virtual void setStatusIcon(global::javax.swing.Icon icon)
        {
            iconLabel.setIcon(icon);
        }

        
        [HideFromJava]
        static SwingStatusBar()
        {
            global::javax.swing.JPanel.__clinit__();
        }

        void StatusBar.setVisible(bool visible)
        {
            base.setVisible(visible);
        }

        bool StatusBar.isVisible()
        {
            return base.isVisible();
        }

        [HideFromJava]
        protected SwingStatusBar(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // Each progress panel gets its own number and icon in InitComponents and is subscribed to
        // progressPool there.
        private ProgressItemPanel printProgress; 
        private ProgressItemPanel saveProgress;
        private ProgressItemPanel pageProgress;
        private ProgressItemPanel searchProgress;

        // Its visibility also records whether it is currently in the row, which
        // SetSearchPanelVisible relies on.
        private cytanor.viewer.widgets.MemoryBar memoryBar;

        private ProgressPool progressPool;


    }
}
