/*
 * Turns a catalog part's raw table into one DataTable of metadata rows, one per field, each tagged
 * with a Group and a Weight. The constructor defines eleven columns and then appends rows in a
 * fixed order: constant lists (weight 1), basic table fields (weight 2), constants (weight 3) and
 * calculations (weight 4). Each constant list's allowed values go into a dictionary keyed by the
 * lower-cased field name, which HasValueList and the string indexer read. When the raw table has
 * basic-table records, a second DataTable holds every record as a row, with one typed column per
 * field, and BasicTable exposes it. SetCaptions can then relabel the columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Autodesk.Aec.Building.ApplicationServices;
using Autodesk.Aec.Building.DatabaseServices;
using MEPIFCCommon.Data;
using MEPIFCLocalizer;

namespace MEPIFCDictEdit.Data
{
	/// <summary>
	/// Descendant of System.Data.DataTable that represents a content of the RawTable from CatalogPart
	/// Supplemented with additional fields that are used to store calculated values etc.
	/// </summary>
	public class CatalogPartTable : DataTable
	{
		#region Constants
		/// <summary>
		/// Localized captions, indexed in the order of the Group enum. GroupName maps each Group
		/// value to a slot here, so this order and the enum order must stay the same. They are read
		/// once, when the type is first used.
		/// </summary>
		public static readonly string[] GroupNames = new string[]
		{
			Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.BasicTableGroup.Caption"),
			Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.CalculationsGroup.Caption"),
			Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.ConstantListGroup.Caption"),
			Localizer.Instance.GetLocalizedString("SelectedPartCatalogDataGrid.ConstantsGroup.Caption")
		};
		#endregion

		#region Nested types
		/// <summary>
		/// Column index constants for the corresponding fields
		/// </summary>
		public enum Fields
		{
			Group,
			Weight,
			CalculatedType,
			Context,
			Description,
			Index,
			Name,
			DataType,
			Units,
			Value,
			Visible
		}

		/// <summary>
		/// Group types in which fields are divided
		/// </summary>
		public enum Group
		{
			/// <summary>
			/// The Group column stores these values. Row order in the table follows the Weight
			/// column instead: ConstantList 1, BasicTable 2, Constants 3, Calculations 4.
			/// </summary>
			BasicTable,
			Calculations,
			ConstantList,
			Constants
		}

		#endregion

		#region Fields
		/// <summary>
		/// These are the real column names; the weight and data type columns are called "W" and
		/// "Type", so index columns by these constants rather than by the field words.
		/// </summary>
		public const string colGroup = "Group";
		public const string fldWeight = "W";
		public const string fldCalculatedType = "CalculatedType";
		public const string fldContext = "Context";
		public const string fldDescription = "Description";
		public const string fldIndex = "Index";
		public const string fldName = "Name";
		public const string fldDataType = "Type";
		public const string fldUnits = "Units";
		public const string fldValue = "Value";
		public const string fldVisible = "Visible";

		/// <summary>
		/// Stays null unless the raw table has at least one basic-table record; HasBasicTable
		/// reports which case holds.
		/// </summary>
		private readonly DataTable m_basic_table;
		/// <summary>
		/// Holds the allowed values of each constant list in source order. The key is the
		/// lower-cased list name, and every lookup lowers its argument too, so matching ignores
		/// case.
		/// </summary>
		private readonly Dictionary<string, ArrayList> m_value_lists = new Dictionary<string, ArrayList>();
		#endregion

		/// <summary>
		/// Returns the localized caption for a group; a cast value outside the four members gives
		/// the empty string instead of throwing.
		/// </summary>
		public static string GroupName(CatalogPartTable.Group g)
		{
			switch (g)
			{
				case CatalogPartTable.Group.BasicTable:
					return GroupNames[0];
				case CatalogPartTable.Group.Calculations:
					return GroupNames[1];
				case CatalogPartTable.Group.ConstantList:
					return GroupNames[2];
				case CatalogPartTable.Group.Constants:
					return GroupNames[3];
				default:
					return string.Empty;
			}
		}

		public bool HasValueList(string columnName)
		{
			// A null name throws, because ToLower is called on it.
			return m_value_lists.ContainsKey(columnName.ToLower());
		}

		public ArrayList this[string columnName]
		{
			get
			{
				// Returns null rather than throwing when the name has no value list, so callers
				// can test for null instead of calling HasValueList first.
				if (!m_value_lists.ContainsKey(columnName.ToLower())) return null;
				return m_value_lists[columnName.ToLower()];
			}
		}

		public bool HasBasicTable
		{
			get
			{
				return !(null == m_basic_table);
			}
		}

		public DataTable BasicTable
		{
			get
			{
				return m_basic_table;
			}
		}

		public CatalogPartTable(DataRawTable dt)
		{
			this.BeginInit();

			this.Columns.Add(colGroup, typeof (Group));
			this.Columns.Add(fldWeight, typeof (int));
			this.Columns.Add(fldName, typeof (string));
			this.Columns.Add(fldDescription, typeof (string));
			this.Columns.Add(fldDataType, typeof (CatalogDataType));
			this.Columns.Add(fldCalculatedType, typeof(CatalogDataType));
			this.Columns.Add(fldContext, typeof (Context));
			this.Columns.Add(fldIndex, typeof (int));
			this.Columns.Add(fldUnits, typeof (string));
			// Typed as object so that each row can hold a bool, int, double or string that matches
			// its own data type.
			this.Columns.Add(fldValue, typeof (object));
			this.Columns.Add(fldVisible, typeof (bool));

			m_basic_table = null;

			this.EndInit();

			// BeginLoadData turns off notifications, index upkeep and constraints while all the
			// rows are appended; EndLoadData at the end turns them back on.
			this.BeginLoadData();

			// Const List Set
			if (dt.ConstListSet.Count > 0)
			{
				DataRow r;
				foreach (DataList dl in dt.ConstListSet)
				{
					r = NewRow();

					r[colGroup] = Group.ConstantList;
					r[fldWeight] = 1;
					r[fldName] = dl.DefaultItem.Name;
					r[fldDescription] = dl.DefaultItem.Description;
					r[fldDataType] = dl.DefaultItem.Type;
					r[fldCalculatedType] = dl.DefaultItem.CalculatedType;
					r[fldContext] = dl.DefaultItem.Context;
					r[fldIndex] = dl.DefaultItem.Index;
					r[fldUnits] = dl.DefaultItem.Units;
					r[fldVisible] = dl.DefaultItem.Visible;

					// Value list for this constant list

					if (dl.DataFields.Count > 0)
					{
						// The key comes from the row's Name, lowered. If a second list has the
						// same name, its values replace the first list's values, while both rows
						// stay in the table.
						ArrayList al = m_value_lists[r[fldName].ToString().ToLower()] = new ArrayList(dl.DataFields.Count);

						foreach (DataField df in dl.DataFields)
						{
							// A field whose type is none of these four adds nothing, so positions
							// in the list can differ from positions in DataFields.
							switch (df.Type)
							{
								case CatalogDataType.Boolean:
									al.Add(df.ValueBoolean);
									break;
								case CatalogDataType.Integer:
									al.Add(df.ValueInteger);
									break;
								case CatalogDataType.Real:
									al.Add(df.ValueDouble);
									break;
								case CatalogDataType.String:
									al.Add(df.ValueString);
									break;
							}
						}

						// Make first value list item a default value when constant list is set
						r[fldValue] = al[0];
					}

					Rows.Add(r);
				}
			}

			// Basic Table & Basic Table Set

			if (dt.BasicTable.Count > 0)
			{
				// The first record supplies the column schema and also the default values shown in
				// the metadata rows. Each later record's fields are then written by name into
				// these columns.
				DataRecord basicTableRecord = dt.BasicTable[0];
				int field_idx = 0;

				// Make another table that holds the basic table rows
				// Columns of fields with Context == 810 (tcUser) are unique and hidden

				m_basic_table = new DataTable("BasicTable");
				m_basic_table.BeginInit();

				foreach (DataField val in basicTableRecord.DataFields)
				{
					DataColumn c = new DataColumn();
					c.ColumnName = val.Name;
					switch (val.Type)
					{
						case CatalogDataType.Boolean:
							c.DataType = typeof (bool);
							break;
						case CatalogDataType.Real:
							c.DataType = typeof (double);
							break;
						case CatalogDataType.Integer:
							c.DataType = typeof (int);
							break;
						default:
							c.DataType = typeof (string);
							break;
					}
					// Context tcUser columns get a unique constraint, so two records with the same
					// value there make Rows.Add throw. They also carry Visible=false as an
					// extended property.
					if (val.Context == Context.tcUser)
					{
						c.Unique = true;
						c.ExtendedProperties.Add(CatalogPartTable.fldVisible, false);
					}
					m_basic_table.Columns.Add(c);
				}

				m_basic_table.EndInit();

				// Fill m_basic_table data
				foreach (DataRecord dr in dt.BasicTable)
				{
					DataRow r = m_basic_table.NewRow();

					r.BeginEdit();

					foreach (DataField val in dr.DataFields)
					{
						// A field of any other type leaves its cell as DBNull.
						switch (val.Type)
						{
							case CatalogDataType.Boolean:
								r[val.Name] = val.ValueBoolean;
								break;
							case CatalogDataType.Integer:
								r[val.Name] = val.ValueInteger;
								break;
							case CatalogDataType.Real:
								r[val.Name] = val.ValueDouble;
								break;
							case CatalogDataType.String:
								r[val.Name] = val.ValueString;
								break;
						}
					}

					r.EndEdit();
					m_basic_table.Rows.Add(r);
				}

				// Fill this table with Basic Table meta data
				DataRow bt_row;
				foreach (DataField val in basicTableRecord.DataFields)
				{
					bt_row = this.NewRow();

					bt_row[colGroup] = Group.BasicTable;
					bt_row[fldWeight] = 2;
					bt_row[fldName] = val.Name;
					bt_row[fldDescription] = val.Description;
					bt_row[fldDataType] = val.Type;
					bt_row[fldCalculatedType] = val.CalculatedType;
					bt_row[fldContext] = val.Context;
					bt_row[fldIndex] = val.Index;
					bt_row[fldUnits] = val.Units;
					bt_row[fldVisible] = val.Visible;

					// field_idx follows val's position in the first record, so these reads reach
					// the same field that val already refers to. The Value column therefore gets
					// the first record's values as defaults.
					switch (dt.BasicTable[0].DataFields[field_idx].Type)
					{
						case CatalogDataType.Boolean:
							bt_row[fldValue] = dt.BasicTable[0].DataFields[field_idx].ValueBoolean;
							break;
						case CatalogDataType.Integer:
							bt_row[fldValue] = dt.BasicTable[0].DataFields[field_idx].ValueInteger;
							break;
						case CatalogDataType.Real:
							bt_row[fldValue] = dt.BasicTable[0].DataFields[field_idx].ValueDouble;
							break;
						case CatalogDataType.String:
							bt_row[fldValue] = dt.BasicTable[0].DataFields[field_idx].ValueString;
							break;
					}

					this.Rows.Add(bt_row);
					field_idx++;
				}
			}

			// Constants Set
			foreach (DataField st in dt.ConstSet)
			{
				DataRow r = NewRow();

				r[colGroup] = Group.Constants;
				r[fldWeight] = 3;
				r[fldName] = st.Name;
				r[fldDescription] = st.Description;
				r[fldDataType] = st.Type;
				r[fldCalculatedType] = st.CalculatedType;
				r[fldContext] = st.Context;
				r[fldIndex] = st.Index;
				r[fldUnits] = st.Units;
				r[fldVisible] = st.Visible;

				// The cases come in a different order than in the other loops but cover the same
				// four types; any other type leaves Value as DBNull.
				switch (st.Type)
				{
					case CatalogDataType.Boolean:
						r[fldValue] = st.ValueBoolean;
						break;
					case CatalogDataType.Real:
						r[fldValue] = st.ValueDouble;
						break;
					case CatalogDataType.Integer:
						r[fldValue] = st.ValueInteger;
						break;
					case CatalogDataType.String:
						r[fldValue] = st.ValueString;
						break;
				}

				Rows.Add(r);
			}

			// Calculation Set
			foreach (DataField c in dt.CalculateSet)
			{
				DataRow r = this.NewRow();

				r[colGroup] = Group.Calculations;
				// Weight 4 sorts calculated fields after everything else. Like constants, they
				// keep their current value in the Value column.
				r[fldWeight] = 4;
				r[fldName] = c.Name;
				r[fldDescription] = c.Description;
				r[fldDataType] = c.Type;
				r[fldCalculatedType] = c.CalculatedType;
				r[fldContext] = c.Context;
				r[fldIndex] = c.Index;
				r[fldUnits] = c.Units;
				r[fldVisible] = c.Visible;

				switch (c.Type)
				{
					case CatalogDataType.Boolean:
						r[fldValue] = c.ValueBoolean;
						break;
					case CatalogDataType.Real:
						r[fldValue] = c.ValueDouble;
						break;
					case CatalogDataType.Integer:
						r[fldValue] = c.ValueInteger;
						break;
					case CatalogDataType.String:
						r[fldValue] = c.ValueString;
						break;
				}

				this.Rows.Add(r);
			}

			this.EndLoadData();

		}

		/// <summary>
		/// StringDictionary stores its keys lower-cased, and they still match here because
		/// DataColumnCollection looks up names without regard to case. Keys that name no column are
		/// skipped. Any exception stops the loop and is swallowed, and captions set before it are
		/// kept.
		/// </summary>
		public void SetCaptions(StringDictionary caps)
		{
			try
			{
				foreach (string key in caps.Keys)
				{
					if (this.Columns.Contains(key))
						this.Columns[key].Caption = caps[key];
				}
			}
			catch { }
		}
	}
}
