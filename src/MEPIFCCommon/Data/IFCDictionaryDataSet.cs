using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MEPIFCCommon.Data
{
	/// <summary>
	/// The IFC dictionary: one DictionaryDataTable an entry, kept in an XML file that writes each value with its kind
	/// (DataSet.WriteXml can't write the string[] vectors). The computed Result column is not stored.
	/// </summary>
	public class IFCDictionaryDataSet : DataSet
	{
		private const string RootElement = "IFCDictionary";

		/// <summary>Told of each row that Load could not read (Load skips it); without a listener Load throws.</summary>
		public Action<Exception> ExceptionListener;

		/// <summary>The entry named by the GUID, or null; with create, a new empty entry if there is none.</summary>
		public DictionaryDataTable Lookup(Guid id, bool create)
		{
			string name = TableName(id);
			if (Tables.Contains(name))
				return Tables[name] as DictionaryDataTable;
			if (!create)
				return null;
			DictionaryDataTable table = new DictionaryDataTable(name);
			Tables.Add(table);
			return table;
		}

		public bool HasTable(Guid id)
		{
			return Tables.Contains(TableName(id));
		}

		/// <summary>The GUID that names the proxy entry of a domain type: one for each pair (a fixed marker in its middle).</summary>
		public static Guid GenerateProxyTableName(int domain, int type)
		{
			return new Guid(domain, 0x7072, 0x7879, BitConverter.GetBytes((long)type));
		}

		public void Save(string path)
		{
			new XElement(RootElement, Tables.Cast<DataTable>().Select(table =>
				new XElement("Table", new XAttribute("name", table.TableName), table.Select().Select(row =>
					new XElement("Row", table.Columns.Cast<DataColumn>()
						.Where(c => c.ColumnName != DictionaryDataTable.ColResult && row[c] != DBNull.Value)
						.Select(c => WriteValue(c, row[c]))))))).Save(path);
		}

		/// <summary>Replaces the dictionary with the file's; a file that is not a dictionary throws.</summary>
		public void Load(string path)
		{
			XElement root = XElement.Load(path, LoadOptions.PreserveWhitespace);
			if (root.Name != RootElement)
				throw new InvalidDataException(string.Format("{0} is not an IFC dictionary file.", path));
			Tables.Clear();
			foreach (XElement tableElement in root.Elements("Table"))
			{
				DictionaryDataTable table = Lookup(new Guid((string)tableElement.Attribute("name")), true);
				foreach (XElement rowElement in tableElement.Elements("Row"))
				{
					try
					{
						DataRow row = table.NewRow();
						foreach (XElement value in rowElement.Elements("Value"))
						{
							DataColumn column = table.Columns[(string)value.Attribute("column")];
							row[column] = ReadValue(column, value);
						}
						table.Rows.Add(row);
					}
					catch (Exception ex) when (ExceptionListener != null)
					{
						ExceptionListener(ex);
					}
				}
			}
		}

		private static string TableName(Guid id)
		{
			return id.ToString("D").ToUpperInvariant();
		}

		private static XElement WriteValue(DataColumn column, object value)
		{
			XElement element = new XElement("Value", new XAttribute("column", column.ColumnName));
			if (value is string[])
				element.Add(new XAttribute("kind", "vector"), ((string[])value).Select(item => new XElement("Item", item)));
			else if (column.DataType.IsEnum)
				element.Add(new XAttribute("kind", "enum"), Enum.ToObject(column.DataType, value).ToString());
			else if (value is double)
				element.Add(new XAttribute("kind", "number"), ((double)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is int || value is short)
				element.Add(new XAttribute("kind", "int"), Convert.ToString(value, CultureInfo.InvariantCulture));
			else
				element.Add(new XAttribute("kind", "string"), Convert.ToString(value, CultureInfo.InvariantCulture));
			return element;
		}

		private static object ReadValue(DataColumn column, XElement element)
		{
			switch ((string)element.Attribute("kind"))
			{
				case "vector": return element.Elements("Item").Select(item => item.Value).ToArray();
				case "enum": return Enum.Parse(column.DataType, element.Value);
				case "number": return double.Parse(element.Value, CultureInfo.InvariantCulture);
				case "int": return int.Parse(element.Value, CultureInfo.InvariantCulture);
				case "string": return element.Value;
				default: throw new InvalidDataException(string.Format("Unknown kind of value in {0}.", element));
			}
		}
	}
}
