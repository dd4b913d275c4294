/*
 * Edits a three-part vector, stored as a string array, through a drop-down popup with three text
 * boxes labelled ΔX, ΔY and ΔZ. When the popup opens, QueryPopUp copies the editor's current value
 * into the boxes, or fills them with "0", and lays the labels and boxes out in three rows. The
 * Popup handler then focuses the first box. QueryResultValue builds a new trimmed three-element
 * array from the boxes, and QueryDisplayText turns values into text such as "[ 1; --; 3 ]".
 * Registration under the name VectorEditCtrl runs from the static constructor of this class and
 * from the one in VectorEditCtrl.
 */
using System;
using System.Text;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MEPIFCDictEdit.Controls.VectorEdit
{
  /// <summary>
  /// The attribute names RegisterVectorEdit as the static method that registers this repository
  /// item type with the editor framework.
  /// </summary>
  [UserRepositoryItem("RegisterVectorEdit")]
  public class RepositoryItemVectorEdit : RepositoryItemPopupContainerEdit
  {

    /// <summary>
    /// Runs before this class is first used, so the editor is registered before any instance is
    /// created or looked up by name.
    /// </summary>
    static RepositoryItemVectorEdit() { RegisterVectorEdit(); }

    /// <summary>
    /// Each repository item creates these boxes once and reuses them for every editor that uses it;
    /// each time the popup opens, they are refilled from that editor's value.
    /// </summary>
    TextEdit xCoord;
    TextEdit yCoord;
    TextEdit zCoord;

    LabelControl xLabel;
    LabelControl yLabel;
    LabelControl zLabel;

    /// <summary>
    /// The same name is registered in RegisterVectorEdit and returned by EditorTypeName here and in
    /// VectorEditCtrl, so all three must agree.
    /// </summary>
    public const string VectorEditTypeName = "VectorEditCtrl";

    public RepositoryItemVectorEdit()
    {
      // Popup Vector Edit control
      PopupControl = new PopupContainerControl();

      // The popup's size is fixed later in QueryPopUp by setting equal minimum and maximum sizes,
      // so resizing is turned off here.
      PopupSizeable = false;
      ShowPopupCloseButton = false;

      xLabel = new LabelControl();
      xLabel.Text = "ΔX:";
      PopupControl.Controls.Add(xLabel);

      xCoord = new TextEdit();
      PopupControl.Controls.Add(xCoord);

      yLabel = new LabelControl();
      yLabel.Text = "ΔY:";
      PopupControl.Controls.Add(yLabel);

      yCoord = new TextEdit();
      PopupControl.Controls.Add(yCoord);

      zLabel = new LabelControl();
      zLabel.Text = "ΔZ:";
      PopupControl.Controls.Add(zLabel);

      zCoord = new TextEdit();
      PopupControl.Controls.Add(zCoord);

      // Event handlers
      this.QueryDisplayText += new QueryDisplayTextEventHandler(RepositoryItemVectorEdit_QueryDisplayText);
      // QueryPopUp fills and lays out the boxes, Popup focuses the first one, QueryResultValue
      // reads them back, and QueryDisplayText formats the stored value.
      this.QueryResultValue += new QueryResultValueEventHandler(RepositoryItemVectorEdit_QueryResultValue);
      this.QueryPopUp += new System.ComponentModel.CancelEventHandler(RepositoryItemVectorEdit_QueryPopUp);

      xCoord.KeyDown += new KeyEventHandler(CoordEdit_KeyDown);
      yCoord.KeyDown += new KeyEventHandler(CoordEdit_KeyDown);
      zCoord.KeyDown += new KeyEventHandler(CoordEdit_KeyDown);

      xCoord.LostFocus += new EventHandler(CoordEdit_LostFocus);
      yCoord.LostFocus += new EventHandler(CoordEdit_LostFocus);
      zCoord.LostFocus += new EventHandler(CoordEdit_LostFocus);

      this.Popup += new EventHandler(RepositoryItemVectorEdit_Popup); 
    }

    /// <summary>
    /// Return or Down moves focus to the next box in a cycle (X to Y, Y to Z, Z back to X), and Up
    /// moves the other way. The new box's text is selected. Key presses with Alt, Shift or Control
    /// held are left alone.
    /// </summary>
    void CoordEdit_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
      {
        if (!e.Alt && !e.Shift && !e.Control)
        {
          // Marks the key as consumed so the text box does not process it any further.
          e.Handled = true;
          e.SuppressKeyPress = true;

          if (sender == xCoord) { yCoord.Focus(); yCoord.SelectAll(); return; } 
          if (sender == yCoord) { zCoord.Focus(); zCoord.SelectAll(); return; } 
          if (sender == zCoord) { xCoord.Focus(); xCoord.SelectAll(); return; } 
        }
      }
      else if (e.KeyCode == Keys.Up)
      {
        if (!e.Alt && !e.Shift && !e.Control)
        {
          e.Handled = true;
          e.SuppressKeyPress = true;

          if (sender == xCoord) { zCoord.Focus(); zCoord.SelectAll(); return; }
          if (sender == yCoord) { xCoord.Focus(); xCoord.SelectAll(); return; }
          if (sender == zCoord) { yCoord.Focus(); yCoord.SelectAll(); return; }
        }

      }
    }

    /// <summary>
    /// A box that is left empty or holds only spaces gets "0" when it loses focus. A box that never
    /// received focus keeps whatever text it was filled with.
    /// </summary>
    void CoordEdit_LostFocus(object sender, EventArgs e)
    {
      try
      {
        TextEdit te = sender as TextEdit;
        if (te.Text.Trim().Length == 0)
          te.Text = "0";
      }
      catch { ; }
    }

    /// <summary>
    /// An array of exactly three strings is shown with "--" in place of each empty element; for
    /// example {"1", "", "3"} becomes "[ 1; --; 3 ]". Any other non-null value uses ToString, and
    /// null returns nullText.
    /// </summary>
    public static string GetDisplayText(object value, string nullText)
    {
      string[] arr = value as string[];

      if (arr != null && arr.Length == 3)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("[ ");
        sb.Append(arr[0].Length > 0 ? arr[0] : "--");
        sb.Append("; ");
        sb.Append(arr[1].Length > 0 ? arr[1] : "--");
        sb.Append("; ");
        sb.Append(arr[2].Length > 0 ? arr[2] : "--");
        sb.Append(" ]");

        return sb.ToString();
      }
      else
        if (value != null)
          return value.ToString();
      return nullText;
    }

    /// <summary>
    /// The event can come from the repository item itself or from a VectorEditCtrl whose Properties
    /// is this type. For any other sender, the display text is left unchanged.
    /// </summary>
    static void RepositoryItemVectorEdit_QueryDisplayText(object sender, QueryDisplayTextEventArgs e)
    {      
      RepositoryItemVectorEdit vedit = sender as RepositoryItemVectorEdit;

      if (vedit == null)
      {
        VectorEditCtrl tbEdit = sender as VectorEditCtrl;
        if (tbEdit != null)
          vedit = tbEdit.Properties as RepositoryItemVectorEdit;
      }

      if (vedit == null)
        return;

      e.DisplayText = GetDisplayText(e.EditValue, vedit.NullText);
    }

    /// <summary>
    /// Each box is trimmed but not parsed, so an empty box becomes an empty string in the result.
    /// </summary>
    void RepositoryItemVectorEdit_QueryResultValue(object sender, QueryResultValueEventArgs e)
    {
      e.Value = new string[] 
      { 
        xCoord.Text.Trim(), 
        yCoord.Text.Trim(), 
        zCoord.Text.Trim() 
      };
    }

    /// <summary>
    /// In design mode the popup is cancelled. The value is copied into the boxes only when its
    /// exact type is string[] and it has three elements; any other value sets all three boxes to
    /// "0".
    /// </summary>
    void RepositoryItemVectorEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (DesignMode) { e.Cancel = true; return; }
      VectorEditCtrl vectorEdit = sender as VectorEditCtrl;

      if (vectorEdit.EditValue != null &&
        vectorEdit.EditValue.GetType() == typeof(string[]) &&
        (vectorEdit.EditValue as string[]).Length == 3
      ) 
      {
        xCoord.Text = (vectorEdit.EditValue as string[])[0];
        yCoord.Text = (vectorEdit.EditValue as string[])[1];
        zCoord.Text = (vectorEdit.EditValue as string[])[2];
      }
      else
        xCoord.Text = yCoord.Text = zCoord.Text = "0";

      // The boxes take the editor's width minus two margins and the label width, with a floor of
      // 192, minus the popup's horizontal margins. For example, with Width 150 the result is 150 -
      // 9 - 8 = 133, raised to 192, then reduced to 186 if the popup margins are 3 on each side.
      int margin = 3;
      int labelsize = 8;

      int controlWidth = (vectorEdit.Width - 3 * margin - labelsize);
      if (controlWidth < 192)
        controlWidth = 192;
      controlWidth -= (vectorEdit.Properties.PopupControl.Margin.Left + vectorEdit.Properties.PopupControl.Margin.Right);

      // The rows are stacked with a 3-pixel gap. Each label is centred vertically on its box, and
      // each box starts at 3 + 8 + 3 = 14, just right of its label.
      xCoord.Top = margin;
      xCoord.Width = controlWidth;

      xLabel.Left = margin;
      xLabel.Top = xCoord.Top + (xCoord.Height - xLabel.Height) / 2;
      xLabel.Width = labelsize;

      xCoord.Left = xLabel.Left + xLabel.Width + margin;

      yCoord.Top = xCoord.Top + xCoord.Height + margin;
      yCoord.Width = xCoord.Width;

      yLabel.Left = margin;
      yLabel.Top = yCoord.Top + (yCoord.Height - yLabel.Height) / 2;
      yLabel.Width = labelsize;

      yCoord.Left = yLabel.Left + yLabel.Width + margin;

      zCoord.Top = yCoord.Top + yCoord.Height + margin;
      zCoord.Width = yCoord.Width;

      zLabel.Left = margin;
      zLabel.Top = zCoord.Top + (zCoord.Height - zLabel.Height) / 2;
      zLabel.Width = labelsize;

      zCoord.Left = zLabel.Left + zLabel.Width + margin;

      // Equal minimum and maximum sizes fit the popup exactly around the three rows plus a margin,
      // so its size follows the layout computed above.
      PopupControl.MinimumSize = new Size(xCoord.Left + xCoord.Width + margin, zCoord.Top + zCoord.Height + margin);
      PopupControl.MaximumSize = PopupControl.MinimumSize;
    }

    /// <summary>
    /// Selecting the text means that typing right after the popup opens replaces the X value.
    /// </summary>
    void RepositoryItemVectorEdit_Popup(object sender, EventArgs e)
    {
      xCoord.Focus();
      xCoord.SelectAll();
    }

    /// <summary>
    /// The entry links the type name to the editor class, this repository class, the popup
    /// view-info, a button-edit painter and the accessibility type.
    /// </summary>
    public static void RegisterVectorEdit()
    {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
          VectorEditTypeName, 
          typeof(VectorEditCtrl), 
          typeof(RepositoryItemVectorEdit),
          typeof(DevExpress.XtraEditors.ViewInfo.PopupContainerEditViewInfo), 
          new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), 
          true, 
          null, 
          typeof(DevExpress.Accessibility.PopupEditAccessible)));
    }
    // We shadow this property so that the designer won't see this property.
    new DevExpress.XtraEditors.PopupContainerControl PopupControl
    {
      get
      {
        return base.PopupControl;
      }
      set
      {
        base.PopupControl = value;
      }
    }

    /// <summary>
    /// Returns the name used in RegisterVectorEdit, which links this item to its registered editor.
    /// </summary>
    public override string EditorTypeName
    { get { return VectorEditTypeName; } }

    /// <summary>
    /// Only base-class settings are copied, inside BeginUpdate/EndUpdate so change notifications
    /// are grouped. The finally block ends the update even if base.Assign throws, and no fields of
    /// this class are copied.
    /// </summary>
    public override void Assign(RepositoryItem item)
    {
      BeginUpdate();
      try
      {
        base.Assign(item);
        RepositoryItemVectorEdit source = item as RepositoryItemVectorEdit;
        if (source == null) return;
      }
      finally
      {
        EndUpdate();
      }
    }
  }
}
