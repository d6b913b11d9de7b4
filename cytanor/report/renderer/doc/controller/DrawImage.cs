/*
 * Records one image draw and replays it later on a graphics surface. When a key is given, the
 * constructor shares image bytes through the per-session HashMap from
 * DocumentController.sessionMaps, keyed by that key. It also shares decoded Image objects through
 * a static WeakValueMap keyed by the byte array, so repeated images can reuse one copy. Accept
 * hands every stored value to the surface's RenderImage. Any bytes the surface returns are written
 * back into the same session map under the key.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class DrawImage : cytanor.report.renderer.doc.controller.PartCommandBase
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 131, 66, 105, 103, 124, 100, 102, 100, 152, 103, 114, 
            100, 134, 206, 119, 104, 104, 105, 105, 105, 105, 105})]
        public DrawImage(global::java.awt.Image image, byte[] data, string key, global::java.awt.Rectangle bounds, global::java.awt.Rectangle clipBounds, cytanor.report.renderer.doc.BoxStyle style, string url, string linkTarget) : base()
        {
            if (key != null)
            {
                byte[] cachedData = (byte[])(object)((global::java.util.HashMap)cytanor.report.renderer.doc.controller.DocumentController.sessionMaps.@get()).@get(key);
                if (cachedData != null)
                {
                    // A stored entry for the key wins over the bytes passed in. For example, a
                    // second DrawImage with key "k" and new bytes gets the array stored by the
                    // first one, and a caller may pass null data and still receive the stored
                    // bytes.
                    data = cachedData;
                }
                else
                {
                    // Only non-null data is stored, so the map never gets a null entry for a key.
                    if (data != null)
                    {
                        ((global::java.util.HashMap)cytanor.report.renderer.doc.controller.DocumentController.sessionMaps.@get()).put(key, data);
                    }
                }

                // Java arrays compare by identity, so this lookup only hits for the same array
                // instance. Replacing data with the shared array from the session map above makes
                // such hits possible for repeated keys.
                if (data != null && image != null)
                {
                    global::java.awt.Image cachedImage = (global::java.awt.Image)(object)cytanor.report.renderer.doc.controller.DrawImage.imageCache.@get(data);
                    if (cachedImage != null)
                    {
                        image = cachedImage;
                    }
                    else
                    {
                        // The first Image seen for a given byte array becomes the shared one.
                        // Later instances with that array take the cached Image instead of their
                        // own.
                        cytanor.report.renderer.doc.controller.DrawImage.imageCache.put(data, image);
                    }
                }
            }

            // The wrapper is created when at least one of image and data is present. If both are
            // null, the field is null and the surface receives null.
            this.image = !(image == null && data == null) ? new cytanor.cache.image.SerializableImage(image, data)
                                                         : null;
            this.imageData = data;
            this.imageKey = key;
            this.bounds = bounds;
            this.clipBounds = clipBounds;
            this.style = style;
            this.url = url;
            this.linkTarget = linkTarget;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 123, 66, 104, 159, 21, 108, 157})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Accept(cytanor.report.renderer.doc.IGraphicsSurface surface)
        {
            byte[] data = this.imageData;
            // The seventh RenderImage argument is always null here. The other values are the ones
            // stored (and possibly shared) by the constructor.
            byte[] storedData = surface.RenderImage(this.image, data, this.imageKey, this.bounds, this.clipBounds, this.style, null, this.url, this.linkTarget);
            // Bytes returned by the surface replace the session entry, so DrawImage objects built
            // later with the same key start from those bytes.
            if (storedData != null && this.imageKey != null)
            {
                ((global::java.util.HashMap)cytanor.report.renderer.doc.controller.DocumentController.sessionMaps.@get()).put(this.imageKey, storedData);
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(89)]
        public override string toString()
        {
            // Only the bounds are printed, for example "DrawImage[" followed by the Rectangle's
            // own text and "]".
            return new global::java.lang.StringBuilder().append("DrawImage[").append(bounds).append("]").toString();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized()
        {
        }
        
        [global::IKVM.Attributes.LineNumberTable(22)]
        static DrawImage()
        {
            // Created once when the type initializes. It is shared by every DrawImage in every
            // session, unlike the per-session key map.
            cytanor.report.renderer.doc.controller.DrawImage.imageCache = new cytanor.shared.utils.WeakValueMap(new global::java.util.HashMap());
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected DrawImage(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Lcom/solrivik/shared/utils/WeakValueMap<[BLjava/awt/Image;>;")]
        private static cytanor.shared.utils.WeakValueMap imageCache;
        
        /// <summary>
        /// May be the shared array from the session map rather than the array the caller passed.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private byte[] imageData;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::java.awt.Image image;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::java.awt.Rectangle bounds;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::java.awt.Rectangle clipBounds;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string imageKey;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private cytanor.report.renderer.doc.BoxStyle style;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string url;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string linkTarget;
    }
}
