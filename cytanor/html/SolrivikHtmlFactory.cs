/*
 * Maps Swing text elements to the view objects that lay out and paint HTML. The main create method
 * reads the element's tag and its resolved CSS display, float and position values, picks a view
 * class, and presets the view with those three values. Each view class gets its ensureInitialized
 * call before construction, and each view receives its own painter from the painter factory.
 * createListItem builds list markers, either as an image with a text or bullet fallback, or as the
 * text or bullet marker alone. Anti-aliasing, image auto-scaling and the font factory are read
 * only when a view is built, so they must be set before create is called to affect that view.
 */
using System;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views;
using IKVM.Runtime;
using java.awt;
using javax.swing.text;
using BoxView = cytanor.html.views.BoxView;
using Position = cytanor.html.parser.converter.Position;

#nullable disable
namespace cytanor.html
{
  public class SolrivikHtmlFactory : java.lang.Object, ViewFactory
  {
    private PainterFactory factory;
    private SolrivikHtmlFontFactory fontFactory;
    private bool useTextAntiAlias;
    private bool autoScaleImages;

    public virtual void setUseTextAntiAlias(bool useTextAntiAlias) => this.useTextAntiAlias = useTextAntiAlias;

    public SolrivikHtmlFactory(PainterFactory painterFactory, SolrivikHtmlFontFactory fontFactory)
    {
      this.useTextAntiAlias = true;
      // A null painter factory is replaced by DefaultPainterFactory, whose createInstance returns
      // null, so every view then gets a null painter.
      this.factory = painterFactory == null ? new SolrivikHtmlFactory.DefaultPainterFactory(this) : painterFactory;
      this.fontFactory = fontFactory == null ? null : fontFactory;
    }

    public virtual BoxView createControl(Element elem)
    {
      ControlView.ensureInitialized();
      return new ControlView(elem, this.factory.createInstance());
    }

    public virtual BoxView createObject(Element elem)
    {
      ObjectView objectView = new ObjectView(elem);
      // When the object cannot be loaded, the element is laid out as an ordinary block, so it
      // still takes part in layout.
      return !objectView.canLoad() ? this.createBlock(elem) : objectView;
    }

    public virtual BoxView createTable(Element elem)
    {
      TableView.ensureInitialized();
      return new TableView(elem, this.factory.createInstance());
    }

    public virtual BoxView createHRule(Element elem)
    {
      HRuleView.ensureInitialized();
      return new HRuleView(elem, this.factory.createInstance());
    }

    public virtual ImageView createImage(Element elem)
    {
      ImageView.ensureInitialized();
      ImageView instance = new ImageView(elem, this.factory.createInstance());
      // The flag is copied at creation, so later calls to setAutoScaleImages do not change images
      // already built.
      instance.setAutoScaleMode(this.autoScaleImages);
      return instance;
    }

    public virtual BoxView createBlock(Element elem)
    {
      BlockView.ensureInitialized();
      return new BlockView(elem, this.factory.createInstance());
    }

