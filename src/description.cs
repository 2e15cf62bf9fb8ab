using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;

namespace SLS
{
	/// <summary>
	/// Read-only window showing the names and the description of the medicine whose number is in
	/// the caller's p_key.
	/// </summary>
	public class description : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBox1;
		public SqlCeDataAdapter da_preparat;
		public DataSet ds_preparat;

		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(240, 294);
			this.textBox1.TabIndex = 1;
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// description
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.textBox1);
			this.MinimizeBox = false;
			this.Name = "description";
			this.Text = "Описание";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.description_Closing);
			this.ResumeLayout(false);

		}

		public description(mainForm sender)
		{
			Cursor.Current=Cursors.WaitCursor;
			InitializeComponent();
			da_preparat = new SqlCeDataAdapter("SELECT rustitle,lattitle,description FROM preparat where number=@key",sender.cn);
			da_preparat.SelectCommand.Parameters.AddWithValue("@key", sender.p_key);
			ds_preparat = new DataSet();
			da_preparat.Fill(ds_preparat, "preparat");
			// The blank last line of a list, where the grid adds a row, has no number and finds no
			// medicine; the window then stays empty.
			if(ds_preparat.Tables[0].Rows.Count>0)
			{
				System.Data.DataRow row = ds_preparat.Tables[0].Rows[0];
				// The Latin name has a line of its own only when the medicine has one.
				textBox1.Text=row["RusTitle"].ToString()+"\r\n";
				if(row["LatTitle"].ToString()!="") textBox1.Text+=row["LatTitle"].ToString()+"\r\n";
				textBox1.Text+="\r\n"+row["Description"].ToString();
			}

			Cursor.Current=Cursors.Default;
		}

		/// <summary>
		/// Releases the adapter and DataSet when the window closes.
		/// </summary>
		private void description_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ds_preparat.Dispose();
			da_preparat.Dispose();
		}

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Discards every typed character, so the text cannot be edited but can still be
			// scrolled.
			e.Handled=true;
		}
	}
}
