/*
 * Event handlers and helpers of the dictionary editor form. On Shown it reads the property set
 * templates and fills the part trees, and catalog nodes get their parts only when first expanded.
 * InitializePartEditorGrid binds one dictionary entry table to the grid and subscribes to its
 * changes, and those handlers enable Save, which the closing prompt treats as the sign of unsaved
 * work. The UCS tripod helpers share the three m_TransformedUcs fields with the preview: each
 * update removes the previous arrows before it builds new ones.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.Aec.Building.ApplicationServices;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using AcadPreview.Enum;
using MEPIFCCommon.Data;
using MEPIFCCommon.Eval;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Data.IFCPropertySetTemplates;
using MEPIFCDictEdit.Settings;
using MEPIFCLocalizer;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
  public partial class DictionaryEditorForm : XtraForm
  {
    /// <summary>
    /// Appended directly to GlobalSettings' AppPathWithSlash, so the file must sit in the
    /// application folder.
    /// </summary>
    public const string IFCPropertySetTemplatesFileName = "IFCPropertySetTemplates.xml";

    // Loads the IFC property set templates and fills the part trees once the form is on screen
    private void DictionaryEditorForm_Shown(object sender, EventArgs e)
    {
      // A failed read goes to the exception handler and leaves m_IFCPropSetTemplates unassigned;
      // the template drop-down checks it for null and then stays empty.
      try
      {
        using (StreamReader reader = new StreamReader(GlobalSettings.Instance.AppPathWithSlash + IFCPropertySetTemplatesFileName))
        {
          m_IFCPropSetTemplates = new IFCPropertySetTemplates(reader);
        }
      }
      catch (Exception ex)
      {
        Main.UniversalExceptionHandler(this, ex, null);
      }
      // The trees are filled whether or not the templates loaded.
      InitializeCurrentCatalogTree();
      InitializeDomainTypeHierarchyTree();
    }

    // Asks for unsaved changes before the form closes
    private void DictionaryEditorForm_Closing(object sender, CancelEventArgs e)
    {
      // An enabled Save button is how unsaved changes are recognised; with it disabled the form
      // closes without asking.
      if (!BtnSave.Enabled)
        return;
      DialogResult mbresult = MessageBox.Show(Localizer.Instance.GetLocalizedString("UnsavedChanges.Question"),
        Localizer.Instance.GetLocalizedString("UnsavedChanges.Caption"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      if (mbresult == DialogResult.Cancel)
      {
        e.Cancel = true;
      }
      else if (mbresult == DialogResult.Yes)
      {
        // After saving, closing is cancelled if Save is still enabled, so a save that did not
        // complete keeps the form open. Answering No closes without saving.
        DoSave(false);
        e.Cancel = BtnSave.Enabled;
      }
    }

    // Adds the parts of a catalog the first time its node opens
    private void CurrentPartCatalogTree_BeforeExpand(object sender, BeforeExpandEventArgs e)
    {
      TreeNodeData catalogData = e.Node.Tag as TreeNodeData;
      // Only catalog nodes have a non-empty CatalogID, and a node that already has children was
      // filled before, so parts are appended once per node.
      if (catalogData == null || catalogData.CatalogID == Guid.Empty || e.Node.Nodes.Count > 0)
        return;
      // The catalog ID is passed in upper-case hyphenated form, 36 characters.
      foreach (CatalogPart part in m_AdeskMEPCatalogMgr.CatalogParts(catalogData.Domain, catalogData.CatalogID.ToString("D").ToUpper()))
      {
        TreeListNode partNode = CurrentPartCatalogTree.AppendNode(new object[] { part.Name }, e.Node);
        // Each part node copies its domain and catalog from the parent, so a later lookup needs
        // only the part node.
        partNode.Tag = new TreeNodeData()
        {
          Domain = catalogData.Domain,
          CatalogID = catalogData.CatalogID,
          PartID = new Guid(part.PartGuid),
          PartType = part.Type,
          PartSubType = part.SubType
        };
      }
    }

    // Shows a dictionary entry in the part editor grid, grouped and ordered by weight
    private void InitializePartEditorGrid(DictionaryDataTable table)
    {
      // The array order is the display order: a column's VisibleIndex is its position here, and
      // IndexOf's -1 hides every other column.
      string[] shownColumns = { DictionaryDataTable.ColName, DictionaryDataTable.ColValue, DictionaryDataTable.ColValueType, DictionaryDataTable.ColResult, DictionaryDataTable.ColLabel };

      // Removing each handler before adding it keeps exactly one subscription when the same table
      // or dataset is shown again.
      m_IFCDictionary.Tables.CollectionChanged -= DictionaryData_TablesChanged;
      m_IFCDictionary.Tables.CollectionChanged += DictionaryData_TablesChanged;
      table.RowChanged -= DictionaryData_RowChanged;
      table.RowChanged += DictionaryData_RowChanged;
      table.RowDeleted -= DictionaryData_RowChanged;
      table.RowDeleted += DictionaryData_RowChanged;
      table.ColumnChanged -= DictionaryData_ColumnChanged;
      table.ColumnChanged += DictionaryData_ColumnChanged;

      // Batching keeps the grid from refreshing once per column change.
      SelectedPartEditorGridMainView.BeginDataUpdate();
      SelectedPartEditorGrid.DataSource = table;
      foreach (GridColumn column in SelectedPartEditorGridMainView.Columns)
      {
        column.VisibleIndex = Array.IndexOf(shownColumns, column.FieldName);
        column.Visible = column.VisibleIndex >= 0;
        if (column.Visible)
          column.Caption = m_PartEditorColumnCaptions[column.FieldName];
      }
      // Rows are grouped by Group, and within a group a higher Weight comes first. The Up and Down
      // buttons rely on this order.
      SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColGroup].GroupIndex = 0;
      SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColWeight].SortIndex = 0;
      SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColWeight].SortOrder = ColumnSortOrder.Descending;
      SelectedPartEditorGridMainView.EndDataUpdate();

      // The tripod update runs last; it reads the translation from the Result column.
      RecalculatePartEditorExpressions();
      UpdateTransformedUCSTripod();
    }

    // Any change a user makes to the dictionary enables Save
    private void DictionaryData_TablesChanged(object sender, CollectionChangeEventArgs e)
    {
      EnableSave(true);
    }

    private void DictionaryData_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      // Plain edits are left to the ColumnChanged handler, so only added and deleted rows are
      // handled here.
      if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete)
        EnableSave(true);
    }

    private void DictionaryData_ColumnChanged(object sender, DataColumnChangeEventArgs e)
    {
      // Result, Status and ErrorMsg are written during evaluation, not by the user, so changes to
      // them leave Save as it is.
      if (e.Column.ColumnName != DictionaryDataTable.ColResult && e.Column.ColumnName != DictionaryDataTable.ColStatus
        && e.Column.ColumnName != DictionaryDataTable.ColErrorMsg)
        EnableSave(true);
    }

    // Lists the names of the templates for a domain and type (the proxy's for -1, -1), nothing selected
    private void InitializeIFCPropertySetTemplatesDropDown(int domain, int type)
    {
      // The flag stays raised while the items are refilled and the selection is set to -1, and it
      // is lowered only after both.
      IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = true;
      IFCPropertySetTemplatesDropDown.Properties.Items.BeginUpdate();
      IFCPropertySetTemplatesDropDown.Properties.Items.Clear();
      if (m_IFCPropSetTemplates != null)
      {
        foreach (string name in m_IFCPropSetTemplates.GetTemplateNamesFor(domain, type))
          IFCPropertySetTemplatesDropDown.Properties.Items.Add(name);
      }
      IFCPropertySetTemplatesDropDown.Properties.Items.EndUpdate();
      IFCPropertySetTemplatesDropDown.SelectedIndex = -1;
      IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = false;
    }

    private void UpdateFormCaption()
    {
      // Only the file name of the current path fills the localized caption's placeholder.
      Text = string.Format(Localizer.Instance.GetLocalizedString("DictionaryEditorForm.Caption"),
        Path.GetFileName(GlobalSettings.Instance.CurrentFileName));
    }

    // Shows the part's UCS tripod moved by the entry's translation and turned by its rotations
    private void UpdateTransformedUCSTripod()
    {
      // The old arrows are removed and the fields nulled first, so any early return below leaves
      // no stale tripod on screen.
      foreach (Solid3d axis in new Solid3d[] { m_TransformedUcsXAxis, m_TransformedUcsYAxis, m_TransformedUcsZAxis })
      {
        if (axis != null)
          PreviewEntityRemove(axis);
      }
      m_TransformedUcsXAxis = m_TransformedUcsYAxis = m_TransformedUcsZAxis = null;

      try
      {
        DictionaryDataTable dict = SelectedPartEditorGrid.DataSource as DictionaryDataTable;
        if (dict == null || m_SelectedPartPreviewMemberEntity == null)
          return;
        // An entry with no translation or rotation rows shows no tripod.
        if (!dict.HasTranslation && !dict.HasRotationAroundX && !dict.HasRotationAroundY && !dict.HasRotationAroundZ)
          return;

        Vector3d translation = new Vector3d();
        Matrix3d rotation = Matrix3d.Identity;
        foreach (DataRow row in dict.Rows)
        {
          PropertyType type = (PropertyType)row[DictionaryDataTable.ColType];
          // The translation counts only when Result already holds a Vector3d; otherwise it stays
          // zero. A later translation row overrides an earlier one.
          if (type == PropertyType.Translation && row[DictionaryDataTable.ColResult] is Vector3d)
            translation = (Vector3d)row[DictionaryDataTable.ColResult];
          else if (type == PropertyType.RotateAroundX || type == PropertyType.RotateAroundY || type == PropertyType.RotateAroundZ)
          {
            double angle;
            try
            {
              // The expression is evaluated against the first record of the expanded part data and
              // taken as degrees, so 90 becomes π/2.
              angle = Convert.ToDouble(Eval.Evaluate(new EvalContext(m_SelectedPartExpandedDataTable.DataRecords[0]), row[DictionaryDataTable.ColValue].ToString()),
                CultureInfo.InvariantCulture) * Math.PI / 180.0;
            }
            catch
            {
              continue; // a value that does not evaluate leaves the rotation out
            }
            Vector3d axis = type == PropertyType.RotateAroundX ? Vector3d.XAxis : (type == PropertyType.RotateAroundY ? Vector3d.YAxis : Vector3d.ZAxis);
            // Each rotation is multiplied on the left, so it applies after the earlier ones. An X
            // row followed by a Z row gives Rz·Rx, which turns about X first.
            rotation = Matrix3d.Rotation(angle, axis, Point3d.Origin) * rotation;
          }
        }
        // The tripod is rotated about the origin first and then displaced.
        Solid3d[] tripod = CreateUcsTripod(Matrix3d.Displacement(translation) * rotation);
        m_TransformedUcsXAxis = tripod[0];
        m_TransformedUcsYAxis = tripod[1];
        m_TransformedUcsZAxis = tripod[2];
      }
      catch (Exception ex)
      {
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    // Builds the three axis arrows of a UCS tripod, transformed, and adds them to the preview
    private Solid3d[] CreateUcsTripod(Matrix3d transform)
    {
      Database db = Application.DocumentManager.MdiActiveDocument.Database;
      // This is an arrow half-profile of unit length: a shaft 0.03 wide to x = 0.7, a head 0.1
      // wide, and the tip at x = 1. Revolved about its own axis, it makes a solid arrow.
      double[,] outline = { { 0.0, 0.0 }, { 0.0, -0.03 }, { 0.7, -0.03 }, { 0.7, -0.1 }, { 1.0, 0.0 } };
      Polyline profile = new Polyline(outline.GetLength(0));
      for (int i = 0; i < outline.GetLength(0); i++)
        profile.AddVertexAt(i, new Point2d(outline[i, 0], outline[i, 1]), 0.0, 0.0, 0.0);
      profile.Closed = true;
      // For English drawings the size is divided by 25.4, so a size of 100 gives about 3.94.
      profile.TransformBy(Matrix3d.Scaling(m_current_dwg_measurement == MeasurementValue.English ? m_ucs_axis_size / 25.4 : m_ucs_axis_size, Point3d.Origin));
      DBObjectCollection curves = new DBObjectCollection();
      curves.Add(profile);
      Region region = Autodesk.AutoCAD.DatabaseServices.Region.CreateFromCurves(curves)[0] as Region;
      profile.Dispose();

      // The region is turned cumulatively. A 90° turn about Z moves it from the X axis onto Y,
      // then a turn about X moves it from Y onto Z. Colors 1, 3 and 5 are red, green and blue.
      Vector3d[] axes = { Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis };
      Vector3d[] turns = { Vector3d.ZAxis, Vector3d.ZAxis, Vector3d.XAxis };
      int[] colors = { 1, 3, 5 };
      Solid3d[] tripod = new Solid3d[3];
      for (int i = 0; i < 3; i++)
      {
        if (i > 0)
          region.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, turns[i], Point3d.Origin));
        tripod[i] = new Solid3d();
        tripod[i].SetDatabaseDefaults(db);
        tripod[i].ColorIndex = colors[i];
        tripod[i].Revolve(region, Point3d.Origin, axes[i], Math.PI * 2.0);
        tripod[i].TransformBy(transform);
        PreviewEntityAdd(tripod[i]);
      }
      // The region is no longer needed once all three solids are revolved. The solids are returned
      // for the fields and the later removal.
      region.Dispose();
      return tripod;
    }

    // Up and down swap weights with the row above or below in the same group
    private void UpdatePartEditorGridToolbarUpDownButtonState()
    {
      // A null row, whether a group row or no neighbour, disables the button, as does a neighbour
      // in another group.
      int handle = SelectedPartEditorGridMainView.FocusedRowHandle;
      DataRowView current = SelectedPartEditorGridMainView.GetRow(handle) as DataRowView;
      BtnUp.Enabled = IsInSameGroup(current, SelectedPartEditorGridMainView.GetRow(SelectedPartEditorGridMainView.GetPrevVisibleRow(handle)) as DataRowView);
      BtnDown.Enabled = IsInSameGroup(current, SelectedPartEditorGridMainView.GetRow(SelectedPartEditorGridMainView.GetNextVisibleRow(handle)) as DataRowView);
    }

    private static bool IsInSameGroup(DataRowView row, DataRowView other)
    {
      // Equals compares the boxed Group values, so equal shorts match.
      return row != null && other != null && Equals(row[DictionaryDataTable.ColGroup], other[DictionaryDataTable.ColGroup]);
    }

    private void BtnViewDirection_ItemClick(object sender, ItemClickEventArgs e)
    {
      // SW is used for the SW button and for any item not matched below.
      IsometricView direction = IsometricView.SW;
      if (e.Item == BtnTopView)
        direction = IsometricView.Top;
      else if (e.Item == BtnSEView)
        direction = IsometricView.SE;
      else if (e.Item == BtnNEView)
        direction = IsometricView.NE;
      else if (e.Item == BtnNWView)
        direction = IsometricView.NW;
      // Fits all preview entities, the tripod included, into the view from the chosen direction.
      m_AcadPreviewCtrl.ZoomExtents(direction, m_PreviewEntities);
    }

    private void BtnShadeMode_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Shaded maps to Gouraud shading; an unmatched item leaves the style unchanged.
      if (e.Item == BtnWireframe)
        m_AcadPreviewCtrl.VisualStyleType = VisualStyleType.Wireframe3D;
      else if (e.Item == BtnHidden)
        m_AcadPreviewCtrl.VisualStyleType = VisualStyleType.Hidden;
      else if (e.Item == BtnShaded)
        m_AcadPreviewCtrl.VisualStyleType = VisualStyleType.Gouraud;
    }
  }
}
