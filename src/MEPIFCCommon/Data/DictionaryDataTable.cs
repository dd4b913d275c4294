using System;
using System.Data;
using IFCKernel;

namespace MEPIFCCommon.Data
{
	/// <summary>
	/// One dictionary entry: the IFC property set of a catalog part (or of a domain type's proxy),
	/// named by the part's GUID, one row a property.
	/// </summary>
	public class DictionaryDataTable : DataTable
	{
		public const string ColCATALOGID = "CATALOGID";
		public const string ColPARTID = "PARTID";
		public const string ColType = "Type";
		public const string ColWeight = "Weight";
		public const string ColGroup = "Group";
		public const string ColName = "Name";
		public const string ColIndex = "Index";
		public const string ColLabel = "Label";
		public const string ColResult = "Result";
		public const string ColValue = "Value";
		public const string ColValueType = "ValueType";
		public const string ColStatus = "Status";
		public const string ColErrorMsg = "ErrorMsg";

		/// <summary>The name of the row that holds the IFC property set's name.</summary>
		public const string PropIFCPSetName = "IfcPropertySetName";

		public DictionaryDataTable(string tableName) : base(tableName)
		{
			Columns.Add(ColCATALOGID, typeof(string));
			Columns.Add(ColPARTID, typeof(string));
			Columns.Add(ColType, typeof(short));
			Columns.Add(ColWeight, typeof(short));
			Columns.Add(ColGroup, typeof(short));
			Columns.Add(ColName, typeof(string));
			Columns.Add(ColIndex, typeof(int));
			Columns.Add(ColLabel, typeof(string)).DefaultValue = string.Empty;
			Columns.Add(ColResult, typeof(object)).DefaultValue = string.Empty;
			Columns.Add(ColValue, typeof(object));
			Columns.Add(ColValueType, typeof(IfcValue.ValueType));
			Columns.Add(ColStatus, typeof(int)).DefaultValue = (int)DictionaryDataStatus.Valid;
			Columns.Add(ColErrorMsg, typeof(string)).DefaultValue = string.Empty;
		}

		public bool HasTranslation { get { return Has(PropertyType.Translation); } }
		public bool HasRotationAroundX { get { return Has(PropertyType.RotateAroundX); } }
		public bool HasRotationAroundY { get { return Has(PropertyType.RotateAroundY); } }
		public bool HasRotationAroundZ { get { return Has(PropertyType.RotateAroundZ); } }
		public bool HasPorts { get { return Has(PropertyType.Port); } }

		// Select skips deleted rows
		private bool Has(PropertyType type)
		{
			return Select(string.Format("{0}={1}", ColType, (short)type)).Length > 0;
		}
	}
}
