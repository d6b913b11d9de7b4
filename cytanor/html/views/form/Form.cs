/*
 * Collects the control views that belong to one HTML form element and turns a submit into a page
 * load in the enclosing JEditorPane. Controls arrive through addControl and leave through
 * removeControl, which keep the radio-button groups and the default submit control up to date. A
 * button click reaches actionPerformed and an Enter typed into a non-text-area control reaches
 * keyTyped. Both find the view and the editor for the source component and call submitForm.
 * submitForm gathers the successful controls in document order and encodes them with createData,
 * then either stores the data for POST or appends it as a query to the action address.
 */
#nullable disable
namespace cytanor.html.views.form;

using cytanor.html.css;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.net;
using java.util;
using javax.swing;
using javax.swing.text;
using System.Runtime.CompilerServices;
using BoxView = cytanor.html.views.BoxView;


[Implements(new string[] {"java.awt.event.ActionListener", "java.awt.event.KeyListener"})]
public class Form : Object, ActionListener, EventListener, KeyListener
{
  // True only when the form's method attribute equals "post", ignoring case; otherwise the data
  // goes into the query string.
  private bool methodPOST;
  // Value of the action attribute, or null when there is none. submitForm treats null and "_self"
  // alike and reads a UrlValue through getUrl.
  private object target;
  // Views keyed by their element, so adding a second view for the same element replaces the first.
  [Signature("Ljava/util/HashMap<Ljavax/swing/text/Element;Lcom/solrivik/html/views/BoxView;>;")]
  private HashMap controls = new HashMap(3);
  // Created for the first named radio button. It maps a lower-cased name attribute to the group
  // that keeps one of its buttons selected.
  [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljavax/swing/ButtonGroup;>;")]
  private HashMap radios;
  [Modifiers(Modifiers.Private | Modifiers.Final)]
  private Element formElement;
  // The submit (non-reset) control that starts earliest in the document, used as the activator
  // when Enter is typed; null when there is none.
  private ControlView defaultSubmit;
  // Same key that submitForm writes as a literal.
  private const string POST_DATA_PROPERTY = "javax.swing.JEditorPane.postdata";
  // The comparator keeps no state, so one instance serves every form.
  [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
  private static Form.ViewSorter VIEW_SORTER = new Form.ViewSorter();

  // Only radio buttons with a name attribute are grouped, and names are lower-cased, so "Color"
  // and "color" share one group. The first button of a new group is selected, so the group starts
  // with a choice. A later button with the checked attribute is selected afterwards, and the
  // ButtonGroup then clears that default. For example, radios a, b (checked) and c under one name
  // end with b selected.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 101, 162, 105, 130, 115, 194, 156, 105, 172, 115, 100, 167, 109, 175, 109, 115, 143})]
  private void addRadioButton(JComponent comp, Element model)
  {
    if (!(comp is JRadioButton) || !model.getAttributes().isDefined(HTML.Attribute.NAME))
      return;
    string key = String.instancehelper_toLowerCase(Object.instancehelper_toString(model.getAttributes().getAttribute(HTML.Attribute.NAME)));
    if (this.radios == null)
      this.radios = new HashMap();
    ButtonGroup member = (ButtonGroup) this.radios.@get(key);
    if (member == null)
    {
      member = new ButtonGroup();
      ((JRadioButton) comp).setSelected(true);
      this.radios.put(key, member);
    }
    member.add((AbstractButton) comp);
    if (!model.getAttributes().isDefined(HTML.Attribute.CHECKED))
      return;
    ((JRadioButton) comp).setSelected(true);
  }

  // Rescans every control from scratch, so the result does not depend on the map's order. The
  // submit, non-reset control with the smallest start offset wins: buttons at offsets 120 and 40
  // leave the one at 40.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 107, 66, 104, 127, 10, 127, 4, 124, 173, 102})]
  private void updateDefaultControl()
  {
    this.defaultSubmit = null;
    object obj = this.controls.values().iterator();
    while (((Iterator) obj).hasNext())
    {
      BoxView boxView = (BoxView) ((Iterator) obj).next();
      if (boxView is ControlView && ((ControlView) boxView).isSubmit() && !((ControlView) boxView).isReset() && (this.defaultSubmit == null || boxView.getStartOffset() < this.defaultSubmit.getStartOffset()))
        this.defaultSubmit = (ControlView) boxView;
    }
  }

  // Linear search by identity of the Swing component; returns null for a null component or one
  // whose view is not registered in this form.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 41, 98, 100, 131, 127, 7, 108, 104, 106, 163, 99})]
  private ControlView getViewForControl(JComponent comp)
  {
    if (comp == null)
      return null;
    object obj = this.controls.values().iterator();
    while (((Iterator) obj).hasNext())
    {
      BoxView boxView = (BoxView) ((Iterator) obj).next();
      if (boxView != null && boxView is ControlView)
      {
        ControlView viewForControl = (ControlView) boxView;
        if (viewForControl.getControl() == comp)
          return viewForControl;
      }
    }
    return null;
  }

  // Looks for the nearest JEditorPane ancestor, first from the activator view's container and
  // then, if that finds none, from the source component itself. Returns null when neither path
  // reaches an editor.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 70, 66, 103, 131, 100, 104, 108, 138, 100, 168, 100, 99, 108, 138, 100, 168})]
  private JEditorPane getEditor(ControlView activator, JComponent source)
  {
    if (activator == null && source == null)
      return null;
    if (activator != null)
    {
      Container container = activator.getContainer();
      while (container != null && !(container is JEditorPane))
        container = container.getParent();
      if (container != null)
        return (JEditorPane) container;
    }
    if (source != null)
    {
      Container container = source;
      while (container != null && !(container is JEditorPane))
        container = container.getParent();
      if (container != null)
        return (JEditorPane) container;
    }
    return null;
  }

  [LineNumberTable(396)]
  private void resetForm(ControlView activator)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 87, 162, 100, 105, 159, 16, 194, 103, 103, 103, 119, 115, 172, 127, 4, 106, 106, 106, 106, 117, 106, 106, 170, 102, 107, 109, 115, 196, 127, 10, 127, 1, 139, 110, 159, 16, 255, 9, 69, 127, 4, 253, 69, 227, 60, 99, 105, 168})]
  private void submitForm(ControlView activator, JEditorPane editor)
  {
    // Without an editor there is no page to load, so the submission is only logged.
    if (editor == null)
    {
      if (Logger.doesLog(1))
        Logger.error("Could no submit " + (object) this.formElement + " because no parent editor could be found");
    }
    else
    {
      ArrayList arrayList1 = new ArrayList();
      ArrayList arrayList2 = new ArrayList();
      // Names already taken; only the first successful control of each name, in document order,
      // contributes a pair.
      TreeSet treeSet = new TreeSet();
      ArrayList list = new ArrayList(this.controls.size());
      list.addAll(this.controls.values());
      // Sorting by start offset puts the fields in the order they appear in the document, which
      // fixes the parameter order.
      Collections.sort((java.util.List) list, (Comparator) Form.VIEW_SORTER);
      Iterator iterator = list.iterator();
      while (iterator.hasNext())
      {
        BoxView boxView = (BoxView) iterator.next();
        if (boxView is ControlView)
        {
          ControlView controlView = (ControlView) boxView;
          object obj = controlView.getValue();
          string name = controlView.getName();
          // isSuccessful receives the activator so each control can decide whether it takes part
          // in this submission.
          if (controlView.isSuccessful(activator) && !treeSet.contains(name))
          {
            treeSet.add(name);
            arrayList1.add(name);
            arrayList2.add(obj);
          }
        }
      }
      string str = this.createData(arrayList1, arrayList2);
      // For POST the encoded data goes into the document's post-data property and str is cleared,
      // so no query is appended to the address.
      if (str != null && this.methodPOST)
      {
        this.getDocument().putProperty("javax.swing.JEditorPane.postdata", str);
        str = null;
      }
      // Data "q=a+b" gives the suffix "?q=a+b"; POST, or no data, gives an empty suffix.
      string target = str == null ? "" : "?" + str;
      object address;
      // With a null or "_self" action the address is only the query, which resolves against the
      // document base.
      if (this.target == null || String.instancehelper_equals("_self", Object.instancehelper_toString(this.target)))
      {
        // The address is kept apart from the target field, so a second submit adds its query to
        // the action again, not to the first query.
        address = target;
      }
      else
      {
        // For a UrlValue its getUrl result is the base address; any other action value is used
        // through toString.
        if (this.target is UrlValue)
          address = (object) (((UrlValue) this.target).getUrl() + target);
        else
          address = (object) (Object.instancehelper_toString(this.target) + target);
      }
      try
      {
        // Relative addresses resolve against the document base. A malformed address raises an
        // IOException subclass and is logged like a load failure.
        URL url = new URL(this.getDocument().getBase(), Object.instancehelper_toString(address));
        editor.setPage(url);
      }
      catch (IOException ex)
      {
        if (Logger.doesLog(1))
          Logger.error(ex);
      }
    }
  }

  // Builds an application/x-www-form-urlencoded string: names and values are encoded as UTF-8 and
  // pairs are joined by '&'. Returns null when there are no values, which submitForm treats as no
  // data. A null value gives the bare name without '=', and an array value expands through
  // buildMultiValueString. For example, names q and tags with values "a b" and {x, y} give
  // "q=a+b&tags=x&tags=y".
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 60, 66, 103, 115, 111, 106, 138, 110, 105, 143, 191, 8, 3, 99, 137, 103, 141, 191, 13, 3, 99, 105, 163, 250, 43, 234, 88, 136})]
  [Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;Ljava/util/ArrayList<Ljava/lang/Object;>;)Ljava/lang/String;")]
  private string createData(ArrayList names, ArrayList values)
  {
    StringBuilder stringBuilder = new StringBuilder();
    if (values == null || values.size() <= 0)
      return null;
    for (int index = 0; index < names.size(); ++index)
    {
      // '&' goes before every pair except the first.
      if (stringBuilder.length() > 0)
        stringBuilder.append('&');
      string str = (string) names.@get(index);
      object obj = values.@get(index);
      if (obj != null && obj is object[])
      {
        stringBuilder.append(this.buildMultiValueString(str, (object[]) obj));
        continue;
      }
      try
      {
        stringBuilder.append(URLEncoder.encode(str, "UTF-8"));
      }
      catch (UnsupportedEncodingException)
      {
        // If UTF-8 encoding is unavailable, the raw text is appended as is.
        stringBuilder.append(str);
      }
      if (obj != null)
      {
        stringBuilder.append("=");
        try
        {
          stringBuilder.append(URLEncoder.encode(Object.instancehelper_toString(obj), "UTF-8"));
        }
        catch (UnsupportedEncodingException)
        {
          stringBuilder.append(obj);
        }
      }
    }
    return stringBuilder.toString();
  }

  // Post data and the base URL both come from the document that holds the form element.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(317)]
  private SolrivikHtmlDocument getDocument()
  {
    return (SolrivikHtmlDocument) this.formElement.getDocument();
  }

  // Emits one name=value pair per array entry, all sharing the same encoded name. For example,
  // "tags" with {x, "y z"} gives "tags=x&tags=y+z". When encoding fails, the text is logged and
  // used unencoded.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 51, 130, 135, byte.MaxValue, 1, 69, 227, 60, 98, 105, 191, 11, 121, 106, 138, 138, byte.MaxValue, 4, 69, 227, 60, 99, 105, 191, 12, 247, 52, 236, 78})]
  private string buildMultiValueString(string name, object[] values)
  {
    StringBuilder stringBuilder = new StringBuilder();
    try
    {
      name = URLEncoder.encode(name, "UTF-8");
    }
    catch (UnsupportedEncodingException)
    {
      if (Logger.doesLog(1))
        Logger.error("Could not encode the URL parameter key '" + name + "'");
    }
    foreach (object obj in values)
    {
      if (stringBuilder.length() > 0)
        stringBuilder.append('&');
      string str = Object.instancehelper_toString(obj);
      try
      {
        str = URLEncoder.encode(str, "UTF-8");
      }
      catch (UnsupportedEncodingException)
      {
        if (Logger.doesLog(1))
          Logger.error("Could not encode the URL parameter value '" + str + "'");
      }
      stringBuilder.append(name).append('=').append(str);
    }
    return stringBuilder.toString();
  }

  // A null element gives a form with GET and no action. The action attribute is kept as returned,
  // possibly null.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 125, 98, 233, 37, 232, 70, 237, 73, 232, 78, 136, 100, 115, 127, 3, 168, 151})]
  public Form(Element formElement)
  {
    this.formElement = formElement;
    if (formElement == null)
      return;
    if (formElement.getAttributes().isDefined(HTML.Attribute.METHOD) && String.instancehelper_equalsIgnoreCase("post", Object.instancehelper_toString(formElement.getAttributes().getAttribute(HTML.Attribute.METHOD))))
      this.methodPOST = true;
    this.target = formElement.getAttributes().getAttribute(HTML.Attribute.ACTION);
  }

  // Registers the view under its element, groups radio buttons and wires listeners. Buttons get
  // this form as ActionListener, so clicks submit. Other components, except text areas, get it as
  // KeyListener, so Enter submits; text areas get no listener, so Enter typed in them never
  // submits. Adding a submit control recomputes the default submit.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 120, 98, 116, 108, 104, 104, 106, 142, 100, 105, 143, 105, 200, 113, 169})]
  public virtual void addControl(BoxView control)
  {
    this.controls.put(control.getElement(), control);
    if (control is ControlView)
    {
      ControlView controlView = (ControlView) control;
      JComponent control1 = controlView.getControl();
      if (controlView.getType() == ControlView.TYPE_RADIOBUTTON)
        this.addRadioButton(control1, control.getElement());
      if (control1 != null)
      {
        if (control1 is JButton)
          ((AbstractButton) control1).addActionListener(this);
        else if (!(control1 is JTextArea))
          ((Component) control1).addKeyListener((KeyListener) this);
      }
      if (controlView.isSubmit() && !controlView.isReset())
        this.updateDefaultControl();
    }
  }

  // The group name is not looked up, so a button is removed from every radio group. Removing a
  // submit control recomputes the default from the remaining controls, so it no longer points at
  // the removed view.
  [LineNumberTable(new byte[] {159, 113, 98, 108, 130, 110, 108, 104, 104, 116, 127, 7, 109, 131, 113, 169})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void removeControl(BoxView control)
  {
    if (control == null || this.controls == null)
      return;
    this.controls.remove(control.getElement());
    if (control is ControlView)
    {
      ControlView controlView = (ControlView) control;
      JComponent control1 = controlView.getControl();
      if (control1 != null && control1 is AbstractButton && this.radios != null)
      {
        object obj = this.radios.values().iterator();
        while (((Iterator) obj).hasNext())
        {
          ButtonGroup buttonGroup = (ButtonGroup) ((Iterator) obj).next();
          buttonGroup.remove((AbstractButton) control1);
        }
      }
      if (controlView.isSubmit() && !controlView.isReset())
        this.updateDefaultControl();
    }
  }

  // FormRegistry calls this after a removal to drop forms that have no controls left.
  [LineNumberTable(new byte[] {159, 104, 162, 119, 131})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual bool isEmpty()
  {
    return this.controls == null || this.controls.size() <= 0;
  }

  // A click on a submit button that is also a reset goes to resetForm. A plain submit button
  // submits with itself as the activator. Clicks on non-submit buttons do nothing.
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 92, 130, 121, 109, 105, 106, 105, 105, 138, 203})]
  public virtual void actionPerformed(ActionEvent e)
  {
    if (((EventObject) e).getSource() == null || !(((EventObject) e).getSource() is JComponent))
      return;
    JComponent source = (JComponent) ((EventObject) e).getSource();
    ControlView viewForControl = this.getViewForControl(source);
    JEditorPane editor = this.getEditor(viewForControl, source);
    if (viewForControl.isSubmit())
    {
      if (viewForControl.isReset())
        this.resetForm(viewForControl);
      else
        this.submitForm(viewForControl, editor);
    }
  }

  // Only keyTyped reacts to keys; press and release events are ignored.
  [LineNumberTable(425)]
  public virtual void keyPressed(KeyEvent e)
  {
  }

  [LineNumberTable(433)]
  public virtual void keyReleased(KeyEvent e)
  {
  }

  // Character 10 is the line feed delivered for Enter. The form submits with the default submit
  // control as activator, which is null when the form has none, while the editor is still found
  // from the typing component.
  [LineNumberTable(new byte[] {159, 32, 98, 127, 1, 109, 105, 106, 144})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void keyTyped(KeyEvent e)
  {
    if ((int) e.getKeyChar() != 10 || ((EventObject) e).getSource() == null || !(((EventObject) e).getSource() is JComponent))
      return;
    JComponent source = (JComponent) ((EventObject) e).getSource();
    ControlView viewForControl = this.getViewForControl(source);
    this.submitForm(this.defaultSubmit, this.getEditor(viewForControl, source));
  }

  // Orders views by start offset with nulls first. For example, offsets 50 and 12 compare as 38,
  // so the view at 12 sorts earlier.
  [InnerClass(null, Modifiers.Private | Modifiers.Static)]
  [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/html/views/BoxView;>;")]
  internal class ViewSorter : Object, Comparator
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(452)]
    internal ViewSorter()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 28, 162, 103, 131, 100, 131, 100, 131})]
    public virtual int compare(BoxView o1, BoxView o2)
    {
      if (o1 == null && o2 == null)
        return 0;
      if (o1 == null)
        return -1;
      return o2 == null ? 1 : o1.getStartOffset() - o2.getStartOffset();
    }

    /// <summary>
    /// Object overload that Comparator calls; it casts both arguments and delegates to the typed
    /// compare.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
    [LineNumberTable(452)]
    public virtual int compare(object obj1, object obj2)
    {
      return this.compare((BoxView) obj1, (BoxView) obj2);
    }

    /// <summary>
    /// Equality is identity, as inherited from Object.
    /// </summary>
    bool Comparator.equals(object obj) => Object.instancehelper_equals(this, obj);
  }
}
