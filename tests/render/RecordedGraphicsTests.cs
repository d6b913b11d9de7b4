using cytanor.graphics.buffered;
using Xunit;

namespace tests.render
{
    // The graphics that records an element's drawing (charts and the like) and plays it back onto the page.
    public class RecordedGraphicsTests
    {
        [Fact]
        public void ClipWithNullClearsTheClip()
        {
            var recorded = new BufferedGraphics2D();
            recorded.clipRect(0, 0, 10, 10);
            recorded.clip(null);
            Assert.Null(recorded.getClip());
            recorded.setColor(java.awt.Color.BLACK);
            recorded.fillRect(20, 20, 10, 10);

            var image = new java.awt.image.BufferedImage(40, 40, java.awt.image.BufferedImage.TYPE_INT_ARGB);
            var target = image.createGraphics();
            recorded.drawTo(target);
            target.dispose();
            Assert.Equal(unchecked((int)0xFF000000), image.getRGB(25, 25));
        }
    }
}
