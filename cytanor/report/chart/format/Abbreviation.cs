/*
 * Represents a fixed set of four scale abbreviations, each a divisor paired with a symbol, that
 * shrink large numbers for display, such as 2,500,000 shown as 2.5 with an M. The static
 * constructor builds the shared instances, which read-only properties expose and allAbbreviations
 * lists for lookup by symbol. FixedNumberFormat calls FormatValue to divide and format a value.
 * WriteProperties and getAbbreviation carry an abbreviation into and out of chart XML by its
 * symbol. The serialization members swap a deserialized copy for the matching shared instance.
 */
using System.Runtime.Serialization;
using java.lang;
using java.text;
using org.w3c.dom;

namespace cytanor.report.chart.format
{
    using Element = org.w3c.dom.Element;

[System.Serializable]
public class Abbreviation : java.lang.Object, java.io.Serializable.__Interface, ISerializable, IObjectReference {
        
    internal static Abbreviation NoneInstance;

    public static Abbreviation ABBREVIATION_NONE
    {
        get { return NoneInstance; }
    }

    internal static Abbreviation ThousandsInstance;

    public static Abbreviation ABBREVIATION_THOUSANDS
    {
        get { return ThousandsInstance; }
    }

    internal static Abbreviation MillionsInstance;

    public static Abbreviation ABBREVIATION_MILLIONS
    {
        get { return MillionsInstance; }
    }

    internal static Abbreviation BillionsInstance;

    public static Abbreviation ABBREVIATION_BILLIONS
    {
        get { return BillionsInstance; }
    }

    /// <summary>
    /// Lookup table that getAbbreviation searches in order; it holds the four shared instances.
    /// </summary>
    private static Abbreviation[] allAbbreviations;

    private double divisor;

    private string symbol;

    /// <summary>
    /// Chooses whether FormatValue writes the symbol before or after the number; the private
    /// constructor does not set it, so it stays false and the symbol is a suffix.
    /// </summary>
    private bool symbolIsPrefix;

    public virtual double getDivisor()
    {
        return divisor;
    }

    public virtual string getSymbol()
    {
        return symbol;
    }

    /// <summary>
    /// Two abbreviations are equal when both divisor and symbol match; the reference check first
    /// lets a shared instance match itself at once.
    /// </summary>
    public override bool equals(object @object)
    {
        if (@object == this)
            return true;
        if (@object is Abbreviation)
        {
            var abbreviation = (Abbreviation) @object;
            if (getDivisor() != abbreviation.getDivisor())
                return false;
            if (!getSymbol().Equals(abbreviation.getSymbol()))
                return false;
            return true;
        }

        return false;
    }

    public override int hashCode()
    {
        return new StringBuilder().append(symbol).append(divisor).append(symbolIsPrefix).toString().GetHashCode();
    }

    internal virtual string FormatValue(double d, NumberFormat nf)
    {
        // Scales the value, then formats it with the caller's format and attaches the symbol; for
        // example 2500000 with the millions instance becomes 2.5, which a two-decimal format
        // renders as 2.50 and the suffix turns into 2.50M.
        var num = d / divisor;
        if (symbolIsPrefix)
            return new StringBuilder().append(symbol).append(nf.format(num)).toString();
        return new StringBuilder().append(nf.format(num)).append(symbol).toString();
    }

    internal virtual void WriteProperties(StringBuilder sb, int i)
    {
        // The none abbreviation writes no element, so on read the absence falls back to none
        // through getAbbreviation.
        if (equals(Abbreviation.ABBREVIATION_NONE))
            return;
        ChartXmlWriter.WriteValueElement(sb, i, "Abbreviation", getSymbol());
    }

    public static Abbreviation getAbbreviation(Element element)
    {
        Abbreviation abbreviation;
        
        // Defaults to none, which is also the result for a blank value attribute or a symbol that
        // matches no instance; the comparison is case-sensitive.
        abbreviation = Abbreviation.ABBREVIATION_NONE;
        var attribute = element.getAttribute("value");
        if (attribute.Length > 0)
        {
            for (var i = 0; i < Abbreviation.allAbbreviations.Length; i++)
                if (Abbreviation.allAbbreviations[i].getSymbol().Equals(attribute))
                {
                  abbreviation = Abbreviation.allAbbreviations[i];
                  break;
                }
        }
        return abbreviation;
    }

    private Abbreviation(double divisor, string symbol)
    {
      if (symbol == null)
        throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("symbol");
      this.divisor = divisor;
      this.symbol = symbol;
    }

    static Abbreviation()
    {
      Abbreviation.NoneInstance = new Abbreviation(1.0, "");
      Abbreviation.ThousandsInstance = new Abbreviation(1000.0, "K");
      Abbreviation.MillionsInstance = new Abbreviation(1000000.0, "M");
      Abbreviation.BillionsInstance = new Abbreviation(1000000000.0, "B");
      // The order here is the order in which getAbbreviation searches.
      Abbreviation.allAbbreviations = new Abbreviation[4]
      {
        Abbreviation.NoneInstance, 
        Abbreviation.ThousandsInstance, 
        Abbreviation.MillionsInstance, 
        Abbreviation.BillionsInstance
      };
    }

    private object readResolve()
    {
      Abbreviation abbreviation = null;
      // Maps a deserialized copy to the shared instance with the same divisor and symbol, so
      // reference comparisons against the static instances keep working after deserialization.
      if (this.equals(Abbreviation.BillionsInstance))
        abbreviation = Abbreviation.BillionsInstance;
      else if (this.equals(Abbreviation.MillionsInstance))
        abbreviation = Abbreviation.MillionsInstance;
      else if (this.equals(Abbreviation.NoneInstance))
        abbreviation = Abbreviation.NoneInstance;
      else if (this.equals(Abbreviation.ThousandsInstance))
        abbreviation = Abbreviation.ThousandsInstance;
      return abbreviation;
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      this.GetObjectData(info, context);
    }

    [System.Security.SecurityCritical]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

    protected Abbreviation(
      SerializationInfo info,
      StreamingContext context)
    {
      ikvm.@internal.Serialization.readObject(this, info);
    }

    [System.Security.SecurityCritical]
    object IObjectReference.GetRealObject(StreamingContext streamingContext)
    {
      Abbreviation abbreviation = this;
      // Subclasses are returned as deserialized; only objects of exactly this type are swapped for
      // a shared instance.
      if (abbreviation.GetType() != typeof (Abbreviation))
        return this;
      return this.readResolve();
    }
  }
}
