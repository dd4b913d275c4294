namespace MEPIFCDictEdit.Forms.DictionaryEditor {
    partial class DictionaryEditorForm {
        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryEditorForm));
            this.DefaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.MainDockMgr = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.MainBarAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.InstancePreviewsPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.PartSelectPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ElementSourceTab = new DevExpress.XtraTab.XtraTabControl();
            this.CurrentPartCatalogPage = new DevExpress.XtraTab.XtraTabPage();
            this.CurrentPartCatalogTree = new DevExpress.XtraTreeList.TreeList();
            this.CurrentPartCatalogTreeColumn0 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.DomainTypeHierarchyPage = new DevExpress.XtraTab.XtraTabPage();
            this.DomainTypeTree = new DevExpress.XtraTreeList.TreeList();
            this.ProxyTreeColumn0 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.MembersInOpenedDrawingsPage = new DevExpress.XtraTab.XtraTabPage();
            this.ImagePreviewsPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.PreviewImagesSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.InstancePreviewSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.AutoCADPreviewToolbarDock = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.CatalogImage = new DevExpress.XtraEditors.PictureEdit();
            this.CatalogImageLabel = new DevExpress.XtraEditors.LabelControl();
            this.GDLPreviewImage = new DevExpress.XtraEditors.PictureEdit();
            this.GDLPreviewSelect = new DevExpress.XtraEditors.ComboBoxEdit();
            this.GDLPreviewImageLabel = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.SelectedPartText = new DevExpress.XtraEditors.LabelControl();
            this.InfoPanel = new DevExpress.XtraLayout.LayoutControl();
            this.SelectedPartLabel = new DevExpress.XtraEditors.LabelControl();
            this.InfoPanelLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.EditorGridsSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.SelectedPartCatalogDataGrid = new DevExpress.XtraGrid.GridControl();
            this.SelectedPartCatalogDataGridMainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SelectedPartEditorGrid = new DevExpress.XtraGrid.GridControl();
            this.SelectedPartEditorGridMainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PartEditorGridBarDockAbove = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.InfoPanel2 = new DevExpress.XtraLayout.LayoutControl();
            this.IFCPropertySetTemplatesDropDown = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.IFCPropertySetTemplatesLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.MainBarMgr = new DevExpress.XtraBars.BarManager(this.components);
            this.MainToolBar = new DevExpress.XtraBars.Bar();
            this.BtnNew = new DevExpress.XtraBars.BarButtonItem();
            this.BtnLoad = new DevExpress.XtraBars.BarButtonItem();
            this.BtnSave = new DevExpress.XtraBars.BarButtonItem();
            this.BtnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.MainMenuBar = new DevExpress.XtraBars.Bar();
            this.mnuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileNew = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileLoad = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileSave = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExit = new DevExpress.XtraBars.BarButtonItem();
            this.BtnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.MainStatusBar = new DevExpress.XtraBars.Bar();
            this.MainProgressBarEdit = new DevExpress.XtraBars.BarEditItem();
            this.MainProgressBar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.MainProgressBarStatusMessage = new DevExpress.XtraBars.BarStaticItem();
            this.PartEditorGridToolbar = new DevExpress.XtraBars.Bar();
            this.BtnAddUserProperty = new DevExpress.XtraBars.BarButtonItem();
            this.BtnAddTranslation = new DevExpress.XtraBars.BarButtonItem();
            this.BtnAddRotateAroundX = new DevExpress.XtraBars.BarButtonItem();
            this.BtnAddRotateAroundY = new DevExpress.XtraBars.BarButtonItem();
            this.BtnAddRotateAroundZ = new DevExpress.XtraBars.BarButtonItem();
            this.BtnAddPorts = new DevExpress.XtraBars.BarButtonItem();
            this.BtnUp = new DevExpress.XtraBars.BarButtonItem();
            this.BtnDown = new DevExpress.XtraBars.BarButtonItem();
            this.BtnRemoveProperty = new DevExpress.XtraBars.BarButtonItem();
            this.BtnClearPropertySet = new DevExpress.XtraBars.BarButtonItem();
            this.AcadPreviewToolbar = new DevExpress.XtraBars.Bar();
            this.BtnTopView = new DevExpress.XtraBars.BarButtonItem();
            this.BtnSWView = new DevExpress.XtraBars.BarButtonItem();
            this.BtnSEView = new DevExpress.XtraBars.BarButtonItem();
            this.BtnNEView = new DevExpress.XtraBars.BarButtonItem();
            this.BtnNWView = new DevExpress.XtraBars.BarButtonItem();
            this.BtnWireframe = new DevExpress.XtraBars.BarButtonItem();
            this.BtnHidden = new DevExpress.XtraBars.BarButtonItem();
            this.BtnShaded = new DevExpress.XtraBars.BarButtonItem();
            this.LogoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ControlRepository = new DevExpress.XtraEditors.Repository.PersistentRepository(this.components);
            this.RITDropDownForCatalogData = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.RITDropDownForPartEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.RITTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.RITCheckBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.MainDockMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBarAndDockingController)).BeginInit();
            this.InstancePreviewsPanel.SuspendLayout();
            this.PartSelectPanel.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ElementSourceTab)).BeginInit();
            this.ElementSourceTab.SuspendLayout();
            this.CurrentPartCatalogPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentPartCatalogTree)).BeginInit();
            this.DomainTypeHierarchyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DomainTypeTree)).BeginInit();
            this.ImagePreviewsPanel.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewImagesSplitter)).BeginInit();
            this.PreviewImagesSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InstancePreviewSplitter)).BeginInit();
            this.InstancePreviewSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CatalogImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GDLPreviewImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GDLPreviewSelect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanel)).BeginInit();
            this.InfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanelLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditorGridsSplitter)).BeginInit();
            this.EditorGridsSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartCatalogDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartCatalogDataGridMainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartEditorGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartEditorGridMainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanel2)).BeginInit();
            this.InfoPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IFCPropertySetTemplatesDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IFCPropertySetTemplatesLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBarMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITDropDownForCatalogData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITDropDownForPartEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITCheckBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DefaultLookAndFeel
            // 
            this.DefaultLookAndFeel.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // MainDockMgr
            // 
            this.MainDockMgr.Controller = this.MainBarAndDockingController;
            this.MainDockMgr.Form = this;
            this.MainDockMgr.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.InstancePreviewsPanel});
            this.MainDockMgr.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.PartSelectPanel,
            this.ImagePreviewsPanel});
            this.MainDockMgr.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // MainBarAndDockingController
            // 
            this.MainBarAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MainBarAndDockingController.LookAndFeel.UseWindowsXPTheme = true;
            this.MainBarAndDockingController.PaintStyleName = "WindowsXP";
            // 
            // InstancePreviewsPanel
            // 
            this.InstancePreviewsPanel.Controls.Add(this.controlContainer2);
            this.InstancePreviewsPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.InstancePreviewsPanel.ID = new System.Guid("e1ad16a7-f9de-4886-bbf8-551d8288691b");
            this.InstancePreviewsPanel.Location = new System.Drawing.Point(0, 0);
            this.InstancePreviewsPanel.Name = "InstancePreviewsPanel";
            this.InstancePreviewsPanel.Options.AllowDockBottom = false;
            this.InstancePreviewsPanel.Options.AllowDockTop = false;
            this.InstancePreviewsPanel.Options.ShowCloseButton = false;
            this.InstancePreviewsPanel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.InstancePreviewsPanel.SavedIndex = 0;
            this.InstancePreviewsPanel.Size = new System.Drawing.Size(199, 636);
            this.InstancePreviewsPanel.Text = "Preview Instances";
            this.InstancePreviewsPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer2
            // 
            this.controlContainer2.Location = new System.Drawing.Point(3, 21);
            this.controlContainer2.Name = "controlContainer2";
            this.controlContainer2.Size = new System.Drawing.Size(193, 612);
            this.controlContainer2.TabIndex = 0;
            // 
            // PartSelectPanel
            // 
            this.PartSelectPanel.Controls.Add(this.dockPanel1_Container);
            this.PartSelectPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.PartSelectPanel.FloatSize = new System.Drawing.Size(219, 420);
            this.PartSelectPanel.ID = new System.Guid("ddd15fc5-04eb-4dcf-8a53-a99bee575216");
            this.PartSelectPanel.Location = new System.Drawing.Point(0, 52);
            this.PartSelectPanel.Name = "PartSelectPanel";
            this.PartSelectPanel.Options.AllowDockBottom = false;
            this.PartSelectPanel.Options.AllowDockFill = false;
            this.PartSelectPanel.Options.AllowDockTop = false;
            this.PartSelectPanel.Options.AllowFloating = false;
            this.PartSelectPanel.Options.FloatOnDblClick = false;
            this.PartSelectPanel.Options.ShowCloseButton = false;
            this.PartSelectPanel.Size = new System.Drawing.Size(210, 554);
            this.PartSelectPanel.Text = "MEP Object";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ElementSourceTab);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 21);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(204, 530);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // ElementSourceTab
            // 
            this.ElementSourceTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ElementSourceTab.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.ElementSourceTab.Location = new System.Drawing.Point(0, 0);
            this.ElementSourceTab.Name = "ElementSourceTab";
            this.ElementSourceTab.SelectedTabPage = this.CurrentPartCatalogPage;
            this.ElementSourceTab.Size = new System.Drawing.Size(204, 530);
            this.ElementSourceTab.TabIndex = 0;
            this.ElementSourceTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.DomainTypeHierarchyPage,
            this.CurrentPartCatalogPage,
            this.MembersInOpenedDrawingsPage});
            // 
            // CurrentPartCatalogPage
            // 
            this.CurrentPartCatalogPage.Controls.Add(this.CurrentPartCatalogTree);
            this.CurrentPartCatalogPage.Name = "CurrentPartCatalogPage";
            this.CurrentPartCatalogPage.Size = new System.Drawing.Size(196, 502);
            this.CurrentPartCatalogPage.Text = "Catalog";
            // 
            // CurrentPartCatalogTree
            // 
            this.CurrentPartCatalogTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CurrentPartCatalogTreeColumn0});
            this.CurrentPartCatalogTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentPartCatalogTree.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CurrentPartCatalogTree.LookAndFeel.UseWindowsXPTheme = true;
            this.CurrentPartCatalogTree.Location = new System.Drawing.Point(0, 0);
            this.CurrentPartCatalogTree.Name = "CurrentPartCatalogTree";
            this.CurrentPartCatalogTree.OptionsBehavior.Editable = false;
            this.CurrentPartCatalogTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.CurrentPartCatalogTree.OptionsSelection.UseIndicatorForSelection = true;
            this.CurrentPartCatalogTree.OptionsView.ShowIndicator = false;
            this.CurrentPartCatalogTree.Size = new System.Drawing.Size(196, 502);
            this.CurrentPartCatalogTree.TabIndex = 0;
            // 
            // CurrentPartCatalogTreeColumn0
            // 
            this.CurrentPartCatalogTreeColumn0.Caption = "Catalog tree";
            this.CurrentPartCatalogTreeColumn0.FieldName = "Catalog";
            this.CurrentPartCatalogTreeColumn0.Name = "CurrentPartCatalogTreeColumn0";
            this.CurrentPartCatalogTreeColumn0.OptionsColumn.AllowEdit = false;
            this.CurrentPartCatalogTreeColumn0.OptionsColumn.AllowMove = false;
            this.CurrentPartCatalogTreeColumn0.OptionsColumn.AllowSort = false;
            this.CurrentPartCatalogTreeColumn0.OptionsColumn.ShowInCustomizationForm = false;
            this.CurrentPartCatalogTreeColumn0.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.CurrentPartCatalogTreeColumn0.Visible = true;
            this.CurrentPartCatalogTreeColumn0.VisibleIndex = 0;
            // 
            // DomainTypeHierarchyPage
            // 
            this.DomainTypeHierarchyPage.Controls.Add(this.DomainTypeTree);
            this.DomainTypeHierarchyPage.Name = "DomainTypeHierarchyPage";
            this.DomainTypeHierarchyPage.Size = new System.Drawing.Size(196, 502);
            this.DomainTypeHierarchyPage.Text = "Proxy tree";
            // 
            // DomainTypeTree
            // 
            this.DomainTypeTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ProxyTreeColumn0});
            this.DomainTypeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DomainTypeTree.Location = new System.Drawing.Point(0, 0);
            this.DomainTypeTree.Name = "DomainTypeTree";
            this.DomainTypeTree.OptionsBehavior.Editable = false;
            this.DomainTypeTree.OptionsView.ShowIndicator = false;
            this.DomainTypeTree.Size = new System.Drawing.Size(196, 502);
            this.DomainTypeTree.TabIndex = 0;
            // 
            // ProxyTreeColumn0
            // 
            this.ProxyTreeColumn0.Caption = "Proxy tree";
            this.ProxyTreeColumn0.FieldName = "Proxy tree";
            this.ProxyTreeColumn0.Name = "ProxyTreeColumn0";
            this.ProxyTreeColumn0.OptionsColumn.AllowEdit = false;
            this.ProxyTreeColumn0.OptionsColumn.AllowMove = false;
            this.ProxyTreeColumn0.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ProxyTreeColumn0.OptionsColumn.AllowSort = false;
            this.ProxyTreeColumn0.OptionsColumn.ShowInCustomizationForm = false;
            this.ProxyTreeColumn0.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.ProxyTreeColumn0.Visible = true;
            this.ProxyTreeColumn0.VisibleIndex = 0;
            // 
            // MembersInOpenedDrawingsPage
            // 
            this.MembersInOpenedDrawingsPage.Name = "MembersInOpenedDrawingsPage";
            this.MembersInOpenedDrawingsPage.PageVisible = false;
            this.MembersInOpenedDrawingsPage.Size = new System.Drawing.Size(196, 502);
            this.MembersInOpenedDrawingsPage.Text = "Drawings";
            // 
            // ImagePreviewsPanel
            // 
            this.ImagePreviewsPanel.Controls.Add(this.controlContainer1);
            this.ImagePreviewsPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.ImagePreviewsPanel.ID = new System.Guid("b1b1be85-4e1e-4521-9d38-18ceaf8eba4a");
            this.ImagePreviewsPanel.Location = new System.Drawing.Point(728, 52);
            this.ImagePreviewsPanel.Name = "ImagePreviewsPanel";
            this.ImagePreviewsPanel.Options.AllowDockBottom = false;
            this.ImagePreviewsPanel.Options.AllowDockTop = false;
            this.ImagePreviewsPanel.Options.ShowCloseButton = false;
            this.ImagePreviewsPanel.Size = new System.Drawing.Size(294, 554);
            this.ImagePreviewsPanel.Text = "Selected part entity";
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.PreviewImagesSplitter);
            this.controlContainer1.Location = new System.Drawing.Point(3, 21);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(288, 530);
            this.controlContainer1.TabIndex = 0;
            // 
            // PreviewImagesSplitter
            // 
            this.PreviewImagesSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewImagesSplitter.Horizontal = false;
            this.PreviewImagesSplitter.Location = new System.Drawing.Point(0, 0);
            this.PreviewImagesSplitter.Name = "PreviewImagesSplitter";
            this.PreviewImagesSplitter.Panel1.Controls.Add(this.InstancePreviewSplitter);
            this.PreviewImagesSplitter.Panel1.Text = "Panel1";
            this.PreviewImagesSplitter.Panel2.Controls.Add(this.GDLPreviewImage);
            this.PreviewImagesSplitter.Panel2.Controls.Add(this.GDLPreviewSelect);
            this.PreviewImagesSplitter.Panel2.Controls.Add(this.GDLPreviewImageLabel);
            this.PreviewImagesSplitter.Panel2.Text = "Panel2";
            this.PreviewImagesSplitter.Size = new System.Drawing.Size(288, 530);
            this.PreviewImagesSplitter.SplitterPosition = 372;
            this.PreviewImagesSplitter.TabIndex = 0;
            this.PreviewImagesSplitter.Text = "splitContainerControl1";
            // 
            // InstancePreviewSplitter
            // 
            this.InstancePreviewSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InstancePreviewSplitter.Horizontal = false;
            this.InstancePreviewSplitter.Location = new System.Drawing.Point(0, 0);
            this.InstancePreviewSplitter.Name = "InstancePreviewSplitter";
            this.InstancePreviewSplitter.Panel1.Controls.Add(this.AutoCADPreviewToolbarDock);
            this.InstancePreviewSplitter.Panel1.Text = "Panel1";
            this.InstancePreviewSplitter.Panel2.Controls.Add(this.CatalogImage);
            this.InstancePreviewSplitter.Panel2.Controls.Add(this.CatalogImageLabel);
            this.InstancePreviewSplitter.Panel2.Text = "Panel2";
            this.InstancePreviewSplitter.Size = new System.Drawing.Size(284, 367);
            this.InstancePreviewSplitter.SplitterPosition = 144;
            this.InstancePreviewSplitter.TabIndex = 0;
            this.InstancePreviewSplitter.Text = "splitContainerControl1";
            // 
            // AutoCADPreviewToolbarDock
            // 
            this.AutoCADPreviewToolbarDock.AutoSizeInLayoutControl = true;
            this.AutoCADPreviewToolbarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.AutoCADPreviewToolbarDock.Location = new System.Drawing.Point(0, 0);
            this.AutoCADPreviewToolbarDock.Name = "AutoCADPreviewToolbarDock";
            this.AutoCADPreviewToolbarDock.Size = new System.Drawing.Size(280, 26);
            this.AutoCADPreviewToolbarDock.Text = "AutoCADPreviewToolbarDock";
            // 
            // CatalogImage
            // 
            this.CatalogImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CatalogImage.Location = new System.Drawing.Point(0, 21);
            this.CatalogImage.Name = "CatalogImage";
            this.CatalogImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.CatalogImage.Size = new System.Drawing.Size(280, 193);
            this.CatalogImage.TabIndex = 0;
            // 
            // CatalogImageLabel
            // 
            this.CatalogImageLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CatalogImageLabel.Location = new System.Drawing.Point(0, 0);
            this.CatalogImageLabel.Name = "CatalogImageLabel";
            this.CatalogImageLabel.Padding = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.CatalogImageLabel.Size = new System.Drawing.Size(142, 21);
            this.CatalogImageLabel.TabIndex = 1;
            this.CatalogImageLabel.Text = "Selected part preview image";
            // 
            // GDLPreviewImage
            // 
            this.GDLPreviewImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GDLPreviewImage.Location = new System.Drawing.Point(0, 41);
            this.GDLPreviewImage.Name = "GDLPreviewImage";
            this.GDLPreviewImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.GDLPreviewImage.Size = new System.Drawing.Size(284, 108);
            this.GDLPreviewImage.TabIndex = 1;
            // 
            // GDLPreviewSelect
            // 
            this.GDLPreviewSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.GDLPreviewSelect.Location = new System.Drawing.Point(0, 21);
            this.GDLPreviewSelect.Name = "GDLPreviewSelect";
            this.GDLPreviewSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.GDLPreviewSelect.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.GDLPreviewSelect.Size = new System.Drawing.Size(284, 20);
            this.GDLPreviewSelect.TabIndex = 0;
            // 
            // GDLPreviewImageLabel
            // 
            this.GDLPreviewImageLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.GDLPreviewImageLabel.Location = new System.Drawing.Point(0, 0);
            this.GDLPreviewImageLabel.Name = "GDLPreviewImageLabel";
            this.GDLPreviewImageLabel.Padding = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.GDLPreviewImageLabel.Size = new System.Drawing.Size(132, 21);
            this.GDLPreviewImageLabel.TabIndex = 2;
            this.GDLPreviewImageLabel.Text = "GDL Object Helper Images";
            // 
            // SelectedPartText
            // 
            this.SelectedPartText.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.SelectedPartText.Appearance.Options.UseFont = true;
            this.SelectedPartText.AutoEllipsis = true;
            this.SelectedPartText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectedPartText.Location = new System.Drawing.Point(85, 7);
            this.SelectedPartText.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedPartText.Name = "SelectedPartText";
            this.SelectedPartText.Size = new System.Drawing.Size(48, 13);
            this.SelectedPartText.StyleController = this.InfoPanel;
            this.SelectedPartText.TabIndex = 1;
            this.SelectedPartText.Text = "(none)";
            // 
            // InfoPanel
            // 
            this.InfoPanel.AllowCustomizationMenu = false;
            this.InfoPanel.AutoScroll = false;
            this.InfoPanel.Controls.Add(this.SelectedPartText);
            this.InfoPanel.Controls.Add(this.SelectedPartLabel);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.InfoPanel.Location = new System.Drawing.Point(210, 52);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Root = this.InfoPanelLayoutControlGroup;
            this.InfoPanel.Size = new System.Drawing.Size(518, 31);
            this.InfoPanel.TabIndex = 11;
            this.InfoPanel.Text = "layoutControl1";
            // 
            // SelectedPartLabel
            // 
            this.SelectedPartLabel.Location = new System.Drawing.Point(7, 7);
            this.SelectedPartLabel.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedPartLabel.Name = "SelectedPartLabel";
            this.SelectedPartLabel.Size = new System.Drawing.Size(68, 13);
            this.SelectedPartLabel.StyleController = this.InfoPanel;
            this.SelectedPartLabel.TabIndex = 0;
            this.SelectedPartLabel.Text = "Selected part:";
            // 
            // InfoPanelLayoutControlGroup
            // 
            this.InfoPanelLayoutControlGroup.CustomizationFormText = "InfoPanelLayoutControlGroup";
            this.InfoPanelLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.InfoPanelLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.InfoPanelLayoutControlGroup.Name = "InfoPanelLayoutControlGroup";
            this.InfoPanelLayoutControlGroup.OptionsItemText.TextToControlDistance = 4;
            this.InfoPanelLayoutControlGroup.Size = new System.Drawing.Size(518, 31);
            this.InfoPanelLayoutControlGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.InfoPanelLayoutControlGroup.Text = "InfoPanelLayoutControlGroup";
            this.InfoPanelLayoutControlGroup.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.SelectedPartLabel;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.SelectedPartText;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(78, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.IconToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.layoutControlItem2.OptionsToolTip.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.layoutControlItem2.ShowInCustomizationForm = false;
            this.layoutControlItem2.Size = new System.Drawing.Size(436, 26);
            this.layoutControlItem2.Text = "layoutControlItem2";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // EditorGridsSplitter
            // 
            this.EditorGridsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditorGridsSplitter.Horizontal = false;
            this.EditorGridsSplitter.Location = new System.Drawing.Point(210, 83);
            this.EditorGridsSplitter.Name = "EditorGridsSplitter";
            this.EditorGridsSplitter.Panel1.Controls.Add(this.SelectedPartCatalogDataGrid);
            this.EditorGridsSplitter.Panel1.Text = "Panel1";
            this.EditorGridsSplitter.Panel2.Controls.Add(this.SelectedPartEditorGrid);
            this.EditorGridsSplitter.Panel2.Controls.Add(this.PartEditorGridBarDockAbove);
            this.EditorGridsSplitter.Panel2.Controls.Add(this.InfoPanel2);
            this.EditorGridsSplitter.Panel2.Text = "Panel2";
            this.EditorGridsSplitter.Size = new System.Drawing.Size(518, 523);
            this.EditorGridsSplitter.SplitterPosition = 227;
            this.EditorGridsSplitter.TabIndex = 7;
            this.EditorGridsSplitter.Text = "splitContainerControl1";
            // 
            // SelectedPartCatalogDataGrid
            // 
            this.SelectedPartCatalogDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedPartCatalogDataGrid.EmbeddedNavigator.Name = "";
            this.SelectedPartCatalogDataGrid.Location = new System.Drawing.Point(0, 0);
            this.SelectedPartCatalogDataGrid.MainView = this.SelectedPartCatalogDataGridMainView;
            this.SelectedPartCatalogDataGrid.Name = "SelectedPartCatalogDataGrid";
            this.SelectedPartCatalogDataGrid.Size = new System.Drawing.Size(514, 222);
            this.SelectedPartCatalogDataGrid.TabIndex = 0;
            this.SelectedPartCatalogDataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.SelectedPartCatalogDataGridMainView});
            // 
            // SelectedPartCatalogDataGridMainView
            // 
            this.SelectedPartCatalogDataGridMainView.GridControl = this.SelectedPartCatalogDataGrid;
            this.SelectedPartCatalogDataGridMainView.GroupFormat = "[#image]{1} {2}";
            this.SelectedPartCatalogDataGridMainView.Name = "SelectedPartCatalogDataGridMainView";
            this.SelectedPartCatalogDataGridMainView.OptionsCustomization.AllowColumnMoving = false;
            this.SelectedPartCatalogDataGridMainView.OptionsCustomization.AllowFilter = false;
            this.SelectedPartCatalogDataGridMainView.OptionsCustomization.AllowSort = false;
            this.SelectedPartCatalogDataGridMainView.OptionsLayout.Columns.AddNewColumns = false;
            this.SelectedPartCatalogDataGridMainView.OptionsLayout.Columns.RemoveOldColumns = false;
            this.SelectedPartCatalogDataGridMainView.OptionsMenu.EnableColumnMenu = false;
            this.SelectedPartCatalogDataGridMainView.OptionsMenu.EnableFooterMenu = false;
            this.SelectedPartCatalogDataGridMainView.OptionsMenu.EnableGroupPanelMenu = false;
            this.SelectedPartCatalogDataGridMainView.OptionsView.ColumnAutoWidth = false;
            this.SelectedPartCatalogDataGridMainView.OptionsView.ShowGroupPanel = false;
            this.SelectedPartCatalogDataGridMainView.OptionsView.ShowIndicator = false;
            // 
            // SelectedPartEditorGrid
            // 
            this.SelectedPartEditorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedPartEditorGrid.EmbeddedNavigator.Name = "";
            this.SelectedPartEditorGrid.Location = new System.Drawing.Point(0, 61);
            this.SelectedPartEditorGrid.MainView = this.SelectedPartEditorGridMainView;
            this.SelectedPartEditorGrid.Name = "SelectedPartEditorGrid";
            this.SelectedPartEditorGrid.Size = new System.Drawing.Size(514, 226);
            this.SelectedPartEditorGrid.TabIndex = 0;
            this.SelectedPartEditorGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.SelectedPartEditorGridMainView});
            // 
            // SelectedPartEditorGridMainView
            // 
            this.SelectedPartEditorGridMainView.GridControl = this.SelectedPartEditorGrid;
            this.SelectedPartEditorGridMainView.GroupFormat = "[#image]{1} {2}";
            this.SelectedPartEditorGridMainView.Name = "SelectedPartEditorGridMainView";
            this.SelectedPartEditorGridMainView.OptionsCustomization.AllowColumnMoving = false;
            this.SelectedPartEditorGridMainView.OptionsCustomization.AllowFilter = false;
            this.SelectedPartEditorGridMainView.OptionsCustomization.AllowSort = false;
            this.SelectedPartEditorGridMainView.OptionsLayout.Columns.AddNewColumns = false;
            this.SelectedPartEditorGridMainView.OptionsLayout.Columns.RemoveOldColumns = false;
            this.SelectedPartEditorGridMainView.OptionsMenu.EnableColumnMenu = false;
            this.SelectedPartEditorGridMainView.OptionsMenu.EnableFooterMenu = false;
            this.SelectedPartEditorGridMainView.OptionsMenu.EnableGroupPanelMenu = false;
            this.SelectedPartEditorGridMainView.OptionsView.ColumnAutoWidth = false;
            this.SelectedPartEditorGridMainView.OptionsView.ShowGroupPanel = false;
            this.SelectedPartEditorGridMainView.OptionsView.ShowIndicator = false;
            // 
            // PartEditorGridBarDockAbove
            // 
            this.PartEditorGridBarDockAbove.AutoSizeInLayoutControl = true;
            this.PartEditorGridBarDockAbove.Dock = System.Windows.Forms.DockStyle.Top;
            this.PartEditorGridBarDockAbove.Location = new System.Drawing.Point(0, 35);
            this.PartEditorGridBarDockAbove.Name = "PartEditorGridBarDockAbove";
            this.PartEditorGridBarDockAbove.Size = new System.Drawing.Size(514, 26);
            this.PartEditorGridBarDockAbove.Text = "AutoCADPreviewToolbarDock";
            // 
            // InfoPanel2
            // 
            this.InfoPanel2.AllowCustomizationMenu = false;
            this.InfoPanel2.AutoScroll = false;
            this.InfoPanel2.Controls.Add(this.IFCPropertySetTemplatesDropDown);
            this.InfoPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.InfoPanel2.Location = new System.Drawing.Point(0, 0);
            this.InfoPanel2.Name = "InfoPanel2";
            this.InfoPanel2.Root = this.layoutControlGroup1;
            this.InfoPanel2.Size = new System.Drawing.Size(514, 35);
            this.InfoPanel2.TabIndex = 3;
            this.InfoPanel2.Text = "layoutControl1";
            // 
            // IFCPropertySetTemplatesDropDown
            // 
            this.IFCPropertySetTemplatesDropDown.Location = new System.Drawing.Point(135, 7);
            this.IFCPropertySetTemplatesDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.IFCPropertySetTemplatesDropDown.Name = "IFCPropertySetTemplatesDropDown";
            this.IFCPropertySetTemplatesDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.IFCPropertySetTemplatesDropDown.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.IFCPropertySetTemplatesDropDown.Size = new System.Drawing.Size(256, 20);
            this.IFCPropertySetTemplatesDropDown.StyleController = this.InfoPanel2;
            this.IFCPropertySetTemplatesDropDown.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.IFCPropertySetTemplatesLayout});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 4;
            this.layoutControlGroup1.Size = new System.Drawing.Size(514, 35);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // IFCPropertySetTemplatesLayout
            // 
            this.IFCPropertySetTemplatesLayout.Control = this.IFCPropertySetTemplatesDropDown;
            this.IFCPropertySetTemplatesLayout.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.IFCPropertySetTemplatesLayout.CustomizationFormText = "IFC Property set template";
            this.IFCPropertySetTemplatesLayout.FillControlToClientArea = false;
            this.IFCPropertySetTemplatesLayout.Location = new System.Drawing.Point(0, 0);
            this.IFCPropertySetTemplatesLayout.MaxSize = new System.Drawing.Size(256, 30);
            this.IFCPropertySetTemplatesLayout.MinSize = new System.Drawing.Size(256, 30);
            this.IFCPropertySetTemplatesLayout.Name = "IFCPropertySetTemplatesLayout";
            this.IFCPropertySetTemplatesLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.IFCPropertySetTemplatesLayout.Size = new System.Drawing.Size(510, 30);
            this.IFCPropertySetTemplatesLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.IFCPropertySetTemplatesLayout.Text = "IFC Property set template";
            this.IFCPropertySetTemplatesLayout.TextLocation = DevExpress.Utils.Locations.Left;
            this.IFCPropertySetTemplatesLayout.TextSize = new System.Drawing.Size(125, 20);
            this.IFCPropertySetTemplatesLayout.TextToControlDistance = 4;
            // 
            // MainBarMgr
            // 
            this.MainBarMgr.AllowCustomization = false;
            this.MainBarMgr.AllowQuickCustomization = false;
            this.MainBarMgr.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.MainToolBar,
            this.MainMenuBar,
            this.MainStatusBar,
            this.PartEditorGridToolbar,
            this.AcadPreviewToolbar});
            this.MainBarMgr.Controller = this.MainBarAndDockingController;
            this.MainBarMgr.DockControls.Add(this.barDockControlTop);
            this.MainBarMgr.DockControls.Add(this.barDockControlBottom);
            this.MainBarMgr.DockControls.Add(this.barDockControlLeft);
            this.MainBarMgr.DockControls.Add(this.barDockControlRight);
            this.MainBarMgr.DockControls.Add(this.PartEditorGridBarDockAbove);
            this.MainBarMgr.DockControls.Add(this.AutoCADPreviewToolbarDock);
            this.MainBarMgr.DockManager = this.MainDockMgr;
            this.MainBarMgr.Form = this;
            this.MainBarMgr.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.MainProgressBarEdit,
            this.BtnAddUserProperty,
            this.BtnAddTranslation,
            this.BtnAddRotateAroundX,
            this.BtnAddRotateAroundY,
            this.BtnAddRotateAroundZ,
            this.BtnRemoveProperty,
            this.BtnSave,
            this.BtnUp,
            this.BtnDown,
            this.mnuFile,
            this.mnuFileSave,
            this.mnuFileExit,
            this.mnuFileLoad,
            this.mnuFileNew,
            this.mnuFileSaveAs,
            this.BtnLoad,
            this.BtnNew,
            this.BtnSaveAs,
            this.BtnHelp,
            this.BtnTopView,
            this.BtnSWView,
            this.BtnSEView,
            this.BtnNEView,
            this.BtnNWView,
            this.BtnWireframe,
            this.BtnHidden,
            this.BtnShaded,
            this.BtnClearPropertySet,
            this.MainProgressBarStatusMessage,
            this.BtnAddPorts});
            this.MainBarMgr.MainMenu = this.MainMenuBar;
            this.MainBarMgr.MaxItemId = 46;
            this.MainBarMgr.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.MainProgressBar,
            this.LogoEdit,
            this.repositoryItemTextEdit1,
            this.repositoryItemComboBox1});
            this.MainBarMgr.ShowFullMenus = true;
            this.MainBarMgr.ShowFullMenusAfterDelay = false;
            this.MainBarMgr.StatusBar = this.MainStatusBar;
            // 
            // MainToolBar
            // 
            this.MainToolBar.BarName = "Tools";
            this.MainToolBar.DockCol = 0;
            this.MainToolBar.DockRow = 1;
            this.MainToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.MainToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnLoad),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnSave, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnSaveAs)});
            this.MainToolBar.OptionsBar.AllowQuickCustomization = false;
            this.MainToolBar.OptionsBar.DisableCustomization = true;
            this.MainToolBar.Text = "Tools";
            // 
            // BtnNew
            // 
            this.BtnNew.Caption = "New";
            this.BtnNew.Glyph = global::MEPIFCDictEdit.Properties.Resources.qnew;
            this.BtnNew.Id = 23;
            this.BtnNew.Name = "BtnNew";
            // 
            // BtnLoad
            // 
            this.BtnLoad.Caption = "Load";
            this.BtnLoad.Glyph = global::MEPIFCDictEdit.Properties.Resources.load;
            this.BtnLoad.Id = 22;
            this.BtnLoad.Name = "BtnLoad";
            // 
            // BtnSave
            // 
            this.BtnSave.Caption = "Save";
            this.BtnSave.Enabled = false;
            this.BtnSave.Glyph = global::MEPIFCDictEdit.Properties.Resources.save;
            this.BtnSave.Id = 8;
            this.BtnSave.Name = "BtnSave";
            // 
            // BtnSaveAs
            // 
            this.BtnSaveAs.Caption = "SaveAs";
            this.BtnSaveAs.Glyph = global::MEPIFCDictEdit.Properties.Resources.saveas;
            this.BtnSaveAs.Id = 24;
            this.BtnSaveAs.Name = "BtnSaveAs";
            // 
            // MainMenuBar
            // 
            this.MainMenuBar.BarName = "Main menu";
            this.MainMenuBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.MainMenuBar.DockCol = 0;
            this.MainMenuBar.DockRow = 0;
            this.MainMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.MainMenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnHelp)});
            this.MainMenuBar.OptionsBar.AllowQuickCustomization = false;
            this.MainMenuBar.OptionsBar.DisableClose = true;
            this.MainMenuBar.OptionsBar.DisableCustomization = true;
            this.MainMenuBar.OptionsBar.DrawDragBorder = false;
            this.MainMenuBar.OptionsBar.UseWholeRow = true;
            this.MainMenuBar.Text = "Main menu";
            // 
            // mnuFile
            // 
            this.mnuFile.Caption = "File";
            this.mnuFile.Id = 16;
            this.mnuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileLoad),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExit, true)});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Tag = "";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Caption = "New";
            this.mnuFileNew.Id = 20;
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Tag = "";
            // 
            // mnuFileLoad
            // 
            this.mnuFileLoad.Caption = "Load...";
            this.mnuFileLoad.Id = 19;
            this.mnuFileLoad.Name = "mnuFileLoad";
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Caption = "Save";
            this.mnuFileSave.Id = 17;
            this.mnuFileSave.Name = "mnuFileSave";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Caption = "Save as...";
            this.mnuFileSaveAs.Id = 21;
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Caption = "Exit";
            this.mnuFileExit.Id = 18;
            this.mnuFileExit.Name = "mnuFileExit";
            // 
            // BtnHelp
            // 
            this.BtnHelp.Caption = "Help";
            this.BtnHelp.Glyph = global::MEPIFCDictEdit.Properties.Resources.help;
            this.BtnHelp.Id = 31;
            this.BtnHelp.Name = "BtnHelp";
            // 
            // MainStatusBar
            // 
            this.MainStatusBar.BarName = "Status bar";
            this.MainStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.MainStatusBar.DockCol = 0;
            this.MainStatusBar.DockRow = 0;
            this.MainStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.MainStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.MainProgressBarEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.MainProgressBarStatusMessage)});
            this.MainStatusBar.OptionsBar.AllowQuickCustomization = false;
            this.MainStatusBar.OptionsBar.DisableCustomization = true;
            this.MainStatusBar.OptionsBar.DrawDragBorder = false;
            this.MainStatusBar.OptionsBar.DrawSizeGrip = true;
            this.MainStatusBar.OptionsBar.UseWholeRow = true;
            this.MainStatusBar.Text = "Status bar";
            // 
            // MainProgressBarEdit
            // 
            this.MainProgressBarEdit.Caption = "MainProgressBar";
            this.MainProgressBarEdit.Edit = this.MainProgressBar;
            this.MainProgressBarEdit.Id = 1;
            this.MainProgressBarEdit.Name = "MainProgressBarEdit";
            this.MainProgressBarEdit.Width = 192;
            // 
            // MainProgressBar
            // 
            this.MainProgressBar.Name = "MainProgressBar";
            this.MainProgressBar.ShowTitle = true;
            // 
            // MainProgressBarStatusMessage
            // 
            this.MainProgressBarStatusMessage.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.MainProgressBarStatusMessage.Caption = "Status";
            this.MainProgressBarStatusMessage.Id = 44;
            this.MainProgressBarStatusMessage.Name = "MainProgressBarStatusMessage";
            this.MainProgressBarStatusMessage.TextAlignment = System.Drawing.StringAlignment.Near;
            this.MainProgressBarStatusMessage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.MainProgressBarStatusMessage.Width = 32;
            // 
            // PartEditorGridToolbar
            // 
            this.PartEditorGridToolbar.BarName = "Part edit";
            this.PartEditorGridToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.PartEditorGridToolbar.DockCol = 0;
            this.PartEditorGridToolbar.DockRow = 0;
            this.PartEditorGridToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.PartEditorGridToolbar.FloatLocation = new System.Drawing.Point(281, 489);
            this.PartEditorGridToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddUserProperty, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddTranslation),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddRotateAroundX),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddRotateAroundY),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddRotateAroundZ),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnAddPorts, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnUp, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnDown),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnRemoveProperty, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnClearPropertySet)});
            this.PartEditorGridToolbar.OptionsBar.AllowQuickCustomization = false;
            this.PartEditorGridToolbar.OptionsBar.DisableClose = true;
            this.PartEditorGridToolbar.OptionsBar.DisableCustomization = true;
            this.PartEditorGridToolbar.OptionsBar.DrawDragBorder = false;
            this.PartEditorGridToolbar.StandaloneBarDockControl = this.PartEditorGridBarDockAbove;
            this.PartEditorGridToolbar.Text = "Part edit";
            // 
            // BtnAddUserProperty
            // 
            this.BtnAddUserProperty.Caption = "AddUserProperty";
            this.BtnAddUserProperty.Glyph = global::MEPIFCDictEdit.Properties.Resources.insertrow;
            this.BtnAddUserProperty.Id = 2;
            this.BtnAddUserProperty.Name = "BtnAddUserProperty";
            // 
            // BtnAddTranslation
            // 
            this.BtnAddTranslation.Caption = "AddTranslation";
            this.BtnAddTranslation.Glyph = global::MEPIFCDictEdit.Properties.Resources.translation;
            this.BtnAddTranslation.Id = 3;
            this.BtnAddTranslation.Name = "BtnAddTranslation";
            // 
            // BtnAddRotateAroundX
            // 
            this.BtnAddRotateAroundX.Caption = "AddRotateAroundX";
            this.BtnAddRotateAroundX.Glyph = global::MEPIFCDictEdit.Properties.Resources.rotate_x;
            this.BtnAddRotateAroundX.Id = 4;
            this.BtnAddRotateAroundX.Name = "BtnAddRotateAroundX";
            // 
            // BtnAddRotateAroundY
            // 
            this.BtnAddRotateAroundY.Caption = "AddRotateAroundY";
            this.BtnAddRotateAroundY.Glyph = global::MEPIFCDictEdit.Properties.Resources.rotate_y;
            this.BtnAddRotateAroundY.Id = 5;
            this.BtnAddRotateAroundY.Name = "BtnAddRotateAroundY";
            // 
            // BtnAddRotateAroundZ
            // 
            this.BtnAddRotateAroundZ.Caption = "AddRotateAroundZ";
            this.BtnAddRotateAroundZ.Glyph = global::MEPIFCDictEdit.Properties.Resources.rotate_z;
            this.BtnAddRotateAroundZ.Id = 6;
            this.BtnAddRotateAroundZ.Name = "BtnAddRotateAroundZ";
            // 
            // BtnAddPorts
            // 
            this.BtnAddPorts.Caption = "AddPorts";
            this.BtnAddPorts.Glyph = global::MEPIFCDictEdit.Properties.Resources.link_add;
            this.BtnAddPorts.Id = 45;
            this.BtnAddPorts.Name = "BtnAddPorts";
            // 
            // BtnUp
            // 
            this.BtnUp.Caption = "Move up";
            this.BtnUp.Glyph = global::MEPIFCDictEdit.Properties.Resources.arrow_up;
            this.BtnUp.Id = 9;
            this.BtnUp.Name = "BtnUp";
            // 
            // BtnDown
            // 
            this.BtnDown.Caption = "Move down";
            this.BtnDown.Glyph = global::MEPIFCDictEdit.Properties.Resources.arrow_down;
            this.BtnDown.Id = 10;
            this.BtnDown.Name = "BtnDown";
            // 
            // BtnRemoveProperty
            // 
            this.BtnRemoveProperty.Caption = "Remove";
            this.BtnRemoveProperty.Glyph = global::MEPIFCDictEdit.Properties.Resources.remove;
            this.BtnRemoveProperty.Id = 7;
            this.BtnRemoveProperty.Name = "BtnRemoveProperty";
            // 
            // BtnClearPropertySet
            // 
            this.BtnClearPropertySet.Caption = "Clear";
            this.BtnClearPropertySet.Glyph = global::MEPIFCDictEdit.Properties.Resources.bin_closed;
            this.BtnClearPropertySet.Id = 43;
            this.BtnClearPropertySet.Name = "BtnClearPropertySet";
            // 
            // AcadPreviewToolbar
            // 
            this.AcadPreviewToolbar.BarName = "Acad preview toolbar";
            this.AcadPreviewToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.AcadPreviewToolbar.DockCol = 0;
            this.AcadPreviewToolbar.DockRow = 0;
            this.AcadPreviewToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.AcadPreviewToolbar.FloatLocation = new System.Drawing.Point(1261, 281);
            this.AcadPreviewToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnTopView),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnSWView),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnSEView),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnNEView),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnNWView),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnWireframe, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnHidden),
            new DevExpress.XtraBars.LinkPersistInfo(this.BtnShaded)});
            this.AcadPreviewToolbar.OptionsBar.AllowQuickCustomization = false;
            this.AcadPreviewToolbar.OptionsBar.DisableClose = true;
            this.AcadPreviewToolbar.OptionsBar.DisableCustomization = true;
            this.AcadPreviewToolbar.OptionsBar.DrawDragBorder = false;
            this.AcadPreviewToolbar.StandaloneBarDockControl = this.AutoCADPreviewToolbarDock;
            this.AcadPreviewToolbar.Text = "Acad preview toolbar";
            // 
            // BtnTopView
            // 
            this.BtnTopView.Caption = "Plan";
            this.BtnTopView.Glyph = global::MEPIFCDictEdit.Properties.Resources.top;
            this.BtnTopView.Id = 32;
            this.BtnTopView.Name = "BtnTopView";
            // 
            // BtnSWView
            // 
            this.BtnSWView.Caption = "SW";
            this.BtnSWView.Glyph = global::MEPIFCDictEdit.Properties.Resources.sw;
            this.BtnSWView.Id = 33;
            this.BtnSWView.Name = "BtnSWView";
            // 
            // BtnSEView
            // 
            this.BtnSEView.Caption = "SE";
            this.BtnSEView.Glyph = global::MEPIFCDictEdit.Properties.Resources.se;
            this.BtnSEView.Id = 34;
            this.BtnSEView.Name = "BtnSEView";
            // 
            // BtnNEView
            // 
            this.BtnNEView.Caption = "NE";
            this.BtnNEView.Glyph = global::MEPIFCDictEdit.Properties.Resources.ne;
            this.BtnNEView.Id = 35;
            this.BtnNEView.Name = "BtnNEView";
            // 
            // BtnNWView
            // 
            this.BtnNWView.Caption = "NW";
            this.BtnNWView.Glyph = global::MEPIFCDictEdit.Properties.Resources.nw;
            this.BtnNWView.Id = 36;
            this.BtnNWView.Name = "BtnNWView";
            // 
            // BtnWireframe
            // 
            this.BtnWireframe.Caption = "WireFrame";
            this.BtnWireframe.Glyph = global::MEPIFCDictEdit.Properties.Resources.wframe;
            this.BtnWireframe.Id = 38;
            this.BtnWireframe.Name = "BtnWireframe";
            toolTipItem4.Text = "Wireframe";
            superToolTip4.Items.Add(toolTipItem4);
            this.BtnWireframe.SuperTip = superToolTip4;
            // 
            // BtnHidden
            // 
            this.BtnHidden.Caption = "Hidden";
            this.BtnHidden.Glyph = global::MEPIFCDictEdit.Properties.Resources.hidden;
            this.BtnHidden.Id = 39;
            this.BtnHidden.Name = "BtnHidden";
            toolTipItem5.Text = "Hidden";
            superToolTip5.Items.Add(toolTipItem5);
            this.BtnHidden.SuperTip = superToolTip5;
            // 
            // BtnShaded
            // 
            this.BtnShaded.Caption = "Shaded";
            this.BtnShaded.Glyph = global::MEPIFCDictEdit.Properties.Resources.shaded;
            this.BtnShaded.Id = 40;
            this.BtnShaded.Name = "BtnShaded";
            toolTipItem6.Text = "Shaded";
            superToolTip6.Items.Add(toolTipItem6);
            this.BtnShaded.SuperTip = superToolTip6;
            // 
            // LogoEdit
            // 
            this.LogoEdit.Name = "LogoEdit";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // ControlRepository
            // 
            this.ControlRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RITDropDownForCatalogData,
            this.RITDropDownForPartEdit,
            this.RITTextEdit,
            this.RITCheckBox});
            // 
            // RITDropDownForCatalogData
            // 
            this.RITDropDownForCatalogData.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.RITDropDownForCatalogData.Name = "RITDropDownForCatalogData";
            this.RITDropDownForCatalogData.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // RITDropDownForPartEdit
            // 
            this.RITDropDownForPartEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.RITDropDownForPartEdit.Name = "RITDropDownForPartEdit";
            this.RITDropDownForPartEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // RITTextEdit
            // 
            this.RITTextEdit.Name = "RITTextEdit";
            this.RITTextEdit.ReadOnly = true;
            // 
            // RITCheckBox
            // 
            this.RITCheckBox.Name = "RITCheckBox";
            this.RITCheckBox.ReadOnly = true;
            // 
            // DictionaryEditorForm
            // 
            this.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1022, 627);
            this.Controls.Add(this.EditorGridsSplitter);
            this.Controls.Add(this.InfoPanel);
            this.Controls.Add(this.ImagePreviewsPanel);
            this.Controls.Add(this.PartSelectPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "DictionaryEditorForm";
            this.ShowInTaskbar = false;
            this.Text = "DictionaryEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainDockMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBarAndDockingController)).EndInit();
            this.InstancePreviewsPanel.ResumeLayout(false);
            this.PartSelectPanel.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ElementSourceTab)).EndInit();
            this.ElementSourceTab.ResumeLayout(false);
            this.CurrentPartCatalogPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentPartCatalogTree)).EndInit();
            this.DomainTypeHierarchyPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DomainTypeTree)).EndInit();
            this.ImagePreviewsPanel.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PreviewImagesSplitter)).EndInit();
            this.PreviewImagesSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InstancePreviewSplitter)).EndInit();
            this.InstancePreviewSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CatalogImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GDLPreviewImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GDLPreviewSelect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanel)).EndInit();
            this.InfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanelLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditorGridsSplitter)).EndInit();
            this.EditorGridsSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartCatalogDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartCatalogDataGridMainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartEditorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPartEditorGridMainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoPanel2)).EndInit();
            this.InfoPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IFCPropertySetTemplatesDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IFCPropertySetTemplatesLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBarMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITDropDownForCatalogData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITDropDownForPartEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITCheckBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
