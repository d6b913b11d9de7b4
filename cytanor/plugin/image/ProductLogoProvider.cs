using System;
using java.awt.image;

namespace cytanor.plugin.image
{
    /// <summary>
    /// This class creates the product logo
    /// </summary>
    public interface ProductLogoProvider
    {
      /// <summary>
      /// Creates a complete product logo with title and icon on the right side
      /// </summary>
      /// <param name="title">Title of the addon. Defaults to Core title, if null</param>
      /// <param name="height">the height of the image</param>
      /// <param name="rightAlign">add space to right</param>
      /// <param name="iconOnly">only icon without title</param>
      BufferedImage provideLogo(String title, int height, bool rightAlign, bool iconOnly);
    }
}
