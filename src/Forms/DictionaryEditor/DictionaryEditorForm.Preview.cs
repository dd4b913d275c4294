/*
 * Builds the 3D preview and evaluated values for the part selected in the dictionary editor.
 * ReloadCurrentPartDataRecord turns the catalog grid's definition and size rows into a DataQuery
 * and stores the returned part table in m_SelectedPartExpandedDataTable. UpdatePreviewMember
 * builds an entity from that table's first record, adds it to the preview with three axis arrows,
 * and then calls UpdatePreviewPorts to draw a marker on each port.
 * RecalculatePartEditorExpressions evaluates the editor grid's expressions against the same first
 * record. The reload must run first, because the preview and the recalculation both return early
 * when the table is null or has no records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.ApplicationServices;
using MEPIFCDictEdit.Data;
using MEPIFCCommon;
using MEPIFCCommon.Data;
using MEPIFCCommon.Eval;
using MEPIFCLocalizer;
using AcadPreview;
using AcadPreview.Enum;
using DevExpress.XtraGrid.Views.Grid;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
  public partial class DictionaryEditorForm : XtraForm
  {
    private void UpdatePreviewMember()
    {
      // Called before the null and empty checks, so it runs even when the method then returns
      // without building anything.
      ClearPreviewMember();

      if (null == m_SelectedPartExpandedDataTable)
      {
        return;
      }
      if (m_SelectedPartExpandedDataTable.DataRecords.Count == 0)
      {
        return;
      }

      try
      {
        // Only one item is passed to the entity, so only the first record is interesting.
        // The valid values have been checked earlier.
        DataRecord dataRecord = m_SelectedPartExpandedDataTable.DataRecords[0];
        // The transformed axis fields are reset on every rebuild, and nothing in this method sets
        // them again.
        m_TransformedUcsXAxis = null;
        m_TransformedUcsYAxis = null;
        m_TransformedUcsZAxis = null;
        // Picks the entity class from the domain and the part type code: listed HVAC codes give a
        // DuctFitting, listed pipe codes give a PipeFitting, and architectural parts always give a
        // MultiViewPart. Any other domain or code assigns nothing here.
        switch (m_SelectedPartTreeNodeData.Domain)
        {
          case Domain.DomainHvac:
            switch ((int)m_SelectedPartTreeNodeData.PartType)
            {
              case 300:
              case 301:
              case 302:
              case 303:
              case 304:
              case 305:
              case 306:
              case 307:
              case 312:
              case 313:
                m_SelectedPartPreviewMemberEntity = new Autodesk.Aec.Building.Hvac.DatabaseServices.DuctFitting();
                break;
              default:
                break;
            }
            break;
          case Domain.DomainPipe:
            switch ((int)m_SelectedPartTreeNodeData.PartType)
            {
              case 300:
              case 301:
              case 302:
              case 303:
              case 304:
              case 305:
              case 306:
              case 307:
              case 308:
              case 311:
              case 314:
                m_SelectedPartPreviewMemberEntity = new Autodesk.Aec.Building.Piping.DatabaseServices.PipeFitting();
                break;
              default:
                break;
            }
            break;
          case Domain.DomainArchitectural:
            m_SelectedPartPreviewMemberEntity = new Autodesk.Aec.Building.DatabaseServices.MultiViewPart();
            break;
          default:
            break;
        }

        if (m_SelectedPartPreviewMemberEntity != null)
        {
          // The entity takes the active drawing's standards and defaults before
          // CreatePartViaRecord fills it from the first record of the expanded table.
          m_SelectedPartPreviewMemberEntity.SetToStandard(Application.DocumentManager.MdiActiveDocument.Database);
          m_SelectedPartPreviewMemberEntity.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);

          Autodesk.Aec.Building.ApplicationServices.PartManager.CreatePartViaRecord(m_SelectedPartExpandedDataTable, dataRecord, m_SelectedPartPreviewMemberEntity);

          // The member is drawn light gray and half transparent, so the axis arrows and port
          // markers stay visible against it.
          m_SelectedPartPreviewMemberEntity.Color = Color.FromRgb(224, 224, 224);
          m_SelectedPartPreviewMemberEntity.Transparency = new Transparency(128);
          PreviewEntityAdd(m_SelectedPartPreviewMemberEntity);

          // extents for the UCS...
          double ext_fac = m_ucs_axis_size;
          // In imperial drawings the axis size is divided by 25.4, so a size of 100 becomes about
          // 3.94 drawing units.
          if (m_current_dwg_measurement == MeasurementValue.English)
          {
            ext_fac /= 25.4;
          }

          // This closed profile has unit length: a thin shaft 0.03 wide runs from x=0 to x=0.7,
          // widens to 0.1, and ends in a tip at x=1. Scaled by ext_fac and revolved about X, it
          // becomes an arrow of length ext_fac.
          Polyline pointsPoly = new Polyline(5);
          pointsPoly.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
          pointsPoly.ColorIndex = 3;
          pointsPoly.AddVertexAt(0, new Point2d(0.0, 0.0), 0, 0.0, 0.0);
          pointsPoly.AddVertexAt(1, new Point2d(0.0, -0.03), 0.0, 0.0, 0.0);
          pointsPoly.AddVertexAt(2, new Point2d(0.7, -0.03), 0.0, 0.0, 0.0);
          pointsPoly.AddVertexAt(3, new Point2d(0.7, -0.1), 0.0, 0.0, 0.0);
          pointsPoly.AddVertexAt(4, new Point2d(1.0, 0.0), 0.0, 0.0, 0.0);
          pointsPoly.Closed = true;
          pointsPoly.TransformBy(Matrix3d.Scaling(ext_fac, Point3d.Origin));
          DBObjectCollection polyColl = new DBObjectCollection();
          polyColl.Add(pointsPoly);
          // The polyline is turned into a region and then disposed, and only the first region
          // returned is used.
          DBObjectCollection regioncol = Autodesk.AutoCAD.DatabaseServices.Region.CreateFromCurves(polyColl);
          polyColl.Dispose();
          pointsPoly.Dispose();
          Region ucsProfileRegion = regioncol[0] as Region;
          regioncol.Dispose();

          Solid3d pointsXAxis = new Solid3d();
          pointsXAxis.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
          pointsXAxis.ColorIndex = 1;
          pointsXAxis.Revolve(ucsProfileRegion, Point3d.Origin, Vector3d.XAxis, Math.PI * 2.0);
          PreviewEntityAdd(pointsXAxis);
          // A 90 degree turn about Z moves the profile onto the Y axis, so revolving it about Y
          // gives the green Y arrow.
          ucsProfileRegion.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, Vector3d.ZAxis, Point3d.Origin));
          Solid3d pointsYAxis = new Solid3d();
          pointsYAxis.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
          pointsYAxis.ColorIndex = 3;
          pointsYAxis.Revolve(ucsProfileRegion, Point3d.Origin, Vector3d.YAxis, Math.PI * 2.0);
          PreviewEntityAdd(pointsYAxis);
          // A further 90 degree turn about X carries the profile from the Y axis onto the Z axis,
          // so the third revolve gives the blue Z arrow.
          ucsProfileRegion.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, Vector3d.XAxis, Point3d.Origin));
          Solid3d pointsZAxis = new Solid3d();
          pointsZAxis.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
          pointsZAxis.ColorIndex = 5;
          pointsZAxis.Revolve(ucsProfileRegion, Point3d.Origin, Vector3d.ZAxis, Math.PI * 2.0);
          PreviewEntityAdd(pointsZAxis);

          ucsProfileRegion.Dispose();

          // Passing -1 highlights no port, because only connectors with a NodeId above zero get
          // markers.
          UpdatePreviewPorts(-1);

          // Zooms the preview to the extents of all preview entities, seen from the south-west
          // isometric view.
          m_AcadPreviewCtrl.ZoomExtents(IsometricView.SW, m_PreviewEntities);
        }
      }
      catch (Exception ex)
      {
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    /// <summary>
    /// Rebuilds the port markers for the current preview entity. The marker whose NodeId equals
    /// highlighted is drawn red and all others cyan.
    /// </summary>
    private void UpdatePreviewPorts(int highlighted)
    {
      // Markers from the previous call are removed from the preview before the dictionary is
      // cleared.
      foreach (KeyValuePair<int, Entity> kvp in m_SelectedPartPortMarkers)
      {
        PreviewEntityRemove(kvp.Value);
      }
      m_SelectedPartPortMarkers.Clear();

      if (m_SelectedPartPreviewMemberEntity != null)
      {
        // The transaction is only used to read port profiles, and it is aborted at the end.
        using (Transaction tr = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
        {
          foreach (ConnectionComponentMember ccm in m_SelectedPartPreviewMemberEntity.ConnectionComponentMembers)
          {
            // Curve connectors and nodes with an id of zero or less get no marker.
            if (!ccm.IsCurveConnector && ccm.NodeId > 0)
            {
              if (ccm.ProfileId.IsValid)
              {
                ProfileDefinition portProfile = null;
                // A profile that cannot be opened, or that is not a ProfileDefinition, leaves
                // portProfile null, and that port is skipped.
                try { portProfile = tr.GetObject(ccm.ProfileId, OpenMode.ForRead) as ProfileDefinition; } catch { }
                if (portProfile != null)
                {
                  Vector3d ptNormal;
                  // The test matches the exact MultiViewPart type. Such parts take the connector's
                  // own direction, while fittings use the layout node direction at the connector
                  // point.
                  if (m_SelectedPartPreviewMemberEntity.GetType() == typeof(MultiViewPart))
                  {
                    // Get the normal (direction) value from the connector
                    Vector3d direction = ccm.Direction;
                    ptNormal = direction.GetNormal();
                  }
                  else
                  {
                    // Use the direction tangent to the PartModel at this connector
                    Vector3d directionTangent = m_SelectedPartPreviewMemberEntity.GetLayoutNodeDirectionAtPoint(ccm.Point);
                    ptNormal = directionTangent.GetNormal();
                  }

                  // Define a roll vector (as though at point 0,0,0)
                  Vector3d rotationVector = m_SelectedPartPreviewMemberEntity.GetLayoutNodeProfileDefinitionRotationDirection(ccm.NodeId);

                  // Define a crossing-vectors (as though at point 0,0,0)
                  Vector3d rotationVector2 = rotationVector.GetNormal();
                  Vector3d ptNormal2 = ptNormal.GetNormal();
                  // The frame uses the roll vector as X, the port normal as Z, and their cross
                  // product as Y.
                  Vector3d crossVector = ptNormal2.CrossProduct(rotationVector2).GetNormal();

                  // Align the coordinate system for this point, using the member's orientation
                  Matrix3d currentUCS = Matrix3d.AlignCoordinateSystem(
                    Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis,
                    ccm.Point,                                         // translated amount
                    rotationVector2,                                             // +X
                    crossVector,                                            // +Y
                    ptNormal2);

                  // Rectangular ports get a rectangular frame. The band width is min(width,
                  // height)/40: a 200 by 100 port gives 2.5, an outer box of 202.5 by 102.5 by
                  // 2.5, and an inner box of 197.5 by 97.5 by 5.
                  if (portProfile.ProfileShape == BuiltInShape.Rectangular)
                  {
                    // Simple rectangular port
                    double ext_fac = Math.Min(portProfile.NominalWidth, portProfile.NominalHeight) / 40.0;
                    // Rectangular Port
                    Solid3d targetMarkerOuter = new Solid3d();
                    targetMarkerOuter.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
                    targetMarkerOuter.CreateBox(portProfile.NominalWidth + ext_fac, portProfile.NominalHeight + ext_fac, ext_fac);
                    Solid3d targetMarkerInner = new Solid3d();
                    // The inner box is twice as deep as the outer one, so the subtraction cuts
                    // fully through it and leaves an open frame.
                    targetMarkerInner.CreateBox(portProfile.NominalWidth - ext_fac, portProfile.NominalHeight - ext_fac, ext_fac * 2.0);
                    targetMarkerOuter.BooleanOperation(BooleanOperationType.BoolSubtract, targetMarkerInner);
                    targetMarkerInner.Dispose();
                    targetMarkerOuter.TransformBy(currentUCS);
                    targetMarkerOuter.ColorIndex = (ccm.NodeId == highlighted) ? 1 : 4;
                    // Markers are keyed by NodeId, so a repeated node id replaces the earlier
                    // entry in the dictionary.
                    m_SelectedPartPortMarkers[ccm.NodeId] = targetMarkerOuter;
                    PreviewEntityAdd(targetMarkerOuter);
                  }
                  else
                  {
                    Solid3d targetMarkerCirc = new Solid3d();
                    targetMarkerCirc.SetDatabaseDefaults(Application.DocumentManager.MdiActiveDocument.Database);
                    targetMarkerCirc.ColorIndex = (ccm.NodeId == highlighted) ? 1 : 4;
                    // Other shapes get a ring with a major radius of half the nominal width and a
                    // tube radius of width/40, for example 50 and 2.5 for a width of 100.
                    targetMarkerCirc.CreateTorus(portProfile.NominalWidth / 2.0, portProfile.NominalWidth / 40.0);
                    targetMarkerCirc.TransformBy(currentUCS);
                    m_SelectedPartPortMarkers[ccm.NodeId] = targetMarkerCirc;
                    PreviewEntityAdd(targetMarkerCirc);
                  }

                  portProfile.Close();
                }
              }
            }
          }

          // Aborting the transaction means nothing read through it is committed to the drawing.
          tr.Abort();
        }
      }
    }

    /// <summary>
    /// Rebuilds the expanded part table from the catalog grid. extra may be an object[] of {name,
    /// value}, whose value is written into the matching grid row before the query is built.
    /// </summary>
    private void ReloadCurrentPartDataRecord(object extra)
    {
      // The old table is disposed up front, so if the grid has no CatalogPartTable, or the query
      // fails, the field stays null and the preview methods return early.
      if (null != m_SelectedPartExpandedDataTable)
      {
        m_SelectedPartExpandedDataTable.Dispose();
        m_SelectedPartExpandedDataTable = null;
      }

      CatalogPartTable partData = SelectedPartCatalogDataGrid.DataSource as CatalogPartTable;
      if (partData == null)
      {
        return;
      }

      try
      {
        // Get the current selection of the cat or canon part.
        DataQuery partSelection = new DataQuery();
        partSelection.Domain = m_SelectedPartTreeNodeData.Domain;
        // The part GUID goes into the query in hyphenated "D" form, in upper case.
        partSelection.PartGuid = m_SelectedPartTreeNodeData.PartID.ToString("D").ToUpper();
        partSelection.Type = m_SelectedPartTreeNodeData.PartType;
        partSelection.SubType = m_SelectedPartTreeNodeData.PartSubType;

        // Only rows in the definition or size data group feed the query.
        DataRow[] list = partData.Select(String.Format("{0} IN ('{1}','{2}')", CatalogPartTable.colGroup, (int)DataGroup.DataGroupDefinition, (int)DataGroup.DataGroupSize));
        string changedKey = string.Empty;
        object changedValue = false;

        if (extra != null)
        {
          // A malformed extra value, such as an array with fewer than two elements, falls back to
          // no change.
          if (extra is object[] vals)
          {
            try
            {
              changedKey = vals[0].ToString();
              changedValue = vals[1];
            }
            catch
            {
              changedKey = string.Empty;
              changedValue = false;
            }
          }
        }

        // Rows in the system context or in any of the three hide contexts are never sent as size
        // parameters.
        List<Context> excluded = new List<Context>();
        excluded.Add(Context.DataContextSystem);
        excluded.Add(Context.DataContextPartHideMember);
        excluded.Add(Context.DataContextPartHideAnnotation);
        excluded.Add(Context.DataContextPartHideIsolationDevice);
        foreach (DataRow row in list)
        {
          Context currentContext = (Context)row[CatalogPartTable.fldContext];
          if (!excluded.Contains(currentContext))
          {
            // The change is written into the grid's own DataRow, so it stays in the catalog table
            // after this call.
            if (row[CatalogPartTable.fldName].ToString().Equals(changedKey))
            {
              row[CatalogPartTable.fldValue] = changedValue;
            }
            // Each value is cast to the type its row declares. Rows of any other data type are not
            // added to the query.
            switch ((CatalogDataType)row[CatalogPartTable.fldDataType])
            {
              case CatalogDataType.CatalogDataBoolean:
                partSelection.AddSizeParameter((Context)row[CatalogPartTable.fldContext], (int)row[CatalogPartTable.fldIndex], (bool)row[CatalogPartTable.fldValue]);
                break;
              case CatalogDataType.CatalogDataShort:
                partSelection.AddSizeParameter((Context)row[CatalogPartTable.fldContext], (int)row[CatalogPartTable.fldIndex], (int)row[CatalogPartTable.fldValue]);
                break;
              case CatalogDataType.CatalogDataDouble:
                partSelection.AddSizeParameter((Context)row[CatalogPartTable.fldContext], (int)row[CatalogPartTable.fldIndex], (double)row[CatalogPartTable.fldValue]);
                break;
              case CatalogDataType.CatalogDataString:
                partSelection.AddSizeParameter((Context)row[CatalogPartTable.fldContext], (int)row[CatalogPartTable.fldIndex], (string)row[CatalogPartTable.fldValue]);
                break;
            }
          }
        }

        // Retrieve a real example of the part for the tab's preview
        m_SelectedPartExpandedDataTable = PartManager.GetPartTable(partSelection, (int)(PartRetrieveMode.RetrieveMemberProperties));

        // After a successful load, the status message from any earlier failure is hidden.
        MainProgressBarStatusMessage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      }
      catch (Exception ex)
      {
        // Only an exact BuildingException reporting no encoded member data shows the localized
        // status text. Every other error goes to the universal handler.
        if (ex.GetType() == typeof(BuildingException))
        {
          var bex = ex as BuildingException;
          if (bex.ErrorCode == PartErrors.eNoEncodedMemberData)
          {
            MainProgressBarStatusMessage.Caption = Localizer.Instance.GetLocalizedString("Status.NoMEPMember");
            MainProgressBarStatusMessage.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
          }
          else
            Main.UniversalExceptionHandler(this, ex, null);
        }
        else
          Main.UniversalExceptionHandler(this, ex, null);
      }
    }

    /// <summary>
    /// Evaluates every row of the editor grid.
    /// </summary>
    private void RecalculatePartEditorExpressions()
    {
      RecalculatePartEditorExpressions(-1);
    }

    /// <summary>
    /// A RowHandle of -1 evaluates all rows. Any other handle evaluates only that row, against the
    /// first record of the expanded part table.
    /// </summary>
    private void RecalculatePartEditorExpressions(int RowHandle)
    {
      try
      {
        if (null == m_SelectedPartExpandedDataTable)
        {
          return;
        }
        if (m_SelectedPartExpandedDataTable.DataRecords.Count == 0)
        {
          return;
        }

        DictionaryDataTable dictData = SelectedPartEditorGrid.DataSource as DictionaryDataTable;
        if (dictData == null)
        {
          return;
        }

        EvalContext evalContext = new EvalContext(m_SelectedPartExpandedDataTable.DataRecords[0]);

        System.Collections.IEnumerator rows = null;

        if (RowHandle != -1)
        {
          // If the handle does not resolve to a DataRowView, the exception is swallowed, rows
          // stays null, and all rows are evaluated instead.
          try
          {
            DataRowView curView = SelectedPartEditorGridMainView.GetRow(RowHandle) as DataRowView;
            List<DataRow> collection = new List<DataRow>
            {
              curView.Row
            };
            rows = collection.GetEnumerator();
          }
          catch
          {
          }
        }
        if (rows is null)
        {
          rows = dictData.Rows.GetEnumerator();
        }

        while (rows.MoveNext())
        {
          DataRow currentRow = rows.Current as DataRow;
          // BeginEdit and EndEdit group the resets and results of each row into a single edit.
          currentRow.BeginEdit();

          // String is the default when the value type cell is missing or cannot be cast.
          IFCKernel.IfcValue.ValueType definitionDataType = IFCKernel.IfcValue.ValueType.ValueDataString;
          try
          {
            definitionDataType = (IFCKernel.IfcValue.ValueType)currentRow[DictionaryDataTable.ColValueType];
          }
          catch { }

          // Result, status and error text are reset before evaluation, so an empty expression
          // leaves a Valid row with an empty result.
          currentRow[DictionaryDataTable.ColResult] = string.Empty;
          currentRow[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Valid;
          currentRow[DictionaryDataTable.ColErrorMsg] = string.Empty;

          PropertyType type = (PropertyType)currentRow[DictionaryDataTable.ColType];
          // First, handle the scalars and enums
          if ((type == PropertyType.Property) || (type == PropertyType.PropertyScalarEnum) || (type == PropertyType.Bool))
          {
            try
            {
              string expr = currentRow[DictionaryDataTable.ColValue].ToString();
              if (expr.Length > 0)
              {
                currentRow[DictionaryDataTable.ColResult] = Eval.Evaluate(evalContext, expr);
              }
            }
            catch (Exception ex)
            {
              // For string-typed properties a failed evaluation is not an error: the raw
              // expression text is kept as a literal result. Other types are marked Invalid with
              // the exception message.
              if (definitionDataType == IFCKernel.IfcValue.ValueType.ValueDataString)
              {
                currentRow[DictionaryDataTable.ColResult] = currentRow[DictionaryDataTable.ColValue] as string;
              }
              else
              {
                currentRow[DictionaryDataTable.ColStatus] = (int)(DictionaryDataStatus.Invalid);
                currentRow[DictionaryDataTable.ColErrorMsg] = ex.Message;
              }
            }
          }
          // Next, the vectors
          if (type == PropertyType.Translation)
          {
            try
            {
              string[] exprs = (string[])currentRow[DictionaryDataTable.ColValue];
              double x = System.Convert.ToDouble(Eval.Evaluate(evalContext, exprs[0]));
              double y = System.Convert.ToDouble(Eval.Evaluate(evalContext, exprs[1]));
              double z = System.Convert.ToDouble(Eval.Evaluate(evalContext, exprs[2]));
              currentRow[DictionaryDataTable.ColResult] = new Vector3d(x, y, z);
            }
            catch (Exception ex)
            {
              currentRow[DictionaryDataTable.ColStatus] = (int)DictionaryDataStatus.Invalid;
              currentRow[DictionaryDataTable.ColErrorMsg] = ex.Message;
            }
          }
          currentRow.EndEdit();
        }
      }
      catch (Exception ex)
      {
        // An exception outside the per-row handlers stops the loop, so any rows after it keep
        // their previous results.
        Main.UniversalExceptionHandler(this, ex, null);
      }
    }
  }
}
