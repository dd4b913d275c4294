/*
 * Keeps the part editors in line with the node picked in either part tree (the domain/type
 * hierarchy or the current part catalog). A selection clears the grids, image and preview, copies
 * the node's identifying values into m_SelectedPartTreeNodeData, then refills the catalog grid,
 * catalog image, IFC template dropdown and part editor grid. Changing tabs replays the same
 * handler with that tab's tree and focused node. Nodes are drawn bold when the dictionary holds a
 * table for them. Preview entities are tracked in a list beside the preview control so they can be
 * erased and disposed together.
 */
namespace MEPIFCDictEdit.Forms.DictionaryEditor {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Autodesk.Aec.Building.ApplicationServices;
    using Autodesk.Aec.Building.DatabaseServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTab;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using MEPIFCDictEdit.Data;
    using MEPIFCDictEdit.Data.IFCPropertySetTemplates;

    public partial class DictionaryEditorForm : DevExpress.XtraEditors.XtraForm {

        #region Event Handlers

        /// <summary>
        /// Shared by both trees; the sender only decides the splitter layout, with domain types
        /// showing just Panel2 and catalog entries showing both panels.
        /// </summary>
        private void PartTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            try {
                this.Cursor = Cursors.WaitCursor;
                // The form stays disabled while data reloads; the finally block re-enables it and
                // restores the cursor on every exit path, including the early returns below.
                this.Enabled = false;
                this.IFCPropertySetTemplatesDropDown.Enabled = false;
                // Reset before any check, so a node with no tag or a foreign tag leaves the
                // editors blank rather than showing the previous part.
                this.SelectedPartEditorGrid.DataSource = null;
                this.SelectedPartCatalogDataGrid.DataSource = null;
                this.CatalogImage.Image = null;
                if (sender == this.DomainTypeTree) {
                    this.EditorGridsSplitter.PanelVisibility = SplitPanelVisibility.Panel2;
                }
                else if (sender == this.CurrentPartCatalogTree) {
                    this.EditorGridsSplitter.PanelVisibility = SplitPanelVisibility.Both;
                }
                this.ClearPreviewMember();
                if ((e.Node == null) || (e.Node.Tag == null)) {
                    return;
                }
                TreeNodeData treeNodeData = e.Node.Tag as TreeNodeData;
                if (treeNodeData == null) {
                    return;
                }
                // The branch tests below read m_SelectedPartTreeNodeData after these five values
                // are copied in, so the shared object must be filled first.
                if ((treeNodeData.IsCatalogEntry == true) || (treeNodeData.IsDomainType == true)) {
                    this.m_SelectedPartTreeNodeData.Domain = treeNodeData.Domain;
                    this.m_SelectedPartTreeNodeData.PartType = treeNodeData.PartType;
                    this.m_SelectedPartTreeNodeData.CatalogID = treeNodeData.CatalogID;
                    this.m_SelectedPartTreeNodeData.PartID = treeNodeData.PartID;
                    this.m_SelectedPartTreeNodeData.PartSubType = treeNodeData.PartSubType;
                    if (this.m_SelectedPartTreeNodeData.IsDomainType == true) {
                        this.SelectedPartText.Text = String.Format(" {0} » {1} ", Utility.GetLocalString(this.m_SelectedPartTreeNodeData.Domain), Utility.GetLocalString(this.m_SelectedPartTreeNodeData.PartType));
                        // Domain type nodes load templates for the proxy domain and part type,
                        // while catalog entries use their own domain and part type further down.
                        this.InitializeIFCPropertySetTemplatesDropDown(IFCPropertySetTemplate.ProxyDomain, IFCPropertySetTemplate.ProxyPartType);
                        this.IFCPropertySetTemplatesDropDown.Enabled = true;
                    }
                    else if (this.m_SelectedPartTreeNodeData.IsCatalogEntry == true) {
                        // The last segment is the text of the node's first column, appended after
                        // the sub-type.
                        this.SelectedPartText.Text = String.Format("{0} » {1} » {2} » {3}", Utility.GetLocalString(this.m_SelectedPartTreeNodeData.Domain), Utility.GetLocalString(this.m_SelectedPartTreeNodeData.PartType), this.m_SelectedPartTreeNodeData.PartSubType, e.Node.GetValue(0).ToString());
                        // The part GUID is formatted with "D" (hyphenated groups) and upper-cased
                        // before the lookup.
                        DataRawTable partTable = PartManager.GetPartRawTable(new DataQuery() { Domain = this.m_SelectedPartTreeNodeData.Domain, PartGuid = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper() });
                        if (null != partTable) {
                            CatalogPartTable csvPartTable = new MEPIFCDictEdit.Data.CatalogPartTable(partTable);
                            csvPartTable.SetCaptions(this.m_CatalogPartTableColumnCaptions);
                            this.SelectedPartCatalogDataGrid.BeginUpdate();
                            this.SelectedPartCatalogDataGrid.DataSource = csvPartTable;
                            this.SelectedPartCatalogDataGrid.EndUpdate();
                        }
                        // The current record is reloaded before the preview is rebuilt, so the
                        // preview is drawn from fresh part data.
                        this.ReloadCurrentPartDataRecord(null);
                        this.UpdatePreviewMember();
                        // Any failure in this block, including a null partTable from the lookup
                        // above or an image file that cannot be loaded, is swallowed so the
                        // selection still completes without an image.
                        try {
                            if (partTable.ImageUrl.Length > 0) {
                                // Bitmaps are cached by their path, so each file is read from disk
                                // once and reused on later selections of any part that shares it.
                                if (!this.m_CatalogImageCache.ContainsKey(partTable.ImageUrl)) {
                                    this.m_CatalogImageCache[partTable.ImageUrl] = new Bitmap(partTable.ImageUrl);
                                }
                                this.CatalogImage.Image = this.m_CatalogImageCache[partTable.ImageUrl];
                            }
                        }
                        catch { }
                        this.InitializeIFCPropertySetTemplatesDropDown((int)this.m_SelectedPartTreeNodeData.Domain, (int)this.m_SelectedPartTreeNodeData.PartType);
                        this.IFCPropertySetTemplatesDropDown.Enabled = true;
                    }
                    this.SelectedPartText.ToolTip = this.SelectedPartText.Text;
                    // When the dictionary returns no table for this part, the editor grid keeps
                    // the empty state set at the top.
                    MEPIFCCommon.Data.DictionaryDataTable table = this.m_IFCDictionary.Lookup(this.m_SelectedPartTreeNodeData.DictionaryDataTableGuid, false);
                    if (table != null) {
                        this.InitializePartEditorGrid(table);
                        this.SelectedPartEditorGridMainView.ExpandAllGroups();
                        this.SelectedPartEditorGridMainView.BestFitColumns();
                    }
                    if (this.PartSelectPanel.Visibility == DockVisibility.AutoHide) {
                        this.SelectedPartEditorGrid.Focus();
                    }
                }
            }
            catch (System.Exception ex) {
                // Errors go to the shared handler instead of escaping the event, and the finally
                // block still re-enables the form.
                Main.UniversalExceptionHandler(this, ex, null);
            }
            finally {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Created lazily from the first styled cell's font and then reused for every node, so no
        /// new Font is allocated per cell.
        /// </summary>
        private Font m_RegularNodeFont, m_BoldNodeFont;

        private void PartTree_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e) {
            // Regular is set first so every early return below leaves the node regular; only nodes
            // whose table exists in the dictionary reach the bold assignment.
            e.Appearance.Font = m_RegularNodeFont ?? (m_RegularNodeFont = new Font(e.Appearance.Font, FontStyle.Regular));
            if (this.m_IFCDictionary == null) {
                return;
            }
            TreeNodeData treeNodeData = null;
            try {
                // A failed read leaves treeNodeData null, and the node is then drawn regular.
                treeNodeData = e.Node.Tag as TreeNodeData;
            }
            catch { }
            if (treeNodeData == null) {
                return;
            }
            if (this.m_IFCDictionary.HasTable(treeNodeData.DictionaryDataTableGuid) == false) {
                return;
            }
            e.Appearance.Font = m_BoldNodeFont ?? (m_BoldNodeFont = new Font(e.Appearance.Font, FontStyle.Bold));
        }

