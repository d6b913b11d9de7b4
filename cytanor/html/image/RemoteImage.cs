/*
 * Holds an image that may arrive from a URL as one or more frames, tracks its load status, and
 * passes updates to registered AnimationObserver objects. Loading code reports progress through
 * imageUpdate, and frames arrive through setContent or addContent. When an observer wants
 * animation and more than one frame exists, checkAnimator starts a background Animator thread that
 * cycles the frames. State is guarded by two monitors, the observers set and the instance itself;
 * methods that need both take observers first, then this, and the Animator never holds both at
 * once.
 */
using System.Threading;

namespace cytanor.html.image
{
    /// <summary>
    /// Observers added once loading has ended and no animation is needed get one immediate callback
    /// instead of being registered.
    /// </summary>
    public class RemoteImage : java.lang.Object
    {
        /// <summary>
        /// Status moves from NEW to LOADING on the first imageUpdate, then to FINISHED or INVALID;
        /// toString maps these values to "pending", "loading", "loaded" and "error".
        /// </summary>
        public const int STATUS_NEW = 0;

        public const int STATUS_LOADING = 1;

        public const int STATUS_FINISHED = 2;

        public const int STATUS_INVALID = 3;

        /// <summary>
        /// A frame delay equal to this makes the Animator sleep until it is interrupted.
        /// </summary>
        public const int DELAY_INFINITE = -1;

        /// <summary>
        /// Frames in display order; index 0 is the content returned by getContent and sets width
        /// and height.
        /// </summary>
        private java.util.List images;

        private java.net.URL location;

        /// <summary>
        /// Only stored and returned by getConnectionTimeout.
        /// </summary>
        private int timeout;

        /// <summary>
        /// Taken from the first frame only, so later frames of a different size do not change it.
        /// </summary>
        private int height;

        private int width;

        /// <summary>
        /// Also used as the outer lock whenever both monitors are needed.
        /// </summary>
        private java.util.Set observers;

        private int status;

        /// <summary>
        /// Null when no animation thread is running; the Animator clears it when it exits.
        /// </summary>
        private java.lang.Thread animator;

        public virtual int getWidth()
        {
            return width;
        }

        public virtual int getHeight()
        {
            return height;
        }

        /// <summary>
        /// Returns the first frame, or null when no frames are held.
        /// </summary>
        public virtual java.awt.Image getContent()
        {
            lock (this)
            {
                if (images.size() > 0)
                {
                    return ((ImageStepInfo)images.get(0)).content;
                }
                return null;
            }
        }

        public virtual int getStatus()
        {
            return status;
        }

        public virtual java.net.URL getLocation()
        {
            return location;
        }

        /// <summary>
        /// Releases the observers lock before checkAnimator, which takes the observers lock again
        /// and then this.
        /// </summary>
        public virtual void removeObserver(AnimationObserver observer)
        {
            if (observer == null)
            {
                return;
            }
            java.util.Set obj;
            Monitor.Enter((object)(obj = observers));
            try
            {
                observers.remove(observer);
            }
            finally
            {
                Monitor.Exit(obj);
            }
            checkAnimator();
        }

        /// <summary>
        /// Forwards a load progress report to every registered observer, moving status from NEW to
        /// LOADING first.
        /// </summary>
        public virtual void imageUpdate(int infoflags, int x, int y, int width, int height)
        {
            java.util.Set obj;
            Monitor.Enter((object)(obj = observers));
            try
            {
                if (status == 0)
                {
                    status = 1;
                }
                java.util.Iterator iterator = observers.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    AnimationObserver animationObserver = (AnimationObserver)iterator.next();
                    // getContent locks this while observers is held, the same order checkAnimator
                    // uses.
                    animationObserver.imageUpdate(getContent(), infoflags, x, y, width, height);
                }
                // Flag 32 marks loading as FINISHED; flag 64 or 128 marks it INVALID. In both
                // cases observers are dropped, so after infoflags 64 the status is 3 and no
                // further callbacks reach them.
                if ((infoflags & 32) > 0 || (infoflags & 64) > 0 || (infoflags & 128) > 0)
                {
                    status = (((infoflags & 32) > 0) ? 2 : 3);
                    observers.clear();
                }
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }

        /// <summary>
        /// Replaces all frames with a single still frame of infinite delay; a null content leaves
        /// no frames and leaves status and size unchanged.
        /// </summary>
        public virtual void setContent(java.awt.Image content)
        {
            RemoteImage remoteImage;
            Monitor.Enter((object)(remoteImage = this));
            try
            {
                images.clear();
                if (content != null)
                {
                    images.add(new ImageStepInfo(content, -1, null));
                    width = content.getWidth(null);
                    height = content.getHeight(null);
                    status = 2;
                }
            }
            finally
            {
                Monitor.Exit(remoteImage);
            }
        }

