// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices and Autodesk.AutoCAD.Colors: a drawing database of
// objects, transactions, and entities that keep their geometry's extents (also through TransformBy).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Colors
{
  public sealed class Color
  {
    Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
    public static Color FromRgb(byte red, byte green, byte blue) => new Color(red, green, blue);
    public byte Red { get; }
    public byte Green { get; }
    public byte Blue { get; }
  }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum MeasurementValue { English = 0, Metric = 1 }

  public enum OpenMode { ForRead = 0, ForWrite = 1 }

  public enum BooleanOperationType { BoolUnite = 0, BoolIntersect = 1, BoolSubtract = 2 }

  /// <summary>A drawing: the objects added to it are reached through their ObjectId.</summary>
  public class Database
  {
    readonly List<DBObject> m_objects = new List<DBObject>();

    public Database() { TransactionManager = new TransactionManager(); }

    public MeasurementValue Measurement { get; set; } = MeasurementValue.Metric;
    public TransactionManager TransactionManager { get; }

    internal IEnumerable<DBObject> Objects => m_objects;

    internal ObjectId Add(DBObject obj)
    {
      m_objects.Add(obj);
      obj.Database = this;
      obj.ObjectId = new ObjectId(this, m_objects.Count);
      return obj.ObjectId;
    }

    internal DBObject this[int handle] => handle >= 1 && handle <= m_objects.Count ? m_objects[handle - 1] : null;
  }

  public struct ObjectId
  {
    internal ObjectId(Database database, int handle) { Database = database; Handle = handle; }
    internal int Handle { get; }
    public static ObjectId Null => default(ObjectId);
    public Database Database { get; }
    public bool IsValid => Database != null && Database[Handle] != null && !Database[Handle].IsDisposed;
  }

  public class TransactionManager
  {
    public Transaction StartTransaction() => new Transaction();
  }

  public class Transaction : IDisposable
  {
    public DBObject GetObject(ObjectId id, OpenMode mode)
    {
      if (!id.IsValid) throw new InvalidOperationException("eNullObjectId: the object id is not valid.");
      return id.Database[id.Handle];
    }
    public void Abort() { }
    public void Dispose() { }
  }

  public abstract class DBObject : IDisposable
  {
    public Database Database { get; internal set; }
    public ObjectId ObjectId { get; internal set; }
    public bool IsDisposed { get; private set; }
    public void Close() { }
    public void Dispose() { IsDisposed = true; }
  }

  public sealed class DBObjectCollection : Collection<DBObject>, IDisposable
  {
    /// <summary>Frees the collection only; the objects in it stay usable.</summary>
    public void Dispose() { Clear(); }
  }

  /// <summary>Bounds in world coordinates; the default value is empty, and adding to it grows it.</summary>
  public struct Extents3d
  {
    bool m_set;
    public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; m_set = true; }
    public Point3d MinPoint { get; private set; }
    public Point3d MaxPoint { get; private set; }

    public void AddPoint(Point3d p)
    {
      MinPoint = m_set ? new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z)) : p;
      MaxPoint = m_set ? new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z)) : p;
      m_set = true;
    }

    public void AddExtents(Extents3d e)
    {
      if (!e.m_set) return;
      AddPoint(e.MinPoint);
      AddPoint(e.MaxPoint);
    }
  }

  public struct Transparency
  {
    public Transparency(byte alpha) { Alpha = alpha; }
    public byte Alpha { get; }
  }

  /// <summary>An entity's geometry is kept as points on its outer boundary: transforms move them, extents bound them.</summary>
  public abstract class Entity : DBObject
  {
    internal readonly List<Point3d> Points = new List<Point3d>();

    public Colors.Color Color { get; set; }
    public int ColorIndex { get; set; } = 256; // ByLayer
    public Transparency Transparency { get; set; }

    public Extents3d GeometricExtents
    {
      get
      {
        var e = new Extents3d();
        foreach (var p in Points) e.AddPoint(p);
        return e;
      }
    }

    public void SetDatabaseDefaults(Database database) { Database = database; }

    public void TransformBy(Matrix3d transform)
    {
      for (int i = 0; i < Points.Count; i++) Points[i] = Points[i].TransformBy(transform);
    }
  }

  /// <summary>A lightweight polyline in the XY plane (its vertices; bulges and widths are not kept).</summary>
  public class Polyline : Entity
  {
    public Polyline(int vertices) { }
    public bool Closed { get; set; }
    public void AddVertexAt(int index, Point2d point, double bulge, double startWidth, double endWidth)
    {
      Points.Insert(index, new Point3d(point.X, point.Y, 0));
    }
  }

  public class Region : Entity
  {
    /// <summary>One region for each closed polyline of the collection.</summary>
    public static DBObjectCollection CreateFromCurves(DBObjectCollection curves)
    {
      var regions = new DBObjectCollection();
      foreach (var curve in curves)
      {
        var pl = curve as Polyline;
        if (pl == null || !pl.Closed) throw new ArgumentException("eInvalidInput: a region needs closed curves.");
        var r = new Region { Database = pl.Database };
        r.Points.AddRange(pl.Points);
        regions.Add(r);
      }
      return regions;
    }
  }

  public class Solid3d : Entity
  {
    /// <summary>A box centred on the origin.</summary>
    public void CreateBox(double lengthAlongX, double lengthAlongY, double lengthAlongZ)
    {
      Points.Clear();
      for (int i = 0; i < 8; i++)
        Points.Add(new Point3d((i & 1) == 0 ? -lengthAlongX / 2 : lengthAlongX / 2, (i & 2) == 0 ? -lengthAlongY / 2 : lengthAlongY / 2,
          (i & 4) == 0 ? -lengthAlongZ / 2 : lengthAlongZ / 2));
    }

    /// <summary>A torus about the Z axis through the origin (sampled on its surface).</summary>
    public void CreateTorus(double majorRadius, double minorRadius)
    {
      Points.Clear();
      for (int u = 0; u < 36; u++)
        for (int v = 0; v < 12; v++)
        {
          double a = u * Math.PI / 18, b = v * Math.PI / 6, r = majorRadius + minorRadius * Math.Cos(b);
          Points.Add(new Point3d(r * Math.Cos(a), r * Math.Sin(a), minorRadius * Math.Sin(b)));
        }
    }

    /// <summary>Sweeps the region's boundary about the axis through axisPoint by the angle (sampled).</summary>
    public void Revolve(Region region, Point3d axisPoint, Vector3d axisDir, double angleOfRevolution)
    {
      Points.Clear();
      const int steps = 72;
      for (int k = 0; k <= steps; k++)
      {
        var m = Matrix3d.Rotation(angleOfRevolution * k / steps, axisDir, axisPoint);
        foreach (var p in region.Points) Points.Add(p.TransformBy(m));
      }
    }

    /// <summary>Combines the other solid into this one and empties it; subtracting or intersecting keeps this solid's bounds.</summary>
    public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
    {
      if (operation == BooleanOperationType.BoolUnite) Points.AddRange(solid.Points);
      solid.Points.Clear();
    }
  }
}
