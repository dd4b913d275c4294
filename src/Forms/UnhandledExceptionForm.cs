/*
 * Dialog that displays exception text. A caller fills the public Msg text box, which is read-only,
 * multi-line, unwrapped and has both scroll bars. The form stays on top, has no control box and no
 * taskbar entry, and its OK button carries DialogResult.OK, which closes the form when it is shown
 * as a dialog.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MEPIFCDictEdit.Data;
using MEPIFCDictEdit.Util;
using RTV = Autodesk.AutoCAD.Runtime;
using ACDB = Autodesk.AutoCAD.DatabaseServices;
using ARGS = Autodesk.AutoCAD.ApplicationServices;
using BDB = Autodesk.Aec.Building.DatabaseServices;

namespace MEPIFCDictEdit.Forms
{
	public class UnhandledExceptionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button OkButton;
		/// <summary>
		/// Public so the caller can set the exception text directly before showing the form.
		/// </summary>
		public System.Windows.Forms.TextBox Msg;

		#region Construction/Deconstruction

		public UnhandledExceptionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion // Construction/Deconstruction

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Msg = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Msg
			// 
			this.Msg.AcceptsReturn = true;
			this.Msg.AcceptsTab = true;
			this.Msg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.Msg.BackColor = System.Drawing.Color.White;
			this.Msg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Msg.ForeColor = System.Drawing.Color.Black;
			this.Msg.Location = new System.Drawing.Point(6, 6);
			this.Msg.Margin = new System.Windows.Forms.Padding(0);
			this.Msg.Multiline = true;
			this.Msg.Name = "Msg";
			this.Msg.ReadOnly = true;
			this.Msg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Msg.Size = new System.Drawing.Size(611, 405);
			this.Msg.TabIndex = 0;
			this.Msg.WordWrap = false;
			// 
			// OkButton
			// 
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(537, 422);
			this.OkButton.Margin = new System.Windows.Forms.Padding(0);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(80, 24);
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "Ok";
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// UnhandledExceptionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 454);
			this.ControlBox = false;
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.Msg);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "UnhandledExceptionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unhandled exception";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
