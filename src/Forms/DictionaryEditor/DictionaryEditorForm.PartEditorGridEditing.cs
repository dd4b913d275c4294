/*
 * Drives editing in the selected part's property grid. When a cell starts editing, it picks an
 * editor and input rules from the row's property type and the column. While an edit is validated,
 * it turns the shown text back into the stored value. It fills a DictionaryDataTable with a
 * property-set name row followed by rows built from a property-set template, and it refreshes the
 * preview image list when the grid gets new data. The selected tree node
 * (m_SelectedPartTreeNodeData) and the template store (m_IFCPropSetTemplates) decide which
 * template applies, and the shared repository items RITTextEdit and RITDropDownForPartEdit are
 * reconfigured for each cell.
 */
using System.Globalization;
using ACA = Autodesk.AutoCAD.ApplicationServices;
using System.Data;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DC = DevExpress.Utils;
using DXEM = DevExpress.XtraEditors.Mask;
using IFCKernel;
using MEPIFCCommon;
using MEPIFCCommon.Data;
using MEPIFCDictEdit.Controls;
using MEPIFCDictEdit.Controls.VectorEdit;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Data.IFCPropertySetTemplates;
using Autodesk.AutoCAD.Runtime;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
	#region Class DictionaryEditorForm

	public partial class DictionaryEditorForm : DevExpress.XtraEditors.XtraForm
	{
		#region general initialization methods
		/// <summary>
		/// Subscribes the grid, view and dropdown handlers; call it once, since each call adds
		/// another subscription and each handler would then run once per subscription.
		/// </summary>
		private void InitializePartEditorGridEventHandlers()
		{
            SelectedPartEditorGrid.DataSourceChanged += new EventHandler(SelectedPartEditorGrid_DataSourceChanged);
			SelectedPartEditorGridMainView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(SelectedPartEditorGridMainView_ValidatingEditor);
			SelectedPartEditorGridMainView.CellValueChanged += new CellValueChangedEventHandler(SelectedPartEditorGridMainView_CellValueChanged);
			SelectedPartEditorGridMainView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(SelectedPartEditorGridMainView_CustomRowCellEditForEditing);
			SelectedPartEditorGridMainView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(SelectedPartEditorGridMainView_CustomColumnDisplayText);
			SelectedPartEditorGridMainView.RowCellStyle += new RowCellStyleEventHandler(SelectedPartEditorGridMainView_RowCellStyle);
			SelectedPartEditorGridMainView.RowUpdated += new RowObjectEventHandler(SelectedPartEditorGridMainView_RowUpdated);
			SelectedPartEditorGridMainView.FocusedRowChanged += new FocusedRowChangedEventHandler(SelectedPartEditorGridMainView_FocusedRowChanged);
			RITDropDownForPartEdit.SelectedIndexChanged += new EventHandler(RITDropDownForPartEdit_SelectedIndexChanged);
		}

		/// <summary>
		/// Runs when a cell starts editing. RITTextEdit is first reset to read-only, disabled and
		/// unmasked because the same item serves every cell, so one cell's mask or editability must
		/// not carry over to the next. Any row type and column pair not matched below keeps that
		/// locked text editor.
		/// </summary>
		private void SelectedPartEditorGridMainView_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			try
			{
				System.Data.DataRowView drv = SelectedPartEditorGrid.MainView.GetRow(e.RowHandle) as System.Data.DataRowView;
				if (drv == null) return;
				RITTextEdit.ReadOnly = true;
				RITTextEdit.Enabled = false;
				RITTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
				RITTextEdit.Mask.IgnoreMaskBlank = true;
				e.RepositoryItem = RITTextEdit;
				// The type column is unboxed as Int16, so it must hold a short; a different boxed
				// type throws and reaches the handler at the end.
				switch ((System.Int16)drv.Row[DictionaryDataTable.ColType])
				{
					case (System.Int16)PropertyType.PSet:
                        // For the property-set row only the value is editable. The mask \S+ needs
                        // at least one non-whitespace character, and since blanks are not ignored,
                        // an empty value does not satisfy it.
                        if (e.Column.FieldName == DictionaryDataTable.ColValue)
						{
							RITTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
							RITTextEdit.Mask.EditMask = "\\S+";
							RITTextEdit.Mask.IgnoreMaskBlank = false;
							RITTextEdit.ReadOnly = false;
						}
						break;
					case (System.Int16)PropertyType.Property:
						// A property row's name takes the same non-empty, no-whitespace mask as
						// the property-set name.
						if (e.Column.FieldName == DictionaryDataTable.ColName)
						{
							RITTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
							RITTextEdit.Mask.EditMask = "\\S+";
							RITTextEdit.Mask.IgnoreMaskBlank = false;
                            RITTextEdit.ReadOnly = false;
						}
						else if (e.Column.FieldName == DictionaryDataTable.ColValue)
						{
							//added for enumerated properties support
							IFCPropertySetTemplate template = null;
							// Domain-type nodes use the proxy domain and part type, catalog
							// entries use their own domain and part type, and any other node gets
							// no template, which leaves the value as free text.
							if (m_SelectedPartTreeNodeData.IsDomainType)
								template = m_IFCPropSetTemplates.GetTemplateFor(IFCPropertySetTemplate.ProxyDomain, IFCPropertySetTemplate.ProxyPartType);
							else if (m_SelectedPartTreeNodeData.IsCatalogEntry)
								template = m_IFCPropSetTemplates.GetTemplateFor((int)m_SelectedPartTreeNodeData.Domain, (int)m_SelectedPartTreeNodeData.PartType);
							if (template == null)
							{
								RITTextEdit.ReadOnly = false;
								break;
							}
							string key = (string)drv.Row[DictionaryDataTable.ColName];
							// An enumerated template property gets a sorted dropdown of its values
							// with the text box hidden, so only listed values can be chosen. If
							// GetEnum returns null, the cell keeps the read-only text editor.
							if (template.ContainsKey(key) && template[key].IsEnum)
							{
								IFCEnumProperty enu = m_IFCPropSetTemplates.GetEnum(template[key]);
								if (enu != null)
								{
									RITDropDownForPartEdit.Items.BeginUpdate();
									RITDropDownForPartEdit.Items.Clear();
									RITDropDownForPartEdit.Sorted = true;
									foreach (object val in enu.Values)
										RITDropDownForPartEdit.Items.Add(val);
									RITDropDownForPartEdit.Items.EndUpdate();
									RITDropDownForPartEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
									e.RepositoryItem = RITDropDownForPartEdit;
								}
							}
							else
								RITTextEdit.ReadOnly = false;
						}
						else if (e.Column.FieldName == DictionaryDataTable.ColValueType)
						{
                            // The value type is picked from twelve IFC types with their first
                            // three characters cut off, for example IfcLengthMeasure shows as
                            // LengthMeasure. The list is left unsorted so it keeps this order, and
                            // ValidatingEditor adds the prefix back.
                            RITDropDownForPartEdit.Items.BeginUpdate();
                            RITDropDownForPartEdit.Items.Clear();
                            RITDropDownForPartEdit.Sorted = false;
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcInteger).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcReal).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcIdentifier).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcLabel).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcText).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcLengthMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcAreaMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcVolumeMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcPlaneAngleMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcMassMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcPositiveLengthMeasure).Substring(3));
							RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(IfcValue.ValueType), IfcValue.ValueType.IfcBoolean).Substring(3));
							RITDropDownForPartEdit.Items.EndUpdate();
							e.RepositoryItem = RITDropDownForPartEdit;
						}
						break;
					// Rotation rows accept free text in the value column.
					case (System.Int16)PropertyType.RotateAroundX:
					case (System.Int16)PropertyType.RotateAroundY:
					case (System.Int16)PropertyType.RotateAroundZ:
						if (e.Column.FieldName == DictionaryDataTable.ColValue)
                            RITTextEdit.ReadOnly = false;
						break;
					// Translation values are edited with the vector editor instead of text.
					case (System.Int16)PropertyType.Translation:
						if (e.Column.FieldName == DictionaryDataTable.ColValue)
							e.RepositoryItem = RITVectorEdit;
						break;
					case (System.Int16)PropertyType.Port:
						if (e.Column.FieldName == DictionaryDataTable.ColValue)
						{
							// A port row whose name splits into exactly four parts, with
							// ConnectionType as the third, gets a fixed, unsorted list of pipe end
							// treatments. Any other port value stays free text.
							string[] portName = _portNameSplit.Split(drv.Row[DictionaryDataTable.ColName].ToString());
							if (portName.Length == 4 && portName[2] == "ConnectionType")
							{
								RITDropDownForPartEdit.Items.BeginUpdate();
								RITDropDownForPartEdit.Items.Clear();
								RITDropDownForPartEdit.Sorted = false;
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.BRAZED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.COMPRESSION));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.FLANGED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.GROOVED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.OUTSIDESLEEVE));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.SOLDERED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.SWEDGE));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.THREADED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.WELDED));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.OTHER));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.NONE));
								RITDropDownForPartEdit.Items.Add(Enum.GetName(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment.UNSET));
								RITDropDownForPartEdit.Items.EndUpdate();
								e.RepositoryItem = RITDropDownForPartEdit;
							}
							else RITTextEdit.ReadOnly = false;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// Errors are passed to the shared handler, not thrown out of the grid event.
				Main.UniversalExceptionHandler(this, ex, null);
			}
		}
		#endregion
		#region helper methods
		/// <summary>
		/// Looks up the template by name and, if found, fills the table from its domain and part
		/// type. That path fetches the template again through GetTemplateFor. An unknown name
		/// leaves only the mandatory row.
		/// </summary>
		private void FillDictionaryDataTableWithPropertySet(DictionaryDataTable dt, string templateName)
		{
			IFCPropertySetTemplate template = m_IFCPropSetTemplates.GetTemplateByName(templateName);
			if (template != null)
				FillDictionaryDataTableWithPropertySet(dt, template.MEPDomain, template.MEPPartType);
			else
				FillDictionaryDataTableWithMandatoryRows(dt);
		}

		/// <summary>
		/// The mandatory fill clears the table first, so this always rebuilds it from scratch, and
		/// property rows are appended only when a template exists for the domain and part type.
		/// </summary>
		private void FillDictionaryDataTableWithPropertySet(DictionaryDataTable dt, int domain, int type)
		{
			FillDictionaryDataTableWithMandatoryRows(dt);
			IFCPropertySetTemplate template = m_IFCPropSetTemplates.GetTemplateFor(domain, type);
			if (template != null)
			{
				dt.BeginLoadData();
				try
				{
					// The filter reads like Type=<number>, using the integer value of the
					// property-set type. The template name is written only when exactly one such
					// row exists, and a failing Select is ignored.
					DataRow[] drs = dt.Select(string.Format("{0}={1}", DictionaryDataTable.ColType, (int)PropertyType.PSet));
					if (drs.Length == 1)
						drs[0][DictionaryDataTable.ColValue] = template.Name;
				}
				catch
				{}
				// Weights count down in template enumeration order below the property-set row's
				// 100. The first property gets 90 and the second 89; a ninety-first would get 0,
				// and later ones go negative.
				int weight = 90;
				foreach (KeyValuePair<string, IFCProperty> kvp in template)
				{
					DataRow dr = dt.NewRow();
					dr[DictionaryDataTable.ColCATALOGID] = System.Guid.Empty.ToString("D").ToUpper(CultureInfo.InvariantCulture);
					dr[DictionaryDataTable.ColPARTID] = System.Guid.Empty.ToString("D").ToUpper(CultureInfo.InvariantCulture);
					dr[DictionaryDataTable.ColType] = PropertyType.Property;
					dr[DictionaryDataTable.ColWeight] = weight--;
					dr[DictionaryDataTable.ColGroup] = PropertyGroup.Classification;
					dr[DictionaryDataTable.ColName] = kvp.Key;
					dr[DictionaryDataTable.ColIndex] = 0;
					dr[DictionaryDataTable.ColLabel] = kvp.Value.Label;
					dr[DictionaryDataTable.ColResult] = string.Empty;
					// The template default fills the value when it has one; otherwise the value
					// starts empty.
					dr[DictionaryDataTable.ColValue] = kvp.Value.HasDefaultValue ? kvp.Value.DefaultValue : string.Empty;
					dr[DictionaryDataTable.ColValueType] = kvp.Value.Type;
					// New template rows start as valid with no error message.
					dr[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
					dr[DictionaryDataTable.ColErrorMsg] = string.Empty;
					dt.Rows.Add(dr);
				}
				// Closes the load started before the property-set name lookup. An exception thrown
				// inside the loop would leave loading mode open.
				dt.EndLoadData();
			}
		}

		/// <summary>
		/// Clears every row and adds only the property-set name row, with weight 100 and a
		/// placeholder value. Label, status and error message are not set here, so they keep the
		/// column defaults.
		/// </summary>
		private void FillDictionaryDataTableWithMandatoryRows(DictionaryDataTable dt)
		{
			dt.BeginLoadData();
			dt.Rows.Clear();
			DataRow dr = dt.NewRow();
			dr[DictionaryDataTable.ColCATALOGID] = System.Guid.Empty.ToString("D").ToUpper(CultureInfo.InvariantCulture);
			dr[DictionaryDataTable.ColPARTID] = System.Guid.Empty.ToString("D").ToUpper(CultureInfo.InvariantCulture);
			dr[DictionaryDataTable.ColType] = PropertyType.PSet;
			dr[DictionaryDataTable.ColWeight] = 100;
			dr[DictionaryDataTable.ColGroup] = PropertyGroup.Name;
			dr[DictionaryDataTable.ColName] = DictionaryDataTable.PropIFCPSetName;
			dr[DictionaryDataTable.ColIndex] = 0;
			dr[DictionaryDataTable.ColResult] = string.Empty;
			dr[DictionaryDataTable.ColValue] = "<Unnamed>";
			dr[DictionaryDataTable.ColValueType] = IfcValue.ValueType.IfcLabel;
			dt.Rows.Add(dr);
			dt.EndLoadData();
		}
		#endregion
		#region part editor grid event handlers

		#region data source, validation and cell change handlers
		/// <summary>
		/// Runs whenever the grid gets a new data source. The preview list and image are cleared
		/// first. The thrown exceptions jump straight to the empty catch when there is no data or
		/// the node is neither a catalog entry nor a domain type. The finally block still updates
		/// the toolbar in every case.
		/// </summary>
		private void SelectedPartEditorGrid_DataSourceChanged(object sender, EventArgs e)
		{
			try
			{
				try
				{
					GDLPreviewSelect.Properties.Items.BeginUpdate();
					GDLPreviewSelect.SelectedIndex = -1;
					GDLPreviewSelect.Properties.Items.Clear();
					GDLPreviewSelect.Properties.Items.EndUpdate();
					GDLPreviewImage.Image = null;
					GDLPreviewImage.Tag = null;
					if (SelectedPartEditorGrid.DataSource == null)
						throw new Exception(string.Empty);
					if (!m_SelectedPartTreeNodeData.IsCatalogEntry && !m_SelectedPartTreeNodeData.IsDomainType)
						throw new Exception(string.Empty);
					// Each column alignment sits in its own try so a missing column does not stop
					// the others from being aligned.
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].AppearanceHeader.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColName].AppearanceCell.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].AppearanceHeader.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValue].AppearanceCell.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].AppearanceHeader.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColValueType].AppearanceCell.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColResult].AppearanceHeader.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColResult].AppearanceCell.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColLabel].AppearanceHeader.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						SelectedPartEditorGridMainView.Columns[DictionaryDataTable.ColLabel].AppearanceCell.TextOptions.HAlignment = DC.HorzAlignment.Near;
					}
					catch
					{}
					try
					{
						// The template store's current domain and part type are set just before
						// GetImages, which takes no arguments. As in the editor choice, domain
						// types use the proxy pair and catalog entries their own.
						if (m_SelectedPartTreeNodeData.IsDomainType)
						{
							m_IFCPropSetTemplates.CurrentMEPDomain = IFCPropertySetTemplate.ProxyDomain;
							m_IFCPropSetTemplates.CurrentMEPPartType = IFCPropertySetTemplate.ProxyPartType;
						}
						else if (m_SelectedPartTreeNodeData.IsCatalogEntry)
						{
							m_IFCPropSetTemplates.CurrentMEPDomain = (int)m_SelectedPartTreeNodeData.Domain;
							m_IFCPropSetTemplates.CurrentMEPPartType = (int)m_SelectedPartTreeNodeData.PartType;
						}
						ImageArray images = m_IFCPropSetTemplates.GetImages();
						// Items are 1-based labels, so three images give 1, 2 and 3. The array is
						// kept in the image control's Tag, and the first entry is then selected.
						if (images != null && images.Count > 0)
						{
							GDLPreviewSelect.Properties.BeginUpdate();
							for (int i = 0; i < images.Count; i++)
								GDLPreviewSelect.Properties.Items.Add((1 + i).ToString());
							GDLPreviewImage.Tag = images;
							GDLPreviewSelect.Properties.EndUpdate();
							GDLPreviewSelect.SelectedIndex = 0;
						}
					}
					catch
					{}
				}
				catch
				{}
			}
			finally
			{
				UpdatePartEditorGridToolbarButtonState();
			}
		}

		/// <summary>
		/// Turns the edited text back into the stored form before it is committed. Only the value,
		/// name and value type columns are handled.
		/// </summary>
		private void SelectedPartEditorGridMainView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			if (SelectedPartEditorGridMainView.FocusedColumn.FieldName == DictionaryDataTable.ColValue)
			{
				try
				{
					System.Data.DataRowView drv = SelectedPartEditorGridMainView.GetRow(SelectedPartEditorGridMainView.FocusedRowHandle) as System.Data.DataRowView;
					if (drv == null) return;
					// Property rows look up the template the same way the editor choice does. For
					// an enumerated property, the shown text is mapped back through the enum's
					// inverse table.
					short type = (short)drv.Row[DictionaryDataTable.ColType];
					switch (type)
					{
						case (System.Int16)PropertyType.Property:
							IFCPropertySetTemplate template = null;
							if (m_SelectedPartTreeNodeData.IsDomainType)
								template = m_IFCPropSetTemplates.GetTemplateFor(IFCPropertySetTemplate.ProxyDomain, IFCPropertySetTemplate.ProxyPartType);
							else if (m_SelectedPartTreeNodeData.IsCatalogEntry)
								template = m_IFCPropSetTemplates.GetTemplateFor((int)m_SelectedPartTreeNodeData.Domain, (int)m_SelectedPartTreeNodeData.PartType);
							string key = (string)drv.Row[DictionaryDataTable.ColName];
							if (template.ContainsKey(key) && template[key].IsEnum)
							{
								IFCEnumProperty enu = m_IFCPropSetTemplates.GetEnum(template[key]);
								// If any step fails, the empty catch leaves e.Value as the user
								// entered it.
								e.Value = enu.Inverse[e.Value.ToString()];
							}
							break;
						case (System.Int16)PropertyType.Port:
							// A port value is stored as the integer of the named end treatment.
							// Text that is not one of those names throws, is caught, and is kept
							// unchanged.
							e.Value = (int)(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment)Enum.Parse(typeof(Pset_DistributionPortPipe.PEnum_PipeEndStyleTreatment), e.Value.ToString());
							break;
					}
				}
				catch
				{}
			}
			else if (SelectedPartEditorGridMainView.FocusedColumn.FieldName == DictionaryDataTable.ColName)
			{
				// A valid name returns at once, and an invalid one also falls through without any
				// change here.
				if (e.Valid)
					return;
			}
			else if (SelectedPartEditorGridMainView.FocusedColumn.FieldName == DictionaryDataTable.ColValueType)
			{
				try
				{
                    // The prefix removed for display is added back and parsed ignoring case, so
                    // Real or real becomes IfcReal. Text that does not parse is stored as
                    // IfcLabel.
                    e.Value = Enum.Parse(typeof(IfcValue.ValueType), "Ifc" + e.Value, true);
				}
				catch
				{
					e.Value = IfcValue.ValueType.IfcLabel;
				}
			}
		}

		/// <summary>
		/// After a row is committed, the toolbar state and the transformed UCS tripod are
		/// refreshed.
		/// </summary>
		private void SelectedPartEditorGridMainView_RowUpdated(object sender, RowObjectEventArgs e)
		{
			UpdatePartEditorGridToolbarButtonState();
			UpdateTransformedUCSTripod();
		}

		private void SelectedPartEditorGridMainView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Only value edits trigger recalculation, which starts from the changed row, followed
			// by a tripod update, because name or type edits do not change computed results here.
			if (e.Column.FieldName == DictionaryDataTable.ColValue)
			{
				RecalculatePartEditorExpressions(e.RowHandle);
				UpdateTransformedUCSTripod();
			}
		}

		#endregion
		#endregion
	}

	#endregion
}
