/*
 * Holds the search input: the words in findtext and ten public checkboxes that choose the fields
 * to search. Because the window is hidden rather than closed, the words and ticks stay between
 * searches. Найти builds a findrezform from this window and lets it run. This window is hidden
 * only when the results come back as DialogResult.Yes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SLS
{
	/// <summary>
	/// Search window: the words to find and the fields to look in. mainForm keeps one instance
	/// and shows it again, so closing only hides it. findrezform runs the search and shows what
	/// it found.
	/// </summary>
	public class extfind : System.Windows.Forms.Form
	{
		public mainForm mainform;
		public System.Windows.Forms.TextBox findtext;
		/// <summary>
		/// Medicines use checkBox1 to checkBox3 and diseases use checkBox4. In the group block the
		/// names column is 5, 8 and 10 and the descriptions column is 6, 7 and 9, so the numbers do
		/// not run down one column.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBox1;
		public System.Windows.Forms.CheckBox checkBox2;
		public System.Windows.Forms.CheckBox checkBox3;
		public System.Windows.Forms.CheckBox checkBox4;
		public System.Windows.Forms.CheckBox checkBox5;
		public System.Windows.Forms.CheckBox checkBox6;
		public System.Windows.Forms.CheckBox checkBox7;
		public System.Windows.Forms.CheckBox checkBox8;
		public System.Windows.Forms.CheckBox checkBox9;
		public System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		public extfind(mainForm sender)
		{
			mainform=sender;
			InitializeComponent();
		}

		/// <summary>
		/// Runs the search. When the user jumped to a result, the window hides so that the main
		/// window shows what was found.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			findrezform rezForm = new findrezform(this);
			rezForm.showREZ();
			DialogResult result = rezForm.DialogResult;
			rezForm.Dispose();
			if (result == DialogResult.Yes) Hide();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Hide();
		}

		private void extfind_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without the cancel, the form would be closed and disposed, and the instance that
			// mainForm keeps could not be shown again.
			e.Cancel=true;
			Hide();
		}

		private void InitializeComponent()
		{
			this.findtext = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox9 = new System.Windows.Forms.CheckBox();
			this.checkBox10 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// findtext
			// 
			this.findtext.Location = new System.Drawing.Point(3, 3);
			this.findtext.Name = "findtext";
			this.findtext.Size = new System.Drawing.Size(234, 21);
			this.findtext.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(114, 16);
			this.label1.Text = "Лекарства";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(123, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(114, 16);
			this.label2.Text = "Заболевания";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(114, 16);
			this.label3.Text = "Группы: названия";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(123, 108);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(114, 16);
			this.label4.Text = "Группы: описания";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.Location = new System.Drawing.Point(3, 40);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(114, 20);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "названия";
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(3, 60);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(114, 20);
			this.checkBox2.TabIndex = 2;
			this.checkBox2.Text = "синонимы";
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(3, 80);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(114, 20);
			this.checkBox3.TabIndex = 3;
			this.checkBox3.Text = "описания";
			// 
			// checkBox4
			// 
			this.checkBox4.Location = new System.Drawing.Point(123, 40);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(114, 20);
			this.checkBox4.TabIndex = 4;
			this.checkBox4.Text = "названия";
			// 
			// checkBox5
			// 
			this.checkBox5.Location = new System.Drawing.Point(3, 126);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(114, 20);
			this.checkBox5.TabIndex = 5;
			this.checkBox5.Text = "глава";
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point(123, 126);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(114, 20);
			this.checkBox6.TabIndex = 6;
			this.checkBox6.Text = "глава";
			// 
			// checkBox8
			// 
			this.checkBox8.Location = new System.Drawing.Point(3, 146);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(114, 20);
			this.checkBox8.TabIndex = 7;
			this.checkBox8.Text = "раздел";
			// 
			// checkBox7
			// 
			this.checkBox7.Location = new System.Drawing.Point(123, 146);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(114, 20);
			this.checkBox7.TabIndex = 8;
			this.checkBox7.Text = "раздел";
			// 
			// checkBox10
			// 
			this.checkBox10.Location = new System.Drawing.Point(3, 166);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.Size = new System.Drawing.Size(114, 20);
			this.checkBox10.TabIndex = 9;
			this.checkBox10.Text = "пункт";
			// 
			// checkBox9
			// 
			this.checkBox9.Location = new System.Drawing.Point(123, 166);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Size = new System.Drawing.Size(114, 20);
			this.checkBox9.TabIndex = 10;
			this.checkBox9.Text = "пункт";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Найти";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Закрыть";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// extfind
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.findtext);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox5);
			this.Controls.Add(this.checkBox6);
			this.Controls.Add(this.checkBox8);
			this.Controls.Add(this.checkBox7);
			this.Controls.Add(this.checkBox10);
			this.Controls.Add(this.checkBox9);
			this.Menu = this.mainMenu1;
			this.Name = "extfind";
			this.Text = "Поиск";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.extfind_Closing);
			this.ResumeLayout(false);

		}
	}
}
