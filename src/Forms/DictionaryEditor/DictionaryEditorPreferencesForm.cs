/*
 * Preferences dialog that so far holds no controls or settings. The constructor only runs
 * InitializeComponent, which sets a 614×416 client area, the name and the title. Dispose releases
 * the designer components container when called with disposing true, then always hands off to the
 * base form.
 */
using System.Drawing;
using System.Windows.Forms;
using MEPIFCDictEdit.Util;
using RTV = Autodesk.AutoCAD.Runtime;
using ACDB = Autodesk.AutoCAD.DatabaseServices;
using ARGS = Autodesk.AutoCAD.ApplicationServices;
using BDB = Autodesk.Aec.Building.DatabaseServices;
using MEPIFCDictEdit.Data;
using MEPIFCCommon.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using IFCKernel;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace MEPIFCDictEdit.Forms.DictionaryEditor
{
	public class DictionaryEditorPreferencesForm : XtraForm
	{
		public DictionaryEditorPreferencesForm()
		{
			//
			// ctor
			//
			this.InitializeComponent();
		}
		#region Private Fields
		#endregion
		#region Dispose handling
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when finalizing.
			if( disposing ){
				// Guards against the container never having been created by the designer code.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Forms Designer generated code
		/// <summary>
		/// Designer container for components that need disposal; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DictionaryEditorPreferencesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(614, 416);
			this.Name = "DictionaryEditorPreferencesForm";
			this.Text = "DictionaryEditorPreferencesForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
