// Stand-in for AutoCAD MEP's Autodesk.Aec.Building.ApplicationServices (CatalogManager, PartManager): serves the
// sample part catalog SampleCatalog.xml, which lies next to the stand-in's assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DT = Autodesk.Aec.Building.DatabaseServices.Type;

namespace Autodesk.Aec.Building.ApplicationServices
{
  public enum PartRetrieveMode { RetrieveMemberProperties = 1 }

  /// <summary>A part as a catalog lists it.</summary>
  public class CatalogPart
  {
    internal CatalogPart(XElement part)
    {
      PartGuid = (string)part.Attribute("id");
      Name = (string)part.Attribute("name");
      Type = SampleCatalog.Parse<DT>(part, "type");
      SubType = (string)part.Attribute("subtype") ?? "";
    }
    public string PartGuid { get; }
    public string Name { get; }
    public DT Type { get; }
    public string SubType { get; }
  }

  public class CatalogManager
  {
    public List<Domain> DomainList() => SampleCatalog.Domains.Select(d => SampleCatalog.Parse<Domain>(d, "name")).ToList();

    /// <summary>The domain's catalog GUIDs ("D" format, upper case).</summary>
    public List<string> CatalogIDs(Domain domain) => SampleCatalog.Catalogs(domain).Select(c => (string)c.Attribute("id")).ToList();

    public string CatalogDescription(Domain domain)
      => (string)SampleCatalog.Domains.FirstOrDefault(d => SampleCatalog.Parse<Domain>(d, "name") == domain)?.Attribute("description") ?? "";

    public string CatalogDescription(Domain domain, string catalogId) => (string)SampleCatalog.Catalog(domain, catalogId)?.Attribute("description") ?? "";

    public List<CatalogPart> CatalogParts(Domain domain, string catalogId)
      => SampleCatalog.Catalog(domain, catalogId)?.Elements("Part").Select(p => new CatalogPart(p)).ToList() ?? new List<CatalogPart>();
  }

  public static class PartManager
  {
    /// <summary>The part's catalog data (calculations hold their formulas), or null when the catalog has no such part.</summary>
    public static DataRawTable GetPartRawTable(DataQuery query)
    {
      var part = SampleCatalog.Part(query);
      if (part == null) return null;
      var table = new DataRawTable();
      var basic = part.Elements("Basic").Select(SampleCatalog.Field).ToList();
      foreach (var size in part.Elements("Size"))
        table.BasicTable.Add(Record(basic.Zip(SampleCatalog.Values(size.Value), (f, v) => f.With(v))));
      foreach (var list in part.Elements("List"))
      {
        var items = SampleCatalog.Values((string)list.Attribute("values")).Select(SampleCatalog.Field(list).With).ToList();
        var dl = new DataList { DefaultItem = items[0] };
        dl.DataFields.AddRange(items);
        table.ConstListSet.Add(dl);
      }
      table.ConstSet.AddRange(part.Elements("Constant").Select(c => SampleCatalog.Field(c).With((string)c.Attribute("value"))));
      table.CalculateSet.AddRange(part.Elements("Calculation").Select(SampleCatalog.Calculation));
      var image = (string)part.Attribute("image");
      table.ImageUrl = image == null ? "" : Path.Combine(SampleCatalog.Folder, image);
      return table;
    }

