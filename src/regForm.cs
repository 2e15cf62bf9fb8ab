/*
 * Turns the first six bytes of mainForm.IDbuf into a decimal device code, shown read-only, and
 * takes a registration code typed below it. Ввод parses the code and asks mainForm.CheckReg. On
 * success it writes the code to the current user's registry, sets mainForm's reginfo and isregged
 * so the program counts as registered at once, and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SLS
{
	/// <summary>
	/// Shows the device code that registration codes are issued for and takes a registration
	/// code. Only a code that mainForm.CheckReg accepts is stored.
	/// </summary>
	public class regForm : System.Windows.Forms.Form
	{
		private mainForm mainform;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		public regForm(mainForm sender)
		{
			mainform=sender;
			InitializeComponent();
			// The same 48-bit value that CheckReg packs from IDbuf, IDbuf[0] most significant.
			UInt64 devcode=0;
			// Example: bytes 1, 2, 3, 4, 5, 6 give 0x010203040506, which is 1108152157446.
			for (int i = 0; i < 6; i++) devcode = devcode*256 + mainform.IDbuf[i];
			textBox1.Text=devcode.ToString();
		}

		/// <summary>
		/// Stores a code that passes under the key and value that mainForm's constructor reads.
		/// Any other text is refused and the window stays open.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			UInt64 code;
			// Text with letters, a negative number or a value beyond UInt64 fails the parse, and
			// CheckReg is then not called. Trim lets surrounding spaces through.
			if (!UInt64.TryParse(textBox2.Text.Trim(), out code) || !mainform.CheckReg(code))
			{
				MessageBox.Show("Неверный регистрационный код.");
				return;
			}
			RegistryKey RKey = Registry.CurrentUser.CreateSubKey("Software\\SolmeRio");
			RKey.SetValue("Info", code.ToString());
			RKey.Close();
			mainform.reginfo=code;
			mainform.isregged=true;
			MessageBox.Show("Программа зарегистрирована. Срок действия до "+mainform.EndDate+".");
			Close();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(234, 20);
			this.label1.Text = "Код устройства";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(3, 25);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(234, 21);
			this.textBox1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(234, 20);
			this.label2.Text = "Регистрационный код";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(3, 75);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(234, 21);
			this.textBox2.TabIndex = 0;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Ввод";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Отмена";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// regForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 120);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Menu = this.mainMenu1;
			this.Name = "regForm";
			this.Text = "Регистрация";
			this.ResumeLayout(false);

		}
	}
}