        private void ElementSourceTab_SelectedPageChanged(object sender, TabPageChangedEventArgs e) {
            if (e.Page == this.CurrentPartCatalogPage) {
                // The old node is passed as null and the new node is the tree's focused node,
                // which makes the tab switch behave like a fresh selection in that tree.
                FocusedNodeChangedEventArgs focusedNodeChangedEvent = new FocusedNodeChangedEventArgs(null, this.CurrentPartCatalogTree.FocusedNode);
                this.PartTree_FocusedNodeChanged(this.CurrentPartCatalogTree, focusedNodeChangedEvent);
            }
            else if (e.Page == this.DomainTypeHierarchyPage) {
                FocusedNodeChangedEventArgs focusedNodeChangedEvent = new FocusedNodeChangedEventArgs(null, this.DomainTypeTree.FocusedNode);
                this.PartTree_FocusedNodeChanged(this.DomainTypeTree, focusedNodeChangedEvent);
            }
        }

        private void GDLPreviewSelect_SelectedIndexChanged(object sender, EventArgs e) {
            // An index of -1 means nothing is selected, so the preview image is cleared.
            if (this.GDLPreviewSelect.SelectedIndex == -1) {
                this.GDLPreviewImage.Image = null;
                return;
            }
            // Images are read from the picture's Tag by the combo's index; a missing array or an
            // index past its end leaves the current image unchanged.
            ImageArray imageArray = this.GDLPreviewImage.Tag as ImageArray;
            if (imageArray == null) {
                return;
            }
            if (this.GDLPreviewSelect.SelectedIndex >= imageArray.Count) {
                return;
            }
            this.GDLPreviewImage.Image = imageArray[this.GDLPreviewSelect.SelectedIndex] as Bitmap;
        }

