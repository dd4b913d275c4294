/*
 * Drives the part-editor grid of the dictionary editor form and its toolbar, all working on the
 * DictionaryDataTable bound to SelectedPartEditorGrid. Display and style handlers read each drawn
 * row through GetRow as a DataRowView and branch on its column and its ColType value, so text and
 * colour depend on the kind of row. Focus and combo handlers use the focused row to choose which
 * columns are editable and to write chosen values into ColResult. Toolbar handlers add rotation
 * and translation rows, remove rows, or fill the table from a property set template. Exceptions
 * are caught and discarded in most handlers, so a row with unexpected contents keeps default text
 * or styling.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars;

using Autodesk.AutoCAD.Geometry;

using IFCKernel;
using MEPIFCCommon;
using MEPIFCCommon.Data;
using MEPIFCLocalizer;
using MEPIFCIntegration;
using IFCPropertySetTemplates = MEPIFCDictEdit.Data.IFCPropertySetTemplates;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
   public partial class DictionaryEditorForm : XtraForm
   {
      #region SelectedPartEditorGrid
      /// <summary>
      /// Changes only the shown text of four columns (group, value, result and value type) and
      /// leaves the stored cell values as they are. For the group column the localizer key is the
      /// enum's type name, a dot and the value name, so an Attributes group asks for
      /// "PropertyGroup.Attributes".
      /// </summary>
      private void SelectedPartEditorGridMainView_CustomColumnDisplayText(
         object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
      {
         try
         {
            if (e.Column.FieldName == DictionaryDataTable.ColGroup)
            {
               DataRowView _row = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               PropertyGroup _group = (PropertyGroup)_row.Row[DictionaryDataTable.ColGroup];
               e.DisplayText = Localizer.Instance.GetLocalizedString(_group.GetType().Name + "." + _group.ToString());
            }
            else if (e.Column.FieldName == DictionaryDataTable.ColValue)
            {
               DataRowView _row = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               // The unboxing cast to short needs the stored type code to be a boxed short or an
               // enum with short as its underlying type. Any other stored type throws, and the
               // outer catch leaves the default text.
               short _type = (short)_row[DictionaryDataTable.ColType];

               // This inner catch keeps a failed template, enum or port lookup from reaching the
               // outer handler, so the cell shows its default text.
               try
               {
                  object _value = _row.Row[DictionaryDataTable.ColValue];

                  switch (_type)
                  {
                     case (short)PropertyType.Property:
                        {
                           // Domain-type nodes use the proxy domain and part type template, and
                           // catalog entries use their own domain and part type. For any other
                           // node the template stays null, the ContainsKey call throws, and the
                           // catch leaves the raw value shown.
                           IFCPropertySetTemplates.IFCPropertySetTemplate _template = null;
                           if (m_SelectedPartTreeNodeData.IsDomainType)
                           {
                              _template = m_IFCPropSetTemplates.GetTemplateFor(
                                 IFCPropertySetTemplates.IFCPropertySetTemplate.ProxyDomain,
                                 IFCPropertySetTemplates.IFCPropertySetTemplate.ProxyPartType);
                           }
                           else if (m_SelectedPartTreeNodeData.IsCatalogEntry)
                           {
                              _template = m_IFCPropSetTemplates.GetTemplateFor(
                                 (int)m_SelectedPartTreeNodeData.Domain, (int)m_SelectedPartTreeNodeData.PartType);
                           }

                           string _propertyName = (string)_row.Row[DictionaryDataTable.ColName];
                           // Only enum properties are translated: the stored key is replaced by
                           // the enum's text for that key. Properties that are missing from the
                           // template or are not enums keep their raw text.
                           if (_template.ContainsKey(_propertyName) && _template[_propertyName].IsEnum)
                           {
                              IFCPropertySetTemplates.IFCEnumProperty _enum = m_IFCPropSetTemplates.GetEnum(_template[_propertyName]);
                              e.DisplayText = (string)_enum[_value];
                           }
                        }
                        break;

                     case (short)PropertyType.Translation:
                        // Translation values are formatted by the vector editor's helper, with
                        // "(null)" passed as the text to use when there is no value.
                        e.DisplayText = MEPIFCDictEdit.Controls.VectorEdit.RepositoryItemVectorEdit.GetDisplayText(_value, "(null)");
                        break;

                     case (short)PropertyType.Port:
                        {
                           // A port name gets special text only if _portNameSplit gives exactly
                           // four parts and the third part is "ConnectionType". The stored integer
                           // is then shown as its pipe end style treatment enum name.
                           string[] _split = _portNameSplit.Split(_row.Row[DictionaryDataTable.ColName].ToString());
                           if (_split.Length == 4 && _split[2] == "ConnectionType")
                           {
                              e.DisplayText =
                                 Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment),
                                 (Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment)Convert.ToInt32(_value));
                           }
                        }
                        break;

                     default:
                        break;
                  }
               }
               catch
               {
               }
            }
            else if (e.Column.FieldName == DictionaryDataTable.ColResult)
            {
               DataRowView _row = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               object _result = _row.Row[DictionaryDataTable.ColResult];

               try
               {
                  // Vector results are shown with four decimals and semicolons as separators, for
                  // example (1, 2.5, 0) becomes "[ 1.0000; 2.5000; 0.0000 ]". The decimal mark
                  // comes from the current culture because no format provider is given.
                  if (_result.GetType() == typeof(Vector3d))
                  {
                     Vector3d _vector = (Vector3d)_result;
                     e.DisplayText = string.Format("[ {0:F4}; {1:F4}; {2:F4} ]", _vector.X, _vector.Y, _vector.Z);
                  }
                  else
                  {
                     e.DisplayText = _result.ToString();
                  }
               }
               catch
               {
                  e.DisplayText = _result.ToString();
               }
            }
            else if (e.Column.FieldName == DictionaryDataTable.ColValueType)
            {
               DataRowView _row = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               // If the stored value cannot be cast, the enum's default value is kept so that some
               // name can still be shown.
               IfcValue.ValueType _valueType = default(IfcValue.ValueType);
               try
               {
                  _valueType = (IfcValue.ValueType)_row.Row[DictionaryDataTable.ColValueType];
               }
               catch
               {
               }
               // Substring(3) removes the first three characters of the enum name, for example
               // IfcPlaneAngleMeasure is shown as "PlaneAngleMeasure".
               e.DisplayText = Enum.GetName(typeof(IfcValue.ValueType), _valueType).Substring(3);
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// The toolbar buttons are refreshed before the try block, so they update even when no row is
      /// focused.
      /// </summary>
      private void SelectedPartEditorGridMainView_FocusedRowChanged(
         object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
      {
         // Update the visible state of the toolbar buttons
         this.UpdatePartEditorGridToolbarRemoveButtonState();
         this.UpdatePartEditorGridToolbarUpDownButtonState();

         // Determine which type of row has been selected and update the enabled state of specific columns
         try
         {
            DataRowView _row =
               SelectedPartEditorGridMainView.GetRow(e.FocusedRowHandle) as DataRowView;
            if (_row == null)
            {
               return;
            }
            // Each row kind sets AllowEdit on the name, value and value type columns. Only
            // Property rows allow editing of name and value type; Bool, Translation, Rotate and
            // Port rows allow editing of the value only. The default case leaves the flags as the
            // previously focused row set them.
            switch ((short)_row.Row[DictionaryDataTable.ColType])
            {
               case (short)PropertyType.Property:
                  // Every row kind except Port passes -1 to UpdatePreviewPorts.
                  this.UpdatePreviewPorts(-1);
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].OptionsColumn.AllowEdit = true;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].OptionsColumn.AllowEdit = true;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].OptionsColumn.AllowEdit = true;
                  break;
               case (short)PropertyType.Bool:
                  this.UpdatePreviewPorts(-1);
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].OptionsColumn.AllowEdit = false;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].OptionsColumn.AllowEdit = true;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].OptionsColumn.AllowEdit = false;
                  break;
               case (short)PropertyType.Translation:
               case (short)PropertyType.RotateAroundX:
               case (short)PropertyType.RotateAroundY:
               case (short)PropertyType.RotateAroundZ:
                  this.UpdatePreviewPorts(-1);
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].OptionsColumn.AllowEdit = false;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].OptionsColumn.AllowEdit = true;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].OptionsColumn.AllowEdit = false;
                  break;
               case (short)PropertyType.Port:
                  // Port rows pass their own ColIndex to UpdatePreviewPorts, so the preview
                  // follows the focused port.
                  int _index = (int)_row.Row[DictionaryDataTable.ColIndex];
                  this.UpdatePreviewPorts(_index);
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].OptionsColumn.AllowEdit = false;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].OptionsColumn.AllowEdit = true;
                  this.SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].OptionsColumn.AllowEdit = false;
                  break;
               default:
                  this.UpdatePreviewPorts(-1);
                  break;
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Acts only when the focused cell is in the value column. The combo's new selection is
      /// written into the row's ColResult rather than into ColValue.
      /// </summary>
      private void RITDropDownForPartEdit_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Determine which type of row has been selected
         try
         {
            // The sender is the in-place ComboBoxEdit, but the item list is read from the
            // RITDropDownForPartEdit repository item using the editor's SelectedIndex.
            ComboBoxEdit _combobox = sender as ComboBoxEdit;
            if (_combobox == null)
            {
               return;
            }
            DataRowView _row = this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.FocusedRowHandle) as DataRowView;
            if (_row == null)
            {
               return;
            }

            short _dataType = (short)_row.Row[DictionaryDataTable.ColType];

            if (this.SelectedPartEditorGridMainView.FocusedColumn.FieldName == DictionaryDataTable.ColValue)
            {
               switch (_dataType)
               {
                  case (short)MEPIFCCommon.Data.PropertyType.Property:
                     {
                        // The template is chosen the same way as in the display-text handler. Here
                        // there is no ContainsKey check, so a property that is missing from the
                        // template throws, and the outer catch discards the selection.
                        IFCPropertySetTemplates.IFCPropertySetTemplate _template = null;
                        if (m_SelectedPartTreeNodeData.IsDomainType)
                        {
                           _template = m_IFCPropSetTemplates.GetTemplateFor(
                              IFCPropertySetTemplates.IFCPropertySetTemplate.ProxyDomain,
                              IFCPropertySetTemplates.IFCPropertySetTemplate.ProxyPartType);
                        }
                        else if (m_SelectedPartTreeNodeData.IsCatalogEntry)
                        {
                           _template = m_IFCPropSetTemplates.GetTemplateFor(
                              (int)m_SelectedPartTreeNodeData.Domain, (int)m_SelectedPartTreeNodeData.PartType);
                        }

                        string _propertyName = (string)_row.Row[DictionaryDataTable.ColName];

                        IFCPropertySetTemplates.IFCEnumProperty _enum = m_IFCPropSetTemplates.GetEnum(_template[_propertyName]);
                        string _selectedItem = RITDropDownForPartEdit.Items[_combobox.SelectedIndex].ToString();
                        // The display text is mapped back to its enum key through the Inverse
                        // table. The key's Images entry then selects the preview picture before
                        // the key is stored as the result.
                        object _enumKey = _enum.Inverse[_selectedItem];
                        this.GDLPreviewSelect.SelectedIndex = (int)_enum.Images[_enumKey];
                        // BeginEdit and EndEdit wrap the write so the change to ColResult is
                        // committed to the row as a single edit.
                        _row.BeginEdit();
                        _row.Row[DictionaryDataTable.ColResult] = _enumKey;
                        _row.EndEdit();

                        break;
                     }

                  case (short)MEPIFCCommon.Data.PropertyType.Port:
                     _row.BeginEdit();
                     // Port rows store the combo's position itself, not its text, as the result.
                     _row.Row[DictionaryDataTable.ColResult] = _combobox.SelectedIndex;
                     _row.EndEdit();
                     break;

                  default:
                     break;
               }
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Every cell starts grey with black text, and only the cases below turn it white. The value
      /// column is always white.
      /// </summary>
      private void SelectedPartEditorGridMainView_RowCellStyle(
         object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
      {
         e.Appearance.BackColor = Color.Gainsboro;
         e.Appearance.ForeColor = Color.Black;
         try
         {
            if (e.Column.FieldName == DictionaryDataTable.ColValue)
            {
               e.Appearance.BackColor = Color.White;
               e.Appearance.ForeColor = Color.Black;
               DataRowView idv = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               // A status that is missing or cannot be cast counts as 0, which is not negative, so
               // the text stays black.
               int _status = 0;
               try
               {
                  _status = (int)idv.Row[DictionaryDataTable.ColStatus];
               }
               catch
               {
                  _status = 0;
               }

               // Only negative status codes turn the value text red.
               if (_status < 0)
               {
                  e.Appearance.ForeColor = Color.Red;
               }
            }
            else if (e.Column.FieldName == DictionaryDataTable.ColName ||
               e.Column.FieldName == DictionaryDataTable.ColValueType)
            {
               DataRowView idv = SelectedPartEditorGridMainView.GetRow(e.RowHandle) as DataRowView;
               // Name and value type cells are white only for rows in the User group. Rows in
               // other groups keep the grey background.
               if ((short)idv.Row[DictionaryDataTable.ColGroup] == (short)MEPIFCCommon.Data.PropertyGroup.User)
               {
                  e.Appearance.BackColor = Color.White;
                  e.Appearance.ForeColor = Color.Black;
               }
            }
         }
         catch
         {
         }
      }
      #endregion

      #region IFCDictionaryDataTableToolbar
      /// <summary>
      /// Subscribes the toolbar handlers. The three rotate buttons share one handler that branches
      /// on e.Item. Calling this method twice would subscribe every handler again, so each click
      /// would run twice.
      /// </summary>
      private void InitializePartEditorGridToolbarEventHandlers()
      {
         BtnAddUserProperty.ItemClick += new ItemClickEventHandler(BtnAddUserProperty_ItemClick);
         BtnAddTranslation.ItemClick += new ItemClickEventHandler(BtnAddTranslation_ItemClick);
         BtnAddRotateAroundX.ItemClick += new ItemClickEventHandler(BtnAddRotateAroundAxis_ItemClick);
         BtnAddRotateAroundY.ItemClick += new ItemClickEventHandler(BtnAddRotateAroundAxis_ItemClick);
         BtnAddRotateAroundZ.ItemClick += new ItemClickEventHandler(BtnAddRotateAroundAxis_ItemClick);
         BtnAddPorts.ItemClick += new ItemClickEventHandler(BtnAddPorts_ItemClick);
         BtnUp.ItemClick += new ItemClickEventHandler(BtnUp_ItemClick);
         BtnDown.ItemClick += new ItemClickEventHandler(BtnDown_ItemClick);
         BtnRemoveProperty.ItemClick += new ItemClickEventHandler(BtnRemoveProperty_ItemClick);
         BtnClearPropertySet.ItemClick += new ItemClickEventHandler(BtnClearPropertySet_ItemClick);
         IFCPropertySetTemplatesDropDown.SelectedIndexChanged += new EventHandler(IFCPropertySetTemplatesDropDown_SelectedIndexChanged);
      }

      private void IFCPropertySetTemplatesDropDown_SelectedIndexChanged(object sender, EventArgs e)
      {
         // This event can fire twice, the second time when SelectedIndex is reverted back to -1
         // The following code prevents the event from firing twice
         if (IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent)
         {
            return;
         }
         // The flag is set before any work and cleared on each return path. Setting SelectedIndex
         // back to -1 at the end raises this event again, and that second call stops at the guard
         // above.
         IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = true;
         DictionaryDataTable _dTable = SelectedPartEditorGrid.DataSource as DictionaryDataTable;
         if (_dTable == null)
         {
            // With no table bound yet, the selected part's table is looked up through its
            // DictionaryDataTableGuid and bound to the grid. The catalog tree is then redrawn. If
            // no table is found, the flag is cleared and nothing is filled.
            _dTable = m_IFCDictionary.Lookup(m_SelectedPartTreeNodeData.DictionaryDataTableGuid, true);
            if (_dTable == null)
            {
               IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = false;
               return;
            }
            this.InitializePartEditorGrid(_dTable);
            this.CurrentPartCatalogTree.Invalidate(true);
         }
         // The property set is chosen by the dropdown's text at the current index. Expressions are
         // then recalculated before groups are expanded and columns fitted, so the fitted widths
         // match the recalculated values.
         this.FillDictionaryDataTableWithPropertySet(_dTable,
            IFCPropertySetTemplatesDropDown.Properties.Items[IFCPropertySetTemplatesDropDown.SelectedIndex] as string);
         this.RecalculatePartEditorExpressions();
         SelectedPartEditorGridMainView.ExpandAllGroups();
         SelectedPartEditorGridMainView.BestFitColumns();
         this.SelectedPartEditorGrid.Focus();
         IFCPropertySetTemplatesDropDown.SelectedIndex = -1;
         IFCPropertySetTemplatesDropDown_PreventSelectedIndexChangedEvent = false;
      }

      private void BtnRemoveProperty_ItemClick(object sender, ItemClickEventArgs e)
      {
         try
         {
            // Deletes the focused row. A failure is ignored, and the toolbar state is refreshed in
            // either case.
            this.SelectedPartEditorGridMainView.DeleteRow(this.SelectedPartEditorGridMainView.FocusedRowHandle);
         }
         catch
         {
         }
         this.UpdatePartEditorGridToolbarButtonState();
         this.UpdatePartEditorGridToolbarRemoveButtonState();
      }

      private void BtnAddRotateAroundAxis_ItemClick(object sender, ItemClickEventArgs e)
      {
         try
         {
            DictionaryDataTable _dataTable = this.SelectedPartEditorGrid.DataSource as DictionaryDataTable;
            if (_dataTable == null)
            {
               return;
            }
            // Each axis may have at most one rotation row. A click for an axis that the table
            // already has returns before any row is created.
            if (e.Item == BtnAddRotateAroundX && _dataTable.HasRotationAroundX)
            {
               return;
            }
            if (e.Item == BtnAddRotateAroundY && _dataTable.HasRotationAroundY)
            {
               return;
            }
            if (e.Item == BtnAddRotateAroundZ && _dataTable.HasRotationAroundZ)
            {
               return;
            }
            // BeginDataUpdate holds back grid refreshes until EndDataUpdate, so the row is shown
            // only after all its fields are set.
            this.SelectedPartEditorGridMainView.BeginDataUpdate();
            DataRow _dataRow = _dataTable.NewRow();
            if (e.Item == BtnAddRotateAroundX)
            {
               _dataRow[DictionaryDataTable.ColType] = PropertyType.RotateAroundX;
               _dataRow[DictionaryDataTable.ColName] = "Rotation X";
               // Rotation rows get weights 43, 42 and 41 for X, Y and Z; translation rows get 50.
               _dataRow[DictionaryDataTable.ColWeight] = 43;
            }
            else if (e.Item == BtnAddRotateAroundY)
            {
               _dataRow[DictionaryDataTable.ColType] = PropertyType.RotateAroundY;
               _dataRow[DictionaryDataTable.ColName] = "Rotation Y";
               _dataRow[DictionaryDataTable.ColWeight] = 42;
            }
            else if (e.Item == BtnAddRotateAroundZ)
            {
               _dataRow[DictionaryDataTable.ColType] = PropertyType.RotateAroundZ;
               _dataRow[DictionaryDataTable.ColName] = "Rotation Z";
               _dataRow[DictionaryDataTable.ColWeight] = 41;
            }

            // The catalog and part IDs are stored as uppercase hyphenated GUID text ("D" format),
            // for example "0F8FAD5B-D9CB-469F-A165-70867728950E".
            _dataRow[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
            _dataRow[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
            _dataRow[DictionaryDataTable.ColGroup] = PropertyGroup.Attributes;
            _dataRow[DictionaryDataTable.ColIndex] = 0;
            _dataRow[DictionaryDataTable.ColLabel] = string.Empty;
            _dataRow[DictionaryDataTable.ColResult] = string.Empty;
            // A new rotation starts at 0.0 with a plane angle value type and Valid status. The
            // Rotate branch of the focus handler then allows only the value to be edited.
            _dataRow[DictionaryDataTable.ColValue] = 0.0;
            _dataRow[DictionaryDataTable.ColValueType] = IfcValue.ValueType.IfcPlaneAngleMeasure;
            _dataRow[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
            _dataRow[DictionaryDataTable.ColErrorMsg] = string.Empty;
            _dataTable.Rows.Add(_dataRow);
            this.SelectedPartEditorGridMainView.EndDataUpdate();

            this.UpdatePartEditorGridToolbarButtonState();
            this.UpdatePartEditorGridToolbarRemoveButtonState();
            SelectedPartEditorGridMainView.ExpandAllGroups();
         }
         catch
         {
         }
      }

      private void BtnAddTranslation_ItemClick(object sender, ItemClickEventArgs e)
      {
         try
         {
            DictionaryDataTable _dataTable = this.SelectedPartEditorGrid.DataSource as DictionaryDataTable;
            if (_dataTable == null)
            {
               return;
            }
            // Only one translation row is allowed per table, so a second click does nothing.
            if (_dataTable.HasTranslation)
            {
               return;
            }

            this.SelectedPartEditorGridMainView.BeginDataUpdate();
            DataRow _dataRow = _dataTable.NewRow();
            _dataRow[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
            _dataRow[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
            _dataRow[DictionaryDataTable.ColType] = PropertyType.Translation;
            _dataRow[DictionaryDataTable.ColWeight] = 50;
            _dataRow[DictionaryDataTable.ColGroup] = PropertyGroup.Attributes;
            _dataRow[DictionaryDataTable.ColName] = "Displacement";
            _dataRow[DictionaryDataTable.ColIndex] = 0;
            _dataRow[DictionaryDataTable.ColLabel] = string.Empty;
            _dataRow[DictionaryDataTable.ColResult] = string.Empty;
            // The translation value is held as three strings, one per axis, all starting at "0".
            // The value type IfcVectorOrDirection marks the row as a vector.
            _dataRow[DictionaryDataTable.ColValue] = new string[] { "0", "0", "0" };
            _dataRow[DictionaryDataTable.ColValueType] = IfcValue.ValueType.IfcVectorOrDirection;
            _dataRow[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
            _dataRow[DictionaryDataTable.ColErrorMsg] = string.Empty;
            _dataTable.Rows.Add(_dataRow);
            this.SelectedPartEditorGridMainView.EndDataUpdate();

            this.UpdatePartEditorGridToolbarButtonState();
            this.UpdatePartEditorGridToolbarRemoveButtonState();
            SelectedPartEditorGridMainView.ExpandAllGroups();
         }
         catch
         {
         }
      }
      #endregion
   }
}
