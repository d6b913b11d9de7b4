using System;

namespace cytanor.plugin.veto
{
  /// <summary>
  /// A class that can veto third party actions in their respective class. If this interface is known for 
  /// a existing class, the class will not be abstract, even if the 'checkForVeto' method is abstract.
  /// </summary>
  public interface VetoPower
  {
    /// <summary>
    /// A method to check if the given powers allows another object to veto on that part of the object that depens on this
    /// power.
    /// <br/>
    /// Code for usage should implements the method in this way:
    /// <code>
    /// public boolean checkForVeto() {
    ///   VetoSemaphore vs = getType().checkForVeto();
    ///   if (vs != null) {
    ///     // vs contains a String field with an information that can be used to display why a veto was created
    ///     String informationText = vs.getText();
    ///   }
    ///   return vs != null; // return true as veto was asked for
    /// }
    /// </code>
    /// 
    /// </summary>
    VetoSemaphore checkForVeto() /*@javax.annotation.Nullable*/;

    /// <summary>
    /// gets the veto type
    /// </summary>
    VetoType getType() /*@javax.annotation.Nonnull*/;

  }
}
