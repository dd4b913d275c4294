/*
 * Exercises the code that works without a window: the expression evaluator over a catalog record,
 * the dictionary data set's tables, lookup, save and load, the names of the value types,
 * StringUtils.Sanitize and the Localizer. Each test builds its own data, except that the evaluator
 * tests share one read-only context.
 */
using System;
using System.Data;
using System.IO;
using Autodesk.Aec.Building.DatabaseServices;
using IFCKernel;
using MEPIFCCommon.Data;
using MEPIFCCommon.Eval;
using MEPIFCDictEdit.Util;
using MEPIFCLocalizer;
using Xunit;

namespace MEPIFCDictEdit.Tests
{
	public class EvalTests
	{
		/// <summary>
		/// One record for all the evaluator tests: D1 as the real 2.5, N as the integer 3, Material
		/// as the string "Steel".
		/// </summary>
		private static readonly EvalContext Context = CreateContext();

		private static EvalContext CreateContext()
		{
			DataRecord record = new DataRecord();
			record.DataFields.Add(new DataField { Name = "D1", Type = CatalogDataType.Real, ValueDouble = 2.5 });
			record.DataFields.Add(new DataField { Name = "N", Type = CatalogDataType.Integer, ValueInteger = 3 });
			record.DataFields.Add(new DataField { Name = "Material", Type = CatalogDataType.String, ValueString = "Steel" });
			return new EvalContext(record);
		}

		/// <summary>
		/// "8 - 3 - 2" giving 3, not 7, and "8 / 4 / 2" giving 1, not 4, prove left associativity;
		/// D1 * 2 + N is 2.5 * 2 + 3 = 8.
		/// </summary>
		[Theory]
		[InlineData("1 + 2 * 3", 7.0)]
		[InlineData("(1 + 2) * 3", 9.0)]
		[InlineData("8 - 3 - 2", 3.0)]
		[InlineData("8 / 4 / 2", 1.0)]
		[InlineData("-2 * 3", -6.0)]
		[InlineData("2 * -(1 + 2)", -6.0)]
		[InlineData("1.5 + .25", 1.75)]
		[InlineData("D1 * 2 + N", 8.0)]
		public void ComputesArithmetic(string expression, double expected)
		{
			// Converted because the result may be boxed as either int or double; compared to ten
			// decimal places.
			Assert.Equal(expected, Convert.ToDouble(Eval.Evaluate(Context, expression)), 10);
		}

		[Fact]
		public void NameAloneGivesTheFieldsValue()
		{
			Assert.Equal("Steel", Eval.Evaluate(Context, "Material"));
			// Passes only if the integer field comes back as a boxed int, not as a double.
			Assert.Equal(3, Eval.Evaluate(Context, "N"));
		}

		[Theory]
		[InlineData("Nope * 2")]
		[InlineData("1 +")]
		[InlineData("(1 + 2")]
		[InlineData("1 2")]
		[InlineData("Stainless Steel")]
		[InlineData("* 3")]
		public void UnknownNamesAndMalformedExpressionsThrow(string expression)
		{
			// Any exception type is accepted, as long as it carries a message: an unknown name, a
			// missing operand or parenthesis, or two values with no operator between them.
			Exception ex = Assert.ThrowsAny<Exception>(() => Eval.Evaluate(Context, expression));
			Assert.False(string.IsNullOrEmpty(ex.Message));
		}
	}

	public class DictionaryTests
	{
		/// <summary>
		/// Fills every column of a row; only its kind, name, value and value type vary from test to
		/// test.
		/// </summary>
		private static DataRow AddRow(DictionaryDataTable table, PropertyType type, string name, object value, IfcValue.ValueType valueType)
		{
			DataRow row = table.NewRow();
			row[DictionaryDataTable.ColCATALOGID] = Guid.Empty.ToString("D");
			row[DictionaryDataTable.ColPARTID] = Guid.Empty.ToString("D");
			row[DictionaryDataTable.ColType] = type;
			row[DictionaryDataTable.ColWeight] = 10;
			row[DictionaryDataTable.ColGroup] = PropertyGroup.GEOMETRIC;
			row[DictionaryDataTable.ColName] = name;
			row[DictionaryDataTable.ColIndex] = 2;
			row[DictionaryDataTable.ColLabel] = "label " + name;
			row[DictionaryDataTable.ColValue] = value;
			row[DictionaryDataTable.ColValueType] = valueType;
			table.Rows.Add(row);
			return row;
		}