    /// <summary>
    /// Returns null for elements that get no view: SCRIPT, HEAD and anything whose display resolves
    /// to NONE. Form controls are tested before the inline check, so they always become
    /// ControlViews. Inline elements with children become InlineViews and skip factoryPreset.
    /// </summary>
    public virtual View create(Element elem)
    {
      AttributeSet attributes = elem.getAttributes();
      object attribute1 = attributes.getAttribute(StyleConstants.NameAttribute);
      if (attribute1 == HTML.Tag.SCRIPT)
        return null;
      // These defaults are used when no CSS value resolves; they are the display, float and
      // position presets passed to the view.
      sbyte display = 2;
      sbyte num1 = 0;
      sbyte num2 = 0;
      // CONTENT elements return before any style lookup, so their views always get the default
      // presets.
      if (attribute1 == HTML.Tag.CONTENT)
      {
        ContentView contentView;
        // The "CR" attribute selects a breakable variable-space view instead of a plain content
        // view.
        if (elem.getAttributes().isDefined("CR"))
        {
          VariableSpaceView.ensureInitialized();
          contentView = new VariableSpaceView(elem, this.factory.createInstance());
          ((VariableSpaceView) contentView).setBreakable(true);
        }
        else
        {
          ContentView.ensureInitialized();
          contentView = new ContentView(elem, this.factory.createInstance());
        }
        contentView.factoryPreset((byte) num1, (byte) display, (byte) num2);
        return contentView;
      }
      if (StyleResolver.getAttributeValue(elem, AttributeFinder.DISPLAY) is DisplayValue attributeValue1)
        display = (sbyte) attributeValue1.getDisplay();
      if (display == DisplayValue.NONE)
        return null;
      if (StyleResolver.getAttributeValue(elem, AttributeFinder.FLOAT) is FloatValue attributeValue2)
        num1 = (sbyte) attributeValue2.getFloat();
      // FLOAT_ALIGN is read only when no float resolved and the element is an IMG or has table
      // display.
      if (num1 == (sbyte) 0 && (display == DisplayValue.TABLE || attribute1 == (object) HTML.Tag.IMG) && StyleResolver.getAttributeValue(elem, AttributeFinder.FLOAT_ALIGN) is FloatValue attributeValue3)
        num1 = (sbyte) attributeValue3.getFloat();
      if (StyleResolver.getAttributeValue(elem, AttributeFinder.POSITION) is Position attributeValue4)
        num2 = (sbyte) attributeValue4.getPosition();
      if (attribute1 == (object) HTML.Tag.IMG && num1 == (sbyte) 1)
        display = (sbyte) 3;
      // Position and float combinations that CSSRules does not treat as in flow have their display
      // converted before the view class is chosen.
      if (!CSSRules.isInFlow((int) num2, (int) num1))
        display = (sbyte) CSSRules.convertDisplayOnNonFlow((byte) display);
      BoxView boxView;
      if (attribute1 == HTML.Tag.INPUT || attribute1 == HTML.Tag.SELECT || attribute1 == HTML.Tag.OPTION || attribute1 == HTML.Tag.TEXTAREA)
      {
        boxView = this.createControl(elem);
      }
      else
      {
        // An inline element with no children falls through to the tag checks below and, if no
        // other tag matches, becomes a block view.
        if (display == DisplayValue.INLINE && elem.getElementCount() > 0)
          return new InlineView(elem);
        if (attribute1 == HTML.Tag.OBJECT || attribute1 == HTML.Tag.EMBED)
        {
          boxView = this.createObject(elem);
        }
        else
        {
          if (attribute1 == HTML.Tag.FRAME)
          {
            VariableSpaceView.ensureInitialized();
            VariableSpaceView variableSpaceView = new VariableSpaceView(elem, this.factory.createInstance());
            // A frame becomes a fixed variable-space view with width 1.
            variableSpaceView.setFixed(true);
            variableSpaceView.setWidth(1);
            boxView = variableSpaceView;
          }
          else if (attribute1 == HTML.Tag.CONTENT)
          {
            ContentView.ensureInitialized();
            boxView = new ContentView(elem, this.factory.createInstance());
          }
          else if (attribute1 == HTML.Tag.TABLE || display == DisplayValue.TABLE)
            boxView = this.createTable(elem);
          else if (attribute1 == HTML.Tag.HR)
          {
            boxView = this.createHRule(elem);
          }
          else
          {
            if (attribute1 == HTML.Tag.IMG)
            {
              boxView = this.createImage(elem);
            }
            else
            {
              if (attribute1 == HTML.Tag.SCRIPT || attribute1 == HTML.Tag.HEAD)
                return null;
              // Only the top-level html element, the one with no parent, gets the root view with
              // the font factory and anti-alias setting; a nested html element becomes a block.
              if (attribute1 == HTML.Tag.HTML && elem.getParentElement() == null)
              {
                HtmlRootView.ensureInitialized();
                HtmlRootView htmlRootView = new HtmlRootView(elem, this.factory.createInstance(), this.fontFactory);
                htmlRootView.getRenderContext().setTextAntiAlias(this.useTextAntiAlias);
                boxView = htmlRootView;
              }
              else
                boxView = this.createBlock(elem);
            }
          }
        }
      }
      // Float, display and position are handed to the view in that order, matching the
      // content-view preset above.
      boxView.factoryPreset((byte) num1, (byte) display, (byte) num2);
      return boxView;
    }

