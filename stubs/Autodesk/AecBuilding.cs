// Stand-in for AutoCAD MEP's Autodesk.Aec.Building.* (catalog data types, members and their connectors) and
// Autodesk.Aec.ApplicationServices.DrawingSetupVariables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Aec.Building.DatabaseServices
{
  public enum Domain
  {
    NoDomain = 0,
    DomainPiping,
    DomainHvac,
    DomainElectrical,
    DomainArchitectural,
    DomainMechanical = DomainHvac,
    DomainPipe = DomainPiping,
    DomainPlumbing = DomainPiping
  }

  /// <summary>Part types; the electrical ones are used by number only.</summary>
  public enum Type
  {
    TypeAny = 0,
    TypeUserDefined = 1,
    DuctCross = 300,
    DuctElbow = 301,
    DuctEndcap = 302,
    DuctOffset = 303,
    DuctTakeoff = 304,
    DuctTee = 305,
    DuctTransition = 306,
    DuctWye = 307,
    PipeCaptop = 308,
    PipeCoupling = 311,
    DuctPants = 312,
    DuctVee = 313,
    PipeOffsetTransition = 314
  }

  /// <summary>What a catalog field means; a part's size fields are told apart by Context and Index.</summary>
  public enum Context
  {
    DataContextSystem = 1,
    DataContextPartHideMember,
    DataContextPartHideAnnotation,
    DataContextPartHideIsolationDevice,
    DataContextNominalDiameter,
    DataContextConnectionDiameter,
    DataContextConnectionWidth,
    DataContextConnectionHeight,
    DataContextLength,
    DataContextBendRadius,
    DataContextAngle,
    DataContextEngagementLength,
    DataContextMaterial,
    DataContextPressureClass,
    tcUser = 810
  }

  public enum CatalogDataType
  {
    Undetermined = 0,
    Boolean,
    Integer,
    Real,
    String,
    CatalogDataBoolean = Boolean,
    CatalogDataShort = Integer,
    CatalogDataDouble = Real,
    CatalogDataString = String
  }

  /// <summary>The size-defining field groups: the basic table (DataGroupSize) and the constant lists (DataGroupDefinition).</summary>
  public enum DataGroup
  {
    DataGroupSize = 0,
    DataGroupDefinition = 2
  }

  public enum PartErrors
  {
    eNoEncodedMemberData = 1,
    ePartNotFound
  }

  public class BuildingException : Exception
  {
    public BuildingException(PartErrors errorCode) : base("AutoCAD MEP part error: " + errorCode) { ErrorCode = errorCode; }
    public PartErrors ErrorCode { get; }
  }

  public static class Utility
  {
    /// <summary>Display text of a Domain, Type, Context or CatalogDataType value (any other value as text).</summary>
    public static string GetLocalString(object value)
    {
      switch (value)
      {
        case Domain d:
          return d == Domain.DomainPiping ? "Piping" : d == Domain.DomainHvac ? "HVAC" : d == Domain.DomainElectrical ? "Electrical"
            : d == Domain.DomainArchitectural ? "Architectural" : "No Domain";
        case CatalogDataType t: // named explicitly: Mono may name a value by any of its aliases
          return t == CatalogDataType.Boolean ? "Boolean" : t == CatalogDataType.Integer ? "Integer" : t == CatalogDataType.Real ? "Real"
            : t == CatalogDataType.String ? "String" : "Undetermined";
        case Context c:
          return c == Context.tcUser ? "User" : Words(c.ToString().Replace("DataContext", ""));
        case Type t:
          return Enum.IsDefined(typeof(Type), t) ? Words(t.ToString()) : ((int)t).ToString(CultureInfo.InvariantCulture);
        default:
          return Convert.ToString(value, CultureInfo.InvariantCulture);
      }
    }

    /// <summary>The value's display text when localized, else its enum name.</summary>
    public static string GetEnumString(object value, bool localized) => localized ? GetLocalString(value) : value.ToString();

    static string Words(string name) => Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " ");
  }

  public class DataField
  {
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public CatalogDataType Type { get; set; }
    /// <summary>For a calculation, the type of its result (Type is then String, the formula in ValueString).</summary>
    public CatalogDataType CalculatedType { get; set; }
    public Context Context { get; set; }
    public int Index { get; set; }
    public string Units { get; set; } = "";
    public bool Visible { get; set; } = true;
    public bool ValueBoolean { get; set; }
    public int ValueInteger { get; set; }
    public double ValueDouble { get; set; }
    public string ValueString { get; set; } = "";

    /// <summary>The value of the field's Type; set converts (also from text).</summary>
    internal object Value
    {
      get
      {
        switch (Type)
        {
          case CatalogDataType.Boolean: return ValueBoolean;
          case CatalogDataType.Integer: return ValueInteger;
          case CatalogDataType.Real: return ValueDouble;
          default: return ValueString;
        }
      }
      set
      {
        var ci = CultureInfo.InvariantCulture;
        switch (Type)
        {
          case CatalogDataType.Boolean: ValueBoolean = Convert.ToBoolean(value, ci); break;
          case CatalogDataType.Integer: ValueInteger = Convert.ToInt32(value, ci); break;
          case CatalogDataType.Real: ValueDouble = Convert.ToDouble(value, ci); break;
          default: ValueString = Convert.ToString(value, ci); break;
        }
      }
    }

    internal DataField With(object value)
    {
      var f = (DataField)MemberwiseClone();
      f.Value = value;
      return f;
    }
  }

  public class DataRecord
  {
    public List<DataField> DataFields { get; } = new List<DataField>();
  }

  /// <summary>A constant list: its field (DefaultItem, holding the first value) and one field per value.</summary>
  public class DataList
  {
    public DataField DefaultItem { get; set; }
    public List<DataField> DataFields { get; } = new List<DataField>();
  }

  /// <summary>A catalog part's data: constant lists, the basic table (one record per size), constants, calculations.</summary>
  public class DataRawTable
  {
    public List<DataList> ConstListSet { get; } = new List<DataList>();
    public List<DataRecord> BasicTable { get; } = new List<DataRecord>();
    public List<DataField> ConstSet { get; } = new List<DataField>();
    public List<DataField> CalculateSet { get; } = new List<DataField>();
    /// <summary>Absolute path of the catalog image, or "".</summary>
    public string ImageUrl { get; set; } = "";
  }

  /// <summary>The records of chosen part sizes: every field with its value, calculations computed.</summary>
  public class DataExpandedTable : IDisposable
  {
    internal System.Xml.Linq.XElement Part; // the catalog part, whose connectors CreatePartViaRecord places
    public List<DataRecord> DataRecords { get; } = new List<DataRecord>();
    public void Dispose() { DataRecords.Clear(); }
  }

  /// <summary>Which part (Domain and PartGuid) and, through its size parameters, which size.</summary>
  public class DataQuery
  {
    internal readonly List<(Context Context, int Index, object Value)> SizeParameters = new List<(Context, int, object)>();

    public Domain Domain { get; set; }
    public string PartGuid { get; set; } = "";
    public Type Type { get; set; }
    public string SubType { get; set; } = "";

    public void AddSizeParameter(Context context, int index, bool value) => Add(context, index, value);
    public void AddSizeParameter(Context context, int index, int value) => Add(context, index, value);
    public void AddSizeParameter(Context context, int index, double value) => Add(context, index, value);
    public void AddSizeParameter(Context context, int index, string value) => Add(context, index, value);

    void Add(Context context, int index, object value) => SizeParameters.Add((context, index, value));
  }

  public enum BuiltInShape { Round, Rectangular }

  /// <summary>A connector's profile: its shape and nominal width and height (a round one's width is its diameter).</summary>
  public class ProfileDefinition : DBObject
  {
    public BuiltInShape ProfileShape { get; internal set; }
    public double NominalWidth { get; internal set; }
    public double NominalHeight { get; internal set; }
  }

  public class ConnectionComponentMember
  {
    public bool IsCurveConnector { get; internal set; }
    public int NodeId { get; internal set; }
    public Domain Domain { get; internal set; }
    public ObjectId ProfileId { get; internal set; }
    /// <summary>Outward direction (unit).</summary>
    public Vector3d Direction { get; internal set; }
    public Point3d Point { get; internal set; }
    internal Vector3d ProfileRotation; // the profile's width direction (unit, across Direction)
  }

  /// <summary>A part in the drawing; PartManager.CreatePartViaRecord gives it its connectors and extents.</summary>
  public abstract class Member : Entity
  {
    public List<ConnectionComponentMember> ConnectionComponentMembers { get; } = new List<ConnectionComponentMember>();

    public void SetToStandard(Database database) { Database = database; }

    /// <summary>The layout direction at the connector nearest to the point (pointing out of the part).</summary>
    public Vector3d GetLayoutNodeDirectionAtPoint(Point3d point)
      => ConnectionComponentMembers.OrderBy(c => c.Point.DistanceTo(point)).First().Direction;

    public Vector3d GetLayoutNodeProfileDefinitionRotationDirection(int nodeId)
      => ConnectionComponentMembers.First(c => c.NodeId == nodeId).ProfileRotation;
  }

  public class MultiViewPart : Member { }
}

namespace Autodesk.Aec.Building.Hvac.DatabaseServices
{
  public class DuctFitting : Autodesk.Aec.Building.DatabaseServices.Member { }
}

namespace Autodesk.Aec.Building.Piping.DatabaseServices
{
  public class PipeFitting : Autodesk.Aec.Building.DatabaseServices.Member { }
}

namespace Autodesk.Aec.ApplicationServices
{
  /// <summary>A drawing's AutoCAD MEP setup, one object per database.</summary>
  public class DrawingSetupVariables : DBObject
  {
    public MeasurementValue UnitType { get; set; }

    public static ObjectId GetInstance(Database database, bool createIfNotFound)
    {
      var found = database.Objects.OfType<DrawingSetupVariables>().FirstOrDefault();
      if (found == null && createIfNotFound) database.Add(found = new DrawingSetupVariables { UnitType = database.Measurement });
      return found?.ObjectId ?? ObjectId.Null;
    }
  }
}
