/*
 * Tests for two data layers of the dictionary editor. The first class builds a raw part table with
 * helpers and checks how CatalogPartTable turns it into rows, a basic table, value lists and
 * captions. The second class loads property set templates from inline XML and checks lookups by
 * domain, type and name, enum maps, decoded images and rejection of bad files. Each test builds
 * its own input, so no state is shared between tests.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using Autodesk.Aec.Building.DatabaseServices;
using MEPIFCCommon.Data;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Data.IFCPropertySetTemplates;
using Xunit;
using Group = MEPIFCDictEdit.Data.CatalogPartTable.Group;
using Type = System.Type;

namespace MEPIFCDictEdit.Tests
{
	public class CatalogPartTableRulesTests
	{
		// One value of each kind, and another one of the same kind
		private static readonly object[] Values = { true, 7, 2.5, "x" };
		/// <summary>
		/// Paired by position with Values: the second list item and the second basic-table record
		/// take these, so tests can tell the first entry from the second.
		/// </summary>
		private static readonly object[] Others = { false, 8, 3.5, "y" };
		private static readonly CatalogDataType[] Kinds = { CatalogDataType.Boolean, CatalogDataType.Integer, CatalogDataType.Real, CatalogDataType.String };

		/// <summary>
		/// Builds a field whose kind index picks its CatalogDataType and Index, so Index equals the
		/// kind (0 to 3). Only the Boolean field (kind 0) is hidden. The value goes into the setter
		/// matching its runtime type; anything that is not bool, int or double is cast to string.
		/// </summary>
		private static DataField Field(string name, int kind, object value, Context context = Context.DataContextLength)
		{
			DataField f = new DataField { Name = name, Type = Kinds[kind], Context = context, Index = kind, Visible = kind != 0 };
			if (value is bool) f.ValueBoolean = (bool)value;
			else if (value is int) f.ValueInteger = (int)value;
			else if (value is double) f.ValueDouble = (double)value;
			else f.ValueString = (string)value;
			return f;
		}

		// Every group holds a field of each kind: Ln0..Ln3 constant lists, B0..B3 the basic table (B3 the tcUser one), K0..K3 constants, C0..C3 calculations
		private static DataRawTable Raw()
		{
			// Gives 4 constant lists, 4 basic-table columns, 4 constants and 4 calculations, 16
			// fields in all, which the row count assertion below expects.
			DataRawTable raw = new DataRawTable();
			DataRecord first = new DataRecord(), second = new DataRecord();
			for (int k = 0; k < 4; k++)
			{
				// The default item matches the first list item, so the first value reported for a
				// list is Values[k].
				DataList list = new DataList { DefaultItem = Field("Ln" + k, k, Values[k]) };
				list.DataFields.Add(Field("Ln" + k, k, Values[k]));
				list.DataFields.Add(Field("Ln" + k, k, Others[k]));
				raw.ConstListSet.Add(list);
				// Only the string column B3 gets the tcUser context; the basic table test expects
				// it to be unique and hidden.
				Context context = k == 3 ? Context.tcUser : Context.DataContextLength;
				first.DataFields.Add(Field("B" + k, k, Values[k], context));
				second.DataFields.Add(Field("B" + k, k, Others[k], context));
				raw.ConstSet.Add(Field("K" + k, k, Values[k]));
				raw.CalculateSet.Add(Field("C" + k, k, Values[k]));
			}
			raw.BasicTable.Add(first);
			raw.BasicTable.Add(second);
			return raw;
		}

		/// <summary>
		/// The first-row offsets 0, 4, 8 and 12 mean rows come out grouped as constant lists, then
		/// basic table, then constants, then calculations, each group in field order, with weights
		/// 1 to 4.
		/// </summary>
		[Theory]
		[InlineData(0, "Ln", Group.ConstantList, 1)]
		[InlineData(4, "B", Group.BasicTable, 2)]
		[InlineData(8, "K", Group.Constants, 3)]
		[InlineData(12, "C", Group.Calculations, 4)]
		public void EachGroupGetsARowPerFieldWithItsWeightKindAndValue(int firstRow, string prefix, Group group, int weight)
		{
			CatalogPartTable table = new CatalogPartTable(Raw());
			Assert.Equal(16, table.Rows.Count);
			for (int k = 0; k < 4; k++)
			{
				DataRow row = table.Rows[firstRow + k];
				Assert.Equal(prefix + k, row[CatalogPartTable.fldName]);
				Assert.Equal(group, (Group)row[CatalogPartTable.colGroup]);
				Assert.Equal(weight, row[CatalogPartTable.fldWeight]);
				Assert.Equal(Kinds[k], (CatalogDataType)row[CatalogPartTable.fldDataType]);
				Assert.Equal(k, row[CatalogPartTable.fldIndex]);
				Assert.Equal(k != 0, row[CatalogPartTable.fldVisible]);
				// For a list and for the basic table, the expected value is the first entry, taken
				// from Values rather than Others.
				Assert.Equal(Values[k], row[CatalogPartTable.fldValue]); // the first value of a list or of the basic table
			}
		}

		[Fact]
		public void BasicTableHasARowPerSizeTypedColumnsAndAUniqueHiddenUserColumn()
		{
			DataTable basic = new CatalogPartTable(Raw()).BasicTable;
			Type[] types = { typeof(bool), typeof(int), typeof(double), typeof(string) };
			Assert.Equal(2, basic.Rows.Count);
			for (int k = 0; k < 4; k++)
			{
				DataColumn column = basic.Columns[k];
				Assert.Equal("B" + k, column.ColumnName);
				Assert.Equal(types[k], column.DataType);
				// Only the tcUser column B3 is unique, and only it carries a Visible extended
				// property, set to false.
				Assert.Equal(k == 3, column.Unique);
				Assert.Equal(k == 3 ? (object)false : null, column.ExtendedProperties[CatalogPartTable.fldVisible]);
				Assert.Equal(Values[k], basic.Rows[0][k]);
				Assert.Equal(Others[k], basic.Rows[1][k]);
			}
			// Row 0 already holds "x" in the unique B3 column, so adding another "x" must raise
			// ConstraintException.
			Assert.Throws<ConstraintException>(() => basic.Rows.Add(false, 1, 1.0, "x"));
		}

		[Fact]
		public void APartWithoutSizesOrListValuesHasNoBasicTableNorValueList()
		{
			DataRawTable raw = new DataRawTable();
			// A list with an empty string default and no items, plus no basic-table records, gives
			// neither a basic table nor a value list.
			raw.ConstListSet.Add(new DataList { DefaultItem = Field("Empty", 3, "") });
			CatalogPartTable table = new CatalogPartTable(raw);
			Assert.False(table.HasBasicTable);
			Assert.Null(table.BasicTable);
			Assert.False(table.HasValueList("Empty"));
			// An empty default shows up as DBNull rather than as an empty string.
			Assert.Equal(DBNull.Value, table.Rows[0][CatalogPartTable.fldValue]);
			Assert.True(new CatalogPartTable(Raw()).HasBasicTable);
		}

		[Fact]
		public void ValueListsHoldEachListsValuesFoundIgnoringCase()
		{
			CatalogPartTable table = new CatalogPartTable(Raw());
			for (int k = 0; k < 4; k++)
			{
				Assert.True(table.HasValueList("LN" + k));
				// The indexer returns an ArrayList of the list's item values in order, and the
				// name is matched without regard to case.
				Assert.Equal(new ArrayList { Values[k], Others[k] }, table["lN" + k]);
			}
			// Basic-table fields get no value list, and the indexer returns null for them rather
			// than throwing.
			Assert.False(table.HasValueList("B0"));
			Assert.Null(table["B0"]);
		}

		[Theory]
		[InlineData(Group.BasicTable, "Basic table")]
		[InlineData(Group.Calculations, "Calculations")]
		[InlineData(Group.ConstantList, "Constant list")]
		[InlineData(Group.Constants, "Constants")]
		[InlineData((Group)9, "")]
		public void GroupNameIsTheGroupsLocalizedCaption(Group group, string name)
		{
			Assert.Equal(name, CatalogPartTable.GroupName(group));
		}

		[Fact]
		public void SetCaptionsCaptionsTheNamedColumnsOnly()
		{
			CatalogPartTable table = new CatalogPartTable(new DataRawTable());
			// Keys are matched against column names. "NoSuchColumn" must be ignored without error.
			StringDictionary captions = new StringDictionary { { "Name", "Part name" }, { "W", "Weight" }, { "NoSuchColumn", "?" } };
			table.SetCaptions(captions);
			Assert.Equal("Part name", table.Columns[CatalogPartTable.fldName].Caption);
			Assert.Equal("Weight", table.Columns[CatalogPartTable.fldWeight].Caption);
			// A column with no entry keeps its column name as its caption.
			Assert.Equal(CatalogPartTable.fldValue, table.Columns[CatalogPartTable.fldValue].Caption);
		}

		// The part editor's Type column: a PropertyType stored, read back both as short and as PropertyType
		[Fact]
		public void TypeColumnReadsBackAsShortAndAsPropertyType()
		{
			// The row comes from the table that Lookup returns for a fresh Guid.
			DataRow row = new IFCDictionaryDataSet().Lookup(Guid.NewGuid(), true).NewRow();
			// The enum is stored in the Type column, which hands it back as a short, so both casts
			// must work.
			row[DictionaryDataTable.ColType] = PropertyType.Translation;
			Assert.Equal((short)PropertyType.Translation, (short)row[DictionaryDataTable.ColType]);
			Assert.Equal(PropertyType.Translation, (PropertyType)row[DictionaryDataTable.ColType]);
		}
	}

	public class IFCPropertySetTemplatesRulesTests
	{
		private const string Wide = "iVBORw0KGgoAAAANSUhEUgAAADAAAAAgCAYAAABU1PscAAAAPklEQVR4nO3PMQ0AMAzAsPInvYLYYVWKESTzjhsd8KsBrQGtAa0BrQGtAa0BrQGtAa0BrQGtAa0BrQGtAW0BfqHpWg1AJrYAAAAASUVORK5CYII=";
		private const string Tall = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAwCAYAAABwrHhvAAAAMUlEQVR4nO3OIQEAAAACIP+f1hkWWEB6FgEBAQEBAQEBAQEBAQEBAQEBAQEBAQGBd2DJ4ulaRIxBsgAAAABJRU5ErkJggg==";

		private static IFCPropertySetTemplates Load(string body)
		{
			return new IFCPropertySetTemplates(new StringReader("<IFCPSets>" + body + "</IFCPSets>"));
		}

		private static IFCPropertySetTemplates Sample()
		{
			// Kind covers the three enum cases: a label with image 1, no label or image, and image
			// 'none'. Odd has an unknown measure type and no value. The last two sets have names
			// with double quotes, one written as the &quot; entity.
			return Load("<IFCPSet name='Fitting' domain='2' type='301'>"
				+ "<IFCProp name='Kind' label='Kind of fitting' type='label' subtype='ENUM' value='BEND'>"
				+ "<enum value='BEND' label='Bend' image='1' /><enum value='TEE' /><enum value='CAP' label='Cap' image='none' /></IFCProp>"
				+ "<IFCProp name='Size' type='LENGTHMEASURE' value='D1 * 2' /><IFCProp name='Odd' type='NoSuchMeasure' />"
				+ "<image>" + Wide + "</image><image>" + Tall + "</image></IFCPSet>"
				+ "<IFCPSet name='Other fitting' domain='2' type='301' />"
				+ "<IFCPSet name='Say \"hi\"' domain='2' type='302' />"
				+ "<IFCPSet name=\"It's &quot;both&quot;\" domain='2' type='303' />");
		}

		[Fact]
		public void TemplateForDomainAndTypeHoldsItsPropertiesWithTypesAndDefaults()
		{
			IFCPropertySetTemplates templates = Sample();
			IFCPropertySetTemplate template = templates.GetTemplateFor(2, 301);
			Assert.Equal("Fitting", template.Name);
			Assert.Equal(new[] { "Kind", "Size", "Odd" }, template.Keys);
			IFCProperty kind = template["Kind"], size = template["Size"], odd = template["Odd"];
			Assert.Equal("Kind of fitting", kind.Label);
			// Type strings map to IfcValue types in either case, and an unrecognised type string
			// gives ValueType.None.
			Assert.Equal(IFCKernel.IfcValue.ValueType.IfcLabel, kind.Type);
			Assert.Equal(IFCKernel.IfcValue.ValueType.IfcLengthMeasure, size.Type);
			Assert.Equal(IFCKernel.IfcValue.ValueType.None, odd.Type);
			Assert.True(kind.IsEnum);
			Assert.False(size.IsEnum);
			Assert.True(size.HasDefaultValue);
			Assert.Equal("D1 * 2", size.DefaultValue);
			Assert.False(odd.HasDefaultValue);
			Assert.Null(odd.DefaultValue);
			// Without a set for this domain and type, the lookup gives null.
			Assert.Null(templates.GetTemplateFor(2, 999));
		}

		[Theory]
		[InlineData("Fitting", 301)]
		[InlineData("Other fitting", 301)] // not the first set of its type
		[InlineData("Say \"hi\"", 302)]
		[InlineData("It's \"both\"", 303)]
		public void TemplateByNameFindsTheNamedSetAlsoBesideOthersOfItsTypeOrWithQuotes(string name, int type)
		{
			IFCPropertySetTemplate template = Sample().GetTemplateByName(name);
			Assert.Equal(name, template.Name);
			Assert.Equal(2, template.MEPDomain);
			Assert.Equal(type, template.MEPPartType);
		}

		[Fact]
		public void TemplateNamesForDomainAndTypeListsEveryMatchingName()
		{
			IFCPropertySetTemplates templates = Sample();
			Assert.Equal(new[] { "Fitting", "Other fitting" }, templates.GetTemplateNamesFor(2, 301));
			// The arguments are domain then type, so swapping them matches nothing and gives an
			// empty result, not null.
			Assert.Empty(templates.GetTemplateNamesFor(301, 2));
			Assert.Null(templates.GetTemplateByName("Nope"));
		}

		[Fact]
		public void EnumMapsValuesToLabelsAndImagesAndBack()
		{
			IFCPropertySetTemplates templates = Sample();
			IFCPropertySetTemplate template = templates.GetTemplateFor(2, 301);
			IFCEnumProperty kind = templates.GetEnum(template["Kind"]);
			Assert.Equal(3, kind.Count);
			// An enum entry without a label maps to its own value. An entry without an image, or
			// with image 'none', gets -1.
			Assert.Equal("Bend", kind["BEND"]);
			Assert.Equal("TEE", kind["TEE"]);
			Assert.Equal("Cap", kind["CAP"]);
			Assert.Equal("BEND", kind.Inverse["Bend"]);
			Assert.Equal("TEE", kind.Inverse["TEE"]);
			Assert.Equal(1, kind.Images["BEND"]);
			Assert.Equal(-1, kind.Images["TEE"]);
			Assert.Equal(-1, kind.Images["CAP"]);
			Assert.Null(templates.GetEnum(template["Size"]));
		}

		[Fact]
		public void ImagesAreTheTemplatesDecodedPictures()
		{
			IFCPropertySetTemplates templates = Sample();
			ImageArray images = templates.GetImagesFor(2, 301);
			Assert.Equal(2, images.Count);
			// The test expects the two images to decode to 48 by 32 and 32 by 48 pixels, in file
			// order.
			Assert.Equal(new System.Drawing.Size(48, 32), images[0].Size);
			Assert.Equal(new System.Drawing.Size(32, 48), images[1].Size);
			// A matching set without images gives an empty array, while no matching set gives
			// null.
			Assert.Empty(templates.GetImagesFor(2, 302));
			Assert.Null(templates.GetImagesFor(2, 999));
			templates.GetTemplateByName("Fitting"); // GetImages gives the last template's
			// Fitting has two images, so the count shows GetImages follows the set found by name.
			Assert.Equal(2, templates.GetImages().Count);
		}

		[Theory]
		[InlineData("<IFCPSet name='A' /><IFCPSet name='  ' />", typeof(UnnamedIFCPSetException))]
		[InlineData("<IFCPSet name='A' /><IFCPSet name=' A ' />", typeof(DuplicatedIFCPSetNameException))]
		public void TemplatesFileWithAnUnnamedOrDuplicatedSetIsRejected(string body, Type error)
		{
			Assert.Throws(error, () => Load(body));
		}

		[Fact]
		public void ShippedTemplatesFileLoadsAndHasTheProxyTemplate()
		{
			// The templates file must sit in the same folder as the assembly that holds
			// CatalogPartTable.
			string path = Path.Combine(Path.GetDirectoryName(typeof(CatalogPartTable).Assembly.Location), "IFCPropertySetTemplates.xml");
			using (StreamReader reader = new StreamReader(path))
				Assert.NotNull(new IFCPropertySetTemplates(reader).GetTemplateFor(IFCPropertySetTemplate.ProxyDomain, IFCPropertySetTemplate.ProxyPartType));
		}
	}
}
