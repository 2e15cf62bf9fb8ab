/*
 * Shows the description of one group entry in a text window kept on top. The constructor picks the
 * table from idx, runs one parameterised query on the main window's connection, and copies the
 * first row's Description into the text box. Closing the window disposes the adapter and data set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;

namespace SLS
{
	public class glava_description : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox textBox1;
		private mainForm mainform;
		public SqlCeDataAdapter da_preparat;
		public DataSet ds_preparat;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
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
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged_2);
			// 
			// glava_description
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.textBox1);
			this.MinimizeBox = false;
			this.Name = "glava_description";
			this.Text = "Описание";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.description_Closing);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// idx 3 reads Razdel by Number, 0 reads Chapter by ChapterNumber and 1 reads Point by
		/// PointNumber; key is matched against that number column.
		/// </summary>
		public glava_description(mainForm sender, int idx, string key)
		{
			mainform=sender;
			// The wait cursor covers the layout and query and is reset once the text is in place.
			Cursor.Current=Cursors.WaitCursor;
			InitializeComponent();
			da_preparat = new SqlCeDataAdapter("select 1",sender.cn);
			if(idx==3) 
				da_preparat.SelectCommand.			//раздел
				CommandText="SELECT description FROM Razdel where Number=@key";
			else if(idx==0) 
				da_preparat.SelectCommand.		//глава 
				CommandText="SELECT description FROM Chapter where ChapterNumber=@key";
			else if(idx==1) 
				da_preparat.SelectCommand.		//пункт 
				CommandText="SELECT description FROM Point where PointNumber=@key";
			da_preparat.SelectCommand.Parameters.AddWithValue("@key", key);
			ds_preparat = new DataSet();
			da_preparat.Fill(ds_preparat, "preparat");
			// Only the first returned row's text is shown.
			System.Data.DataRow[] rows = ds_preparat.Tables[0].Select();
			textBox1.Text=rows[0]["Description"].ToString();

			Cursor.Current=Cursors.Default;
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void description_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ds_preparat.Dispose();
			da_preparat.Dispose();
		}

		private void panel1_Resize(object sender, System.EventArgs e)
		{
		
		}

		private void textBox1_TextChanged_1(object sender, System.EventArgs e)
		{
		
		}

		private void textBox1_TextChanged_2(object sender, System.EventArgs e)
		{
		
		}

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marking every key press handled keeps typed characters out of the box, so the
			// description can be scrolled and read but not typed over.
			e.Handled=true;
		}
	}
}
