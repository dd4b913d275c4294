/*
 * Each Job test drives the real editor form through EditorSession.Run, whose lambda runs on the
 * open form inside the command's modal loop, and reaches controls by their field names through Get
 * and the statically imported helpers (Part, Template, Edit, Type, Cell, Row, Text). A dialog that
 * a step will open has to be queued with Answer, Expect or ChooseFile before the click that opens
 * it, because the answer comes from a timer while that click's modal loop waits. Any dialog left
 * unanswered, or any answer left unused, fails the test after the form closes. The "GUI"
 * collection keeps these tests from running in parallel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcadHost;
using AcadPreview;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MEPIFCCommon.Data;
using MEPIFCDictEdit.Forms;
using MEPIFCIntegration;
using Xunit;
using static MEPIFCDictEdit.Tests.EditorSession;
using View = Autodesk.AutoCAD.GraphicsSystem.View;

namespace MEPIFCDictEdit.Tests
{
	/// <summary>One test a job of PROJECT.md, through the command's form as a user works it.</summary>
	[Collection("GUI")]
	public class JobTests
	{
		/// <summary>
		/// Names of parts in the sample catalogs and of the property set templates the tests pick
		/// for them.
		/// </summary>
		const string Elbow = "Round Elbow 90", ElbowPSet = "Pset_DuctFittingTypeElbow", Box = "Junction Box", BoxPSet = "Pset_JunctionBoxTypeCommon";

		[Fact]
		public void Job01_InitializeRegistersTheComponent()
		{
			// Clearing the flags first means the equality proves Initialize set exactly this
			// component and no other bit.
			Integrator.Instance.Components = 0;
			Program.Initialize(Plugin);
			Assert.Equal(ComponentId.ID_MEP_DictEdit, Integrator.Instance.Components);
		}

		[Fact]
		public void Job02_CommandOpensLocalizedEditorAndAsksBeforeClosingWithUnsavedChanges()
		{
			// Kept outside the lambda so that the check after Run, when the form is already
			// closed, can still reach the control.
			AcadPreviewCtrl preview = null;
			Run(s =>
			{
				preview = s.Get<AcadPreviewCtrl>("m_AcadPreviewCtrl");
				Assert.Equal("IFC Dictionary Editor - Unnamed", s.Form.Text);
				Assert.Equal("File", s.Get<BarItem>("mnuFile").Caption);
				Assert.Equal("Save the dictionary", s.Get<BarItem>("BtnSave").Hint);
				s.Part(Box);
				// Picking a template creates an entry, which is the unsaved change that makes
				// closing ask.
				s.Template(BoxPSet);
				bool closes = false;
				s.Form.FormClosing += (o, e) => closes = !e.Cancel;
				// Cancel keeps the form open, so the FormClosing handler sees e.Cancel set and
				// closes stays false.
				s.Answer("Unsaved changes", "Cancel");
				s.Click("mnuFileExit");
				Assert.False(closes);
				// No discards the change and lets the close go on, which the same handler records.
				s.Answer("Unsaved changes", "No");
				s.Form.Close(); // as the window's close button does
				Assert.True(closes);
			});
			Assert.True(preview.IsDisposed); // with the closed form
		}

		[Fact]
		public void Job03_CatalogTreeShowsDomainsCatalogsAndPartsAsNodesOpen() => Run(s =>
		{
			Assert.Equal(new[] { "Piping Part Catalogs", "HVAC Part Catalogs", "Electrical Part Catalogs" }, s.Tree.Nodes.Select(n => n.GetValue(0)));
			// Single also checks that the HVAC domain holds exactly one catalog, and the Empty
			// check that follows shows its parts are added only once it is expanded.
			TreeListNode catalog = s.Tree.Nodes[1].Nodes.Single();
			Assert.Equal("Sample Duct Fittings (Metric)", catalog.GetValue(0));
			Assert.Empty(catalog.Nodes);
			catalog.Expanded = true;
			Assert.Equal(new[] { Elbow, "Rectangular Tee" }, catalog.Nodes.Select(n => n.GetValue(0)));
		});

		[Fact]
		public void Job04_SelectedPartShowsItsDataImageTemplatesEntryAndPreview() => Run(s =>
		{
			s.Part(Elbow);
			Assert.Equal("HVAC » Duct Elbow » Round » Round Elbow 90", s.Get<LabelControl>("SelectedPartText").Text);
			// The display texts of the Group, Type and Context columns of the catalog row D1, in
			// that order.
			Assert.Equal(new[] { "Basic table", "Real", "Connection Diameter" }, new[] { "Group", "Type", "Context" }.Select(c => Text(s.Catalog, "D1", c)));
			Assert.Equal("Calculations", Text(s.Catalog, "Lp", "Group"));
			Assert.NotNull(s.Get<PictureEdit>("CatalogImage").Image);
			Assert.Equal(new object[] { ElbowPSet }, s.Get<ComboBoxEdit>("IFCPropertySetTemplatesDropDown").Properties.Items.Cast<object>());
			Assert.Equal(6, s.Preview.Entities.Count); // the part, its tripod's three arrows, its two port markers
			Assert.Contains(s.Get<Member>("m_SelectedPartPreviewMemberEntity"), s.Preview.Entities);
			// A part has no entry grid until a template is picked for it.
			Assert.Null(s.Get<GridControl>("SelectedPartEditorGrid").DataSource);
			s.Template(ElbowPSet);
			s.Part(Box);
			// Going to another part and back must show the stored entry again, with the template's
			// name as its PSet name.
			s.Part(Elbow);
			Assert.Equal(ElbowPSet, Cell(s.Editor, DictionaryDataTable.PropIFCPSetName, "Value"));
			// A part without MEP member data leaves the preview empty and says so in the status
			// bar.
			s.Part("Coupling - Threaded");
			var status = s.Get<BarStaticItem>("MainProgressBarStatusMessage");
			Assert.Equal(BarItemVisibility.Always, status.Visibility);
			Assert.Equal("The part has no MEP member data to preview.", status.Caption);
		});

		[Fact]
		public void Job05_NewSizeReloadsPartPreviewAndResults() => Run(s =>
		{
			s.Part(Elbow);
			s.Template(ElbowPSet);
			// Picking a size recalculates the catalog (R), the entry's results and the port marker
			// at once.
			Edit(s.Catalog, "D1", "Value", e => ((GridLookUpEdit)e).PickRow(1)); // Elbow D150
			Assert.Equal(225.0, Cell(s.Catalog, "R", "Value"));
			Assert.Equal(150.0, Cell(s.Editor, "NominalDiameter", "Result"));
			Near(new Point3d(225, 225, 0), Centre(s.Markers[2])); // at R; R + L1
			// With R at 225, the marker's y is R + L1, so picking 100 for L1 moves it from 225 to
			// 325 while the editor is still open.
			Edit(s.Catalog, "L1", "Value", e =>
			{
				((ComboBoxEdit)e).SelectedIndex = 2; // 100
				Near(new Point3d(225, 325, 0), Centre(s.Markers[2])); // as soon as it is picked
			});
		});

		[Fact]
		public void Job06_TemplateFillsTheEntryAndTheGdlImages() => Run(s =>
		{
			s.Part(Elbow);
			s.Template(ElbowPSet);
			Assert.Equal(ElbowPSet, Cell(s.Editor, DictionaryDataTable.PropIFCPSetName, "Value"));
			// With the first size, D1 is 100, so the template's expression D1 gives 100 without
			// any further edit.
			Assert.Equal(100.0, Cell(s.Editor, "NominalDiameter", "Result")); // recalculated at once
			// The template fills each property with an expression over the part's fields, or
			// leaves it empty, as for Reference.
			Assert.Equal(new object[] { "BEND", "D1", "R", "Ang", "" },
				new[] { "PredefinedType", "NominalDiameter", "BendRadius", "BendAngle", "Reference" }.Select(p => Cell(s.Editor, p, "Value")));
			Assert.Equal("Bend radius", Cell(s.Editor, "BendRadius", "Label"));
			Assert.Equal(2, s.Get<ComboBoxEdit>("GDLPreviewSelect").Properties.Items.Count);
			Assert.NotNull(s.Get<PictureEdit>("GDLPreviewImage").Image);
		});

		[Fact]
		public void Job07_PropertyRowsEditNameValueAndValueType() => Run(s =>
		{
			s.Part(Elbow);
			s.Template(ElbowPSet);
			GridView grid = s.Editor;
			Type(grid, "Reference", "Name", "My Ref");
			// A name containing a space is not taken: the row keeps the name Reference, while the
			// plain "Ref" of the next step is.
			Assert.NotEqual(-1, Row(grid, "Reference"));
			Type(grid, "Reference", "Name", "Ref");
			Type(grid, "Ref", "Value", "D1 * 2");
			// D1 is 100 with the first size, so D1 * 2 gives 200 in the Result column.
			Assert.Equal(200.0, Cell(grid, "Ref", "Result"));
			Type(grid, "Ref", "Value", "D1 * Nope");
			// An expression that fails is drawn in red, and its message names the unknown field.
			Assert.Equal(Color.Red, grid.GetRowCellAppearance(Row(grid, "Ref"), grid.Columns["Value"]).ForeColor);
			Assert.Contains("Nope", (string)Cell(grid, "Ref", "ErrorMsg"));
			Edit(grid, "Ref", "ValueType", e => Pick(e, "Integer"));
			Assert.Equal("Integer", Text(grid, "Ref", "ValueType"));
			Edit(grid, "PredefinedType", "Value", e => Pick(e, "Transition"));
			// The enum value is stored in capitals but shown in the drop-down's spelling.
			Assert.Equal("TRANSITION", Cell(grid, "PredefinedType", "Value"));
			Assert.Equal("Transition", Text(grid, "PredefinedType", "Value"));
		});

		[Fact]
		public void Job08_UserPropertiesAreAddedRemovedAndMoved() => Run(s =>
		{
			s.Part(Box);
			s.Template(BoxPSet);
			GridView grid = s.Editor;
			s.Click("BtnAddUserProperty");
			s.Click("BtnAddUserProperty");
			// Two clicks give NewProperty1 and NewProperty2; the first is focused so that Remove
			// drops it and keeps the second.
			grid.FocusedRowHandle = Row(grid, "NewProperty1");
			Assert.NotEqual(-1, Row(grid, "NewProperty2"));
			s.Click("BtnRemoveProperty");
			Assert.Equal(-1, Row(grid, "NewProperty1"));
			grid.FocusedRowHandle = Row(grid, "Height");
			// Up and Down act on the focused row, which keeps the focus, so Down after Up moves
			// Height back past Width.
			s.Click("BtnUp");
			Assert.True(Row(grid, "Height") < Row(grid, "Width"));
			s.Click("BtnDown");
			Assert.True(Row(grid, "Height") > Row(grid, "Width"));
		});

		[Fact]
		public void Job09_TranslationAndRotationsMoveTheTripod() => Run(s =>
		{
			s.Part(Elbow);
			s.Template(ElbowPSet);
			GridView grid = s.Editor;
			s.Click("BtnAddTranslation");
			// A new translation row starts as the zero vector.
			Assert.Equal("[ 0; 0; 0 ]", Text(grid, "Displacement", "Value"));
			Edit(grid, "Displacement", "Value", e =>
			{
				var vector = (PopupContainerEdit)e;
				vector.ShowPopup();
				TextEdit[] deltas = vector.Properties.PopupControl.Controls.OfType<TextEdit>().ToArray();
				// The popup's first and third text boxes are the X and Z components; Y stays 0.
				deltas[0].Text = "D1";
				deltas[2].Text = "10";
				vector.ClosePopup();
			});
			Assert.Equal("[ D1; 0; 10 ]", Text(grid, "Displacement", "Value"));
			// Results are computed with D1 = 100 and shown to four decimals.
			Assert.Equal("[ 100.0000; 0.0000; 10.0000 ]", Text(grid, "Displacement", "Result"));
			s.Click("BtnAddRotateAroundX");
			s.Click("BtnAddRotateAroundY");
			s.Click("BtnAddRotateAroundZ");
			// Each rotation button adds its own row, even for the two that are not edited.
			Assert.DoesNotContain(-1, new[] { Row(grid, "Rotation X"), Row(grid, "Rotation Y") });
			Type(grid, "Rotation Z", "Value", "90");
			Solid3d xAxis = s.Get<Solid3d>("m_TransformedUcsXAxis");
			Assert.Contains(xAxis, s.Preview.Entities);
			// Turning 90 about Z takes the arrow's centre from (50, 0, 0) to (0, 50, 0), and the
			// translation (100, 0, 10) then gives (100, 50, 10).
			Near(new Point3d(100, 50, 10), Centre(xAxis)); // the X arrow turned to Y, moved by the translation
			Type(grid, "Rotation Y", "Value", "Ang"); // an expression over the part's record: 90
			// Y by 90 takes (50, 0, 0) to (0, 0, -50), which the Z turn leaves in place, so the
			// translation gives (100, 0, -40).
			Near(new Point3d(100, 0, -40), Centre(s.Get<Solid3d>("m_TransformedUcsXAxis"))); // turned to -Z first
			s.Part(Box);
			s.Part(Elbow);
			Near(new Point3d(100, 0, -40), Centre(s.Get<Solid3d>("m_TransformedUcsXAxis"))); // drawn again with the part
			((System.Data.DataRowView)s.Editor.GetRow(Row(s.Editor, "Displacement"))).Row[DictionaryDataTable.ColValue] = DBNull.Value; // no vector
			// The value was cleared in the data row itself, bypassing the editor, so the popup
			// must start from zeros.
			Edit(s.Editor, "Displacement", "Value", e =>
			{
				var vector = (PopupContainerEdit)e;
				vector.ShowPopup();
				Assert.All(vector.Properties.PopupControl.Controls.OfType<TextEdit>(), delta => Assert.Equal("0", delta.Text)); // not the last vector's
				vector.ClosePopup();
			});
			Assert.Equal("[ 0; 0; 0 ]", Text(s.Editor, "Displacement", "Value"));
		});

		[Fact]
		public void Job10_PortsFromTheConnectorsHighlightTheirMarker() => Run(s =>
		{
			s.Part("Tee - Welded");
			s.Template("Pset_PipeFittingTypeTee");
			s.Click("BtnAddPorts");
			// Pipe ports get a Length row but no ConnectorWidth row, unlike the duct ports of the
			// next part.
			Assert.Equal(new[] { true, false }, new[] { "Port[1].Length", "Port[1].ConnectorWidth" }.Select(p => Row(s.Editor, p) >= 0)); // piping ports
			s.Part("Rectangular Tee");
			s.Template("Pset_DuctFittingTypeTee");
			s.Click("BtnAddPorts");
			GridView grid = s.Editor;
			foreach (string name in new[] { "Index", "Length", "ConnectorDiameter", "ConnectorWidth", "ConnectionType", "ConnectorOuterDiameter" })
				Assert.NotEqual(-1, Row(grid, "Port[3]." + name));
			Assert.Equal("3", Text(grid, "Port[3].Index", "Value"));
			grid.FocusedRowHandle = Row(grid, "Port[2].Length");
			// Focusing any row of port 2 gives its marker colour index 1 and leaves the other
			// markers at 4, in key order.
			Assert.Equal(new[] { 4, 1, 4 }, s.Markers.OrderBy(m => m.Key).Select(m => m.Value.ColorIndex));
		});

		[Fact]
		public void Job11_ClearingThePropertySetAsksAndDropsTheEntry() => Run(s =>
		{
			TreeListNode part = s.Part(Elbow);
			s.Template(ElbowPSet);
			// A part that has an entry is drawn bold in the tree.
			Assert.True(s.IsBold(part));
			s.Click("BtnAddRotateAroundZ");
			Type(s.Editor, "Rotation Z", "Value", "90");
			Assert.Contains(s.Get<Solid3d>("m_TransformedUcsXAxis"), s.Preview.Entities);
			// Queued before the click, because the click shows the confirmation as a modal box.
			s.Answer("Clear property set", "Yes");
			s.Click("BtnClearPropertySet");
			Assert.Null(s.Get<GridControl>("SelectedPartEditorGrid").DataSource);
			Assert.DoesNotContain(s.Get<Solid3d>("m_TransformedUcsXAxis"), s.Preview.Entities);
			Assert.False(s.IsBold(part));
		});

		[Fact]
		public void Job12_DictionaryFilesAreSavedNewedAndLoaded() => Run(s =>
		{
			// A unique temporary file, and the caption the form must show once it is saved there.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml"), caption = "IFC Dictionary Editor - " + Path.GetFileName(path);
			var save = s.Get<BarItem>("BtnSave");
			TreeListNode part = s.Part(Box);
			// Save stays disabled until something changes.
			Assert.False(save.Enabled);
			s.Template(BoxPSet);
			Assert.True(save.Enabled && s.IsBold(part));
			// ChooseFile types the path into the Save As dialog that the next click opens.
			s.ChooseFile(path);
			s.Click("BtnSaveAs");
			Assert.Equal(caption, s.Form.Text);
			Assert.False(save.Enabled);
			s.Click("BtnAddUserProperty");
			string told = null;
			// The exclusive handle makes the save fail, and the failure is shown in the error
			// form; the lock ends with the using block, so the second save works.
			using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None)) // the file is locked
			{
				s.Expect(f => { told = ((UnhandledExceptionForm)f).Msg.Text; Button(f, "Ok").PerformClick(); });
				s.Click("BtnSave");
			}
			Assert.Contains("** Exception:", told);
			// A failed save keeps the changes marked unsaved.
			Assert.True(save.Enabled);
			s.Click("BtnSave");
			Assert.Contains("NewProperty1", File.ReadAllText(path));
			s.Click("BtnAddUserProperty");
			// No discards NewProperty2, which was added after the last save, so the loaded file
			// lacks it.
			s.Answer("Unsaved changes", "No");
			s.Click("BtnNew");
			Assert.Equal("IFC Dictionary Editor - Unnamed", s.Form.Text);
			Assert.False(s.IsBold(part));
			Assert.Null(s.Get<GridControl>("SelectedPartEditorGrid").DataSource);
			s.ChooseFile(path);
			s.Click("BtnLoad");
			Assert.Equal(caption, s.Form.Text);
			Assert.True(s.IsBold(part));
			Assert.NotEqual(-1, Row(s.Editor, "NewProperty1"));
			Assert.Equal(-1, Row(s.Editor, "NewProperty2"));
			File.Delete(path);
		});

		[Fact]
		public void Job13_CtrlAltPRevealsTheDomainTypeTreeWithProxyEntries() => Run(s =>
		{
			var page = s.Get<XtraTabPage>("DomainTypeHierarchyPage");
			Assert.False(page.PageVisible);
			// Virtual-key codes: 0x50 is P, 0x11 Ctrl and 0x12 Alt; a lone P comes first, then the
			// three keys are pressed together and released in reverse order.
			KeyboardMessageFilter.Key(0x50, true); // a P on its own first, as in a property name
			KeyboardMessageFilter.Key(0x50, false);
			foreach (int key in new[] { 0x11, 0x12, 0x50 })
				KeyboardMessageFilter.Key(key, true);
			foreach (int key in new[] { 0x50, 0x12, 0x11 })
				KeyboardMessageFilter.Key(key, false);
			Assert.True(page.PageVisible);
			// Revealing the page also selects it.
			Assert.Same(page, s.Get<XtraTabControl>("ElementSourceTab").SelectedTabPage);
			TreeList types = s.Get<TreeList>("DomainTypeTree");
			types.FocusedNode = types.Nodes.Single(n => (string)n.GetValue(0) == "HVAC").Nodes.Single(n => (string)n.GetValue(0) == "Duct Elbow");
			// A domain-type node shows the domain and the type, with spaces around them, as the
			// selected text.
			Assert.Equal(" HVAC » Duct Elbow ", s.Get<LabelControl>("SelectedPartText").Text);
			s.Template("Pset_BuildingElementProxyCommon");
			Assert.NotEqual(-1, Row(s.Editor, "IsExternal"));
			// The proxy entry is kept in a table named from the domain and type numbers.
			var proxy = IFCDictionaryDataSet.GenerateProxyTableName((int)Domain.DomainHvac, (int)Autodesk.Aec.Building.DatabaseServices.Type.DuctElbow);
			Assert.True(s.Get<IFCDictionaryDataSet>("m_IFCDictionary").HasTable(proxy));
		});

		[Fact]
		public void Job14_PreviewToolbarAndMouseMoveTheCamera() => Run(s =>
		{
			s.Part(Elbow);
			View view = s.Preview;
			s.Click("BtnTopView");
			// Position minus Target is a unit vector here: straight up for the top view and along
			// the normalised (1, 1, 1) for the NE view.
			Near(new Vector3d(0, 0, 1), view.Position - view.Target);
			s.Click("BtnNEView");
			Near(new Vector3d(1, 1, 1).GetNormal(), view.Position - view.Target);
			var extents = new Extents3d();
			foreach (Entity entity in view.Entities)
				extents.AddExtents(entity.GeometricExtents);
			// The NE view aims at the centre of the box around all the preview's entities.
			Near(extents.MinPoint + (extents.MaxPoint - extents.MinPoint) * 0.5, view.Target);
			foreach (var style in new[] { ("BtnWireframe", VisualStyleType.Wireframe3D), ("BtnHidden", VisualStyleType.Hidden), ("BtnShaded", VisualStyleType.Gouraud) })
			{
				s.Click(style.Item1);
				Assert.Equal(style.Item2, view.VisualStyle.Type);
			}
			var preview = s.Get<AcadPreviewCtrl>("m_AcadPreviewCtrl");
			double width = view.FieldWidth;
			// 0x020A is the wheel message, and its wParam carries the delta 120 in its high word;
			// zooming in narrows the field width.
			Mouse(preview, 0x020A, 120 << 16, 50, 50); // wheel forward
			Assert.True(view.FieldWidth < width);
			Point3d target = view.Target, position = view.Position;
			Vector3d up = view.UpVector;
			// 0x0201 is the left button down with key flag 1; Drag releases it with the next
			// message, 0x0202.
			Drag(preview, 0x0201, 1, 20, 0); // left button, across: turns about the up vector
			Near(target, view.Target);
			Near(up, view.UpVector);
			Assert.True(position.DistanceTo(view.Position) > 0.01);
			// An orbit moves the eye but keeps its distance to the target, here to six decimals.
			Assert.Equal(target.DistanceTo(position), target.DistanceTo(view.Position), 6);
			// A drag right and down turns the view about the axis perpendicular to it on the screen, eye X + eye Y.
			Func<Vector3d> axis = () =>
			{
				Vector3d z = (view.Position - view.Target).GetNormal(), x = view.UpVector.CrossProduct(z).GetNormal();
				// x is the eye's X axis, and z × x its Y axis; their sum is the screen diagonal,
				// which a right-and-down drag must leave unchanged.
				return x + z.CrossProduct(x);
			};
			Vector3d before = axis();
			Drag(preview, 0x0201, 1, 20, 20);
			Near(before, axis());
			// Unlike the level drag, this one tilts the up vector.
			Assert.True((up - view.UpVector).Length > 0.01);
			Drag(preview, 0x0207, 0x10, 20, 10); // middle button
			// A middle-button drag pans, which moves the target.
			Assert.True(target.DistanceTo(view.Target) > 0.01);
		});

		[Fact]
		public void Job15_GdlImagesFollowTheNumberAndTheEnumValue() => Run(s =>
		{
			s.Part(Elbow);
			s.Template(ElbowPSet);
			var select = s.Get<ComboBoxEdit>("GDLPreviewSelect");
			var image = s.Get<PictureEdit>("GDLPreviewImage");
			// The two images differ in size, so the size tells which one is shown.
			Assert.Equal(new Size(48, 32), image.Image.Size); // the first image
			select.SelectedIndex = 1;
			Assert.Equal(new Size(32, 48), image.Image.Size);
			Edit(s.Editor, "PredefinedType", "Value", e => Pick(e, "Bend"));
			// Picking Bend sets the image choice back to the first image.
			Assert.Equal(0, select.SelectedIndex);
			Assert.Equal(new Size(48, 32), image.Image.Size);
		});

		[Fact]
		public void Job16_HelpOpensTheManualNextToThePlugin()
		{
			// The manual is looked for in the plugin assembly's folder.
			string manual = Path.Combine(Path.GetDirectoryName(Plugin.Location), "MEPIFCDictEdit.Help.html");
			Assert.Contains("<title>IFC Dictionary Editor - User manual</title>", File.ReadAllText(manual));
			// Process.Start reads the document it opens (here Mono then finds no way to show it, which the handler ignores).
			var read = new ManualResetEventSlim();
			// The watcher notices when the manual is read; it has to be active before the command
			// runs, so Run stays inside the using block.
			using (var watcher = new FileSystemWatcher(Path.GetDirectoryName(manual), Path.GetFileName(manual)) { NotifyFilter = NotifyFilters.LastAccess })
			{
				watcher.Changed += (o, e) => read.Set();
				watcher.EnableRaisingEvents = true;
				Run(s =>
				{
					s.Click("BtnHelp");
					// WaitFor keeps handling messages for up to five seconds until the read has
					// been seen.
					WaitFor(() => read.IsSet);
				});
			}
			Assert.True(read.IsSet);
		}

		[Fact]
		public void Job17_UnhandledErrorShowsItsStackTrace() => Run(s =>
		{
			string shown = null;
			// The error form is the modal dialog the exception brings up; its text is read before
			// Ok closes it.
			s.Expect(f => { shown = ((UnhandledExceptionForm)f).Msg.Text; Button(f, "Ok").PerformClick(); });
			PaintEventHandler fail = null;
			// The handler removes itself before throwing, so that later repaints, such as the one
			// after the dialog, do not fail again.
			fail = (o, e) => { s.Form.Paint -= fail; throw new InvalidOperationException("broken on purpose"); }; // an error while the dialog paints
			s.Form.Paint += fail;
			// Invalidate only queues a paint, and WaitFor handles messages until it has happened.
			s.Form.Invalidate();
			WaitFor(() => shown != null);
			Assert.Contains("** Exception: broken on purpose", shown);
			Assert.Contains("** Stack:", shown);
			Assert.Contains("at System.Windows.Forms.Form.OnPaint", shown);
		});
	}
}
