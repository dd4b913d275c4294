/*
 * Registers an AutoCAD extension that, when loaded, adds the dictionary editor component to the
 * integrator's flags, and provides a modal command that opens the dictionary editor form. While
 * the form is shown, Windows Forms thread exceptions and app-domain unhandled exceptions both go
 * to one handler. That handler formats the exception details and shows them in a dialog. When the
 * command ends, whether it finished or threw, the form is disposed and the hooks are removed.
 */
using System;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using MEPIFCDictEdit.Forms.DictionaryEditor;
using MEPIFCDictEdit.Forms;
using MEPIFCIntegration;

[assembly: CommandClass(typeof (MEPIFCDictEdit.Main))]

namespace MEPIFCDictEdit
{
	public class Main : IExtensionApplication
	{
		public void Initialize()
		{
			// OR-ing the flag keeps any flags that other components have already set.
			Integrator.Instance.Components |= ComponentId.ID_MEP_DictEdit;
		}

		public void Terminate()
		{
		}

		/// <summary>
		/// The first argument is the command group and the second is the command name the user
		/// types. Modal means the command cannot start while another command is active.
		/// </summary>
		[CommandMethod("BELRITRO_IFC", "IFCDictionaryEditor", CommandFlags.Modal)]
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.ControlAppDomain)]
		public void cmdIFCDictEditor() // this method can have any name
		{
			DictionaryEditorForm frmEditor = null;
			try
			{
				// The handlers are added on each run and removed in finally, so repeated runs do
				// not pile up duplicate subscriptions.
				System.Windows.Forms.Application.ThreadException += ThreadExceptionEventHandler;
				System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

				frmEditor = new DictionaryEditorForm();
				Application.ShowModalDialog(frmEditor);
			}
			catch (System.Exception e)
			{
				// Exceptions thrown while creating or showing the form are reported through the
				// same dialog.
				UniversalExceptionHandler(this, e, null);
			}
			finally
			{
				if (frmEditor != null)
					frmEditor.Dispose();

				System.AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
				System.Windows.Forms.Application.ThreadException -= ThreadExceptionEventHandler;
			}
		}

		public static void ThreadExceptionEventHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			UniversalExceptionHandler(sender, e.Exception, e);
		}

		public static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
		{
			// ExceptionObject is typed as object, so it is cast with as before being passed on.
			UniversalExceptionHandler(sender, e.ExceptionObject as System.Exception, e);
		}

		public static void UniversalExceptionHandler(object sender, System.Exception ex, System.EventArgs ExceptionEventArgs)
		{
			// Obtain Stack Trace as a string array for the UnhandledExceptionForm
			System.Collections.Specialized.StringCollection buffer = new System.Collections.Specialized.StringCollection();
			buffer.Add(string.Format("** Exception: {0}", ex.Message));
			buffer.Add(string.Format("** Source: {0}", ex.Source));
			buffer.Add(string.Format("** Stack:"));
			// Splits on any line-break style and drops empty pieces, so each stack frame becomes
			// one line. Three-space indents in each frame are then turned into tabs.
			string[] StackTrace = ex.StackTrace.Split(new string[] { "\r", "\n", "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string Str in StackTrace)
				buffer.Add("**" + Str.Replace("   ", "\t"));
			buffer.Add(string.Format("** Exception.Type.Name: {0}", ex.GetType().Name));
			buffer.Add(string.Format("** TargetSite.Name: {0}", ex.TargetSite.Name));
			buffer.Add(string.Format("** TargetSite.Module.Name: {0}", ex.TargetSite.Module.Name));
			buffer.Add(string.Format("** TargetSite.Module.FullyQualifiedName: {0}", ex.TargetSite.Module.FullyQualifiedName));
			buffer.Add(string.Format("** TargetSite.Module.Assembly.GlobalAssemblyCache: {0}", ex.TargetSite.Module.Assembly.GlobalAssemblyCache));
			buffer.Add(string.Format("** TargetSite.Module.Assembly.ImageRuntimeVersion: {0}", ex.TargetSite.Module.Assembly.ImageRuntimeVersion));
			buffer.Add(string.Format("** TargetSite.Module.Assembly.Version: {0}", ex.TargetSite.Module.Assembly.GetName().Version));
			buffer.Add(string.Format("** TargetSite.DeclaringType.Name: {0}", ex.TargetSite.DeclaringType.Name));
			buffer.Add(string.Format("** TargetSite.DeclaringType.Assembly.Name: {0}", ex.TargetSite.DeclaringType.Assembly.GetName().Name));

			// show unhandled exception form
			UnhandledExceptionForm f = new UnhandledExceptionForm();
			// Lines takes an array, so the collection is copied into an array sized to its count.
			string[] textBuffer = new string[buffer.Count];
			buffer.CopyTo(textBuffer, 0);
			f.Msg.Lines = textBuffer;
			// ShowDialog blocks until the user closes the dialog, and the dialog is disposed after
			// that.
			f.ShowDialog();
			f.Dispose();
		}
	}
}
