/*
 * Links an image to a Swing text element. It holds either an image given up front or a URL from
 * which the image is fetched through ImageCache on demand. setURL writes the location into the
 * element's SRC attribute, so the element must be set, by the constructor or setRefElement, before
 * it is called. removeChachedImage drops the held image so the next getImageData can fetch it
 * again by URL.
 */
using System;
using cytanor.html.css;
using cytanor.html.image;
using cytanor.html.parser.converter;
using System.Runtime.CompilerServices;
using j = global::java;

#pragma warning disable 109

namespace cytanor.html.utils {
    public class DocumentImage : j.lang.Object, EmbeddedImage {
        
        #region Constructors
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentImage(j.awt.Image image, javax.swing.text.Element elementToUpdate) {
            // A null image leaves the icon unset, so getImageData later tries the cache by URL.
            if (image != null) {
                this.image = new javax.swing.ImageIcon(image);
            }
            this.elementToUpdate = elementToUpdate;
        }
        #endregion
        
        #region Instance Fields
        
        private javax.swing.ImageIcon image;

        private string url;
        
        private javax.swing.text.Element elementToUpdate;
        #endregion
        
        #region Methods
        
        public virtual void setRefElement(javax.swing.text.Element imageElement) => elementToUpdate = imageElement;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setURL(string location) {
            url = location;
            // The element's document must be a SolrivikHtmlDocument, or this cast throws.
            SolrivikHtmlDocument solrivikHtmlDocument = (SolrivikHtmlDocument) elementToUpdate.getDocument();
            if (location != null) {
                solrivikHtmlDocument.addAttribute(elementToUpdate.getAttributes(), HTML.Attribute.SRC, new UrlValue(location));
            } else {
                // A null location stores a null SRC value instead of a UrlValue.
                solrivikHtmlDocument.addAttribute(elementToUpdate.getAttributes(), HTML.Attribute.SRC, null);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual javax.swing.ImageIcon getImageData() {
            // Loads only while no image is held and the URL is a cache reference. A cache miss or
            // empty content leaves the result null.
            if (image == null && ImageCache.isCacheReference(url)) {
                ImageCache staticInstance = ImageCache.getStaticInstance();
                RemoteImage remoteImage = staticInstance.getImage(url, (j.net.URL) null, false, (AnimationObserver) null);
                if (remoteImage != null && remoteImage.getContent() != null) {
                    image = new javax.swing.ImageIcon(remoteImage.getContent());
                }
            }
            return image;
        }
        
        public virtual string getUrl() => url;
        
        public virtual void removeChachedImage() {
            // Without a URL the image could not be fetched again, so it is kept.
            if (url != null) {
                image = null;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString() => new j.lang.StringBuilder().append("Image(").append(image == null ? "remote" : "local").append("): Location=").append(url).append(" @ element=").append(elementToUpdate).toString();
        #endregion
    }
}