    /// <summary>
    /// The record of the size the query's size parameters pick: the basic-table row that matches most of them (by Context
    /// and Index), the constant lists' chosen values (else their first), the constants and the computed calculations.
    /// </summary>
    public static DataExpandedTable GetPartTable(DataQuery query, int mode)
    {
      var part = SampleCatalog.Part(query) ?? throw new BuildingException(PartErrors.ePartNotFound);
      if ((bool?)part.Attribute("memberData") == false) throw new BuildingException(PartErrors.eNoEncodedMemberData);

      object Chosen(DataField f) => query.SizeParameters.Where(p => p.Context == f.Context && p.Index == f.Index).Select(p => f.With(p.Value).Value).FirstOrDefault();

      var basic = part.Elements("Basic").Select(SampleCatalog.Field).ToList();
      var row = part.Elements("Size").Select(s => basic.Zip(SampleCatalog.Values(s.Value), (f, v) => f.With(v)).ToList())
        .OrderByDescending(r => r.Count(f => Equals(Chosen(f), f.Value))).First();
      var record = Record(row);
      foreach (var list in part.Elements("List"))
      {
        var field = SampleCatalog.Field(list);
        var values = SampleCatalog.Values((string)list.Attribute("values")).Select(v => field.With(v).Value).ToList();
        var chosen = Chosen(field);
        record.DataFields.Add(field.With(values.Contains(chosen) ? chosen : values[0]));
      }
      record.DataFields.AddRange(part.Elements("Constant").Select(c => SampleCatalog.Field(c).With((string)c.Attribute("value"))));
      foreach (var calc in part.Elements("Calculation").Select(SampleCatalog.Calculation))
      {
        var result = calc.With("");
        result.Type = calc.CalculatedType; // the record holds the result, in the result's type
        result.Value = Formula.Evaluate(calc.ValueString, record);
        record.DataFields.Add(result);
      }
      var table = new DataExpandedTable { Part = part };
      table.DataRecords.Add(record);
      return table;
    }

    /// <summary>Gives the member the part's connectors, placed from the record's values, and the extents of their profiles.</summary>
    public static void CreatePartViaRecord(DataExpandedTable table, DataRecord record, Member member)
    {
      var db = member.Database ?? AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
      var domain = SampleCatalog.Parse<Domain>(table.Part.Parent.Parent, "name");
      member.ConnectionComponentMembers.Clear();
      member.Points.Clear();
      Vector3d Vec(XElement c, string name) => new Vector3d(((string)c.Attribute(name)).Split(';').Select(e => Formula.Evaluate(e, record)).ToArray());
      foreach (var c in table.Part.Elements("Connector"))
      {
        var profile = new ProfileDefinition { ProfileShape = SampleCatalog.Parse<BuiltInShape>(c, "shape") };
        profile.NominalWidth = Formula.Evaluate((string)c.Attribute("width"), record);
        profile.NominalHeight = profile.ProfileShape == BuiltInShape.Round ? profile.NominalWidth : Formula.Evaluate((string)c.Attribute("height"), record);
        db.Add(profile);
        var ccm = new ConnectionComponentMember
        {
          NodeId = member.ConnectionComponentMembers.Count + 1, Domain = domain, ProfileId = profile.ObjectId,
          Point = Point3d.Origin + Vec(c, "point"), Direction = Vec(c, "direction").GetNormal(), ProfileRotation = Vec(c, "rotation").GetNormal()
        };
        member.ConnectionComponentMembers.Add(ccm);
        // the profile's outline, across the direction: width along the rotation direction, height along the other axis
        var across = ccm.Direction.CrossProduct(ccm.ProfileRotation);
        double w = profile.NominalWidth / 2, h = profile.NominalHeight / 2;
        if (profile.ProfileShape == BuiltInShape.Round)
          for (int k = 0; k < 36; k++)
            member.Points.Add(ccm.Point + ccm.ProfileRotation * (w * Math.Cos(k * Math.PI / 18)) + across * (w * Math.Sin(k * Math.PI / 18)));
        else
          foreach (var (x, y) in new[] { (w, h), (-w, h), (-w, -h), (w, -h) })
            member.Points.Add(ccm.Point + ccm.ProfileRotation * x + across * y);
      }
    }

    static DataRecord Record(IEnumerable<DataField> fields)
    {
      var r = new DataRecord();
      r.DataFields.AddRange(fields);
      return r;
    }
  }

  /// <summary>Reads SampleCatalog.xml: Domain > Catalog > Part elements, a part's fields and connectors.</summary>
  static class SampleCatalog
  {
    static XElement s_root;

