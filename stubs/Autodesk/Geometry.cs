// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry (points, vectors, 4x4 matrices) with real math.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
  public struct Point2d
  {
    public Point2d(double x, double y) { X = x; Y = y; }
    public double X { get; }
    public double Y { get; }
  }

  public struct Point3d
  {
    public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public static Point3d Origin => new Point3d(0, 0, 0);

    public double DistanceTo(Point3d p) => (p - this).Length;
    public Point3d TransformBy(Matrix3d m) { var (x, y, z) = m.Apply(X, Y, Z, 1); return new Point3d(x, y, z); }
    public double[] ToArray() => new[] { X, Y, Z };
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);

    public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
    public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
    public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
  }

  public struct Vector3d
  {
    public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public Vector3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public static Vector3d XAxis => new Vector3d(1, 0, 0);
    public static Vector3d YAxis => new Vector3d(0, 1, 0);
    public static Vector3d ZAxis => new Vector3d(0, 0, 1);

    public double LengthSqrd => X * X + Y * Y + Z * Z;
    public double Length => Math.Sqrt(LengthSqrd);
    /// <summary>The unit vector of this direction (a zero vector stays zero).</summary>
    public Vector3d GetNormal() => Length == 0 ? this : this / Length;
    public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
    public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
    /// <summary>Applies the matrix's linear part (a vector has no position, so displacements leave it as is).</summary>
    public Vector3d TransformBy(Matrix3d m) { var (x, y, z) = m.Apply(X, Y, Z, 0); return new Vector3d(x, y, z); }
    public double[] ToArray() => new[] { X, Y, Z };
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);

    public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
    public static Vector3d operator *(Vector3d a, double f) => new Vector3d(a.X * f, a.Y * f, a.Z * f);
    public static Vector3d operator *(double f, Vector3d a) => a * f;
    public static Vector3d operator /(Vector3d a, double f) => new Vector3d(a.X / f, a.Y / f, a.Z / f);
  }

  /// <summary>A 4x4 affine matrix acting on column vectors: p' = M p (so (A * B) applies B first).</summary>
  public struct Matrix3d
  {
    /// <summary>
    /// A null array reads as the identity, so default(Matrix3d) and new Matrix3d() act as the
    /// identity in this stub, unlike AutoCAD, where a default matrix holds all zeros and
    /// Matrix3d.Identity gives the identity.
    /// </summary>
    readonly double[] m; // row-major; null is the identity

    Matrix3d(double[] values) { m = values; }

    public static Matrix3d Identity => new Matrix3d(null);

    /// <summary>Element at row r, column c.</summary>
    public double this[int r, int c] => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];

    internal (double, double, double) Apply(double x, double y, double z, double w) =>
      (this[0, 0] * x + this[0, 1] * y + this[0, 2] * z + this[0, 3] * w,
       this[1, 0] * x + this[1, 1] * y + this[1, 2] * z + this[1, 3] * w,
       this[2, 0] * x + this[2, 1] * y + this[2, 2] * z + this[2, 3] * w);

    public static Matrix3d operator *(Matrix3d a, Matrix3d b)
    {
      var r = new double[16];
      for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
          for (int k = 0; k < 4; k++)
            r[i * 4 + j] += a[i, k] * b[k, j];
      return new Matrix3d(r);
    }

    /// <summary>The matrix whose columns are the axes and the origin of a coordinate system.</summary>
    internal static Matrix3d Frame(Point3d origin, Vector3d x, Vector3d y, Vector3d z) => new Matrix3d(new[]
    {
      x.X, y.X, z.X, origin.X,
      x.Y, y.Y, z.Y, origin.Y,
      x.Z, y.Z, z.Z, origin.Z,
      0, 0, 0, 1.0
    });

    public static Matrix3d Displacement(Vector3d v) => Frame(Point3d.Origin + v, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis);

    public static Matrix3d Scaling(double factor, Point3d center)
    {
      var c = center - Point3d.Origin;
      return Displacement(c) * Frame(Point3d.Origin, Vector3d.XAxis * factor, Vector3d.YAxis * factor, Vector3d.ZAxis * factor) * Displacement(-c);
    }

    /// <summary>Rotation by angle (radians, counter-clockwise looking against the axis) about the axis through center.</summary>
    public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
    {
      var u = axis.GetNormal();
      double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
      var rot = new Matrix3d(new[]
      {
        t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y, 0,
        t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X, 0,
        t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c, 0,
        0, 0, 0, 1.0
      });
      var d = center - Point3d.Origin;
      return Displacement(d) * rot * Displacement(-d);
    }

    /// <summary>Maps the "from" coordinate system onto the "to" coordinate system.</summary>
    public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
      Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis)
      => Frame(toOrigin, toXAxis, toYAxis, toZAxis) * Frame(fromOrigin, fromXAxis, fromYAxis, fromZAxis).Inverse();

    /// <summary>Gauss-Jordan inverse; throws when the matrix is singular.</summary>
    public Matrix3d Inverse()
    {
      var a = new double[4, 8];
      for (int i = 0; i < 4; i++)
      {
        for (int j = 0; j < 4; j++) a[i, j] = this[i, j];
        a[i, 4 + i] = 1;
      }
      for (int col = 0; col < 4; col++)
      {
        int pivot = col;
        for (int r = col + 1; r < 4; r++)
          if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
        if (Math.Abs(a[pivot, col]) < 1e-300) throw new InvalidOperationException("The matrix is singular.");
        for (int j = 0; j < 8; j++) { double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t; }
        double p = a[col, col];
        for (int j = 0; j < 8; j++) a[col, j] /= p;
        for (int r = 0; r < 4; r++)
        {
          if (r == col || a[r, col] == 0) continue;
          double f = a[r, col];
          for (int j = 0; j < 8; j++) a[r, j] -= f * a[col, j];
        }
      }
      var inv = new double[16];
      for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++) inv[i * 4 + j] = a[i, 4 + j];
      return new Matrix3d(inv);
    }
  }
}
