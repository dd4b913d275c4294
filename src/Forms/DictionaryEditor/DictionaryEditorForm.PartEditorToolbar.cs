/*
 * Handlers for the part editor grid's toolbar that add port rows or a uniquely named user
 * property, move rows by swapping Weight values, clear a part's property set, and set which
 * toolbar buttons are enabled. They all work on the DictionaryDataTable bound as
 * SelectedPartEditorGrid's DataSource, and draw the part identity from m_SelectedPartTreeNodeData
 * and the connectors from m_SelectedPartPreviewMemberEntity. The add handlers insert rows between
 * BeginDataUpdate and EndDataUpdate, then refresh the button states and expand all groups so the
 * new rows are visible. Every handler catches and discards its own exceptions, so a failing click
 * shows no message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Aec.Building.DatabaseServices;
using IFCKernel;
using MEPIFCCommon.Data;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Util;
using MEPIFCLocalizer;
using RTV = Autodesk.AutoCAD.Runtime;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{	
	public partial class DictionaryEditorForm : XtraForm
	{
		/// <summary>
		/// Adds port rows for each connector of the previewed member that is not a curve connector
		/// and has a positive NodeId: two rows per connector, or six for an HVAC connector. For
		/// example, an HVAC connector with NodeId 2 yields rows named Port[2].Index,
		/// Port[2].Length, Port[2].ConnectorDiameter, Port[2].ConnectorWidth,
		/// Port[2].ConnectionType and Port[2].ConnectorOuterDiameter, all with Index 2.
		/// </summary>
		private void BtnAddPorts_ItemClick(object sender, ItemClickEventArgs e)
		{
			try{
				DictionaryDataTable dict = SelectedPartEditorGrid.DataSource as DictionaryDataTable;
				if(null == dict)
					return;
				// Once the table reports HasPorts, the handler adds nothing, so a second click
				// does not insert the same port rows again.
				if(dict.HasPorts)
					return;
				// The preview member is the only source of connection members, so with no preview
				// there is nothing to add.
				if(null == m_SelectedPartPreviewMemberEntity)
					return;
				// Suspends the grid's refresh while many rows are inserted; the matching
				// EndDataUpdate comes after the loop.
				SelectedPartEditorGridMainView.BeginDataUpdate();
				DataRow dr;
				foreach(ConnectionComponentMember ccm in m_SelectedPartPreviewMemberEntity.ConnectionComponentMembers){
					// Curve connectors and connectors whose NodeId is zero or negative get no port
					// rows.
					if(!ccm.IsCurveConnector && ccm.NodeId > 0){
						dr = dict.NewRow();
							// Every row carries the selected part's catalog and part IDs,
							// formatted with "D" and uppercased, so the rows belong to that part.
							dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
							dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
							dr[DictionaryDataTable.ColType] = PropertyType.Port;
							dr[DictionaryDataTable.ColWeight] = 30;
							dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
							// The Index row's value is the NodeId itself, stored as Int32; the
							// other port rows start at zero.
							dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].Index";
							dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
							dr[DictionaryDataTable.ColLabel] = string.Empty;
							dr[DictionaryDataTable.ColResult] = string.Empty;
							dr[DictionaryDataTable.ColValue] = ccm.NodeId;
							dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.Int32Value;
							dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
							dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
							dict.Rows.Add(dr);
						dr = dict.NewRow();
							dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
							dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
							dr[DictionaryDataTable.ColType] = PropertyType.Port;
							dr[DictionaryDataTable.ColWeight] = 30;
							dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
							dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].Length";
							dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
							dr[DictionaryDataTable.ColLabel] = string.Empty;
							dr[DictionaryDataTable.ColResult] = string.Empty;
							dr[DictionaryDataTable.ColValue] = 0.0;
							dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.DoubleValue;
							dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
							dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
							dict.Rows.Add(dr);
						// Only HVAC-domain connectors get the four extra dimension and
						// connection-type rows.
						if(ccm.Domain == Domain.DomainHvac){
							dr = dict.NewRow();
								dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColType] = PropertyType.Port;
								dr[DictionaryDataTable.ColWeight] = 30;
								dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
								dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].ConnectorDiameter";
								dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
								dr[DictionaryDataTable.ColLabel] = string.Empty;
								dr[DictionaryDataTable.ColResult] = string.Empty;
								dr[DictionaryDataTable.ColValue] = 0.0;
								dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.DoubleValue;
								dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
								dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
								dict.Rows.Add(dr);
							dr = dict.NewRow();
								dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColType] = PropertyType.Port;
								dr[DictionaryDataTable.ColWeight] = 30;
								dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
								dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].ConnectorWidth";
								dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
								dr[DictionaryDataTable.ColLabel] = string.Empty;
								dr[DictionaryDataTable.ColResult] = string.Empty;
								dr[DictionaryDataTable.ColValue] = 0.0;
								dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.DoubleValue;
								dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
								dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
								dict.Rows.Add(dr);
							dr = dict.NewRow();
								dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColType] = PropertyType.Port;
								dr[DictionaryDataTable.ColWeight] = 30;
								dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
								dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].ConnectionType";
								dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
								dr[DictionaryDataTable.ColLabel] = string.Empty;
								dr[DictionaryDataTable.ColResult] = string.Empty;
								// ConnectionType starts as integer 0 with Int32Value type, unlike
								// the dimension rows, which start as double 0.0.
								dr[DictionaryDataTable.ColValue] = 0;
								dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.Int32Value;
								dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
								dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
								dict.Rows.Add(dr);
							dr = dict.NewRow();
								dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
								dr[DictionaryDataTable.ColType] = PropertyType.Port;
								dr[DictionaryDataTable.ColWeight] = 30;
								dr[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
								dr[DictionaryDataTable.ColName] = "Port[" + ccm.NodeId + "].ConnectorOuterDiameter";
								dr[DictionaryDataTable.ColIndex] = ccm.NodeId;
								dr[DictionaryDataTable.ColLabel] = string.Empty;
								dr[DictionaryDataTable.ColResult] = string.Empty;
								dr[DictionaryDataTable.ColValue] = 0.0;
								dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.DoubleValue;
								dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
								dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
								dict.Rows.Add(dr);
						}
					}
				}
				SelectedPartEditorGridMainView.EndDataUpdate();
				// Refreshing the button state after the insert lets BtnAddPorts turn off now that
				// the table has port rows.
				this.UpdatePartEditorGridToolbarButtonState();
				this.UpdatePartEditorGridToolbarRemoveButtonState();
				this.SelectedPartEditorGridMainView.ExpandAllGroups();
			}catch{
			}
		}
		/// <summary>
		/// Adds one User-group text property with an empty value, named by filling the localized
		/// template with the first counter value that no existing row uses.
		/// </summary>
		private void BtnAddUserProperty_ItemClick(object sender, ItemClickEventArgs e)
		{
			try{
				DictionaryDataTable dict = SelectedPartEditorGrid.DataSource as DictionaryDataTable;
				if(null == dict)
					return;
				// Makes the Select comparison below case-insensitive, so a name that differs only
				// in letter case still counts as taken.
				dict.CaseSensitive = false;
				string newpropnameformat = Util.StringUtils.Sanitize(MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("NewPropertyTemplate"));
				string propname = string.Empty;
				int index = 0;
				DataRow[] rows;
				// search for an unique property name ...
				do{
					// The counter starts at 1. If names for 1 and 2 already exist, the loop tries
					// 1, then 2, then settles on 3.
					propname = string.Format(newpropnameformat, ++index);
					// Single quotes are doubled so the name can sit inside the quoted literal of
					// the filter expression.
					rows = dict.Select(string.Format("{0} LIKE '{1}'", DictionaryDataTable.ColName, propname.Replace("'", "''")));
				}while(0 != rows.Length);
				SelectedPartEditorGridMainView.BeginDataUpdate();
				DataRow dr = dict.NewRow();
					dr[DictionaryDataTable.ColCATALOGID] = this.m_SelectedPartTreeNodeData.CatalogID.ToString("D").ToUpper();
					dr[DictionaryDataTable.ColPARTID] = this.m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
					// A user property gets type Property, weight 10, index 0 and UnicodeText value
					// type, which sets it apart from the weight-30 geometric port rows.
					dr[DictionaryDataTable.ColType] = PropertyType.Property;
					dr[DictionaryDataTable.ColWeight] = 10;
					dr[DictionaryDataTable.ColGroup] = PropertyGroup.User;
					dr[DictionaryDataTable.ColName] = propname;
					dr[DictionaryDataTable.ColIndex] = 0;
					dr[DictionaryDataTable.ColLabel] = string.Empty;
					dr[DictionaryDataTable.ColResult] = string.Empty;
					dr[DictionaryDataTable.ColValue] = string.Empty;
					dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.UnicodeText;
					dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
					dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
					dict.Rows.Add(dr);
				SelectedPartEditorGridMainView.EndDataUpdate();
				this.UpdatePartEditorGridToolbarButtonState();
				this.UpdatePartEditorGridToolbarRemoveButtonState();
				this.SelectedPartEditorGridMainView.ExpandAllGroups();
			}catch{
			}
		}
		/// <summary>
		/// Swaps the Weight values of the focused row and the next visible row. For example,
		/// weights 10 and 30 become 30 and 10. On the last row the next handle yields no row, the
		/// access throws, and the catch ends the click with nothing changed.
		/// </summary>
		private void BtnDown_ItemClick(object sender, ItemClickEventArgs e)
		{
			try{
				DataRowView drv1 = this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.FocusedRowHandle) as DataRowView;
				DataRowView drv2 = this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.GetNextVisibleRow(this.SelectedPartEditorGridMainView.FocusedRowHandle)) as DataRowView;
				// The unboxing cast needs the Weight column to hold Int16 values; any other stored
				// type throws and is swallowed.
				short weight = (short)drv2.Row[DictionaryDataTable.ColWeight];
				drv2.Row[DictionaryDataTable.ColWeight] = drv1.Row[DictionaryDataTable.ColWeight];
				drv1.Row[DictionaryDataTable.ColWeight] = weight;
				this.UpdatePartEditorGridToolbarButtonState();
				this.UpdatePartEditorGridToolbarUpDownButtonState();
			}catch{
			}
		}
		/// <summary>
		/// Mirror of BtnDown_ItemClick: swaps the focused row's Weight with the previous visible
		/// row's. On the first row no row is found and nothing changes.
		/// </summary>
		private void BtnUp_ItemClick(object sender, ItemClickEventArgs e)
		{
			try{
				DataRowView drv1 = this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.FocusedRowHandle) as DataRowView;
				DataRowView drv2 = this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.GetPrevVisibleRow(this.SelectedPartEditorGridMainView.FocusedRowHandle)) as DataRowView;
				short weight = (short)drv2.Row[DictionaryDataTable.ColWeight];
				drv2.Row[DictionaryDataTable.ColWeight] = drv1.Row[DictionaryDataTable.ColWeight];
				drv1.Row[DictionaryDataTable.ColWeight] = weight;
				this.UpdatePartEditorGridToolbarButtonState();
				this.UpdatePartEditorGridToolbarUpDownButtonState();
			}catch{
			}
		}
		/// <summary>
		/// After the user confirms, removes the selected part's whole property table from the
		/// dictionary data set and disposes it.
		/// </summary>
		private void BtnClearPropertySet_ItemClick(object sender, ItemClickEventArgs e)
		{
			if(DialogResult.Yes != MessageBox.Show(this, string.Format(MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("ClearPropertySet.Question"), this.SelectedPartText.Text),
						MEPIFCLocalizer.Localizer.Instance.GetLocalizedString("ClearPropertySet.Caption"), MessageBoxButtons.YesNo))
				return;
			try{
				DictionaryDataTable dict = this.SelectedPartEditorGrid.DataSource as DictionaryDataTable;
				// CanRemove is false when the table is null or not in the dictionary's table
				// collection, and then nothing is changed.
				if(m_IFCDictionary.Tables.CanRemove(dict)){
					// Unbinds the grid before the table is removed and disposed, so the grid no
					// longer displays the table being destroyed.
					this.SelectedPartEditorGrid.DataSource = null;
					dict.DataSet.Tables.Remove(dict);
					dict.Dispose();
					this.CurrentPartCatalogTree.Invalidate(true);
					this.UpdateTransformedUCSTripod();
				}
			}catch{
			}
		}
		/// <summary>
		/// Sets the enabled state of the part editor toolbar from the bound table. With no data
		/// source every button is disabled and the method returns early. Otherwise
		/// add-user-property and clear are enabled, and the translation, rotation and port buttons
		/// are enabled only for catalog entries, each only while the table lacks that kind of row.
		/// </summary>
		private void UpdatePartEditorGridToolbarButtonState()
		{
			if(null == this.SelectedPartEditorGrid.DataSource){
				this.BtnAddUserProperty.Enabled = false;
				this.BtnAddTranslation.Enabled = false;
				this.BtnAddRotateAroundX.Enabled = false;
				this.BtnAddRotateAroundY.Enabled = false;
				this.BtnAddRotateAroundZ.Enabled = false;
				this.BtnAddPorts.Enabled = false;
				this.BtnRemoveProperty.Enabled = false;
				this.BtnClearPropertySet.Enabled = false;
				return;
			}else{
				DictionaryDataTable dict = (DictionaryDataTable)this.SelectedPartEditorGrid.DataSource;
				this.BtnAddUserProperty.Enabled = true;
				this.BtnClearPropertySet.Enabled = true;
				if(this.m_SelectedPartTreeNodeData.IsCatalogEntry){
					this.BtnAddTranslation.Enabled = !dict.HasTranslation;
					this.BtnAddRotateAroundX.Enabled = !dict.HasRotationAroundX;
					this.BtnAddRotateAroundY.Enabled = !dict.HasRotationAroundY;
					this.BtnAddRotateAroundZ.Enabled = !dict.HasRotationAroundZ;
					this.BtnAddPorts.Enabled = !dict.HasPorts;
				}else{
					this.BtnAddTranslation.Enabled = false;
					this.BtnAddRotateAroundX.Enabled = false;
					this.BtnAddRotateAroundY.Enabled = false;
					this.BtnAddRotateAroundZ.Enabled = false;
					this.BtnAddPorts.Enabled = false;
				}
			}
			// Reached only when a table is bound; the remove button's state then depends on the
			// focused row.
			UpdatePartEditorGridToolbarRemoveButtonState();
		}
		/// <summary>
		/// Enables Remove only for a focused data row whose Type is one of the five property kinds;
		/// port rows and other types cannot be removed. Negative handles, which include group rows,
		/// disable it. If no row object is found, the current state is kept.
		/// </summary>
		private void UpdatePartEditorGridToolbarRemoveButtonState()
		{
			try{
				if(this.SelectedPartEditorGridMainView.FocusedRowHandle < 0){
					this.BtnRemoveProperty.Enabled = false;
				}else{
					DataRowView drv = (DataRowView)this.SelectedPartEditorGridMainView.GetRow(this.SelectedPartEditorGridMainView.FocusedRowHandle);
					if(null != drv){
						PropertyType pt = PropertyType.UNDEFINED;
						try{
							// If the Type cell cannot be read as a PropertyType, pt stays
							// UNDEFINED and the button is disabled.
							pt = (PropertyType)drv.Row[DictionaryDataTable.ColType];
						}catch{
						}
						if(PropertyType.Property == pt
								|| PropertyType.EXT_ENGINE_PROPERTY == pt
								|| PropertyType.MEP_CONNECTOR_PROPERTY == pt
								|| PropertyType.MEP_PIPE_PROPERTY == pt
								|| PropertyType.MEP_DUCT_PROPERTY == pt
								){
							this.BtnRemoveProperty.Enabled = true;
						}else{
							this.BtnRemoveProperty.Enabled = false;
						}
					}
				}
			}catch{
			}
		}
		/// <summary>
		/// Signature of a Win32 hook procedure (code, wParam, lParam returning IntPtr), as passed
		/// to SetWindowsHookEx.
		/// </summary>
		private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);
	}
}