        public virtual int getConnectionTimeout()
        {
            return timeout;
        }

        /// <summary>
        /// Appends one animation frame; delay is in tens of milliseconds, and bounds gives the
        /// region the frame covers, or null for the whole image.
        /// </summary>
        public virtual void addContent(java.awt.Image content, int delay, java.awt.Rectangle bounds)
        {
            RemoteImage remoteImage;
            Monitor.Enter((object)(remoteImage = this));
            try
            {
                images.add(new ImageStepInfo(content, delay, bounds));
                // Only the first frame defines width and height.
                if (images.size() == 1)
                {
                    width = content.getWidth(null);
                    height = content.getHeight(null);
                }
                status = 2;
            }
            finally
            {
                Monitor.Exit(remoteImage);
            }
            // Called after the instance lock is released, so a second frame can start the
            // Animator.
            checkAnimator();
        }

        /// <summary>
        /// Registers an observer, unless loading has already ended and it can be answered at once.
        /// </summary>
        public virtual void addObserver(AnimationObserver observer)
        {
            if (observer == null)
            {
                return;
            }
            lock (observers)
            {
                lock (this)
                {
                    // With status FINISHED or INVALID and either at most one frame or an observer
                    // that does not animate, the observer gets a single callback and is not
                    // stored.
                    if (status > 1 && (images.size() <= 1 || !observer.doAnimate()))
                    {
                        // Example: status 2 gives flag 32, status 3 gives flag 64.
                        int infoflags = (status == 2) ? 32 : 64;
                        observer.imageUpdate(getContent(), infoflags, 0, 0, width, height);
                        return;
                    }
                }
                if (!observers.contains(observer))
                {
                    observers.add(observer);
                }
                checkAnimator();
            }
        }

        /// <summary>
        /// Starts with no frames and status NEW; frames and status arrive later through
        /// imageUpdate, setContent or addContent.
        /// </summary>
        public RemoteImage(java.net.URL location, int timeout)
        {

            images = new java.util.ArrayList(1);
            this.timeout = -4242;
            height = 0;
            width = 0;
            observers = new java.util.HashSet();
            status = 0;
            this.location = location;
            this.timeout = timeout;
        }

