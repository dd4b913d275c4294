/*
 * Sets up the dictionary editor form and handles the catalog data grid, the two part-selection
 * trees and the AutoCAD preview. Outside the designer, the constructor builds the runtime pieces
 * in order: collections, DevExpress localizers, repository editors, the preview control, event
 * wiring, localized captions, a thread keyboard hook and the drawing's measurement units. The grid
 * handlers configure grouping and sorting whenever a data table is bound. After a row edit or a
 * drop-down choice they run the same sequence: reload the current part record, refresh the
 * preview, recalculate the part editor expressions, then update the UCS tripod. The catalog tree
 * builder adds domain and catalog nodes marked as expandable but adds no part nodes itself.
 * ClearPreviewMember drops the cached preview entity and port markers and empties the preview.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.ApplicationServices;
using Autodesk.Aec.ApplicationServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.Skins;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Localization;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit;
using MEPIFCDictEdit.Forms;
using MEPIFCDictEdit.Controls;
using MEPIFCIntegration;
using MEPIFCLocalizer;
using MEPIFCCommon;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
  public partial class DictionaryEditorForm : DevExpress.XtraEditors.XtraForm
  {
    /// <summary>
    /// Port marker entities keyed by an int; ClearPreviewMember empties it together with the
    /// preview, so stale markers never outlive the entities they belong to.
    /// </summary>
    Dictionary<int, Entity> m_SelectedPartPortMarkers = new Dictionary<int, Entity>();

    /// <summary>
    /// Returns early on a null data source; otherwise every column named below must exist in the
    /// bound table, and any failure ends in the universal exception handler.
    /// </summary>
    private void CatalogPartDataTableGrid_DataSourceChanged(object sender, EventArgs e)
    {
      try
      {
        if (SelectedPartCatalogDataGrid.DataSource == null)
        {
          return;
        }

        // Suspends repainting until EndUpdate, so the many column changes below cause a single
        // redraw instead of one per property.
        SelectedPartCatalogDataGrid.BeginUpdate();

        // Rows are grouped by Group, and within each group sorted by W, Context, Index, then Name.
        // W is hidden but still the primary sort key: two rows in one group with W 1 and 2 keep
        // that order whatever their names are.
        SelectedPartCatalogDataGridMainView.Columns["Group"].GroupIndex = 0;
        SelectedPartCatalogDataGridMainView.Columns["W"].SortIndex = 0;
        SelectedPartCatalogDataGridMainView.Columns["W"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        SelectedPartCatalogDataGridMainView.Columns["W"].Visible = false;
        SelectedPartCatalogDataGridMainView.Columns["Context"].SortIndex  = 1;
        SelectedPartCatalogDataGridMainView.Columns["Context"].SortOrder  = DevExpress.Data.ColumnSortOrder.Ascending;
        SelectedPartCatalogDataGridMainView.Columns["Index"].SortIndex = 2;
        SelectedPartCatalogDataGridMainView.Columns["Index"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        SelectedPartCatalogDataGridMainView.Columns["Name"].SortIndex = 3;
        SelectedPartCatalogDataGridMainView.Columns["Name"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        // Lets the user sort by these four columns from their headers, on top of the fixed sort
        // set above.
        SelectedPartCatalogDataGridMainView.Columns["Description"].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        SelectedPartCatalogDataGridMainView.Columns["Type"].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        SelectedPartCatalogDataGridMainView.Columns["Context"].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        SelectedPartCatalogDataGridMainView.Columns["Units"].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;

        // Only Value and Name stay editable; every other column, including any column the table
        // adds later, is made read-only.
        foreach (GridColumn c in SelectedPartCatalogDataGridMainView.Columns)
        {
          if (c.FieldName == "Value" || c.FieldName == "Name")
            c.OptionsColumn.AllowEdit = true;
          else
            c.OptionsColumn.AllowEdit = false;
        }

        // Expand before the grid is drawn in the UI.
        SelectedPartCatalogDataGridMainView.ExpandAllGroups();

        // Update the UI.
        SelectedPartCatalogDataGrid.EndUpdate();
        // Runs after EndUpdate so widths are measured on the grouped, sorted, expanded rows
        // actually shown.
        SelectedPartCatalogDataGridMainView.BestFitColumns();
      }
      catch (System.Exception ex)
      {
        // The form is passed as owner so the handler can report against this window; the third
        // argument is left null.
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    /// <summary>
    /// Passing null, unlike the drop-down handler's array, makes ReloadCurrentPartDataRecord reload
    /// without a newly chosen value.
    /// </summary>
    private void CatalogPartDataTableGridMainView_RowUpdated(object sender, RowObjectEventArgs e)
    {
      // This code is here as a *safeguard* to make sure that the part overrides are properly
      //  dealt with when "forced out" of the editing control...
      //
      try
      {
        // Re-load the current part data record.
        ReloadCurrentPartDataRecord(null);

        // Update the preview and the part editor.
        UpdatePreviewMember();
        // Same order as in the drop-down handler: the record is reloaded before the preview and
        // expressions read it.
        RecalculatePartEditorExpressions();

        // Update the UCS tripod in the Preview display ...
        UpdateTransformedUCSTripod();
      }
      catch (System.Exception ex)
      {
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    /// <summary>
    /// Runs when the catalog drop-down editor changes its selection; a null focused row or a sender
    /// that is not a ComboBoxEdit causes an exception that lands in the catch below.
    /// </summary>
    private void RITDropDownForCatalogData_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Get the current view.
        DataRowView currentView = SelectedPartCatalogDataGridMainView.GetRow(SelectedPartCatalogDataGridMainView.FocusedRowHandle) as DataRowView;

        // Re-load the current part data record with the newly selected value.
        ComboBoxEdit ce = sender as ComboBoxEdit;
        // The array pairs the focused row's Name with the chosen item. For example, a row named
        // Length with the third entry picked passes { "Length", Items[2] }, since SelectedIndex is
        // zero-based.
        ReloadCurrentPartDataRecord(new object[] { currentView.Row["Name"], RITDropDownForCatalogData.Items[ce.SelectedIndex]});

        // Update the preview and the part editor.
        UpdatePreviewMember();
        RecalculatePartEditorExpressions();
        
        // Update the UCS tripod in the Preview display ...
        UpdateTransformedUCSTripod();
      }
      catch (System.Exception ex)
      {
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    /// <summary>
    /// Axis length for the UCS tripod; it starts at 100.0 and nothing in this file changes it.
    /// </summary>
    private double m_ucs_axis_size = 100.0;

    private List<Entity> m_PreviewEntities = new List<Entity>();  // This is the list of all entities that are added to the Preview

    /// <summary>
    /// Handle of the thread keyboard hook; zero means none is installed, and KeyboardHook sets it
    /// back to zero once it unhooks.
    /// </summary>
    private IntPtr _hook = IntPtr.Zero;

    /// <summary>
    /// Splits a port property name into index and field. "Port[2].Diameter" gives group 1 "2" and
    /// group 2 "Diameter"; the text must contain "Port[" and "]." for a match.
    /// </summary>
    private Regex _portNameSplit = new Regex(@"(?:Port\[)(\d+)(?:\]\.)(\w+)");

    /// <summary>
    /// Skins are disabled before InitializeComponent creates the controls.
    /// </summary>
    public DictionaryEditorForm()
    {
      DevExpress.Skins.SkinManager.DisableFormSkins();
      DevExpress.Skins.SkinManager.DisableMdiFormSkins();

      // This must be the VERY first line
      InitializeComponent();

      // Everything runtime-only, including AutoCAD access and the hook, is skipped when the
      // designer hosts the form.
      if (!this.DesignMode)
      {
        // Initialize all primary "Collection" properties that are used in the class unconditionally
        m_SelectedPartTreeNodeData   = new TreeNodeData();
        // These collections are created here unconditionally so that later code can use them
        // without null checks.
        m_CatalogImageCache          = new Dictionary<string, System.Drawing.Bitmap>();
        m_CatalogPartTableColumnCaptions = new StringDictionary();
        m_PartEditorColumnCaptions    = new StringDictionary();
        
        // Localize the default Xtragrid localizer.
        DevExpress.XtraEditors.Controls.Localizer.Active = new MEPIFCLocalizer.ThisGlobalLocalizer();
        // Localizer.Active is static, so these localizers apply to every DevExpress editor and
        // grid in the process, not just this form.
        DevExpress.XtraGrid.Localization.GridLocalizer.Active = new MEPIFCLocalizer.ThisGridLocalizer();

        # region Prepare custom repository items ...
        // Add the vector editor repository item to the EditorsRepository ...
        m_IFCDictionary = new MEPIFCCommon.Data.IFCDictionaryDataSet();
        // Registering the vector editor in the form's repository lets grid columns use it as their
        // in-place editor.
        RITVectorEdit = new MEPIFCDictEdit.Controls.VectorEdit.RepositoryItemVectorEdit();
        this.ControlRepository.Items.Add(RITVectorEdit);

        // Add the LookupEdit repository item to the EditorsRepository ...
        RITGridLookupForCatalogData = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
        ((System.ComponentModel.ISupportInitialize)(RITGridLookupForCatalogData)).BeginInit();
        // BeginInit and EndInit bracket the registration the way designer-generated code does,
        // batching property initialization.
        this.ControlRepository.Items.Add(RITGridLookupForCatalogData);
        ((System.ComponentModel.ISupportInitialize)(RITGridLookupForCatalogData)).EndInit();

        // Customize the RepositoryItemLookUpEdit to show only what the user needs to see ...
        RITGridLookupForCatalogData.View.OptionsView.ShowIndicator = false;
        // Keeps the auto filter row but removes the recent-filter list and the filter editor
        // dialog from the lookup popup.
        RITGridLookupForCatalogData.View.OptionsView.ShowAutoFilterRow = true;
        RITGridLookupForCatalogData.View.OptionsFilter.AllowColumnMRUFilterList = false;
        RITGridLookupForCatalogData.View.OptionsFilter.AllowFilterEditor = false;

        # endregion

        #region Prepare custom controls ...

        // The preview control is created in code and replaces whatever the designer put in Panel1.
        m_AcadPreviewCtrl = new AcadPreview.AcadPreviewCtrl();
        m_AcadPreviewCtrl.TabStop = true;
        m_AcadPreviewCtrl.Enabled = true;
        m_AcadPreviewCtrl.Visible = true;
        this.InstancePreviewSplitter.Panel1.Controls.Clear();
        this.InstancePreviewSplitter.Panel1.Controls.Add(m_AcadPreviewCtrl);
        // WinForms docks the control added last first, so the toolbar dock takes its edge and the
        // Fill-docked preview gets the remaining space.
        this.InstancePreviewSplitter.Panel1.Controls.Add(this.AutoCADPreviewToolbarDock);
        m_AcadPreviewCtrl.Dock = DockStyle.Fill;
        
        #endregion
        #region Apply event handlers ...
        // Shown and Closing are wired here instead of in designer code; their handlers live
        // elsewhere in the class.
        this.Shown += new System.EventHandler(DictionaryEditorForm_Shown);
        this.Closing += new System.ComponentModel.CancelEventHandler(DictionaryEditorForm_Closing);

        // Both ordering buttons start disabled; nothing in this file enables them.
        this.BtnDown.Enabled = false;
        this.BtnUp.Enabled = false;

        // Both trees share the focus and cell-style handlers; only the catalog tree gets
        // BeforeExpand, since its nodes are created with HasChildren but no children.
        this.CurrentPartCatalogTree.BeforeExpand += new BeforeExpandEventHandler(CurrentPartCatalogTree_BeforeExpand);
        this.CurrentPartCatalogTree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(PartTree_FocusedNodeChanged);
        this.CurrentPartCatalogTree.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(PartTree_NodeCellStyle);
        this.DomainTypeTree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(PartTree_FocusedNodeChanged);
        this.DomainTypeTree.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(PartTree_NodeCellStyle);
        this.GDLPreviewSelect.SelectedIndexChanged += new EventHandler(GDLPreviewSelect_SelectedIndexChanged);

        // Switching between the catalog tab and the domain type tab is handled in
        // ElementSourceTab_SelectedPageChanged.
        this.ElementSourceTab.SelectedPageChanged += new TabPageChangedEventHandler(ElementSourceTab_SelectedPageChanged);

        // Disable the MEP family types tree unless the hotkey combination is pressed ...
        this.DomainTypeHierarchyPage.PageVisible = false;
        
        # region Apply custom grid-related event handlers ...

        // Initialize the grid control ...
        InitializeCatalogPartDataTableGridEventHandlers();
        // Grid handlers are attached through helpers after the repository items above exist.
        InitializePartEditorGridEventHandlers();
        # endregion

        #region Custom event handlers for the main menu and toolbar (buttons) ...
        InitializePartEditorGridToolbarEventHandlers();
        InitializeMainMenuEventHandlers();
        InitializeMainToolbarEventHandlers();
        #endregion
        #endregion
        #region Localize captions ...
        // Menu items reuse the toolbar buttons' glyphs, so InitializeComponent must already have
        // loaded those images.
        this.mnuFile.Caption = Localizer.Instance.GetLocalizedString("mnuFile.Caption");
        this.mnuFileNew.Caption = Localizer.Instance.GetLocalizedString("mnuFileNew.Caption");
        this.mnuFileNew.Glyph = this.BtnNew.Glyph;
        this.mnuFileLoad.Caption = Localizer.Instance.GetLocalizedString("mnuFileLoad.Caption");
        this.mnuFileLoad.Glyph = this.BtnLoad.Glyph;
        this.mnuFileSave.Caption = Localizer.Instance.GetLocalizedString("mnuFileSave.Caption");
        this.mnuFileSave.Glyph = this.BtnSave.Glyph;
        this.mnuFileSaveAs.Caption = Localizer.Instance.GetLocalizedString("mnuFileSaveAs.Caption");
        this.mnuFileSaveAs.Glyph = this.BtnSaveAs.Glyph;
        this.mnuFileExit.Caption = Localizer.Instance.GetLocalizedString("mnuFileExit.Caption");

        // Main Toolbar ...
        this.BtnLoad.Hint = Localizer.Instance.GetLocalizedString("BtnLoad.Hint"); this.BtnLoad.Caption = "";
        // Each toolbar button shows only its glyph: the caption is blanked and the localized text
        // becomes its tooltip hint.
        this.BtnNew.Hint = Localizer.Instance.GetLocalizedString("BtnNew.Hint"); this.BtnNew.Caption = "";
        this.BtnSave.Hint = Localizer.Instance.GetLocalizedString("BtnSave.Hint"); this.BtnSave.Caption = "";
        this.BtnSaveAs.Hint = Localizer.Instance.GetLocalizedString("BtnSaveAs.Hint"); this.BtnSaveAs.Caption = "";
        this.BtnAddTranslation.Hint = Localizer.Instance.GetLocalizedString("BtnAddTranslation.Hint"); this.BtnAddTranslation.Caption = "";
        this.BtnAddUserProperty.Hint = Localizer.Instance.GetLocalizedString("BtnAddUserProperty.Hint"); this.BtnAddUserProperty.Caption = "";
        this.BtnAddRotateAroundX.Hint = Localizer.Instance.GetLocalizedString("BtnAddRotateAroundX.Hint"); this.BtnAddRotateAroundX.Caption = "";
        this.BtnAddRotateAroundY.Hint = Localizer.Instance.GetLocalizedString("BtnAddRotateAroundY.Hint"); this.BtnAddRotateAroundY.Caption = "";
        this.BtnAddRotateAroundZ.Hint = Localizer.Instance.GetLocalizedString("BtnAddRotateAroundZ.Hint"); this.BtnAddRotateAroundZ.Caption = "";
        this.BtnAddPorts.Hint = Localizer.Instance.GetLocalizedString("BtnAddPorts.Hint"); this.BtnAddPorts.Caption = "";
        this.BtnRemoveProperty.Hint = Localizer.Instance.GetLocalizedString("BtnRemoveProperty.Hint"); this.BtnRemoveProperty.Caption = "";
        this.BtnDown.Hint = Localizer.Instance.GetLocalizedString("BtnDown.Hint"); this.BtnDown.Caption = "";
        this.BtnUp.Hint = Localizer.Instance.GetLocalizedString("BtnUp.Hint"); this.BtnUp.Caption = "";
        this.BtnClearPropertySet.Hint = Localizer.Instance.GetLocalizedString("BtnClearPropertySet.Hint"); this.BtnClearPropertySet.Caption = "";

        this.PartSelectPanel.Text = Localizer.Instance.GetLocalizedString("PartSelectPanel.Caption");
        this.CurrentPartCatalogPage.Text = Localizer.Instance.GetLocalizedString("ElementSourceTab.CurrentPartCatalogPage.Caption");
        this.CurrentPartCatalogTreeColumn0.Caption = Localizer.Instance.GetLocalizedString("CurrentPartCatalogTree.CurrentPartCatalogTreeColumn0.Caption");
        this.DomainTypeHierarchyPage.Text = Localizer.Instance.GetLocalizedString("ElementSourceTab.DomainTypeHierarchyPage.Caption");
        this.ProxyTreeColumn0.Caption = Localizer.Instance.GetLocalizedString("DomainTypeTree.ProxyTreeColumn0.Caption");
        this.SelectedPartLabel.Text = Localizer.Instance.GetLocalizedString("SelectedPartLabel.Caption");
        // The localized word for None is lowercased and wrapped, so "None" becomes "(none)".
        this.SelectedPartText.Text = "(" + Localizer.Instance.GetLocalizedString("None").ToLower() + ")";

        // Cleared first because StringDictionary.Add throws on a duplicate key; its keys are also
        // stored case-insensitively.
        m_CatalogPartTableColumnCaptions.Clear();
        m_CatalogPartTableColumnCaptions.Add("CalculatedType", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.CalculatedTypeColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Context", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.ContextColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Description", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.DescriptionColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Index", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.IndexColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Name", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.CaptionColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Type", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.TypeColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Units", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.UnitsColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Value", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.ValueColumn.Caption"));
        m_CatalogPartTableColumnCaptions.Add("Visible", Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.VisibleColumn.Caption"));

        m_PartEditorColumnCaptions.Clear();
        // Keys come from DictionaryDataTable's column-name constants, so captions stay matched if
        // those names change.
        m_PartEditorColumnCaptions.Add(MEPIFCCommon.Data.DictionaryDataTable.ColName, Localizer.Instance.GetLocalizedString("SelectedPartEditorGrid.NameColumn.Caption"));
        m_PartEditorColumnCaptions.Add(MEPIFCCommon.Data.DictionaryDataTable.ColValue, Localizer.Instance.GetLocalizedString("SelectedPartEditorGrid.ValueColumn.Caption"));
        m_PartEditorColumnCaptions.Add(MEPIFCCommon.Data.DictionaryDataTable.ColValueType, Localizer.Instance.GetLocalizedString("SelectedPartEditorGrid.ValueTypeColumn.Caption"));
        m_PartEditorColumnCaptions.Add(MEPIFCCommon.Data.DictionaryDataTable.ColResult, Localizer.Instance.GetLocalizedString("SelectedPartEditorGrid.ResultColumn.Caption"));
        m_PartEditorColumnCaptions.Add(MEPIFCCommon.Data.DictionaryDataTable.ColLabel, Localizer.Instance.GetLocalizedString("SelectedPartEditorGrid.LabelColumn.Caption"));


        // Five view buttons share one handler and three shade-mode buttons share another, so each
        // handler tells the buttons apart by the clicked item.
        this.BtnTopView.ItemClick += new ItemClickEventHandler(BtnViewDirection_ItemClick);
        this.BtnSWView.ItemClick += new ItemClickEventHandler(BtnViewDirection_ItemClick);
        this.BtnSEView.ItemClick += new ItemClickEventHandler(BtnViewDirection_ItemClick);
        this.BtnNEView.ItemClick += new ItemClickEventHandler(BtnViewDirection_ItemClick);
        this.BtnNWView.ItemClick += new ItemClickEventHandler(BtnViewDirection_ItemClick);
        this.BtnWireframe.ItemClick += new ItemClickEventHandler(BtnShadeMode_ItemClick);
        this.BtnHidden.ItemClick += new ItemClickEventHandler(BtnShadeMode_ItemClick);
        this.BtnShaded.ItemClick += new ItemClickEventHandler(BtnShadeMode_ItemClick);

        this.BtnTopView.Hint = Localizer.Instance.GetLocalizedString("BtnTopView.Hint"); this.BtnTopView.Caption = "";
        this.BtnSWView.Hint = Localizer.Instance.GetLocalizedString("BtnSWView.Hint"); this.BtnSWView.Caption = "";
        this.BtnSEView.Hint = Localizer.Instance.GetLocalizedString("BtnSEView.Hint"); this.BtnSEView.Caption = "";
        this.BtnNEView.Hint = Localizer.Instance.GetLocalizedString("BtnNEView.Hint"); this.BtnNEView.Caption = "";
        this.BtnNWView.Hint = Localizer.Instance.GetLocalizedString("BtnNWView.Hint"); this.BtnNWView.Caption = "";
        this.BtnWireframe.Hint = Localizer.Instance.GetLocalizedString("BtnWireframe.Hint"); this.BtnWireframe.Caption = "";
        this.BtnHidden.Hint = Localizer.Instance.GetLocalizedString("BtnHidden.Hint"); this.BtnHidden.Caption = "";
        this.BtnShaded.Hint = Localizer.Instance.GetLocalizedString("BtnShaded.Hint"); this.BtnShaded.Caption = "";

        // Captions and hints for the layout and image panels, still from the same localizer
        // resource keys.
        this.IFCPropertySetTemplatesLayout.Text = Localizer.Instance.GetLocalizedString("IFCPropertySetTemplatesLayout.IFCPropertySetTemplatesDropDown.Caption");

        this.ImagePreviewsPanel.Text = Localizer.Instance.GetLocalizedString("AutoCADPreview.Caption");
        this.CatalogImageLabel.Text = Localizer.Instance.GetLocalizedString("CatalogImage.Caption");
        // A single space as NullText shows a blank image box rather than the editor's default null
        // text.
        this.CatalogImage.Properties.NullText = " ";
        this.GDLPreviewImageLabel.Text = Localizer.Instance.GetLocalizedString("GDLPreviewImage.Caption");
        this.GDLPreviewImage.Properties.NullText = " ";

        // Set before UpdateFormCaption so the new form's title shows the localized unnamed file
        // name.
        MEPIFCDictEdit.Settings.GlobalSettings.Instance.CurrentFileName = Localizer.Instance.GetLocalizedString("File.Unnamed");
        UpdateFormCaption();

        // The delegate is kept in a field so the garbage collector cannot reclaim it while native
        // code still calls it.
        _hookProc = new HookProc(KeyboardHook);
        // A WH_KEYBOARD hook on the current thread only, with no module handle, so it sees only
        // keys sent to this UI thread.
        _hook = SetWindowsHookEx(WH_KEYBOARD, _hookProc, new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero), GetCurrentThreadId());

        #endregion

        // Get the current length Measurement ...
        m_current_dwg_measurement = MeasurementValue.Metric;
        // Metric is the fallback; any exception, such as having no active document, is swallowed
        // and leaves the last value assigned.
        try
        {
          // AEC drawing setup variables are preferred; the plain Database.Measurement value is
          // used only when no valid setup object id is returned.
          Database current_dwg = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
          ObjectId drawingsetupvariableid = Autodesk.Aec.ApplicationServices.DrawingSetupVariables.GetInstance(current_dwg, false);
          if (drawingsetupvariableid.IsValid)
          {
            // Opened read-only and then aborted, since nothing is written; aborting simply
            // discards the transaction.
            Autodesk.AutoCAD.DatabaseServices.Transaction t = drawingsetupvariableid.Database.TransactionManager.StartTransaction();
            DrawingSetupVariables setupVariables = (DrawingSetupVariables)t.GetObject(drawingsetupvariableid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            m_current_dwg_measurement = setupVariables.UnitType;
            t.Abort();
          }
          else
            m_current_dwg_measurement = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.Measurement;
        }
        catch { }
      }
    }

    // Enable the DomainType Hierarchy tree if the user presses <Ctrl><Alt>+P while the DictionaryEditor form
    // is active (in focus) only ...
    private IntPtr KeyboardHook(int nCode, IntPtr wParam, IntPtr lParam)
    {
      // Acts only while the page is hidden and for HC_ACTION (nCode 0), where wParam holds the
      // virtual-key code of P.
      if (!(DomainTypeHierarchyPage.PageVisible) && nCode == 0 && wParam.ToInt32() == (int)Keys.P)
      {
        // Bit 0x8000 of GetAsyncKeyState is set while the key is down; VK_MENU is the Alt key.
        bool ctrlIsPressed = (GetAsyncKeyState(VK_CONTROL) & 0x8000) == 0x8000;
        bool altIsPressed = (GetAsyncKeyState(VK_MENU) & 0x8000) == 0x8000;
        if (ctrlIsPressed && altIsPressed)
        {
          // Showing and selecting the page happen once: the hook is removed right after, so later
          // key presses go straight on.
          DomainTypeHierarchyPage.PageVisible = true;
          ElementSourceTab.SelectedTabPage = DomainTypeHierarchyPage;

          if (_hook.ToInt32() != 0)
            UnhookWindowsHookEx(new System.Runtime.InteropServices.HandleRef(null, _hook));

          // Reset to zero so the check above is not repeated against a released hook handle.
          _hook = IntPtr.Zero;
        }
      }

      // Every key is passed on to the next hook, whether or not it opened the page.
      return CallNextHookEx(new System.Runtime.InteropServices.HandleRef(null, _hook), nCode, wParam, lParam);
    }

    // This private member creates the 'Current Part Catalog' catalog tree
    private void InitializeCurrentCatalogTree()
    {
      // A new CatalogManager replaces any earlier one each time the tree is rebuilt.
      CurrentPartCatalogTree.Nodes.Clear();

      m_AdeskMEPCatalogMgr = new CatalogManager();

      foreach(Domain d in m_AdeskMEPCatalogMgr.DomainList())
      {
        // Only the piping, HVAC and electrical domains get a node; other domains in the list are
        // skipped.
        if (d == Domain.DomainPiping || d == Domain.DomainHvac || d == Domain.DomainElectrical)
        {
          string domaincatalogdescription = m_AdeskMEPCatalogMgr.CatalogDescription(d);

          // A null parent makes the node a root of the tree.
          TreeListNode DomainCatalogNode = CurrentPartCatalogTree.AppendNode(new object[] { domaincatalogdescription }, null);    // Append to the root node
          if (DomainCatalogNode != null)
          {
            // HasChildren shows an expand button even though no children are added at this level;
            // the tag records the domain for later lookups.
            DomainCatalogNode.HasChildren = true;
            DomainCatalogNode.Tag = new TreeNodeData();
            (DomainCatalogNode.Tag as TreeNodeData).Domain = d;

            // Each catalog ID string is parsed with new Guid, which throws FormatException for
            // malformed text and stops the build, since nothing here catches it.
            foreach (string id in m_AdeskMEPCatalogMgr.CatalogIDs(d))
            {
              TreeListNode CatalogNode = CurrentPartCatalogTree.AppendNode(new object[] { m_AdeskMEPCatalogMgr.CatalogDescription(d, id) }, DomainCatalogNode);
              if (CatalogNode != null)
              {
                CatalogNode.HasChildren = true;
                CatalogNode.Tag = new TreeNodeData();
                (CatalogNode.Tag as TreeNodeData).Domain = d;
                (CatalogNode.Tag as TreeNodeData).CatalogID = new Guid(id);
              }
            }
          }
        }
      }
    }


    // This private member populates the Proxy Type Hierarchy tree structure
    private void InitializeDomainTypeHierarchyTree()
    {
      // The domain type tree is rebuilt from GlobalData.DomainTypeHierarchy each time this runs.
      DomainTypeTree.ClearNodes();

      foreach (KeyValuePair<Domain, MEPTypeList> pair in GlobalData.DomainTypeHierarchy)
      {
        // One root per domain; its tag carries only the domain, leaving PartType at its default.
        TreeListNode domainNode = DomainTypeTree.AppendNode(new object[] { Utility.GetEnumString(pair.Key, true) }, null);
        domainNode.Tag = new TreeNodeData();
        (domainNode.Tag as TreeNodeData).Domain = pair.Key;
        foreach (Autodesk.Aec.Building.DatabaseServices.Type type in pair.Value)
        {
          switch(type)
          {
            case Autodesk.Aec.Building.DatabaseServices.Type.TypeUserDefined:
            // The catch-all types TypeUserDefined and TypeAny get no node.
            case Autodesk.Aec.Building.DatabaseServices.Type.TypeAny: break; // skip general types
            default:
              // Every other type becomes a child of its domain, tagged with both domain and type.
              TreeListNode typeNode = DomainTypeTree.AppendNode(new object[] { Utility.GetEnumString(type, true) }, domainNode);
              typeNode.Tag = new TreeNodeData();
              (typeNode.Tag as TreeNodeData).Domain = pair.Key;
              (typeNode.Tag as TreeNodeData).PartType = type;
              break;
          }
        }
      }
    }

    // This private member clears the entities from the preview control
    private void ClearPreviewMember()
    {
      // Now have to manually clean up memory after each change ...
      m_SelectedPartPreviewMemberEntity = null;
      // Markers are cleared along with the preview entity so no reference to a removed entity
      // stays cached.
      m_SelectedPartPortMarkers.Clear();

      // Remove all entities from the preview control and redraw it
      PreviewEntityRemoveAll();   
      // Invalidate requests a repaint so the emptied preview is redrawn.
      m_AcadPreviewCtrl.Invalidate();
    }
  }
}
