/*
 * Builds an ImageView for a picture by registering it in the image cache, putting the returned
 * source into an <img>, and laying it out with HtmlLayoutTests' Parse, Layout and Find. That view
 * feeds the border and image tabs of the properties dialog. The editor's mouse handling is checked
 * on an empty pane. A RemoteImage's animation is watched through Frames, whose semaphore gains one
 * permit for each imageUpdate call.
 */
using cytanor.html;
using cytanor.html.css;
using cytanor.html.edit;
using cytanor.html.edit.image;
using cytanor.html.image;
using cytanor.html.parser.converter;
using cytanor.html.views;
using java.awt.image;
using javax.swing.text;
using Xunit;

namespace tests.html
{
    // An <img> as the HTML editor edits it: the image editor's mouse handler and the tabs of its
    // properties dialog, and the image's animation.
    public class ImageEditTests
    {
        // Lays out an <img> of the given picture (held in the image cache) and returns its view.
        private static ImageView ImageViewOf(BufferedImage picture, string style)
        {
            // The string returned here is used as the img src, so the view loads this picture from
            // the cache.
            string src = ImageCache.getStaticInstance().registerImage(picture);
            SolrivikHtmlDocument doc = HtmlLayoutTests.Parse("<p><img src=\"" + src + "\" style=\"" + style + "\"></p>");
            return HtmlLayoutTests.Find<ImageView>(HtmlLayoutTests.Layout(doc, 400));
        }

        [Fact]
        public void BorderTabAppliedUnchangedKeepsTheImagesBorderWidthAndStyle()
        {
            ImageView view = ImageViewOf(new BufferedImage(20, 10, BufferedImage.TYPE_INT_RGB), "border: 3px dashed red");
            var panel = new PanelBoxModel(view);
            // Builds the tab before its attributes are read; nothing is changed in between, so the
            // attributes are what the tab would apply untouched.
            panel.getComponent();
            AttributeSet attributes = panel.getAttributes();
            // The shorthand border set all sides; the bottom width and style stand for them.
            Assert.Equal(3f, ((LengthUnit)attributes.getAttribute(CSS.Attribute.BORDER_BOTTOM_WIDTH)).getValue());
            Assert.Equal(BorderStyleValue.DASHED, ((BorderStyleValue)attributes.getAttribute(CSS.Attribute.BORDER_BOTTOM_STYLE)).getStyle());
        }

        [Fact]
        public void ImageTabPreviewShowsTheWholeImageInsideTheCanvas()
        {
            // 400 by 200: red left half, blue right half.
            var picture = new BufferedImage(400, 200, BufferedImage.TYPE_INT_RGB);
            java.awt.Graphics g = picture.getGraphics();
            g.setColor(java.awt.Color.RED);
            g.fillRect(0, 0, 200, 200);
            g.setColor(java.awt.Color.BLUE);
            g.fillRect(200, 0, 200, 200);
            var tab = (javax.swing.JPanel)new PanelImageProps(ImageViewOf(picture, "")).getComponent();
            // The preview is the icon of the tab's third component, a label.
            var icon = (javax.swing.ImageIcon)((javax.swing.JLabel)tab.getComponent(2)).getIcon();
            var preview = (BufferedImage)icon.getImage();
            // Fitted to 100 by 50 in the middle of the 100 by 100 canvas: both halves show, above it stays empty.
            Assert.Equal(unchecked((int)0xffff0000), preview.getRGB(2, 50));
            Assert.Equal(unchecked((int)0xff0000ff), preview.getRGB(97, 50));
            Assert.Equal(0, preview.getRGB(50, 10) >> 24);
        }

        [Fact]
        public void PressWithNoImageSelectedLeavesTheEditorIdle()
        {
            var pane = new javax.swing.JEditorPane();
            var editor = new ImageEditor();
            editor.setEditor(pane);
            // A press at (10,10) on a pane with no document content selects no image, so no menu
            // entries are offered.
            editor.mousePressed(new java.awt.@event.MouseEvent(pane, java.awt.@event.MouseEvent.MOUSE_PRESSED, 0, 0, 10, 10, 1, false));
            Assert.Null(editor.getMenuEntries());
        }

        private sealed class Frames : java.lang.Object, AnimationObserver
        {
            /// <summary>
            /// Starts with no permits; each frame shown releases one, so Wait succeeds once per
            /// frame update.
            /// </summary>
            internal readonly System.Threading.SemaphoreSlim Shown = new System.Threading.SemaphoreSlim(0);
            public bool doAnimate() => true;
            public bool imageUpdate(java.awt.Image img, int flags, int x, int y, int width, int height)
            {
                Shown.Release();
                return true;
            }
        }

        // A frame with the infinite delay stays up until the animation is stopped; it can start again.
        [Fact]
        public void AnimationWithAnInfiniteDelayFrameStartsAgainAfterItStops()
        {
            var image = new RemoteImage(new java.net.URL("http://localhost/anim.gif"), 0);
            image.addContent(new BufferedImage(2, 2, BufferedImage.TYPE_INT_RGB), RemoteImage.DELAY_INFINITE, null);
            image.addContent(new BufferedImage(2, 2, BufferedImage.TYPE_INT_RGB), 1, null);
            var frames = new Frames();
            try
            {
                image.addObserver(frames);
                // The first frame must arrive within five seconds of adding the observer.
                Assert.True(frames.Shown.Wait(5000));
                bool again = false;
                // Up to 50 removals and re-adds, each waiting 100ms, about five seconds in all,
                // for a frame after the animation restarts.
                for (int i = 0; i < 50 && !again; i++)
                {
                    image.removeObserver(frames);
                    image.addObserver(frames);
                    again = frames.Shown.Wait(100);
                }
                Assert.True(again);
            }
            finally
            {
                // Removed in the finally block so the image stops notifying this observer whatever
                // the outcome.
                image.removeObserver(frames);
            }
        }
    }
}