        #endregion

        #region Preview support

        /// <summary>
        /// The list and the preview control are updated together, which lets the remove methods
        /// dispose exactly what was drawn.
        /// </summary>
        private void PreviewEntityAdd(Entity e) {
            this.m_PreviewEntities.Add(e);
            this.m_AcadPreviewCtrl.AddDrawable(e);
        }

        /// <summary>
        /// Entities not in the list are ignored; tracked ones are erased from the control before
        /// being disposed.
        /// </summary>
        private void PreviewEntityRemove(Entity e) {
            if (this.m_PreviewEntities.Contains(e)) {
                this.m_AcadPreviewCtrl.EraseDrawable(e);
                this.m_PreviewEntities.Remove(e);
                e.Dispose();
            }
        }

        /// <summary>
        /// Works from the end of the list, erasing, removing and disposing one entity per pass
        /// until the list is empty.
        /// </summary>
        private void PreviewEntityRemoveAll() {
            while (this.m_PreviewEntities.Count > 0) {
                Entity e = this.m_PreviewEntities[this.m_PreviewEntities.Count - 1];
                this.m_AcadPreviewCtrl.EraseDrawable(e);
                this.m_PreviewEntities.Remove(e);
                e.Dispose();
            }
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                // A nonzero handle means a Windows hook was installed, and it is released before
                // the base disposal runs.
                if (this._hook.ToInt32() != 0) {
                    UnhookWindowsHookEx(new HandleRef(null, this._hook));
                }
            }
            base.Dispose(disposing);
        }
    }
}