    /// <summary>
    /// List style types 0 to 2 become bullet views. Every other type becomes an inserted text
    /// marker whose text comes from getListValue for the item's number.
    /// </summary>
    private BoxView createNonImageListItem(BoxView view, int numericValue)
    {
      int listType = ((ListStyleType) AttributeFinder.LIST_STYLE_TYPE.getAttributeValue(view)).getType();
      switch (listType)
      {
        case 0:
        case 1:
        case 2:
          BulletView.ensureInitialized();
          return new BulletView(view.getElement(), listType, this.factory.createInstance());
        default:
          InsertedContentView.ensureInitialized();
          InsertedContentView insertedContentView = new InsertedContentView(view.getElement(), this.factory.createInstance());
          insertedContentView.setNewContent(SolrivikHtmlFactory.getListValue(numericValue, listType));
          insertedContentView.setMarker(true);
          return insertedContentView;
      }
    }

    /// <summary>
    /// Types 15 and 16 give lowercase and uppercase letters, and 5 and 6 give lowercase and
    /// uppercase Roman numerals. Any other type gives the decimal number. Each result ends with a
    /// period; for example, number 4 with type 6 gives "IV.". Roman types fall back to decimal when
    /// the number is not positive.
    /// </summary>
    private static string getListValue(int number, int listType)
    {
      switch (listType)
      {
        case 0:
          return "•";
        case 1:
          return "◦";
        case 2:
          return "▪";
        case 15:
          return SolrivikHtmlFactory.getLatinListValue(number, true);
        case 16:
          return SolrivikHtmlFactory.getLatinListValue(number, false);
        case 5:
          return number > 0 ? string.Concat(SolrivikHtmlFactory.calculateRomanNumerals(number).ToLower(), ".") : string.Concat(number, ".");
        case 6:
          return number > 0 ? string.Concat(SolrivikHtmlFactory.calculateRomanNumerals(number), ".") : string.Concat(number, ".");
        default:
          return string.Concat(number, ".");
      }
    }

    /// <summary>
    /// Builds bijective base-26 letters, where 1 maps to a, 26 to z and 27 to aa. For example, 28
    /// gives 27 % 26 = 1, which is 'b'; then 27 / 26 = 1 loops once to add 'a' in front, giving
    /// "ab.". Numbers below 1 return the decimal form.
    /// </summary>
    private static string getLatinListValue(int number, bool lowerCase)
    {
      int num = lowerCase ? 1 : 0;
      // lowerCase true gives num 1 and starts from 'a' (97); false starts from 'A' (65).
      int index = num == 0 ? 65 : 97;
      string latinListValue = "";
      if (number <= 0)
        return string.Concat(number, ".");
      // Subtracting one before each modulo makes the digits run 0 to 25 with no zero letter, which
      // is what gives the bijective numbering.
      int index1 = number - 1;
      latinListValue = string.Concat((object) (char) (index1 % 26 + index), (object) latinListValue);
      number = index1 / 26;
      while (number > 0)
      {
        int index2 = number - 1;
        latinListValue = string.Concat((object) (char) (index2 % 26 + index), (object) latinListValue);
        number = index2 / 26;
      }
      return string.Concat(latinListValue, ".");
    }

    /// <summary>
    /// Accepts 1 to 4999 and returns "0" outside that range. It walks the thousands, hundreds, tens
    /// and ones digits; for each digit position i, str1[2i] is the one letter, str1[2i+1] the five
    /// letter and str1[2i+2] the ten letter. For example, 1994 gives M, then CM, then XC, then IV:
    /// MCMXCIV.
    /// </summary>
    private static string calculateRomanNumerals(int number)
    {
      string str1 = "IVXLCDM";
      string numerals = "";
      int num1 = 1000;
      if (number < 1 || number > 4999)
        return "0";
      // Values of 4000 and above take one leading M here, leaving a thousands digit of at most 3
      // for the loop; 4500 therefore becomes MMMMD.
      if (number > 3999)
      {
        numerals += str1[6].ToString();
        number -= 1000;
      }
      for (int index1 = 3; index1 >= 0; --index1)
      {
        int num3 = number / num1;
        number %= num1;
        switch (num3)
        {
          case 0:
            break;
          case 4:
            numerals += str1[2 * index1].ToString();
            numerals += str1[2 * index1 + 1].ToString();
            break;
          case 5:
            numerals += str1[2 * index1 + 1].ToString();
            break;
          case 9:
            numerals += str1[2 * index1].ToString();
            numerals += str1[2 * index1 + 2].ToString();
            break;
          // Digits 1 to 3 and 6 to 8 land here. For example, 7 adds the five letter, drops to 2,
          // and then repeats the one letter twice.
          default:
            if (num3 > 5)
            {
              numerals += str1[2 * index1 + 1].ToString();
              num3 -= 5;
            }
            int num10 = 0;
            while (num10 < num3)
            {
              numerals += str1[2 * index1].ToString();
              ++num10;
            }
            break;
        }
        num1 /= 10;
      }
      return numerals;
    }

