/*
 * Maps each control view to the Form of its nearest enclosing form element, creating a Form for
 * the first control and dropping it once its last control is removed. Both maps are created lazily
 * and reset to null when no forms remain, so addControl recreates them on the next call.
 */
#nullable disable
namespace cytanor.html.views.form;

using IKVM.Attributes;
using java.lang;
using java.util;
using javax.swing.text;
using System.Runtime.CompilerServices;
using BoxView = cytanor.html.views.BoxView;


public class FormRegistry : Object
{
  /// <summary>
  /// Form element to its Form. A null key collects the controls that have no enclosing form
  /// element.
  /// </summary>
  [Signature("Ljava/util/HashMap<Ljavax/swing/text/Element;Lcom/solrivik/html/views/form/Form;>;")]
  private HashMap forms;
  /// <summary>
  /// Filled and emptied alongside forms; only this class writes it.
  /// </summary>
  [Signature("Ljava/util/HashMap<Lcom/solrivik/html/views/BoxView;Lcom/solrivik/html/views/form/Form;>;")]
  private HashMap viewToForm;

  [LineNumberTable(19)]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public FormRegistry()
  {
  }

  /// <summary>
  /// Views without an element are ignored. Each view joins the Form found for its element, so two
  /// inputs inside the same form element share one Form.
  /// </summary>
  [LineNumberTable(new byte[] {159, 135, 162, 100, 130, 105, 194, 105, 141, 105, 204, 110, 115, 100, 104, 207, 104, 111})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void addControl(ControlView view)
  {
    if (view == null || view.getElement() == null)
      return;
    if (this.forms == null)
      this.forms = new HashMap(2);
    if (this.viewToForm == null)
      this.viewToForm = new HashMap();
    Element key = this.getFormForControl(view.getElement());
    Form form = (Form) this.forms.@get(key);
    if (form == null)
    {
      form = new Form(key);
      this.forms.put(key, form);
    }
    form.addControl(view);
    this.viewToForm.put(view, form);
  }

  /// <summary>
  /// Ignores null views, drops the form once it is empty and clears both maps when no forms remain.
  /// </summary>
  [LineNumberTable(new byte[] {159, 126, 66, 100, 130, 105, 142, 105, 130, 110, 115, 100, 104, 105, 142, 110, 169})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void removeControl(ControlView view)
  {
    if (view == null)
      return;
    if (this.viewToForm != null)
      this.viewToForm.remove(view);
    if (this.forms == null)
      return;
    Element key = this.getFormForControl(view.getElement());
    Form form = (Form) this.forms.@get(key);
    if (form == null)
      return;
    form.removeControl(view);
    if (form.isEmpty())
      this.forms.remove(key);
    if (this.forms.size() != 0)
      return;
    this.clear();
  }

  [LineNumberTable(new byte[] {159, 117, 130, 104, 104})]
  public virtual void clear()
  {
    this.forms = null;
    this.viewToForm = null;
  }

  /// <summary>
  /// Walks parent elements until one whose name attribute is the FORM tag, compared by identity.
  /// Returns null when no ancestor is a form.
  /// </summary>
  [LineNumberTable(new byte[] {159, 119, 66, 123, 139})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private Element getFormForControl(Element control)
  {
    while (control != null && control.getAttributes().getAttribute((object) StyleConstants.NameAttribute) != (object) cytanor.html.css.HTML.Tag.FORM)
      control = control.getParentElement();
    return control;
  }
}
