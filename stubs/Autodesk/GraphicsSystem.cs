// Stand-in for AutoCAD's graphics system (Autodesk.AutoCAD.GraphicsSystem, GraphicsInterface). AutoCAD's renderer is
// not rebuilt: a View keeps the entities, the camera and the visual style it is given and draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
  public enum VisualStyleType { Gouraud, Wireframe3D, Hidden }

  public class VisualStyle
  {
    public VisualStyle(VisualStyleType type) { Type = type; }
    public VisualStyleType Type { get; }
  }
}

namespace Autodesk.AutoCAD.GraphicsSystem
{
  public class Manager
  {
    /// <summary>A device drawing into the window; it takes the window's client size.</summary>
    public Device CreateAutoCADDevice(IntPtr windowHandle)
    {
      var device = new Device();
      var control = System.Windows.Forms.Control.FromHandle(windowHandle);
      if (control != null) device.OnSize(control.ClientSize);
      return device;
    }

    public Model CreateAutoCADModel() => new Model();

    public View CreateAutoCADView(Entity drawable)
    {
      var view = new View();
      view.Add(drawable, null);
      return view;
    }
  }

  public class Model : IDisposable
  {
    public void Dispose() { }
  }

  public class Device : IDisposable
  {
    readonly List<View> m_views = new List<View>();
    public Color BackgroundColor { get; set; }
    public Size Size { get; private set; }

    public void OnSize(Size size) { Size = size; }
    public void Add(View view) { m_views.Add(view); view.Device = this; }
    public void Erase(View view) { m_views.Remove(view); view.Device = null; }
    public void Dispose() { m_views.Clear(); }
  }

  /// <summary>
  /// A view: the entities shown and a camera (Position looking at Target, UpVector, and the field's width and height in
  /// world units). The eye coordinate system has X to the right, Y up and Z towards the viewer; device coordinates are
  /// the viewport's pixels with Y up.
  /// </summary>
  public class View : IDisposable
  {
    readonly List<Entity> m_entities = new List<Entity>();

    public View() { SetView(new Point3d(0, 0, 1), Point3d.Origin, Vector3d.YAxis, 1, 1); }

    public ReadOnlyCollection<Entity> Entities => m_entities.AsReadOnly();
    public GraphicsInterface.VisualStyle VisualStyle { get; set; }
    public bool ViewportBorderVisibility { get; set; }
    public Device Device { get; internal set; }
    public Rectangle Viewport => new Rectangle(Point.Empty, Device?.Size ?? Size.Empty);

    public Point3d Position { get; private set; }
    public Point3d Target { get; private set; }
    public Vector3d UpVector { get; private set; }
    public double FieldWidth { get; private set; }
    public double FieldHeight { get; private set; }

    public void Add(Entity drawable, Model model) { m_entities.Add(drawable); }
    public void Erase(Entity drawable) { m_entities.Remove(drawable); }
    public void EraseAll() { m_entities.Clear(); }

    public void SetView(Point3d position, Point3d target, Vector3d upVector, double fieldWidth, double fieldHeight)
    {
      Position = position;
      Target = target;
      UpVector = upVector;
      UpVector = EyeY; // the camera's up vector is kept perpendicular to the viewing direction
      FieldWidth = fieldWidth;
      FieldHeight = fieldHeight;
    }

    Vector3d EyeZ => (Position - Target).GetNormal();
    Vector3d EyeX => UpVector.CrossProduct(EyeZ).GetNormal();
    Vector3d EyeY => EyeZ.CrossProduct(EyeX);

    /// <summary>Magnifies the view by the factor (above 1 zooms in).</summary>
    public void Zoom(double factor)
    {
      FieldWidth /= factor;
      FieldHeight /= factor;
    }

    /// <summary>Moves camera and target by the vector given in eye coordinates.</summary>
    public void Dolly(Vector3d vector)
    {
      var d = EyeX * vector.X + EyeY * vector.Y + EyeZ * vector.Z;
      SetView(Position + d, Target + d, UpVector, FieldWidth, FieldHeight);
    }

    /// <summary>Turns the camera about the target: by x about its up vector, then by y about the eye X axis.</summary>
    public void Orbit(double x, double y)
    {
      var m = Matrix3d.Rotation(y, EyeX, Target) * Matrix3d.Rotation(x, UpVector, Target);
      SetView(Position.TransformBy(m), Target, UpVector.TransformBy(m), FieldWidth, FieldHeight);
    }

    /// <summary>Turns the camera's up vector about the viewing direction.</summary>
    public void Roll(double angle)
    {
      SetView(Position, Target, UpVector.TransformBy(Matrix3d.Rotation(angle, -EyeZ, Target)), FieldWidth, FieldHeight);
    }

    /// <summary>World to eye coordinates (origin at the camera position).</summary>
    public Matrix3d ViewingMatrix => Matrix3d.AlignCoordinateSystem(Position, EyeX, EyeY, EyeZ,
      Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis);

    /// <summary>World to device coordinates: the field fills the viewport, its centre on the viewport's centre.</summary>
    public Matrix3d WorldToDeviceMatrix
    {
      get
      {
        var vp = Viewport;
        double w = Math.Max(vp.Width, 1), h = Math.Max(vp.Height, 1);
        var toDevice = Matrix3d.AlignCoordinateSystem(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis,
          new Point3d(vp.X + w / 2, vp.Y + h / 2, 0), Vector3d.XAxis * (w / FieldWidth), Vector3d.YAxis * (h / FieldHeight), Vector3d.ZAxis);
        return toDevice * ViewingMatrix;
      }
    }

    public void Invalidate() { }
    public void Update() { }
    public void Dispose() { m_entities.Clear(); }
  }
}
