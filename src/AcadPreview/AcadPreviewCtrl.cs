using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
namespace AcadPreview
{
  /// <summary>
  /// WinForms host for an AutoCAD graphics-system view. The device, model and view are created on
  /// first use. The middle button pans, the left button orbits and the wheel zooms.
  /// </summary>
  public class AcadPreviewCtrl :  System.Windows.Forms.Control
  {
    #region Key types and variables

    enum CaptureMode
    {
      None = 0,
      Pan  = 1,
      Zoom = 2,
      Orbit = 3
    }

    #region Camera vars
    private CaptureMode m_CaptureMode;
    private System.Drawing.Point m_LastPoint;
    #endregion

    #region Core vars
    Manager m_Manager;
    Device m_Device;
    Model m_Model;
    View m_View;
    #endregion
    #endregion

    #region Lifetime
    public AcadPreviewCtrl()
    {
    }

    /// <summary>
    /// Goes through Dispose(bool) so the graphics objects are released before the base control.
    /// </summary>
    public new void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private bool m_Disposed = false;
    /// <summary>
    /// Releases the view first, then the model, then the device that hosted the view. m_Disposed
    /// makes repeated calls do nothing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(!m_Disposed)
      {
        if(null != m_View)
        {
          // The view is erased from the device before it is disposed, so the device keeps no
          // reference to a disposed view.
          if(null != m_Device)
            m_Device.Erase(m_View);
          m_View.Dispose();
          m_View = null;
        }
        if(null != m_Model)
        {
          m_Model.Dispose();
          m_Model = null;
        }
        if(null != m_Device)
        {
          m_Device.Dispose();
          m_Device = null;
        }
        base.Dispose(disposing);
      }
      m_Disposed = true;
    }
    #endregion

