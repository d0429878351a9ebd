/*
 * Builds a fixed-size dialog whose label shows the running assembly's name and version on two
 * lines. The OK button is both the accept and the cancel button, so Enter and Escape both close
 * the dialog with DialogResult.OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace VisualSorter
{
	/// <summary>
	/// Dialog that shows the program's name and version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Create an about box.
		/// </summary>
		public AboutForm()
		{
			// The label must exist before its text is set below.
			InitializeComponent();

			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			labelProduct.Text = name.Name + Environment.NewLine + "Version " + name.Version;
		}//constructor

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProduct
			// 
			this.labelProduct.Location = new System.Drawing.Point(12, 12);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(196, 40);
			this.labelProduct.TabIndex = 0;
			this.labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(72, 60);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(220, 95);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About VisualSorter";
			this.ResumeLayout(false);

		}
		#endregion

		#region Designer Variables
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Button buttonOK;
		#endregion
	}//class AboutForm
}
