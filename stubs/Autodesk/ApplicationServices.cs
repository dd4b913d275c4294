// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices: the application with its one active document, and
// modal dialogs run with a message filter that reports key messages to the user32 stand-in (stubs/Win32).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
  public static class Application
  {
    public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

    /// <summary>Shows the form modally; while it runs, key messages reach the keyboard hooks and GetAsyncKeyState.</summary>
    public static DialogResult ShowModalDialog(Form formToShow)
    {
      var filter = new KeyboardMessageFilter();
      System.Windows.Forms.Application.AddMessageFilter(filter);
      try { return formToShow.ShowDialog(); }
      finally { System.Windows.Forms.Application.RemoveMessageFilter(filter); }
    }
  }

  public class DocumentCollection
  {
    public Document MdiActiveDocument { get; set; } = new Document();
  }

  public class Document
  {
    public Document()
    {
      Database = new Database();
      Autodesk.Aec.ApplicationServices.DrawingSetupVariables.GetInstance(Database, true); // as the AutoCAD MEP drawing template has
    }
    public Database Database { get; }
    public DatabaseServices.TransactionManager TransactionManager => Database.TransactionManager;
    public GraphicsSystem.Manager GraphicsManager { get; } = new GraphicsSystem.Manager();
  }

  /// <summary>
  /// Hands WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN and WM_SYSKEYUP (wParam = virtual key) to the native user32 stand-in,
  /// which keeps the held keys for GetAsyncKeyState and, on a key down, calls the keyboard hooks of the calling thread.
  /// </summary>
  public class KeyboardMessageFilter : IMessageFilter
  {
    const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;

    [DllImport("libwin32standin.so")]
    static extern void StandIn_KeyEvent(int virtualKey, int down);

    public bool PreFilterMessage(ref Message m)
    {
      if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN || m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
        Key(m.WParam.ToInt32(), m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN);
      return false;
    }

    /// <summary>A key went down or up on the calling thread (the path the filter takes; tests may press keys with it).</summary>
    public static void Key(int virtualKey, bool down) { StandIn_KeyEvent(virtualKey, down ? 1 : 0); }
  }
}