    #region Data members
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    Manager Manager
    {
      get
      {
        // Taken from the document that is active on first use, and cached after that. An active
        // document must exist at that moment.
        if(null == m_Manager)
          m_Manager = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.GraphicsManager;
        return m_Manager;
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    Device Device
    {
      get
      {
        if(m_Device == null)
        {
          // Reading Handle creates the window handle if it does not exist yet, because the device
          // draws into that window.
          m_Device = Manager.CreateAutoCADDevice(this.Handle);
          // Change the background color to Black
          m_Device.BackgroundColor = System.Drawing.Color.Black;
        }
        return m_Device;
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    Model Model
    {
      get
      {
        if(m_Model == null)
          m_Model = Manager.CreateAutoCADModel();
        return m_Model;
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    View View
    {
      get
      {
        return m_View;
      }
      set
      {
        // Replacing or clearing the view erases the old one from the device, empties it and
        // disposes it. Assigning null tears the view down completely.
        if(null != m_View)
        {
          if(null != m_Device)
            m_Device.Erase(m_View);
          m_View.EraseAll();
          m_View.Dispose();
        }

        m_View = value;
      }
    }
    public Autodesk.AutoCAD.GraphicsInterface.VisualStyleType VisualStyleType
    {
      set
      {
        // Does nothing until AddDrawable has created a view.
        if(null == m_View)
          return;
        m_View.VisualStyle = new Autodesk.AutoCAD.GraphicsInterface.VisualStyle(value);
        Invalidate(); // Force a redraw
      }
    }
    public Autodesk.AutoCAD.GraphicsInterface.VisualStyle VisualStyle
    {
      get
      {
        // Needs a view to exist; it is only valid after AddDrawable.
        return m_View.VisualStyle;
      }
    }
    #endregion

    #region Windows messages
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
    {
      // Once a view exists the device paints the whole client area, so the control colour is not
      // filled over it.
      if( View != null )
        return;
      pevent.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, pevent.ClipRectangle);
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
      if( View != null )
      {
        View.Invalidate(); // We don't have a better way to see if the core host is 
        View.Update();     // Dirty, so we force a redraw 
        return;
      }
      e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, e.ClipRectangle);
    }

    protected override void OnSizeChanged(System.EventArgs e)
    {
      base.OnSizeChanged(e);
      // Only an existing device is resized. Reading Device here would create one as a side effect.
      if(null == m_Device)
        return;
      Device.OnSize(this.Size);
      // Invalidate rendering
      this.Invalidate();
    }

    #region Camera controls
    protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
    {
      base.OnMouseWheel(e);
      if(null != View)
      {
        // Each wheel event scales the view by 0.9 or 1.1 depending on the sign of Delta. A zero
        // Delta leaves the view unchanged.
        if(e.Delta < 0)
          View.Zoom(0.9);
        else if(e.Delta > 0)
          View.Zoom(1.1);
        Invalidate();
      }
    }

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
      base.OnMouseDown (e);
      // Taking focus lets the control receive mouse-wheel messages.
      Focus();
      if(null == View)
        return;
      // We are get the Mouse down event when mouse ups
      // outside of the control, so we must check our state.
      if(m_CaptureMode!=CaptureMode.None)
        return;
      // Other buttons leave the mode at None. CaptureMode.Zoom is never entered here.
      switch (e.Button) 
      {
        case System.Windows.Forms.MouseButtons.Middle:
          m_CaptureMode = CaptureMode.Pan;
          m_LastPoint = e.Location;
          break;
        case System.Windows.Forms.MouseButtons.Left:
          m_CaptureMode = CaptureMode.Orbit;
          m_LastPoint = e.Location;
          break;
      }
    }

    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
      base.OnMouseMove(e);
      // WinForms captures the mouse on button down, so moves outside the control still arrive
      // until OnMouseUp releases it.
      if(!Capture || m_CaptureMode == CaptureMode.None)
        return;
      switch (m_CaptureMode) 
      {
      case CaptureMode.Pan:
        {
          // Window Y grows downward, so only X is negated. A drag 10 px right and 4 px down gives
          // (-10, 4, 0) before the transform.
          System.Drawing.Point p = e.Location;
          // It wants the vector in terms in NDC device space, 
          // with 1.0,1.0 the size of the paper the NDC space.
          // TransformBy() from NDC space to WCS space.
          Vector3d vector = new Autodesk.AutoCAD.Geometry.Vector3d(-(p.X - m_LastPoint.X), 
              (e.Location.Y - m_LastPoint.Y), 
              0f);
          // The pixel delta is mapped into world space. m_LastPoint is advanced afterwards so each
          // move applies only its own increment.
          vector = vector.TransformBy(View.ViewingMatrix * View.WorldToDeviceMatrix.Inverse());
          View.Dolly(vector);
          Invalidate();
          m_LastPoint = e.Location;
        } break;
      case CaptureMode.Orbit:
        {
          #region Point to Orbit math
          // Construct a view aligned tangent plane normal vector from
          // the position of the mouse
          // 1) Scale into the -1,+1 range
          // 2) Fit onto the ball with equation (x^2 + y^2 + z^2 = 1)
          // We are mapping as if the mouse is the globe, Z is depth towards the camera off the globe.

          System.Drawing.Rectangle rec = View.Viewport;
          // Example: viewport at 0,0 sized 399x299 gives 400x300, centre (200,150) and radius 120.
          // A point at (320,150) maps to (1,0), the rim of the ball.
          int iWidth  = rec.Width + 1;
          int iHeight = rec.Height + 1; 
          int iCenterX = (iWidth / 2) + rec.X;
          int iCenterY = (iHeight / 2) + rec.Y;
          double radius = System.Math.Min(iWidth, iHeight) * 0.4;

          // Y is negated because window Y grows downward while the ball's Y grows upward.
          Vector3d p1=new Vector3d((m_LastPoint.X - iCenterX) / radius, 
              -(m_LastPoint.Y - iCenterY) / radius, 0);
          // See if we aren't outside of the ball
          if(p1.LengthSqrd > 1)
          {
            // Find the closest point to the sphere
            p1 = p1.GetNormal();
          }
          else
          {
            // Transform the 2D window coordinate to a 3D sphere.
            // We treat the view as the display of the north pole of the globe.
            p1 = new Vector3d(p1.X, p1.Y, System.Math.Sqrt(1-p1.X*p1.X-p1.Y*p1.Y) );
          }

          Vector3d p2= new Vector3d((e.Location.X - iCenterX)/radius,
              -(e.Location.Y - iCenterY) / radius , 0);

          if(p2.LengthSqrd > 1)
          {
            // Find the closest point to the sphere
            p2 = p2.GetNormal();
          }
          else
          {
            // Transform the 2D window coordinate to a 3D sphere
            p2 = new Vector3d(p2.X, p2.Y, System.Math.Sqrt(1-p2.X*p2.X-p2.Y*p2.Y)  );
          }

          // Rotate according to calculated plane
          Vector3d axisOfRotation = new Vector3d(p1.ToArray());
          // For unit vectors the length of the cross product is the sine of the angle between
          // them, and its direction is the rotation axis.
          axisOfRotation = axisOfRotation.CrossProduct(p2);
          // Project onto the XY plane and get the Z rotation
          Vector3d xyProjection = new Vector3d(axisOfRotation.X, axisOfRotation.Y, 0);
          // Angle of the axis's XY projection, measured from the Y axis.
          double rollAngle = System.Math.Atan2(xyProjection.X, xyProjection.Y);

          // If there's no Z component, then there'll be zero "pitch"	(i.e. rotation around the x-axis).
          double dp = axisOfRotation.Length;
          // dp is zero when both points coincide on the ball. The pitch then stays at π/2 and the
          // yaw below is 0, so nothing turns.
          double pitchAngle = (Math.PI / 2) + ((dp != 0.0) ? System.Math.Acos(axisOfRotation.Z / dp) : 0);

          // Rounding can push the length slightly above 1, and Asin of such a value returns NaN.
          if (dp > 1)
            dp = 1;
          double yawAngle = System.Math.Asin(dp);

          // Yaw and roll
          View.Roll(rollAngle);
          View.Orbit(0, pitchAngle);
          View.Orbit(yawAngle,0);
          View.Orbit(0, -pitchAngle);
          View.Roll(-rollAngle);
          #endregion
          // Invalidate rendering
          Invalidate();
          m_LastPoint = e.Location;
        } break;
      }
    }

    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
      base.OnMouseUp (e);
      // Returning to None lets the next OnMouseDown start a new pan or orbit.
      Capture=false;
      m_CaptureMode = CaptureMode.None;
    }
    #endregion
    #endregion

    #region AcGsView ctrl
    /// <summary>
    /// The first entity creates the view: Gouraud style, no border, added to the device and looking
    /// from (-1,-1,1) at the origin. Later entities are added to that view through Model.
    /// </summary>
    public void AddDrawable(Entity e)
    {
      if(null == View)
      {
        View = Manager.CreateAutoCADView(e);
        View.VisualStyle = new VisualStyle(VisualStyleType.Gouraud);
        View.ViewportBorderVisibility=false;
        Device.Add(View);
        View.SetView(new Point3d(-1,-1, 1),//direction
            new Point3d(0,0,0),//target
            Vector3d.ZAxis, //up vector
            1.0, //fieldwidth factor
            1.0 //fieldheight factor
            );
        Invalidate();
      }
      else
        View.Add(e, Model);
      Invalidate();
    }
    public void EraseDrawable(Entity e)
    {
      if(null != View)
        View.Erase(e);
    }
    public void EraseAllDrawable()
    {
      // The View setter erases and disposes the current view. The next AddDrawable then builds a
      // new one.
      View = null;
    }
    #endregion

    #region View related

    /// <summary>
    /// Fits the union of the entities' extents. The field width and height are both the box
    /// diagonal, which bounds the box from any direction. Example: extents (0,0,0)-(3,4,0) give a
    /// size of 5 and a centre of (1.5,2,0).
    /// </summary>
    public void ZoomExtents(AcadPreview.Enum.IsometricView vdir, List<Entity> entities)
    {
      if (null == View)
        return;
      Extents3d extents = new Extents3d();
      foreach(Entity ent in entities)
      {
        extents.AddExtents(ent.GeometricExtents);
      }
      double sizeLength = (extents.MaxPoint-extents.MinPoint).Length;
      Point3d centerPoint = extents.MinPoint + 
          (( extents.MaxPoint - extents.MinPoint)*0.5);

      Vector3d viewDirection;
      Vector3d viewUp = Vector3d.ZAxis;

      switch(vdir)
      {
      case AcadPreview.Enum.IsometricView.SW:
        viewDirection = new Vector3d(-1.0, -1.0, 1.0);
        break;
      case AcadPreview.Enum.IsometricView.SE:
        viewDirection = new Vector3d(1.0, -1.0, 1.0);
        break;
      case AcadPreview.Enum.IsometricView.NE:
        viewDirection = new Vector3d(1.0, 1.0, 1.0);
        break;
      case AcadPreview.Enum.IsometricView.NW:
        viewDirection = new Vector3d(-1.0, 1.0, 1.0);
        break;
      // Unknown values fall through to Top. Top looks along Z, so Y is used as the up vector
      // instead of Z.
      default:
      case AcadPreview.Enum.IsometricView.Top:
        viewDirection = new Vector3d(0.0, 0.0, 1.0);
        viewUp = Vector3d.YAxis;
        break;
      }

      // The eye sits one unit from the centre along the chosen direction. The visible size comes
      // from the field width and height.
      Point3d eyePoint = centerPoint + viewDirection.GetNormal();
      View.SetView(eyePoint,//direction
          centerPoint,//target
          viewUp, //up vector
          sizeLength, //fieldwidth factor
          sizeLength //fieldheight factor
          );
      // Invalidate rendering
      this.Invalidate();
    }
    #endregion
  }
}
