/*
 * Small topmost window that shows the main window's caption and, depending on mainForm.isregged,
 * either the registration's end date or a demo notice.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SLS
{
	/// <summary>
	/// Read-only window with the program's name and its registration state.
	/// </summary>
	public class about : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(234, 60);
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(3, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(234, 60);
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// about
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 160);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.MinimizeBox = false;
			this.Name = "about";
			this.Text = "О программе";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

		public about(mainForm sender)
		{
			InitializeComponent();
			// The caption is copied once, so a later caption change on mainForm does not reach a
			// window that is already open.
			label1.Text=sender.Text;
			if (sender.isregged)
				label2.Text="Зарегистрированная версия. Срок действия до "+sender.EndDate+".";
			else
				label2.Text="Демонстрационная версия.";
		}
	}
}
