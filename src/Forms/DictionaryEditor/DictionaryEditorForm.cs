using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Autodesk;
using Autodesk.Aec;
using Autodesk.Aec.ApplicationServices;
using Autodesk.Aec.Building;
using Autodesk.Aec.Building.ApplicationServices;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DevExpress.XtraEditors.Mask;
using AcadPreview;
using MEPIFCCommon.Data;
using MEPIFCDictEdit.Controls;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Settings;


namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
    /// <summary>
    /// The main dialog for the application.
    /// </summary>
    public partial class DictionaryEditorForm : DevExpress.XtraEditors.XtraForm
    {
        #region Constants and members

        /// <summary>
        /// Standard Win32 hook id for a thread keyboard hook, used with SetWindowsHookEx; the VK_
        /// values below are virtual-key codes for GetAsyncKeyState.
        /// </summary>
        public const int WH_KEYBOARD = 2;
        public const short VK_SHIFT = 0x10;
        public const short VK_CONTROL = 0x11;
        public const short VK_MENU = 0x12;

        CatalogManager m_AdeskMEPCatalogMgr;
        MEPIFCDictEdit.Data.IFCPropertySetTemplates.IFCPropertySetTemplates m_IFCPropSetTemplates;

        /// <summary>
        /// This variable is written to with the TreeNodeData of the selected part, and is
        /// then and used to read the part data. When the part data is read, the values in 
        /// this member are translated into a new instance of PartData, which will be 
        /// written to the current dictionary under this part's name. This member is an instance of
        /// TreeNodeData, because we can then write this object directly from event handlers in 
        /// the tree view.
        /// </summary>
        TreeNodeData m_SelectedPartTreeNodeData;

        DataExpandedTable m_SelectedPartExpandedDataTable;

        /// <summary>
        /// Stays null until Load or New assigns a fresh instance; both replace it wholesale, and
        /// nothing carries over from the previous dictionary.
        /// </summary>
        IFCDictionaryDataSet m_IFCDictionary = null;

        /// <summary>
        /// Object to control AutoCAD's graphics preview system.
        /// </summary>
        AcadPreview.AcadPreviewCtrl m_AcadPreviewCtrl;

        /// <summary>
        /// This variable is written to with the an 'uncommitted' member entity when a tree node is 
        /// selected. This member is then used to generate the image preview of the member. When
        /// a new member is generated it is written over this member variable, and the old member is
        /// deleted from its parent database (if the database does not equal the activeDocument database).
        /// </summary>
        Autodesk.Aec.Building.DatabaseServices.Member m_SelectedPartPreviewMemberEntity;

        /// <summary>
        /// These variables are the solid to display in the tripod. The solid's dimension are read
        /// from the catalog part, the colors and namesXYZ are set constant.
        /// </summary>
        Autodesk.AutoCAD.DatabaseServices.Solid3d m_TransformedUcsXAxis;
        Autodesk.AutoCAD.DatabaseServices.Solid3d m_TransformedUcsYAxis;
        Autodesk.AutoCAD.DatabaseServices.Solid3d m_TransformedUcsZAxis;

        /// <summary>
        /// Control and repository for the vector edit control that allow user input of intuitive
        /// formats for vector values.
        /// </summary>
        MEPIFCDictEdit.Controls.VectorEdit.RepositoryItemVectorEdit RITVectorEdit;

        /// <summary>
        /// Editor used only for Value cells of visible BasicTable rows; its data source and display
        /// column are reassigned each time such a cell is edited.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit RITGridLookupForCatalogData;

        /// <summary>
        /// These string dictionaries maps colunm names used in the translate classes to
        /// localized strings.
        /// </summary>
        StringDictionary m_CatalogPartTableColumnCaptions;
        StringDictionary m_PartEditorColumnCaptions;

        /// <summary>
        /// Image preview cache. Contains all the catalog image previews. This will increase performance
        /// significantly in case when the design set contains many duplicate parts, since the catalog
        /// image only is retrieved once per part (from PartFamilyLibrary.dwg).
        /// </summary>
        Dictionary<string, Bitmap> m_CatalogImageCache;

        /// <summary>
        /// If a catalog class doesn't have a preset UCS width and depth, we store here the
        /// values taken from the current drawing units.. 
        /// </summary>
        MeasurementValue m_current_dwg_measurement;

        /// <summary>
        /// Member delegate.
        /// </summary>
        HookProc _hookProc;

        #endregion

        #region Event guards

        bool IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = false;

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.LookAndFeel.DefaultLookAndFeel DefaultLookAndFeel;
        private DevExpress.XtraBars.Docking.DockManager MainDockMgr;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager MainBarMgr;
        private DevExpress.XtraBars.Bar MainToolBar;
        private DevExpress.XtraBars.Bar MainMenuBar;
        private DevExpress.XtraBars.Bar MainStatusBar;
        private DevExpress.XtraBars.BarAndDockingController MainBarAndDockingController;
        private DevExpress.XtraBars.BarEditItem MainProgressBarEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar MainProgressBar;
        private DevExpress.XtraEditors.Repository.PersistentRepository ControlRepository;
        private DevExpress.XtraBars.Docking.DockPanel PartSelectPanel;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraTab.XtraTabControl ElementSourceTab;
        private DevExpress.XtraTab.XtraTabPage CurrentPartCatalogPage;
        private DevExpress.XtraTab.XtraTabPage DomainTypeHierarchyPage;
        private DevExpress.XtraTreeList.TreeList CurrentPartCatalogTree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CurrentPartCatalogTreeColumn0;
        private DevExpress.XtraTreeList.TreeList DomainTypeTree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ProxyTreeColumn0;
        private DevExpress.XtraBars.Docking.DockPanel ImagePreviewsPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraEditors.SplitContainerControl PreviewImagesSplitter;
        private DevExpress.XtraEditors.PictureEdit CatalogImage;
        private DevExpress.XtraEditors.ComboBoxEdit GDLPreviewSelect;
        private DevExpress.XtraEditors.PictureEdit GDLPreviewImage;
        private DevExpress.XtraBars.Docking.DockPanel InstancePreviewsPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private DevExpress.XtraEditors.SplitContainerControl InstancePreviewSplitter;
        private DevExpress.XtraEditors.LabelControl SelectedPartText;
        private DevExpress.XtraEditors.LabelControl SelectedPartLabel;
        private DevExpress.XtraEditors.SplitContainerControl EditorGridsSplitter;
        private DevExpress.XtraGrid.GridControl SelectedPartCatalogDataGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView SelectedPartCatalogDataGridMainView;
        private DevExpress.XtraGrid.GridControl SelectedPartEditorGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView SelectedPartEditorGridMainView;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RITDropDownForCatalogData;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RITDropDownForPartEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit RITTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit RITCheckBox;
        private DevExpress.XtraBars.Bar PartEditorGridToolbar;
        private DevExpress.XtraBars.BarButtonItem BtnAddUserProperty;
        private DevExpress.XtraBars.BarButtonItem BtnAddTranslation;
        private DevExpress.XtraBars.BarButtonItem BtnAddRotateAroundX;
        private DevExpress.XtraBars.BarButtonItem BtnAddRotateAroundY;
        private DevExpress.XtraBars.BarButtonItem BtnAddRotateAroundZ;
        private DevExpress.XtraBars.BarButtonItem BtnRemoveProperty;
        private DevExpress.XtraBars.BarButtonItem BtnSave;
        private DevExpress.XtraBars.BarButtonItem BtnUp;
        private DevExpress.XtraBars.BarButtonItem BtnDown;
        private DevExpress.XtraBars.BarSubItem mnuFile;
        private DevExpress.XtraBars.BarButtonItem mnuFileSave;
        private DevExpress.XtraBars.BarButtonItem mnuFileExit;
        private DevExpress.XtraBars.BarButtonItem mnuFileNew;
        private DevExpress.XtraBars.BarButtonItem mnuFileLoad;
        private DevExpress.XtraBars.BarButtonItem mnuFileSaveAs;
        private DevExpress.XtraBars.BarButtonItem BtnLoad;
        private DevExpress.XtraBars.BarButtonItem BtnNew;
        private DevExpress.XtraBars.BarButtonItem BtnSaveAs;
        private DevExpress.XtraTab.XtraTabPage MembersInOpenedDrawingsPage;
        private DevExpress.XtraBars.StandaloneBarDockControl PartEditorGridBarDockAbove;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit LogoEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarButtonItem BtnHelp;
        private DevExpress.XtraBars.StandaloneBarDockControl AutoCADPreviewToolbarDock;
        private DevExpress.XtraBars.Bar AcadPreviewToolbar;
        private DevExpress.XtraBars.BarButtonItem BtnTopView;
        private DevExpress.XtraBars.BarButtonItem BtnSWView;
        private DevExpress.XtraBars.BarButtonItem BtnSEView;
        private DevExpress.XtraBars.BarButtonItem BtnNEView;
        private DevExpress.XtraBars.BarButtonItem BtnNWView;
        private DevExpress.XtraBars.BarButtonItem BtnWireframe;
        private DevExpress.XtraBars.BarButtonItem BtnHidden;
        private DevExpress.XtraBars.BarButtonItem BtnShaded;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.ComboBoxEdit IFCPropertySetTemplatesDropDown;
        private DevExpress.XtraLayout.LayoutControl InfoPanel;
        private DevExpress.XtraLayout.LayoutControlGroup InfoPanelLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControl InfoPanel2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem IFCPropertySetTemplatesLayout;
        private DevExpress.XtraEditors.LabelControl CatalogImageLabel;
        private DevExpress.XtraEditors.LabelControl GDLPreviewImageLabel;
        private DevExpress.XtraBars.BarButtonItem BtnClearPropertySet;
        private DevExpress.XtraBars.BarStaticItem MainProgressBarStatusMessage;
        private DevExpress.XtraBars.BarButtonItem BtnAddPorts;

        #region Win32 imports

        [DllImport("user32.dll", EntryPoint = "SetWindowsHookEx", CharSet = CharSet.Auto)]
        static extern IntPtr SetWindowsHookEx(int hookid, HookProc pfnhook, HandleRef hinst, int threadid);

        [DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern bool UnhookWindowsHookEx(HandleRef hhook);

        [DllImport("user32.dll", EntryPoint = "CallNextHookEx", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern IntPtr CallNextHookEx(HandleRef hhook, int code, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// Hooks installed with a thread id only see that thread's input, so the current thread id
        /// is paired with SetWindowsHookEx.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern int GetCurrentThreadId();

        /// <summary>
        /// The high-order bit of the result is set while the key is down at the moment of the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern short GetAsyncKeyState(int vkey);

        #endregion

        #region File and help commands

        /// <summary>
        /// Main toolbar event handlers (File).
        /// Events for save, saveas, load and new from the main toolbar.
        /// </summary>
        void InitializeMainToolbarEventHandlers()
        {
            //File
            EnableSave(false);
            BtnSave.ItemClick += new ItemClickEventHandler(BtnSave_ItemClick);
            BtnSaveAs.ItemClick += new ItemClickEventHandler(BtnSaveAs_ItemClick);
            BtnLoad.ItemClick += new ItemClickEventHandler(BtnLoad_ItemClick);
            BtnNew.ItemClick += new ItemClickEventHandler(BtnNew_ItemClick);
        }


        /// <summary>
        /// The toolbar event handlers for File -> Load.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A ItemClickEventArgs that contains the event data.</param>
        void BtnLoad_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The Save button's Enabled state doubles as the unsaved-changes flag for the
                // whole form.
                if (BtnSave.Enabled)
                {
                    DialogResult mbresult = MessageBox.Show(MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("UnsavedChanges.Question"),
                        MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("UnsavedChanges.Caption"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel keeps the current dictionary untouched; No falls through and discards
                    // its changes.
                    if (mbresult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (mbresult == DialogResult.Yes)
                    {
                        this.DoSave(false);
                        // DoSave leaves Save enabled when the user cancels the save dialog or
                        // saving throws, so the load is abandoned rather than losing the edits.
                        if (BtnSave.Enabled)
                        {
                            return;
                        }
                    }
                }

                OpenFileDialog openchooser = new OpenFileDialog();
                openchooser.Title = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("Dialog.LoadDictionary.Caption");
                // Only existing files can be chosen, since the path is loaded directly below.
                openchooser.CheckFileExists = true;
                openchooser.DefaultExt = "xml";
                openchooser.Filter = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("Filter.DictionaryFiles");
                // FilterIndex is 1-based, so this selects the first filter pair.
                openchooser.FilterIndex = 1;
                DialogResult result = openchooser.ShowDialog(this);
                if (result != DialogResult.OK)
                {
                    openchooser.Dispose();
                    return;
                }
                // Read the path before disposing the dialog.
                string path = openchooser.FileName;
                openchooser.Dispose();

                // create new.
                m_IFCDictionary = new IFCDictionaryDataSet();
                // Set before Load so that problems reported during loading are shown to the user.
                m_IFCDictionary.ExceptionListener = delegate(Exception exUnknown)
                {
                    MessageBox.Show(string.Format("\n** Exception: {0}\n** Source: {1}\n** Stack: {2}", exUnknown.Message,
                        exUnknown.Source, exUnknown.StackTrace), "Exception");
                };
                // load the existing dictionary.
                m_IFCDictionary.Load(path);

                // Reached only when Load returns without throwing, so the remembered file name
                // always follows a completed load.
                GlobalSettings.Instance.CurrentFileName = path;

                // A freshly loaded dictionary has no edits yet.
                EnableSave(false);
                UpdateFormCaption();
                // Calling the tab handler directly rebuilds the selected source tab against the
                // new dictionary; the previous page is passed as null.
                ElementSourceTab_SelectedPageChanged(ElementSourceTab, new TabPageChangedEventArgs(null, ElementSourceTab.SelectedTabPage));
                Invalidate(true);
            }
            catch (Exception ex)
            {
                Main.UniversalExceptionHandler(this, ex, null);
            }
        }


        /// <summary>
        /// The toolbar event handlers for File -> Save.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A ItemClickEventArgs that contains the event data.</param>
        void BtnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // DoSave(false) still shows the file dialog when the current file name does not exist
            // on disk.
            this.DoSave(false);
        }


        /// <summary>
        /// The toolbar event handlers for File -> SaveAs.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A ItemClickEventArgs that contains the event data.</param>
        void BtnSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DoSave(true);
        }


        /// <summary>
        /// The toolbar event handlers for File -> New.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A ItemClickEventArgs that contains the event data.</param>
        void BtnNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same unsaved-changes prompt as Load: Cancel aborts, Yes saves and aborts if the save
            // did not complete, No discards.
            if (BtnSave.Enabled)
            {
                DialogResult mbresult = MessageBox.Show(MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("UnsavedChanges.Question"),
                    MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("UnsavedChanges.Caption"), MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (mbresult == DialogResult.Cancel)
                {
                    return;
                }
                else if (mbresult == DialogResult.Yes)
                {
                    this.DoSave(false);
                    if (BtnSave.Enabled)
                    {
                        return;
                    }
                }
            }

            // The new, empty dictionary starts unmodified.
            EnableSave(false);

            // create new.
            m_IFCDictionary = new IFCDictionaryDataSet();

            // A bare localized name with no directory; DoSave(false) only writes to it without
            // asking if a file of that name already exists in the process's current directory.
            GlobalSettings.Instance.CurrentFileName = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("File.Unnamed");

            UpdateFormCaption();
            ElementSourceTab_SelectedPageChanged(ElementSourceTab, new TabPageChangedEventArgs(null, ElementSourceTab.SelectedTabPage));
            Invalidate(true);
        }


        /// <summary>
        /// Enables the Save toolbar items in main toolbar and menu bar.
        /// </summary>
        /// <param name="enable">If true, enables the Save item.</param>
        void EnableSave(bool enable)
        {
            // Toolbar and menu items are always switched together so both reflect the same unsaved
            // state.
            BtnSave.Enabled = mnuFileSave.Enabled = enable;
        }


        /// <summary>
        /// Performs the actual save operation.
        /// </summary>
        /// <example>
        /// This sample shows how to call the DoSave method.
        /// <code>
        /// DialogResult mbresult = DoSave(false);
        /// </code>
        /// </example>
        /// <param name="saveAs">If true, saves to new file.</param>
        /// <returns>Returns a DialogResult object.</returns>
        DialogResult DoSave(bool saveAs)
        {
            // May be the unnamed placeholder from New, or null before any load or new.
            string path = GlobalSettings.Instance.CurrentFileName;

            FileInfo fi = null;
            if (!saveAs)
            {
                // FileInfo throws for a null, empty or malformed path; fi then stays null and the
                // dialog offers the default dictionary name.
                try
                {
                    fi = new FileInfo(path);
                }
                catch
                {
                }
                // Save on a file that does not exist yet turns into Save As.
                if (fi == null || !fi.Exists)
                {
                    saveAs = true;
                }
            }

            if (saveAs)
            {
                SaveFileDialog savechooser = new SaveFileDialog();
                savechooser.Title = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("Dialog.SaveDictionary.Caption");
                savechooser.AddExtension = true;
                savechooser.DefaultExt = "xml";
                savechooser.Filter = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("Filter.DictionaryFiles");
                savechooser.FilterIndex = 1;
                // fi is only set when plain Save was requested and fell through to Save As; an
                // explicit Save As leaves it null and starts from the default name.
                if (fi != null)
                {
                    if (fi.Exists)
                    {
                        savechooser.FileName = fi.Name;
                    }
                    else
                    {
                        savechooser.FileName = path;
                    }
                    // A relative path resolves against the process's current directory here.
                    if (fi.Directory.Exists)
                    {
                        savechooser.InitialDirectory = fi.DirectoryName;
                    }
                }
                else
                {
                    savechooser.FileName = MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("Dialog.SaveDictionary.DefaultDictionaryName");
                }
                DialogResult result = savechooser.ShowDialog(this);
                if (result != DialogResult.OK)
                {
                    savechooser.Dispose();
                    // Returns the dialog's result (for example Cancel) with Save still enabled,
                    // which callers read as an unfinished save.
                    return result;
                }
                path = savechooser.FileName;
                savechooser.Dispose();
            }

            try
            {
                // The file name, Save state and caption change only after Save succeeds; on an
                // exception all three keep their previous values.
                m_IFCDictionary.Save(path);
                GlobalSettings.Instance.CurrentFileName = path;

                EnableSave(false);

                UpdateFormCaption();
            }
            catch (Exception ex)
            {
                Main.UniversalExceptionHandler(this, ex, null);
                // Cancel tells callers the dictionary was not written.
                return DialogResult.Cancel;
            }

            return DialogResult.OK;
        }


        /// <summary>
        /// Associates event handlers with the main menu commands.
        /// </summary>
        void InitializeMainMenuEventHandlers()
        {
            //File
            mnuFileLoad.ItemClick += new ItemClickEventHandler(BtnLoad_ItemClick);
            mnuFileSave.ItemClick += new ItemClickEventHandler(BtnSave_ItemClick);
            mnuFileSaveAs.ItemClick += new ItemClickEventHandler(BtnSaveAs_ItemClick);
            mnuFileNew.ItemClick += new ItemClickEventHandler(BtnNew_ItemClick);
            mnuFileExit.ItemClick += new ItemClickEventHandler(mnuFileClose_ItemClick);

            // Help
            BtnHelp.ItemClick += new ItemClickEventHandler(BtnHelp_ItemClick);
        }


        void mnuFileClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// The event handler for the button "Help". Opens the user manual.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A ItemClickEventArgs that contains the event data.</param>
        void BtnHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The help file is looked up beside this assembly; its name comes from the
                // localizer, so each language can point at its own manual.
                FileInfo fi = new FileInfo(this.GetType().Assembly.Location);
                string path = fi.DirectoryName + Path.DirectorySeparatorChar + MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("HelpFileName");
                fi = new FileInfo(path);
                // A missing help file is ignored silently, as are any errors from starting it.
                if (fi.Exists)
                {
                    // Opens the file with whatever program is associated with its extension.
                    Process.Start(path);
                }
            }
            catch { }
        }

        #endregion

        #region Catalog part data grid

        /// <summary>
        /// Event handlers for the CatalogPartTable grid.
        /// </summary>
        void InitializeCatalogPartDataTableGridEventHandlers()
        {
            // Handle a catalog part data table grid data source change by invalidating the view.
            SelectedPartCatalogDataGrid.DataSourceChanged += new EventHandler(CatalogPartDataTableGrid_DataSourceChanged);
            SelectedPartCatalogDataGridMainView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(CatalogPartDataTableGridMainView_CustomColumnDisplayText);
            SelectedPartCatalogDataGridMainView.CustomRowCellEditForEditing += new CustomRowCellEditEventHandler(CatalogPartDataTableGridMainView_CustomRowCellEditForEditing);
            SelectedPartCatalogDataGridMainView.RowUpdated += new RowObjectEventHandler(CatalogPartDataTableGridMainView_RowUpdated);
            SelectedPartCatalogDataGridMainView.RowCellStyle += new RowCellStyleEventHandler(SelectedPartCatalogDataGridMainView_RowCellStyle);

            RITDropDownForCatalogData.SelectedIndexChanged += new EventHandler(RITDropDownForCatalogData_SelectedIndexChanged);
            RITGridLookupForCatalogData.CloseUp += new CloseUpEventHandler(RITLookupForCatalogData_CloseUp);
        }


        /// <summary>
        /// Every cell is painted gray by default; only the cases below are switched to white.
        /// </summary>
        void SelectedPartCatalogDataGridMainView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            try
            {
                e.Appearance.BackColor = Color.Gainsboro;
                e.Appearance.ForeColor = Color.Black;

                DataRowView drv = SelectedPartCatalogDataGridMainView.GetRow(e.RowHandle) as DataRowView;

                // Rows that are not DataRowView keep the default gray.
                if (drv == null) return;

                if (e.Column.FieldName == "Value")
                {
                    CatalogPartTable.Group group = (CatalogPartTable.Group)drv["Group"];
                    // Value cells are white only for rows whose Group equals 0 or ConstantList.
                    if (group == 0 || group == (CatalogPartTable.Group.ConstantList))
                    {
                        e.Appearance.BackColor = Color.White;
                        e.Appearance.ForeColor = Color.Black;
                    }
                }
                else if (e.Column.FieldName == "Name")
                {
                    e.Appearance.BackColor = Color.White;
                    e.Appearance.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                Main.UniversalExceptionHandler(this, ex, null);
            }
        }


        /// <summary>
        /// Applies a repository item to the row cell while the user edits it.
        /// 
        /// In e.RepositoryItem the repository item to use for editing the cell is specified.
        /// 
        /// In this method a ComboBox is set as the repository item for the value column if
        /// and only if the value list found in this catalog part tree node' CatalogPartTable 
        /// object is not null. The value found for the column Name is then looked up in the
        /// value list item, and if found the array of possible values for the type is 
        /// inserted into the combo box and set to the repository item used by the grid while
        /// editing.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A CustomRowCellEditEventArgs that contains the event data.</param>
        void CatalogPartDataTableGridMainView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // The default for every cell is a read-only text editor. RITTextEdit is one shared
            // repository item, so ReadOnly set here applies wherever that item is used.
            try
            {
                RITTextEdit.ReadOnly = true;

                e.RepositoryItem = RITTextEdit;

                DataRowView drv = SelectedPartCatalogDataGrid.MainView.GetRow(e.RowHandle) as DataRowView;
                if (drv == null) return;

                // BasicTable rows edit through the lookup; all other groups may get a combo box or
                // check box below.
                if (((CatalogPartTable.Group)drv["Group"]) == CatalogPartTable.Group.BasicTable)
                {
                    if (e.Column.FieldName == "Value" && ((bool)drv["Visible"]))
                    {
                        CatalogPartTable cpt = this.SelectedPartCatalogDataGrid.DataSource as CatalogPartTable;
                        // Without a basic table the cell keeps the read-only text editor.
                        if (cpt.HasBasicTable)
                        {
                            // Cleared first so the assignment below counts as a change even when
                            // the same table object is assigned again.
                            RITGridLookupForCatalogData.DataSource = null;
                            RITGridLookupForCatalogData.DataSource = cpt.BasicTable;
                            // The row's Name selects which basic-table column the lookup displays.
                            RITGridLookupForCatalogData.DisplayMember = (string)drv["Name"];
                            e.RepositoryItem = RITGridLookupForCatalogData;

                        }

                    }
                }
                else
                {
                    string values_property_name;

                    switch (e.Column.FieldName)
                    {
                        case "Value":
                            values_property_name = drv["Name"] as string;
                            CatalogPartTable cpt = this.SelectedPartCatalogDataGrid.DataSource as CatalogPartTable;
                            // The combo box is shared by all rows, so its items are replaced with
                            // this property's value list each time the editor opens.
                            if (cpt.HasValueList(values_property_name))
                            {
                                // BeginUpdate and EndUpdate batch the Clear and AddRange into one
                                // refresh.
                                RITDropDownForCatalogData.Items.BeginUpdate();
                                RITDropDownForCatalogData.Items.Clear();
                                RITDropDownForCatalogData.Items.AddRange(cpt[values_property_name]);
                                RITDropDownForCatalogData.Items.EndUpdate();
                                e.RepositoryItem = RITDropDownForCatalogData;
                            }
                            break;
                        case "Visible":
                            // Visible is shown as a read-only two-state check box.
                            RITCheckBox.AllowGrayed = false;
                            RITCheckBox.ReadOnly = true;
                            e.RepositoryItem = RITCheckBox;
                            break;
                    }
                }

            }
            catch { }
        }


        /// <summary>
        /// Picking a row in the basic-table lookup copies that table row into every BasicTable row
        /// of the grid, matched by Name to the table's column names. Example: with columns "A" and
        /// "B", editing the row named "A" also sets the Value of the row named "B" to the chosen
        /// table row's "B".
        /// </summary>
        void RITLookupForCatalogData_CloseUp(object sender, CloseUpEventArgs e)
        {
            try
            {
                // get values and row index of selected entity.
                DataRowView SelectedRow = e.Value as DataRowView;
                // The focused grid row is the one whose Value cell is being edited.
                DataRowView SelectableRow = SelectedPartCatalogDataGridMainView.GetRow(SelectedPartCatalogDataGridMainView.FocusedRowHandle) as DataRowView;
                string CatalogPropName = (string)SelectableRow["Name"];

                //                        get current data grid view data source
                CatalogPartTable cpt = SelectedPartCatalogDataGrid.DataSource as CatalogPartTable;

                //                        loop through it. (scroll associated rows synchronously.)
                foreach (System.Data.DataRow r in cpt.Rows)
                {
                    // exclude propname and basictable group.
                    if ((CatalogPartTable.Group)r["Group"] == CatalogPartTable.Group.BasicTable &&
                        (string)r["Name"] != CatalogPropName)
                    {
                        // Each BasicTable row's Name must be a column of the basic table; an
                        // unknown name throws, and the steps below are skipped without any
                        // message.
                        r["Value"] = SelectedRow.Row[(string)r["Name"]];
                    }
                }

                // Replaces the picked DataRowView with the plain column value so the edited cell
                // stores a value, not a row.
                e.Value = SelectedRow.Row[CatalogPropName];

                // Only the edited name and value are passed on; the other BasicTable rows were
                // already updated above. The preview member, editor expressions and UCS tripod are
                // then rebuilt in that order.
                ReloadCurrentPartDataRecord(new object[] { CatalogPropName, e.Value });
                UpdatePreviewMember();
                RecalculatePartEditorExpressions();
                this.UpdateTransformedUCSTripod();

            }
            catch { }
        }


        void CatalogPartDataTableGridMainView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "Group")
                {
                    // Group is stored as the enum and shown through its display name.
                    e.DisplayText = CatalogPartTable.GroupName((CatalogPartTable.Group)e.Value);
                }
                else if (e.Column.FieldName == "Type" || e.Column.FieldName == "CalculatedType")
                {
                    // Transformation rows are constant and never pass through the catalog
                    // database, so their type stays Undetermined and is shown as "--".
                    if ((CatalogDataType)e.Value == CatalogDataType.Undetermined)
                    {
                        // note: transformation are not run through catalog database, they are constant.
                        //      thus type is Undetermined.
                        //      These rows should instead have Category = CatalogCategory.None.
                        e.DisplayText = "--";
                    }
                    else
                    {
                        e.DisplayText = Autodesk.Aec.Building.DatabaseServices.Utility.GetLocalString((CatalogDataType)e.Value);
                    }
                }
                else if (e.Column.FieldName == "Context")
                {
                    // Context values are shown through their localized names.
                    e.DisplayText = Autodesk.Aec.Building.DatabaseServices.Utility.GetLocalString((Autodesk.Aec.Building.DatabaseServices.Context)e.Value);
                }
            }
            catch { }
        }


        #endregion
    }
}