		[Fact]
		public void LookupCreatesOnlyWhenAsked()
		{
			IFCDictionaryDataSet dictionary = new IFCDictionaryDataSet();
			Guid id = Guid.NewGuid();
			// Looking up with false neither creates nor registers a table, while true creates an
			// empty one that later lookups return as the same instance.
			Assert.Null(dictionary.Lookup(id, false));
			Assert.False(dictionary.HasTable(id));
			DictionaryDataTable table = dictionary.Lookup(id, true);
			Assert.NotNull(table);
			Assert.Empty(table.Rows);
			Assert.True(dictionary.HasTable(id));
			Assert.Same(table, dictionary.Lookup(id, false));
			Assert.Same(table, dictionary.Lookup(id, true));
			Assert.False(dictionary.HasTable(Guid.NewGuid()));
		}

		[Fact]
		public void ProxyTableNameIsOnePerDomainAndType()
		{
			// The same pair always gives the same name, and swapping the two numbers gives a
			// different one, so their order matters.
			Assert.Equal(IFCDictionaryDataSet.GenerateProxyTableName(2, 300), IFCDictionaryDataSet.GenerateProxyTableName(2, 300));
			Assert.NotEqual(IFCDictionaryDataSet.GenerateProxyTableName(2, 300), IFCDictionaryDataSet.GenerateProxyTableName(300, 2));
			Assert.NotEqual(IFCDictionaryDataSet.GenerateProxyTableName(2, 300), IFCDictionaryDataSet.GenerateProxyTableName(2, 301));
			Assert.NotEqual(IFCDictionaryDataSet.GenerateProxyTableName(2, 300), IFCDictionaryDataSet.GenerateProxyTableName(3, 300));
		}

		[Theory]
		[InlineData(PropertyType.Property, -1)]
		[InlineData(PropertyType.Translation, 0)]
		[InlineData(PropertyType.RotateAroundX, 1)]
		[InlineData(PropertyType.RotateAroundY, 2)]
		[InlineData(PropertyType.RotateAroundZ, 3)]
		[InlineData(PropertyType.Port, 4)]
		public void HasTellsWhetherARowOfThatKindIsIn(PropertyType type, int which)
		{
			// which is the index into has that must be true; -1 for a plain property means none of
			// the flags.
			DictionaryDataTable table = new IFCDictionaryDataSet().Lookup(Guid.NewGuid(), true);
			DataRow row = AddRow(table, type, "P", 0.0, IfcValue.ValueType.IfcReal);
			bool[] has = { table.HasTranslation, table.HasRotationAroundX, table.HasRotationAroundY, table.HasRotationAroundZ, table.HasPorts };
			for (int i = 0; i < has.Length; i++)
				Assert.Equal(i == which, has[i]);
			// Once the row has been accepted, Delete leaves it in Rows marked Deleted instead of
			// removing it, so the flags must ignore deleted rows.
			row.AcceptChanges();
			row.Delete();
			Assert.False(table.HasTranslation || table.HasRotationAroundX || table.HasRotationAroundY || table.HasRotationAroundZ || table.HasPorts);
		}

		[Fact]
		public void SaveThenLoadGivesBackEveryValueAndType()
		{
			IFCDictionaryDataSet saved = new IFCDictionaryDataSet();
			DictionaryDataTable part = saved.Lookup(Guid.NewGuid(), true);
			AddRow(part, PropertyType.PSet, DictionaryDataTable.PropIFCPSetName, "Pset_Pipe", IfcValue.ValueType.IfcLabel);
			// Surrounding spaces and XML special characters must survive, and the Result set here
			// is not written to the file.
			AddRow(part, PropertyType.Property, "Size", "  D1 * 2 <&> ", IfcValue.ValueType.IfcLengthMeasure)[DictionaryDataTable.ColResult] = 5.0;
			// A vector is stored as a string array, one expression per component, and may contain
			// an empty component.
			AddRow(part, PropertyType.Translation, "Displacement", new[] { "1", "", "N / 2" }, IfcValue.ValueType.IfcVectorOrDirection);
			AddRow(part, PropertyType.Port, "Port[2].Index", 2, IfcValue.ValueType.Int32Value);
			// 0.1 + 0.2 is not exactly 0.3, so only an exact round trip of the double passes.
			AddRow(part, PropertyType.Port, "Port[2].Length", 0.1 + 0.2, IfcValue.ValueType.DoubleValue);
			AddRow(saved.Lookup(IFCDictionaryDataSet.GenerateProxyTableName(1, 2), true), PropertyType.PSet, "N", "<Unnamed>", IfcValue.ValueType.IfcLabel);
			string path = Path.GetTempFileName();
			saved.Save(path);
			IFCDictionaryDataSet loaded = new IFCDictionaryDataSet();
			loaded.Load(path);
			File.Delete(path);

			Assert.Equal(saved.Tables.Count, loaded.Tables.Count);
			foreach (DataTable expected in saved.Tables)
			{
				DataTable actual = loaded.Tables[expected.TableName];
				Assert.IsType<DictionaryDataTable>(actual);
				Assert.Equal(expected.Rows.Count, actual.Rows.Count);
				for (int r = 0; r < expected.Rows.Count; r++)
				{
					foreach (DataColumn column in expected.Columns)
					{
						// Results are expected back as empty strings whatever was saved.
						object want = column.ColumnName == DictionaryDataTable.ColResult ? string.Empty : expected.Rows[r][column];
						object got = actual.Rows[r][column.ColumnName];
						// The runtime type must survive as well: string[], int and double stay
						// what they were.
						Assert.Equal(want.GetType(), got.GetType());
						if (want is string[])
							Assert.Equal((string[])want, (string[])got);
						else
							Assert.Equal(want, got);
					}
				}
			}
			// Relies on the first part's tables keeping their order, where the third row is
			// Displacement.
			Assert.Equal(IfcValue.ValueType.IfcVectorOrDirection, (IfcValue.ValueType)loaded.Tables[0].Rows[2][DictionaryDataTable.ColValueType]);
		}