    /// <summary>
    /// Behaves the same as the two-argument constructor given nulls.
    /// </summary>
    public SolrivikHtmlFactory()
    {
      this.useTextAntiAlias = true;
      this.factory = new SolrivikHtmlFactory.DefaultPainterFactory(this);
      this.fontFactory = null;
    }

    public virtual void setFontFactory(SolrivikHtmlFontFactory fontFactory) => this.fontFactory = fontFactory;

    public virtual void setAutoScaleImages(bool enable) => this.autoScaleImages = enable;

    public virtual VariableSpaceView createSpace(Element elem, bool isBreakChar)
    {
      VariableSpaceView.ensureInitialized();
      return new VariableSpaceView(elem, isBreakChar, this.factory.createInstance());
    }

    /// <summary>
    /// BLOCK and TABLE force those view kinds whatever the tag is. Other values defer to
    /// create(Element), so the cast yields null when that method gives no view.
    /// </summary>
    public virtual BoxView create(Element elem, int displayValue)
    {
      switch (displayValue)
      {
        case DisplayValue.BLOCK:
          return this.createBlock(elem);
        case DisplayValue.TABLE:
          return this.createTable(elem);
        default:
          return (BoxView) this.create(elem);
      }
    }

    public virtual VariableSpaceView createSpace(Element elem, int paintMode)
    {
      VariableSpaceView.ensureInitialized();
      return new VariableSpaceView(elem, paintMode, this.factory.createInstance());
    }

    /// <summary>
    /// A list-style image gives an image marker on the item's own element. The text or bullet
    /// marker is built up front and attached as the image's fallback.
    /// </summary>
    public virtual BoxView createListItem(BoxView view, int numericValue)
    {
      UriValue attributeValue = (UriValue) AttributeFinder.LIST_STYLE_IMAGE.getAttributeValue(view);
      if (attributeValue == null)
        return this.createNonImageListItem(view, numericValue);
      ImageView instance = this.createImage(view.getElement());
      instance.setBase(attributeValue.getBaseURL());
      instance.predictSource(attributeValue.getUrl());
      instance.setMarker(true);
      instance.setListItemFallback(this.createNonImageListItem(view, numericValue));
      return instance;
    }

    internal class DefaultPainterFactory : java.lang.Object, PainterFactory
    {
      internal SolrivikHtmlFactory outer;

      internal DefaultPainterFactory(SolrivikHtmlFactory outer) => this.outer = outer;

      /// <summary>
      /// Returns no painter, so views built with this factory have a null painter.
      /// </summary>
      public virtual ViewPainter createInstance() => null;
    }

    /// <summary>
    /// Builds fonts directly from name, style and size. It ignores the text argument, and
    /// requiresText reports false.
    /// </summary>
    public class DefaultFontFactory : java.lang.Object, SolrivikHtmlFontFactory
    {
      public DefaultFontFactory()
      {
      }

      public virtual Font getFont(string name, int style, int size, string text) => new Font(name, style, size);

      public virtual Font getFont(string name, int style, float size, string text)
      {
        Font font = new Font(name, style, ByteCodeHelper.f2i(size));
        // The font is built at the truncated integer size and derived at the exact size only when
        // the size has a fraction. For example, 12.5 builds at 12 and derives 12.5, while 12.0 is
        // returned unchanged.
        return (double) size != (double) ByteCodeHelper.f2i(size) ? font.deriveFont(size) : font;
      }

      public virtual bool requiresText() => false;
    }
  }
}