    /// <summary>The stand-in's folder (from CodeBase, so that a shadow-copied assembly still finds its files).</summary>
    internal static string Folder => Path.GetDirectoryName(new Uri(typeof(SampleCatalog).Assembly.CodeBase).LocalPath);

    static XElement Root => s_root ?? (s_root = XElement.Load(Path.Combine(Folder, "SampleCatalog.xml")));

    internal static IEnumerable<XElement> Domains => Root.Elements("Domain");

    internal static IEnumerable<XElement> Catalogs(Domain domain) => Domains.Where(d => Parse<Domain>(d, "name") == domain).Elements("Catalog");

    internal static XElement Catalog(Domain domain, string id) => Catalogs(domain).FirstOrDefault(c => SameGuid(c, id));

    internal static XElement Part(DataQuery query) => Catalogs(query.Domain).Elements("Part").FirstOrDefault(p => SameGuid(p, query.PartGuid));

    static bool SameGuid(XElement e, string id) => Guid.TryParse(id, out var g) && g == new Guid((string)e.Attribute("id"));

    internal static T Parse<T>(XElement e, string attribute) => (T)Enum.Parse(typeof(T), (string)e.Attribute(attribute));

    internal static string[] Values(string list) => list.Split(';');

    internal static DataField Field(XElement e) => new DataField
    {
      Name = (string)e.Attribute("name"),
      Description = (string)e.Attribute("description") ?? "",
      Type = Parse<CatalogDataType>(e, "type"),
      Context = Parse<Context>(e, "context"),
      Index = (int?)e.Attribute("index") ?? 0,
      Units = (string)e.Attribute("units") ?? "",
      Visible = (bool?)e.Attribute("visible") ?? true
    };

    /// <summary>A calculation as the catalog holds it: Type String with the formula, CalculatedType the result's type.</summary>
    internal static DataField Calculation(XElement e)
    {
      var f = Field(e);
      f.CalculatedType = f.Type;
      f.Type = CatalogDataType.String;
      f.ValueString = (string)e.Attribute("formula");
      return f;
    }
  }

  /// <summary>Arithmetic over a record's fields: numbers, field names, + - * /, unary minus, parentheses.</summary>
  sealed class Formula
  {
    readonly string m_text;
    readonly DataRecord m_record;
    int m_pos;

    Formula(string text, DataRecord record) { m_text = text; m_record = record; }

    internal static double Evaluate(string text, DataRecord record)
    {
      var f = new Formula(text, record);
      double v = f.Sum();
      if (f.Peek() != '\0') throw new FormatException($"Unexpected '{f.Peek()}' in \"{text}\".");
      return v;
    }

    char Peek()
    {
      while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos])) m_pos++;
      return m_pos < m_text.Length ? m_text[m_pos] : '\0';
    }

    bool Take(char c)
    {
      if (Peek() != c) return false;
      m_pos++;
      return true;
    }

    double Sum()
    {
      double v = Product();
      while (true)
        if (Take('+')) v += Product();
        else if (Take('-')) v -= Product();
        else return v;
    }

    double Product()
    {
      double v = Unary();
      while (true)
        if (Take('*')) v *= Unary();
        else if (Take('/')) v /= Unary();
        else return v;
    }

    double Unary()
    {
      if (Take('-')) return -Unary();
      if (Take('('))
      {
        double v = Sum();
        if (!Take(')')) throw new FormatException($"Missing ')' in \"{m_text}\".");
        return v;
      }
      bool number = char.IsDigit(Peek()) || Peek() == '.';
      int start = m_pos;
      while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_' || (number && m_text[m_pos] == '.'))) m_pos++;
      var token = m_text.Substring(start, m_pos - start);
      if (token.Length == 0) throw new FormatException($"Operand expected at {start} in \"{m_text}\".");
      if (number) return double.Parse(token, CultureInfo.InvariantCulture);
      var field = m_record.DataFields.FirstOrDefault(f => f.Name == token) ?? throw new KeyNotFoundException($"No field '{token}' in the part record.");
      return Convert.ToDouble(field.Value, CultureInfo.InvariantCulture);
    }
  }
}