		[Theory]
		[InlineData("<?xml version=\"1.0\"?><IFCPSets><IFCPSet name=\"x\" /></IFCPSets>")]
		[InlineData("Name;Value\nSize;12\n")]
		public void LoadingAFileThatIsNoDictionaryThrows(string content)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, content);
			Assert.ThrowsAny<Exception>(() => new IFCDictionaryDataSet().Load(path));
			File.Delete(path);
		}

		[Fact]
		public void LoadTellsTheListenerOfARowItCannotReadAndKeepsTheOthers()
		{
			string path = Path.GetTempFileName();
			// The second row's Index holds "x", which cannot be read as a number.
			File.WriteAllText(path, "<IFCDictionary><Table name=\"" + Guid.NewGuid() + "\">"
				+ "<Row><Value column=\"Name\" kind=\"string\">A</Value></Row>"
				+ "<Row><Value column=\"Index\" kind=\"number\">x</Value></Row></Table></IFCDictionary>");
			IFCDictionaryDataSet dictionary = new IFCDictionaryDataSet();
			int told = 0;
			dictionary.ExceptionListener = delegate(Exception ex) { told++; };
			dictionary.Load(path);
			File.Delete(path);
			// The listener is told once, the bad row is dropped and the good one is kept.
			Assert.Equal(1, told);
			Assert.Equal("A", dictionary.Tables[0].Rows[0][DictionaryDataTable.ColName]);
			Assert.Single(dictionary.Tables[0].Rows);
		}
	}

	public class NamesAndStringsTests
	{
		// The value types of the value-type drop-down, of the rows the editor creates, and all the others a template can give
		[Fact]
		public void EveryValueTypeShowsAsItsIfcNameAndParsesBack()
		{
			foreach (IfcValue.ValueType value in Enum.GetValues(typeof(IfcValue.ValueType)))
			{
				string name = Enum.GetName(typeof(IfcValue.ValueType), value);
				Assert.StartsWith("Ifc", name);
				// Lowercasing everything after "Ifc" and parsing with ignoreCase must give back
				// the same value, e.g. IfcLengthMeasure from "Ifclengthmeasure".
				Assert.Equal(value, (IfcValue.ValueType)Enum.Parse(typeof(IfcValue.ValueType), "Ifc" + name.Substring(3).ToLower(), true));
			}
		}

		[Fact]
		public void SanitizeRemovesWhiteSpaceAndKeepsTheFormat()
		{
			// Spaces, tabs and newlines go, while the braces stay, so the result is still a format
			// string.
			Assert.Equal("NewProperty{0}", StringUtils.Sanitize(" New\tProperty \n{0} "));
			// This is how new property names arise, so the first one is NewProperty1, as Job08
			// expects.
			Assert.Equal("NewProperty1", string.Format(StringUtils.Sanitize(Localizer.Instance.GetLocalizedString("NewPropertyTemplate")), 1));
		}

		[Fact]
		public void LocalizerReadsTheStringsFileAndFallsBackToTheKey()
		{
			Assert.Equal("Unnamed", Localizer.Instance.GetLocalizedString("File.Unnamed"));
			// A key that is missing from the strings file comes back unchanged.
			Assert.Equal("No.Such.Key", Localizer.Instance.GetLocalizedString("No.Such.Key"));
		}
	}
}
