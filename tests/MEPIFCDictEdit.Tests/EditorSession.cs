using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AcadHost;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MEPIFCDictEdit.Forms.DictionaryEditor;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MEPIFCDictEdit.Tests
{
	/// <summary>
	/// All GUI tests share Application.OpenForms and the plugin's static state, so they must run
	/// one at a time.
	/// </summary>
	[CollectionDefinition("GUI", DisableParallelization = true)]
	public class GuiCollection { }

	/// <summary>
	/// Runs the IFCDictionaryEditor command as the start (AcadHost) does and, from inside its modal loop, runs a test's steps
	/// on the open editor, then closes it. The modal dialogs the steps cause are answered from a second timer with the answers
	/// the test queued (Expect); any other dialog is an error. Errors are rethrown on the test's thread.
	/// </summary>
	public class EditorSession
	{
		public static readonly Assembly Plugin = typeof(Main).Assembly;
		readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		readonly HashSet<Form> answered = new HashSet<Form>();
		readonly List<Exception> errors = new List<Exception>();
		bool closing, answering;

		public DictionaryEditorForm Form { get; private set; }

		/// <summary>Runs the command with the steps on a thread of its own, which must end within half a minute.</summary>
		public static void Run(Action<EditorSession> steps)
		{
			var s = new EditorSession();
			// The thread is a background thread so a command that never ends cannot keep the test
			// process alive after Join gives up. It is STA because Windows Forms needs it.
			var thread = new Thread(() => s.Try(() => s.RunCommand(steps))) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "The command did not end.");
			// Finalize what the windows left (GDI+ regions) while GDI+ runs: Mono's finalizer crashes on them after it has shut down.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			// Only the first error is rethrown; later ones are often caused by it.
			if (s.errors.Count > 0)
				ExceptionDispatchInfo.Capture(s.errors[0]).Throw();
			// An answer left in the queue means its dialog never showed.
			Assert.True(s.answers.Count == 0, "An expected dialog did not show.");
		}

		void RunCommand(Action<EditorSession> steps)
		{
			Program.Initialize(Plugin);
			using (var driver = new Timer { Interval = 20 })
			using (var answerer = new Timer { Interval = 20 })
			{
				driver.Tick += (o, e) =>
				{
					var form = Application.OpenForms.OfType<DictionaryEditorForm>().FirstOrDefault();
					// The steps wait until the form is shown and its part tree is filled. Once
					// Form is set, later ticks return at once, so the steps run only once.
					if (Form != null || form == null || !form.Visible || Field<TreeList>(form, "CurrentPartCatalogTree").Nodes.Count == 0)
						return;
					Form = form;
					Try(() => steps(this));
					// This is set before Close so that a message box shown while closing, such as
					// one about unsaved changes, is answered No rather than counted as unexpected.
					closing = true;
					if (!form.IsDisposed && form.Visible)
						form.Close();
				};
				answerer.Tick += (o, e) => AnswerDialogs();
				driver.Start();
				answerer.Start();
				Assert.True(Program.RunCommand(Plugin, Program.DefaultCommand));
			}
		}

		void Try(Action action)
		{
			try { action(); }
			catch (Exception ex) { errors.Add(ex); }
		}

		void AnswerDialogs()
		{
			// A tick that comes while an answer is still running returns at once.
			if (answering)
				return;
			answering = true;
			// The list is copied because answering closes forms and changes OpenForms. A dialog
			// that is still open on a later tick is in answered and is not answered twice.
			foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is DictionaryEditorForm) && !answered.Contains(f)).ToList())
			{
				answered.Add(dialog);
				if (answers.Count > 0 && !closing)
					Try(() => answers.Dequeue()(dialog));
				else if (closing && IsMessageBox(dialog))
					Button(dialog, "No").PerformClick();
				else
				{
					errors.Add(new Exception("Unexpected dialog: " + dialog.Text + " " + string.Join(" ", dialog.Controls.OfType<TextBox>().Select(t => t.Text))));
					// Cancel ends the dialog's modal loop so the command can go on.
					dialog.DialogResult = DialogResult.Cancel;
				}
			}
			answering = false;
		}

		/// <summary>Queues the answer to the next modal dialog.</summary>
		public void Expect(Action<Form> answer) => answers.Enqueue(answer);

		/// <summary>Queues clicking the button of the next message box, which must have the caption.</summary>
		public void Answer(string caption, string button) => Expect(f => { Assert.Equal(caption, f.Text); Button(f, button).PerformClick(); });

		/// <summary>Queues typing the path into the next file dialog and clicking its Open/Save button.</summary>
		public void ChooseFile(string path) => Expect(f =>
		{
			// The dialog form holds the file dialog in a field named owner. Its controls are
			// reached by their field names.
			object dialog = Field<object>(f, "owner");
			Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
			Field<Button>(dialog, "openSaveButton").PerformClick();
		});

		static bool IsMessageBox(Form f) => f.GetType().Name == "MessageBoxForm";

		/// <summary>
		/// Mnemonic ampersands are dropped, so "&amp;No" matches "No". Single throws if no button
		/// or more than one has the text.
		/// </summary>
		public static Button Button(Form f, string text) => f.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == text);

		public static T Field<T>(object o, string name)
		{
			// GetField does not return private fields declared in base classes, so each base type
			// is asked in turn.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>Lets the form handle its messages until the condition holds (or a few seconds have passed).</summary>
		public static void WaitFor(Func<bool> condition)
		{
			// After 5 seconds this returns without failing, so the caller must assert the
			// condition itself.
			for (DateTime end = DateTime.Now.AddSeconds(5); !condition() && DateTime.Now < end; Thread.Sleep(10))
				Application.DoEvents();
		}

		public T Get<T>(string name) => Field<T>(Form, name);
		public void Click(string item) => Get<BarItem>(item).PerformClick();
		public Autodesk.AutoCAD.GraphicsSystem.View Preview => Field<Autodesk.AutoCAD.GraphicsSystem.View>(Get<Control>("m_AcadPreviewCtrl"), "m_View");
		public Dictionary<int, Entity> Markers => Get<Dictionary<int, Entity>>("m_SelectedPartPortMarkers");
		public TreeList Tree => Get<TreeList>("CurrentPartCatalogTree");
		public GridView Catalog => Get<GridView>("SelectedPartCatalogDataGridMainView");
		public GridView Editor => Get<GridView>("SelectedPartEditorGridMainView");

		/// <summary>Opens every catalog of the part tree and focuses the part with the name.</summary>
		public TreeListNode Part(string name)
		{
			TreeListNode part = null;
			foreach (TreeListNode catalog in Tree.Nodes.SelectMany(d => d.Nodes))
			{
				catalog.Expanded = true;
				// Only the first match is kept, but every catalog is still opened. If no part has
				// the name, focus is set to null and null is returned.
				part = part ?? catalog.Nodes.FirstOrDefault(n => (string)n.GetValue(0) == name);
			}
			Tree.FocusedNode = part;
			return part;
		}

		/// <summary>Whether the node is drawn bold once the tree has been repainted.</summary>
		public bool IsBold(TreeListNode node)
		{
			// Font.Bold is read after a repaint has run, because the bold state is set while the
			// tree is drawn.
			Tree.Invalidate();
			Application.DoEvents();
			return node.Font.Bold;
		}

		/// <summary>Picks the template in the property set drop-down.</summary>
		public void Template(string name)
		{
			var dropDown = Get<ComboBoxEdit>("IFCPropertySetTemplatesDropDown");
			dropDown.SelectedIndex = dropDown.Properties.Items.IndexOf(name);
		}

		/// <summary>The handle of the row with the name (data handles run 0..n-1 in the order shown), or -1.</summary>
		public static int Row(GridView view, string name)
		{
			// The loop stops at the first handle with no row.
			for (int h = 0; view.GetRow(h) != null; h++)
				if (Equals(view.GetRowCellValue(h, view.Columns["Name"]), name))
					return h;
			return -1;
		}

		public static object Cell(GridView view, string row, string column) => view.GetRowCellValue(Row(view, row), view.Columns[column]);
		public static string Text(GridView view, string row, string column) => view.GetRowCellDisplayText(Row(view, row), view.Columns[column]);

		/// <summary>Edits a cell as a user does: focuses it, opens its editor, works it, closes it and leaves the row.</summary>
		public static void Edit(GridView view, string row, string column, Action<BaseEdit> work)
		{
			view.FocusedRowHandle = Row(view, row);
			view.FocusedColumn = view.Columns[column];
			view.ShowEditor();
			Assert.NotNull(view.ActiveEditor);
			work(view.ActiveEditor);
			view.CloseEditor();
			// This commits the row as leaving it would.
			view.UpdateCurrentRow();
		}

		public static void Pick(BaseEdit editor, string item)
		{
			var comboBox = (ComboBoxEdit)editor;
			comboBox.SelectedIndex = comboBox.Properties.Items.IndexOf(item);
		}

		/// <summary>Sends the control a mouse message as the window system does (x, y in its client area).</summary>
		public static void Mouse(Control control, int message, int wParam, int x, int y)
		{
			// lParam packs y into the high word and x into the low word. For x = 10 and y = 20 it
			// is 0x0014000A.
			object[] args = { Message.Create(control.Handle, message, (IntPtr)wParam, (IntPtr)(y << 16 | x)) };
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}

		/// <summary>Presses a mouse button (its button-down message and key flag) in the middle of the control (as the preview's
		/// trackball counts it), moves it by dx, dy and releases it.</summary>
		public static void Drag(Control control, int buttonDown, int button, int dx, int dy)
		{
			// The halves round up: a width of 101 gives x = 51.
			int x = (control.ClientSize.Width + 1) / 2, y = (control.ClientSize.Height + 1) / 2;
			Mouse(control, buttonDown, button, x, y);
			// 0x0200 is WM_MOUSEMOVE. The button-up message is the button-down message plus one,
			// for example 0x0201 → 0x0202.
			Mouse(control, 0x0200, button, x + dx, y + dy);
			Mouse(control, buttonDown + 1, 0, x + dx, y + dy);
		}

		public static Point3d Centre(Entity entity)
		{
			Extents3d extents = entity.GeometricExtents;
			// This is the midpoint of the bounding box, not of the geometry.
			return extents.MinPoint + (extents.MaxPoint - extents.MinPoint) * 0.5;
		}

		public static void Near(Point3d expected, Point3d actual) => Assert.True(expected.DistanceTo(actual) < 1e-6, expected + " expected, not " + actual);
		/// <summary>
		/// Vectors are compared as points offset from the origin.
		/// </summary>
		public static void Near(Vector3d expected, Vector3d actual) => Near(Point3d.Origin + expected, Point3d.Origin + actual);

		public static void Type(GridView view, string row, string column, object value) => Edit(view, row, column, e => e.EditValue = value);
	}
}