        /// <summary>
        /// Starts, stops or replaces the animation thread depending on how many observers want
        /// animation and how many frames exist.
        /// </summary>
        private void checkAnimator()
        {
            lock (observers)
            {
                lock (this)
                {
                    // Counts only observers whose doAnimate returns true.
                    if (countAnimatedObserver() > 0)
                    {
                        if (images.size() <= 1)
                        {
                            // With a single frame and no thread running, every observer gets that
                            // frame with flag 16.
                            if (images.size() == 1)
                            {
                                ImageStepInfo imageStepInfo = (ImageStepInfo)images.get(0);
                                if (animator == null)
                                {
                                    java.util.Iterator iterator = observers.iterator();
                                    while (iterator.hasNext())
                                    {
                                        AnimationObserver animationObserver = (AnimationObserver)iterator.next();
                                        animationObserver.imageUpdate(imageStepInfo.content, 16, 0, 0, width, height);
                                    }
                                }
                            }
                            else if (animator != null)
                            {
                                // No frames remain, so a running thread is stopped.
                                animator.interrupt();
                            }
                        }
                        else if (animator == null)
                        {
                            // Started only once; later calls see a non-null animator and do
                            // nothing.
                            animator = new java.lang.Thread(new Animator(this));
                            try
                            {
                                // A SecurityException from setName is ignored; the thread still
                                // starts.
                                animator.setName("Image Animator");
                            }
                            catch (java.lang.SecurityException)
                            {
                            }
                            animator.start();
                        }
                    }
                    else
                    {
                        // Without animating observers the thread is interrupted, and with exactly
                        // one frame every observer receives it with flag 32, while staying
                        // registered.
                        if (animator != null)
                        {
                            animator.interrupt();
                        }
                        if (observers.size() > 0 && images.size() == 1)
                        {
                            ImageStepInfo imageStepInfo = (ImageStepInfo)images.get(0);
                            java.util.Iterator iterator = observers.iterator();
                            while (iterator.hasNext())
                            {
                                AnimationObserver animationObserver = (AnimationObserver)iterator.next();
                                animationObserver.imageUpdate(imageStepInfo.content, 32, 0, 0, width, height);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locks observers, which its callers already hold, so the re-entrant monitor lets it run
        /// inside checkAnimator.
        /// </summary>
        private int countAnimatedObserver()
        {
            int num = 0;
            java.util.Set obj;
            Monitor.Enter((object)(obj = observers));
            try
            {
                java.util.Iterator iterator = observers.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    AnimationObserver animationObserver = (AnimationObserver)iterator.next();
                    if (animationObserver.doAnimate())
                    {
                        num++;
                    }
                }
            }
            finally
            {
                Monitor.Exit(obj);
            }
            return num;
        }

        /// <summary>
        /// Wraps an image that is already available. Status becomes FINISHED even when content is
        /// null, leaving no frames and a size of 0 by 0.
        /// </summary>
        public RemoteImage(java.awt.Image content)
        {


            images = new java.util.ArrayList(1);
            timeout = -4242;
            height = 0;
            width = 0;
            observers = new java.util.HashSet();
            status = 0;
            if (content != null)
            {
                images.add(new ImageStepInfo(content, -1, null));
            }
            status = 2;
        }

        /// <summary>
        /// Example: status 1 with location L gives "RemoteImage(loading): L".
        /// </summary>
        public override string toString()
        {
            string text;
            switch (status)
            {
                case 0:
                    text = "pending";
                    break;
                case 1:
                    text = "loading";
                    break;
                case 2:
                    text = "loaded";
                    break;
                default:
                    text = "error";
                    break;
            }
            return new java.lang.StringBuilder().append("RemoteImage(").append(text).append("): ").append(location).toString();
        }

        /// <summary>
        /// One animation frame: its image, its delay in tens of milliseconds, and the region it
        /// covers.
        /// </summary>
        internal class ImageStepInfo : java.lang.Object
        {
            internal java.awt.Image content;

            internal int delay;

            internal java.awt.Rectangle bounds;

            public ImageStepInfo(java.awt.Image content, int delay, java.awt.Rectangle bounds)
            {

                this.content = content;
                this.delay = delay;
                this.bounds = bounds;
            }
        }

        /// <summary>
        /// Runnable run on the animator thread; it cycles the owner's frames and pushes each to the
        /// observers.
        /// </summary>
        internal class Animator : java.lang.Object, java.lang.Runnable
        {
            private RemoteImage owner;

            internal Animator(RemoteImage ri)
            {
                owner = ri;
            }

            /// <summary>
            /// Each pass takes the frame under the owner lock, notifies under the observers lock,
            /// then sleeps with neither lock held so other methods can proceed.
            /// </summary>
            public virtual void run()
            {
                int num = 0;
                while (true)
                {
                    ImageStepInfo imageStepInfo;
                    lock (owner)
                    {
                        int num2 = owner.images.size();
                        if (num2 == 0)
                        {
                            owner.animator = null;
                            return;
                        }
                        // Wraps to the first frame; the bound is read again each pass because
                        // frames may be added while running.
                        if (num >= num2)
                        {
                            num = 0;
                        }
                        imageStepInfo = (ImageStepInfo)owner.images.get(num);
                        num++;
                    }
                    // All registered observers get each frame, including those whose doAnimate is
                    // false.
                    lock (owner.observers)
                    {
                        if (owner.observers.size() == 0)
                        {
                            owner.animator = null;
                            return;
                        }
                        java.util.Iterator iterator = owner.observers.iterator();
                        while (iterator.hasNext())
                        {
                            AnimationObserver animationObserver = (AnimationObserver)iterator.next();
                            // Without bounds the frame is reported at 0,0 with the owner's width
                            // and height.
                            if (imageStepInfo.bounds == null)
                            {
                                animationObserver.imageUpdate(imageStepInfo.content, 16, 0, 0, owner.width, owner.height);
                            }
                            else
                            {
                                animationObserver.imageUpdate(imageStepInfo.content, 16, imageStepInfo.bounds.x, imageStepInfo.bounds.y, imageStepInfo.bounds.width, imageStepInfo.bounds.height);
                            }
                        }
                    }
                    try
                    {
                        // Example: a delay of 5 sleeps 50 ms; DELAY_INFINITE sleeps until
                        // interrupted.
                        java.lang.Thread.sleep((imageStepInfo.delay == DELAY_INFINITE) ? long.MaxValue : (long)(imageStepInfo.delay * 10));
                    }
                    catch (java.lang.InterruptedException)
                    {
                        // An interrupt from checkAnimator ends the thread and clears the field, so
                        // a later call can start a new one.
                        owner.animator = null;
                        return;
                    }
                }
            }
        }
    }
}
