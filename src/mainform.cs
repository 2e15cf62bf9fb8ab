/*
 * A medicine reference window over a SQL Server Compact database, with three tabs: medicines,
 * diseases with the medicines linked to the chosen one, and a three-level group tree with the
 * medicines under the selected node. The constructor takes two SQL queries as arguments, opens
 * sls.sdf beside the executable, fills one DataSet per adapter and binds each grid to that set's
 * first table. Selection handlers later clear and refill the disease-link and group datasets.
 * Quick search, locate_by_number and the double-click handlers move grid positions and set p_key
 * before opening a description form. The isregged flag, set from a registry value that CheckReg
 * tests, limits search, long-list descriptions and the grids on the second and third tabs.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace SLS
{
	/// <summary>
	/// Every adapter, dataset and the connection are public fields, so forms built with this
	/// instance (extfind, description, about, regForm, glava_description) can reach them.
	/// </summary>
	public class mainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		public System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.BindingSource bindingSource1;
		private slsDataSet slsDataSet;
		public System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.DataGrid dataGrid4;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.DataGrid dataGrid2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGrid dataGrid3;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem8;

		/// <summary>
		/// Opened once in the constructor and passed to every adapter below.
		/// </summary>
		public System.Data.SqlServerCe.SqlCeConnection cn=null;
		/// <summary>
		/// Each adapter/dataset pair fills a single table, reached as Tables[0] by grids and
		/// handlers; the painref and preparat_group pairs are cleared and refilled on selection
		/// changes, the others are filled once.
		/// </summary>
		public System.Data.SqlServerCe.SqlCeDataAdapter da_preparat=null;
		public System.Data.DataSet ds_preparat=null;
		public System.Data.SqlServerCe.SqlCeDataAdapter da_pain=null;
		public System.Data.DataSet ds_pain=null;
		public System.Data.SqlServerCe.SqlCeDataAdapter da_painref=null;
		public System.Data.DataSet ds_painref=null;
        public System.Data.SqlServerCe.SqlCeDataAdapter da_chapter = null;
        public System.Data.DataSet ds_chapter = null;
        public System.Data.SqlServerCe.SqlCeDataAdapter da_razdel = null;
        public System.Data.DataSet ds_razdel = null;
        public System.Data.SqlServerCe.SqlCeDataAdapter da_point = null;
        public System.Data.DataSet ds_point = null;
        public System.Data.SqlServerCe.SqlCeDataAdapter da_preparat_group = null;
        public System.Data.DataSet ds_preparat_group = null;
		/// <summary>
		/// Number (column 0) of the medicine row last chosen; it is set just before a description
		/// form is created with this form.
		/// </summary>
		public string p_key="";
		public extfind FindForm;

		/// <summary>
		/// True only after CheckReg accepted the stored code, which also sets EndDate.
		/// </summary>
		public bool isregged;
        public DeviceID devID;
        /// <summary>
        /// Six bytes folded from the device ID in the constructor; CheckReg reads them as one
        /// 48-bit number.
        /// </summary>
        public byte[] IDbuf;
        /// <summary>
        /// Raw code read from the registry; stays 0 when the key holds no values.
        /// </summary>
        public UInt64 reginfo=0;

		/// <summary>
		/// Disposes only the designer container; the connection and datasets are plain fields, not
		/// part of it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. textBox3 starts hidden while dataGrid3 is shown, and
		/// textBox4 and dataGrid4 both start visible; tabControl1_SelectedIndexChanged later
		/// decides which one of each pair fills its tab.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.dataGrid3 = new System.Windows.Forms.DataGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dataGrid2 = new System.Windows.Forms.DataGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.dataGrid4 = new System.Windows.Forms.DataGrid();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.slsDataSet = new slsDataSet();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItem2);
			this.mainMenu.MenuItems.Add(this.menuItem6);
			this.mainMenu.MenuItems.Add(this.menuItem1);
			this.mainMenu.MenuItems.Add(this.menuItem3);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Поиск";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click_1);
			// 
			// menuItem6
			// 
			this.menuItem6.MenuItems.Add(this.menuItem9);
			this.menuItem6.MenuItems.Add(this.menuItem8);
			this.menuItem6.Text = "Описание";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem6.Popup += new System.EventHandler(this.menuItem6_Popup);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "Описание лекарста";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "Описание группы";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.menuItem7);
			this.menuItem1.Text = "Выход";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "Да, выйти.";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.MenuItems.Add(this.menuItem4);
			this.menuItem3.MenuItems.Add(this.menuItem5);
			this.menuItem3.Text = "?";
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "О программе";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Регистрация";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 268);
			this.tabControl1.TabIndex = 4;
			this.tabControl1.GotFocus += new System.EventHandler(this.tabControl1_GotFocus);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.dataGrid1);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.comboBox1);
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(240, 245);
			this.tabPage1.Text = "Лекарства";
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dataGrid1.Location = new System.Drawing.Point(0, 45);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.Size = new System.Drawing.Size(240, 200);
			this.dataGrid1.TabIndex = 10;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 20);
			this.label1.Text = "Быстрый поиск по названию";
			// 
			// comboBox1
			// 
			this.comboBox1.Items.Add("русское");
			this.comboBox1.Items.Add("латинское");
			this.comboBox1.Location = new System.Drawing.Point(3, 20);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(86, 22);
			this.comboBox1.TabIndex = 4;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(94, 20);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(142, 21);
			this.textBox1.TabIndex = 5;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.textBox3);
			this.tabPage2.Controls.Add(this.dataGrid3);
			this.tabPage2.Controls.Add(this.splitter1);
			this.tabPage2.Controls.Add(this.panel2);
			this.tabPage2.Location = new System.Drawing.Point(0, 0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(240, 245);
			this.tabPage2.Text = "Заболевания";
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textBox3.Location = new System.Drawing.Point(84, 184);
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox3.Size = new System.Drawing.Size(127, 67);
			this.textBox3.TabIndex = 9;
			this.textBox3.Text = resources.GetString("textBox3.Text");
			this.textBox3.Visible = false;
			// 
			// dataGrid3
			// 
			this.dataGrid3.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid3.Location = new System.Drawing.Point(0, 178);
			this.dataGrid3.Name = "dataGrid3";
			this.dataGrid3.RowHeadersVisible = false;
			this.dataGrid3.Size = new System.Drawing.Size(240, 67);
			this.dataGrid3.TabIndex = 8;
			this.dataGrid3.DoubleClick += new System.EventHandler(this.dataGrid3_DoubleClick);
			this.dataGrid3.CurrentCellChanged += new System.EventHandler(this.dataGrid3_CurrentCellChanged);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 175);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(240, 3);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dataGrid2);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 175);
			// 
			// dataGrid2
			// 
			this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid2.Location = new System.Drawing.Point(0, 27);
			this.dataGrid2.Name = "dataGrid2";
			this.dataGrid2.RowHeadersVisible = false;
			this.dataGrid2.Size = new System.Drawing.Size(240, 148);
			this.dataGrid2.TabIndex = 7;
			this.dataGrid2.CurrentCellChanged += new System.EventHandler(this.dataGrid2_CurrentCellChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 27);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(99, 3);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(134, 21);
			this.textBox2.TabIndex = 4;
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Быстрый поиск";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.textBox4);
			this.tabPage3.Controls.Add(this.dataGrid4);
			this.tabPage3.Controls.Add(this.splitter2);
			this.tabPage3.Controls.Add(this.treeView1);
			this.tabPage3.Location = new System.Drawing.Point(0, 0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(232, 242);
			this.tabPage3.Text = "Группы";
			// 
			// textBox4
			// 
			this.textBox4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textBox4.Location = new System.Drawing.Point(57, 181);
			this.textBox4.Multiline = true;
			this.textBox4.Name = "textBox4";
			this.textBox4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox4.Size = new System.Drawing.Size(131, 67);
			this.textBox4.TabIndex = 7;
			this.textBox4.Text = resources.GetString("textBox4.Text");
			// 
			// dataGrid4
			// 
			this.dataGrid4.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGrid4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid4.Location = new System.Drawing.Point(0, 178);
			this.dataGrid4.Name = "dataGrid4";
			this.dataGrid4.RowHeadersVisible = false;
			this.dataGrid4.Size = new System.Drawing.Size(232, 64);
			this.dataGrid4.TabIndex = 5;
			this.dataGrid4.DoubleClick += new System.EventHandler(this.dataGrid4_DoubleClick);
			this.dataGrid4.CurrentCellChanged += new System.EventHandler(this.dataGrid4_CurrentCellChanged);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 175);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(232, 3);
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Top;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 2;
			this.treeView1.Size = new System.Drawing.Size(232, 175);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add((System.Drawing.Image)resources.GetObject("resource"));
			this.imageList1.Images.Add((System.Drawing.Image)resources.GetObject("resource1"));
			this.imageList1.Images.Add((System.Drawing.Image)resources.GetObject("resource2"));
			this.imageList1.Images.Add((System.Drawing.Image)resources.GetObject("resource3"));
			this.imageList1.Images.Add((System.Drawing.Image)resources.GetObject("resource4"));
			// 
			// bindingSource1
			// 
			this.bindingSource1.DataSource = this.slsDataSet;
			this.bindingSource1.Position = 0;
			// 
			// slsDataSet
			// 
			this.slsDataSet.DataSetName = "slsDataSet";
			this.slsDataSet.Prefix = "";
			this.slsDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// mainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tabControl1);
			this.Menu = this.mainMenu;
			this.Name = "mainForm";
			this.Text = "Справочник лекарственных средств";
			this.GotFocus += new System.EventHandler(this.mainForm_GotFocus);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Returns true and sets EndDate only when the code, combined with the device bytes, passes
		/// three bit-pattern checks, a nibble checksum and a date window; otherwise it returns
		/// false and leaves EndDate alone.
		/// </summary>
		public bool CheckReg(UInt64 code)
		{
			UInt64 in1=0;

			// IDbuf[0] is the most significant byte and IDbuf[5] the least, so for bytes
			// {0,0,0,0,1,2} the value is 1*256+2 = 258.
			in1 = Convert.ToUInt64(IDbuf[5])
				+Convert.ToUInt64(IDbuf[4])*256
				+Convert.ToUInt64(IDbuf[3])*65536
                + Convert.ToUInt64(IDbuf[2])* 16777216
                + Convert.ToUInt64(IDbuf[1])* 4294967296
                + Convert.ToUInt64(IDbuf[0])* 1099511627776;
			// XOR with the device value means a code is accepted only together with the device
			// bytes it was made for.
			in1 ^= code;
            // All three masked fields must equal fixed values before any further check is made.
            if ((in1 & 280375465082880) == 19791209299968 &&
				(in1 & 4278190080) == 1191182336 &&
				(in1 & 65280)==29184
				) 
			{
				// XOR of the low byte (bits 0-7), the byte at bits 16-23 and the nibble at bits
				// 32-35; the next line folds the high nibble of that result into the low one,
				// leaving a value 0..15.
				uint checksum = Convert.ToUInt32((in1 & 0xff) ^ ((in1 & 0xff0000) >> 16) ^ ((in1 & 0xf00000000) >> 32));
				checksum = ((checksum & 0xf0) >> 4) ^ (checksum & 0x0f);
				// The folded checksum must match the nibble at bits 36-39.
				if (checksum == ((in1 & 0xf000000000) >> 36))
				{
                    // The same three fields that fed the checksum are packed into a number of at
                    // most 20 bits: the low byte stays in bits 0-7, bits 16-23 move to 8-15, and
                    // bits 32-35 move to 16-19.
                    uint datecode = Convert.ToUInt32((in1 & 0xff) + ((in1 & 0xff0000) >> 8) + ((in1 & 0xf00000000) >> 16));
                    // The last two decimal digits are the month and the rest is the year; for
                    // example, 4513 gives year 45 and month 13.
                    uint year = datecode / 100;
                    uint month = datecode - (year * 100);
                    // Out-of-range months are clamped, so the month 13 in the example above
                    // becomes 12, and 0 becomes 1.
                    if (month > 12) month = 12;
                    if (month < 1) month = 1;
                    // The first day of the decoded month is parsed with an explicit day.month.year
                    // pattern, so the result does not depend on the device's regional settings.
                    string sdate = "01."+month+"."+year;
                    CultureInfo culture = new CultureInfo("ru-RU");
                    culture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
                    culture.DateTimeFormat.DateSeparator = ".";
                    DateTime dt1 = DateTime.Parse(sdate, culture);
                    // EndDate keeps the normalized form with two-digit day and month.
                    sdate = String.Format("{0:dd.MM.yyyy}", dt1);
                    DateTime dt2 = DateTime.Now;
                    // The code is valid only if its date is after now and less than two years
                    // ahead; dates in the past or too far ahead are rejected.
                    if (dt1 > dt2)
                    {
                        dt2 = dt2.AddYears(2);
                        if (dt1 < dt2)
                        {
                            EndDate = sdate;
                            return true;
                        }
                    }
				}
			}
			return false;
		}
        /// <summary>
        /// Empty until CheckReg succeeds.
        /// </summary>
        public string EndDate="";
        /// <summary>
        /// args[0] is the medicine query and args[1] the disease-to-medicine query; both must be
        /// present, and both are run as SQL text.
        /// </summary>
        public mainForm(string[] args)
        {
            string scon = args[0];
            string accon = args[1];
            // Double quotes become spaces, so quoted arguments reach the adapters without their
            // quote characters.
            scon = scon.Replace('"', ' ');
            accon = accon.Replace('"', ' ');
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            devID = new DeviceID();
            //convert to byteArray in 0..2^48
            IDbuf = new byte[6];
            Array.Clear(IDbuf, 0, 6);
            // Only even-index bytes are used, XOR-folded into six slots in turn; with a 16-byte
            // ID, indices 12 and 14 wrap back to slots 0 and 1.
            byte[] buf = devID.ToByteArray();
            for (int i = 0; i < buf.Length-1; i+=2)
            {
                IDbuf[((i/2) % 6)] ^= buf[i];
            }

            isregged = false;
            reginfo = 0;
            RegistryKey RKey;
            // CreateSubKey opens the key, or creates it empty on first run, so RKey is never null
            // here.
            RKey = Registry.CurrentUser.CreateSubKey("Software\\SolmeRio");
            //only 1 value in key
            if (RKey.ValueCount > 0)
            {
                // A stored "Info" value is converted to UInt64 and checked against this device's
                // bytes.
                reginfo = Convert.ToUInt64(RKey.GetValue("Info"));
                isregged = CheckReg(reginfo);
            }
            RKey.Close();




            // The database file is looked up in the directory of the running assembly.
            string connname = @"Datasource=" + Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase)+ @"\\sls.sdf;";
            cn = new SqlCeConnection(connname);
            cn.Open();
            
            da_preparat = new System.Data.SqlServerCe.SqlCeDataAdapter(scon, cn);
            new SqlCeCommandBuilder(da_preparat);
            ds_preparat = new DataSet();
            da_preparat.Fill(ds_preparat, "preparat");
            // The grid binds to the table itself; sorting and filtering act through its
            // DefaultView.
            dataGrid1.DataSource = ds_preparat.Tables[0];
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // MappingName has to match the table name given to Fill ("preparat"), or the grid
            // ignores the style.
            tableStyle.MappingName = "preparat";
            DataGridColumnStyle columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "title";
            columnStyle.Width = this.Width - 15;
            columnStyle.HeaderText = "Названия лекарств";
            columnStyle.NullText = "";
            tableStyle.GridColumnStyles.Add(columnStyle);
            this.dataGrid1.TableStyles.Add(tableStyle);
            // DefaultView.Find searches on the sort key, so the search handlers depend on this
            // sort matching the column they look up.
            ds_preparat.Tables[0].DefaultView.Sort = "title";
			// Setting the index fires comboBox1_SelectedIndexChanged, which reads the current
			// medicine row and applies the Russian-title sort and mapping.
			comboBox1.SelectedIndex = 0;
            Cursor.Current = Cursors.WaitCursor;
            dataGrid1.Select(dataGrid1.CurrentRowIndex);


            // The registered state also requires an end date to have been set.
            if (EndDate == "") isregged = false;

            //пайны
            da_pain = new System.Data.SqlServerCe.SqlCeDataAdapter(@"SELECT number,title FROM pain", cn);
            ds_pain = new DataSet();
            da_pain.Fill(ds_pain, "pain");
            dataGrid2.DataSource = ds_pain.Tables[0];
            tableStyle = new DataGridTableStyle();
            tableStyle.MappingName = "pain";
            columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "Title";
            columnStyle.Width = this.Width - 15;
            columnStyle.HeaderText = "Названия заболеваний";
            tableStyle.GridColumnStyles.Add(columnStyle);
            this.dataGrid2.TableStyles.Add(tableStyle);
            ds_pain.Tables[0].DefaultView.Sort = "Title";
            


            // The second query must declare @panenumber. The 0 assigned here is replaced with the
            // current disease number by the dataGrid2_CurrentCellChanged call below.
            da_painref = new System.Data.SqlServerCe.SqlCeDataAdapter(accon, cn);
            da_painref.SelectCommand.Parameters.Add("@panenumber", SqlDbType.BigInt).Value = 0;
            ds_painref = new DataSet();
            dataGrid2_CurrentCellChanged(null, EventArgs.Empty);
            // ds_painref has a table only because the call above already ran Fill on it.
            dataGrid3.DataSource = ds_painref.Tables[0];

            tableStyle = new DataGridTableStyle();
            // Matches the table name "preparat" that dataGrid2_CurrentCellChanged uses in Fill.
            tableStyle.MappingName = "preparat";
            columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "title";
            // Two columns share the width left after a 15-pixel margin.
            columnStyle.Width = (this.Width-15)/2;
            columnStyle.HeaderText = "Русское";
            tableStyle.GridColumnStyles.Add(columnStyle);
            columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "LatTitle";
            columnStyle.Width = (this.Width-15)/2;
            columnStyle.HeaderText = "Латинское";
            columnStyle.NullText = "";
            tableStyle.GridColumnStyles.Add(columnStyle);
            this.dataGrid3.TableStyles.Add(tableStyle);
            ds_painref.Tables[0].DefaultView.Sort = "Title";
            if (dataGrid3.CurrentRowIndex >= 0) dataGrid3.Select(dataGrid3.CurrentRowIndex);

            
            //tree----------------------------------
            //razdel
            da_razdel = new System.Data.SqlServerCe.SqlCeDataAdapter(@"SELECT number,title,case when description is null then 0 else 1 end as desc_ FROM razdel", cn);
            ds_razdel = new DataSet();
            da_razdel.Fill(ds_razdel, "razdel");
            //chapter
            da_chapter = new System.Data.SqlServerCe.SqlCeDataAdapter(@"SELECT chapternumber,razdelnumber,title,case when description is null then 0 else 1 end as desc_ FROM chapter", cn);
            ds_chapter = new DataSet();
            da_chapter.Fill(ds_chapter, "chapter");
            //point
            da_point = new System.Data.SqlServerCe.SqlCeDataAdapter(@"SELECT pointnumber,chapternumber,title,case when description is null then 0 else 1 end as desc_ FROM point", cn);
            ds_point = new DataSet();
            da_point.Fill(ds_point, "point");

            //preparat
            da_preparat_group = new System.Data.SqlServerCe.SqlCeDataAdapter(@"SELECT preparat.number,preparat.rustitle as title,preparat.lattitle FROM preparat where 1<>1", cn);
            ds_preparat_group = new DataSet();

            Cursor.Current = Cursors.WaitCursor;
            CreateNodesOfRazdel();
            // Selecting the first section, which needs at least one razdel row, followed by the
            // explicit AfterSelect call gives ds_preparat_group its table before dataGrid4 binds
            // to it below.
            treeView1.SelectedNode = treeView1.Nodes[0];
            this.treeView1_AfterSelect(null, null);

            Cursor.Current = Cursors.WaitCursor;
            dataGrid4.DataSource = ds_preparat_group.Tables[0];

            tableStyle = new DataGridTableStyle();
            tableStyle.MappingName = "preparat";
            columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "title";
            columnStyle.Width = (this.Width - 15) / 2;
            columnStyle.HeaderText = "Русское";
            tableStyle.GridColumnStyles.Add(columnStyle);
            columnStyle = new DataGridTextBoxColumn();
            columnStyle.MappingName = "LatTitle";
            columnStyle.Width = (this.Width - 15) / 2;
            columnStyle.HeaderText = "Латинское";
            columnStyle.NullText = "";
            tableStyle.GridColumnStyles.Add(columnStyle);
            this.dataGrid4.TableStyles.Add(tableStyle);
            ds_preparat_group.Tables[0].DefaultView.Sort = "title";

            if (dataGrid4.CurrentRowIndex >= 0) dataGrid4.Select(dataGrid4.CurrentRowIndex);
            

            // The app starts on the first tab, where the description menu has no submenu; the tab
            // handler adds the items back on the group tab.
            menuItem6.MenuItems.Clear();
            
            // Created once and reused by the search menu; menuItem7_Click disposes it on exit.
            FindForm = new extfind(this);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Builds the whole tree at once. ImageIndex marks the level (3 section, 0 chapter, 1
        /// point), Tag holds that level's number, and SelectedImageIndex 4 instead of 2 marks a
        /// node with a description; treeView1_AfterSelect and menuItem6_Popup read these codes
        /// back.
        /// </summary>
        public void CreateNodesOfRazdel()
        {
            DataView myDataView = new DataView(ds_razdel.Tables[0]);
            myDataView.Sort = "Title";
            TreeNode myNode;
            foreach (DataRowView dr in myDataView)
            {
                myNode = treeView1.Nodes.Add(dr["Title"].ToString());
                myNode.Tag = int.Parse(dr["Number"].ToString());
                myNode.ImageIndex = 3;
                myNode.SelectedImageIndex = 2;
                if (int.Parse(dr["desc_"].ToString()) == 1) myNode.SelectedImageIndex = 4;
                CreateNodesOfChapter(int.Parse(dr["Number"].ToString()), myNode);
            }
        }
        public void CreateNodesOfChapter(int iParent, TreeNode pNode)
        {
            //Build a view containing child rows
            DataView myDataView = new DataView(ds_chapter.Tables[0]);
            // iParent is an int, so the filter compares against a plain number.
            myDataView.RowFilter = "[razdelnumber] = " + iParent;
            myDataView.Sort = "Title";
            foreach (DataRowView dr in myDataView)
            {
                TreeNode myNode = pNode.Nodes.Add(dr["Title"].ToString());
                myNode.Tag = int.Parse(dr["ChapterNumber"].ToString());
                myNode.ImageIndex = 0;
                myNode.SelectedImageIndex = 2;
                if (int.Parse(dr["desc_"].ToString()) == 1) myNode.SelectedImageIndex = 4;
                CreateNodesOfPoint(int.Parse(dr["ChapterNumber"].ToString()), myNode);
            }
        }
        public void CreateNodesOfPoint(int iParent, TreeNode pNode)
        {
            //Build a view containing child rows
            DataView myDataView = new DataView(ds_point.Tables[0]);
            // Points are matched to their chapter by number only, not by section.
            myDataView.RowFilter = "[chapternumber] = " + iParent;
            myDataView.Sort = "Title";
            foreach (DataRowView dr in myDataView)
            {
                TreeNode myNode = pNode.Nodes.Add(dr["Title"].ToString());
                myNode.Tag = int.Parse(dr["PointNumber"].ToString());
                myNode.ImageIndex = 1;
                myNode.SelectedImageIndex = 2;
                if (int.Parse(dr["desc_"].ToString()) == 1) myNode.SelectedImageIndex = 4;
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Handler of the exit parent menu; leaving the app happens in its submenu item's handler,
		/// menuItem7_Click.
		/// </summary>
		private void menuItem1_Click_1(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Makes text usable inside a LIKE pattern: *, %, [ and ] are wrapped in brackets and a
		/// single quote is doubled, so a%b' becomes a[%]b''. Null gives an empty string.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (value == null) return "";
			StringBuilder sb = new StringBuilder();
			foreach (char ch in value)
			{
				if (ch == '*' || ch == '%' || ch == '[' || ch == ']') sb.Append('[').Append(ch).Append(']');
				else if (ch == '\'') sb.Append("''");
				else sb.Append(ch);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Switches the medicine list between Russian and Latin titles while keeping the same
		/// medicine current, if it is found in the new view.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;
            CurrencyManager cm = (CurrencyManager)dataGrid1.BindingContext[ds_preparat.Tables[0]];
			System.Data.DataRowView rowView = (DataRowView)cm.Current;
			System.Data.DataRow row = rowView.Row;
			// The current row's column 1 and column 2 are taken as the Russian and Latin titles;
			// they are saved before the sort changes and then looked up in the re-sorted view.
			string t1=row[1].ToString();
            string t2 = row[2].ToString();
            if (comboBox1.SelectedIndex == 0)
            {
                dataGrid1.TableStyles[0].GridColumnStyles[0].MappingName = "title";
                ds_preparat.Tables[0].DefaultView.Sort = "title";
                ds_preparat.Tables[0].DefaultView.RowFilter = "";
                if (t1 != "") dataGrid1.BindingContext[ds_preparat.Tables[0]].Position = ds_preparat.Tables[0].DefaultView.Find(t1);
            }
            else
            {
                //дополнительный фильтр
                dataGrid1.TableStyles[0].GridColumnStyles[0].MappingName = "LatTitle";
                ds_preparat.Tables[0].DefaultView.Sort = "LatTitle";
                // Latin mode hides medicines that have no Latin title.
                ds_preparat.Tables[0].DefaultView.RowFilter = "not [LatTitle] is null";
                if (t2 != "") dataGrid1.BindingContext[ds_preparat.Tables[0]].Position = ds_preparat.Tables[0].DefaultView.Find(t2);
            }
            // A new MappingName alone does not rebind the column under Mono: it reads the column
            // of that name from here on.
            dataGrid1.TableStyles[0].GridColumnStyles[0].PropertyDescriptor = cm.GetItemProperties().Find(dataGrid1.TableStyles[0].GridColumnStyles[0].MappingName, true);
            dataGrid1.Invalidate();
			dataGrid1.Select(dataGrid1.CurrentRowIndex);
            Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Prefix search: the first match in alphabetical order of the active column becomes
		/// current, and the text box keeps the focus.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;
            dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			string Col="Title";
			if (comboBox1.SelectedIndex==1) Col= "LatTitle";
			// Text "Ас" gives the pattern Title Like 'Ас%'; empty text matches every row, so the
			// first row becomes current.
			DataRow[] fndRows=ds_preparat.Tables[0].Select(Col+ " Like '"+EscapeLikeValue(textBox1.Text)+"%'", Col);
			// GetUpperBound(0) is -1 for an empty array, so this means at least one match; with
			// none, the position stays where it was.
			if (fndRows.GetUpperBound(0) >= 0 ) 
				dataGrid1.BindingContext[ds_preparat.Tables[0]].Position = ds_preparat.Tables[0].DefaultView.Find(fndRows[0][Col].ToString());
			dataGrid1.Select(dataGrid1.CurrentRowIndex);
			// Under Mono a grid that scrolls to its current row puts the focus in its cell editor;
			// it comes back here, so the next letters go on with the search.
			textBox1.Focus();
            Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Makes the medicine with the given Number current in the grid; key is placed into the
		/// filter text as is, so it must parse as a number.
		/// </summary>
		public void locate_by_number(string key)
		{
			dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			string Col="Title";
			if (comboBox1.SelectedIndex==1) Col= "LatTitle";
			DataRow[] fndRows=ds_preparat.Tables[0].Select("Number="+key, Col);
			if (fndRows.GetUpperBound(0) >= 0 ) 
				dataGrid1.BindingContext[ds_preparat.Tables[0]].Position = ds_preparat.Tables[0].DefaultView.Find(fndRows[0][Col].ToString());
			dataGrid1.Select(dataGrid1.CurrentRowIndex);
		}

		/// <summary>
		/// Same prefix search as textBox1_TextChanged, for disease titles.
		/// </summary>
		private void textBox2_TextChanged(object sender, System.EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;
			dataGrid2.UnSelect(dataGrid2.CurrentRowIndex);
			DataRow[] fndRows=ds_pain.Tables[0].Select("Title Like '"+EscapeLikeValue(textBox2.Text)+"%'", "Title");
			if (fndRows.GetUpperBound(0) >= 0 ) 
				dataGrid2.BindingContext[ds_pain.Tables[0]].Position = ds_pain.Tables[0].DefaultView.Find(fndRows[0]["Title"].ToString());
			dataGrid2.Select(dataGrid2.CurrentRowIndex);
			textBox2.Focus();
            Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Reloads the medicines linked to the current disease; the constructor also calls it once,
		/// with a null sender, to create ds_painref's table.
		/// </summary>
		private void dataGrid2_CurrentCellChanged(object sender, System.EventArgs e)
		{
			CurrencyManager cm = (CurrencyManager)dataGrid2.BindingContext[ds_pain.Tables[0]];
			System.Data.DataRowView rowView = (DataRowView)cm.Current;
			System.Data.DataRow row = rowView.Row;
			// Column 0 of the disease row feeds @panenumber. Clear comes first so that Fill does
			// not add to the previous disease's rows; the medicine grid goes back to its first row
			// before it, as the new list starts there.
			da_painref.SelectCommand.Parameters[0].Value = row[0];
			if (dataGrid3.CurrentRowIndex>0) dataGrid3.CurrentRowIndex=0;
			ds_painref.Clear();
			da_painref.Fill(ds_painref, "preparat");
			dataGrid2.Select(dataGrid2.CurrentRowIndex);
            if (dataGrid3.CurrentRowIndex>=0) dataGrid3.Select(dataGrid3.CurrentRowIndex);
		}

		private void menuItem2_Click_1(object sender, System.EventArgs e)
		{
			// Search is open only in the registered version.
			if (!isregged) 
			{
				MessageBox.Show("Вы работаете с демонстрационной версией Справочника лекарственных средств. Функция поиска доступна только в зарегистрированной версии. Для того, чтобы использовать все возможности программы, ее следует зарегистрировать. О том, как это сделать читайте пожалуйста в Интернете по адресу: http://www.solmerio.example/sls_kpk_reg.htm");
                return;
			}
			this.FindForm.Show();

		}

		private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
		{
			// Unregistered use allows descriptions for positions 0 through 30 of the current view
			// only; position 31 and beyond shows the notice instead.
			if (!isregged && (dataGrid1.BindingContext[ds_preparat.Tables[0]].Position>30))
			{
				MessageBox.Show("Вы работаете с демонстрационной версией Справочника лекарственных средств. Описание для данного лекарства доступно только в зарегистрированной версии. Для того, чтобы использовать все возможности программы, ее следует зарегистрировать. О том, как это сделать читайте пожалуйста в Интернете по адресу: http://www.solmerio.example/sls_kpk_reg.htm");
				return;
			}
			CurrencyManager cm = (CurrencyManager)dataGrid1.BindingContext[ds_preparat.Tables[0]];
			System.Data.DataRowView rowView = (DataRowView)cm.Current;
			System.Data.DataRow row = rowView.Row;
			p_key=row[0].ToString();

			// The form receives this instance after p_key has been set.
			description descrForm = new description(this);
			descrForm.ShowDialog();
			descrForm.Dispose();
		}

		/// <summary>
		/// On the first two tabs the menu acts as the matching grid's double-click; on the group
		/// tab its submenu items handle it instead.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex == 0)
			{
				dataGrid1_DoubleClick(sender, e);
				return;
			}

			if (tabControl1.SelectedIndex == 1)
			{
				dataGrid3_DoubleClick(sender, e);
				return;
			}
		}

		/// <summary>
		/// Keeps the whole current row highlighted after each cell move; -1 means an empty grid.
		/// </summary>
		private void dataGrid3_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if (dataGrid3.CurrentRowIndex>=0) dataGrid3.Select(dataGrid3.CurrentRowIndex);
		}

		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			dataGrid1.Select(dataGrid1.CurrentRowIndex);
		}

		/// <summary>
		/// Linked medicines have no demo position limit; an empty grid (index -1) does nothing.
		/// </summary>
		private void dataGrid3_DoubleClick(object sender, System.EventArgs e)
		{
			if (dataGrid3.CurrentRowIndex>=0)
			{
				CurrencyManager cm = (CurrencyManager)dataGrid3.BindingContext[ds_painref.Tables[0]];
				System.Data.DataRowView rowView = (DataRowView)cm.Current;
				System.Data.DataRow row = rowView.Row;
				p_key=row[0].ToString();
			
				description descrForm = new description(this);
				descrForm.ShowDialog();
				descrForm.Dispose();
			}
		}

		/// <summary>
		/// Fills the group grid with the medicines under the selected node; the node's ImageIndex
		/// picks the column and its Tag the number. With no node selected, the 1&lt;&gt;1 condition
		/// returns no rows.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string s2 = "1<>1";
			if (treeView1.SelectedNode == null)
			{
				s2 = "1<>1";
			}
			else
				if (treeView1.SelectedNode.ImageIndex == 3) //razdel
			{
				s2 = "RazdelNumber=" + treeView1.SelectedNode.Tag.ToString();
			}
			else
				if (treeView1.SelectedNode.ImageIndex == 0) //chapter
			{
				s2 = "ChapterNumber=" + treeView1.SelectedNode.Tag.ToString();
			}
			else
				if (treeView1.SelectedNode.ImageIndex == 1) //point
			{
				s2 = "PointNumber=" + treeView1.SelectedNode.Tag.ToString();
			}
			// The medicine table carries RazdelNumber, ChapterNumber and PointNumber, so one query
			// serves every level. Clear before Fill keeps rows from an earlier node out of the
			// grid, which goes back to its first row first.
			da_preparat_group.SelectCommand.CommandText = "SELECT preparat.number,preparat.rustitle as title,preparat.lattitle FROM preparat where " + s2;
			if (dataGrid4.CurrentRowIndex>0) dataGrid4.CurrentRowIndex=0;
			ds_preparat_group.Clear();
			da_preparat_group.Fill(ds_preparat_group, "preparat");
			if (dataGrid4.CurrentRowIndex>=0) dataGrid4.Select(dataGrid4.CurrentRowIndex);


		}

		/// <summary>
		/// Opens the description of the current medicine in the group grid, when one exists.
		/// </summary>
		private void dataGrid4_DoubleClick(object sender, System.EventArgs e)
		{
			if (dataGrid4.CurrentRowIndex>=0) 
			{
				CurrencyManager cm = (CurrencyManager)dataGrid4.BindingContext[ds_preparat_group.Tables[0]];
				System.Data.DataRowView rowView = (DataRowView)cm.Current;
				System.Data.DataRow row = rowView.Row;
				p_key=row[0].ToString();
			
				description descrForm = new description(this);
				descrForm.ShowDialog();
				descrForm.Dispose();
			}
		}

		private void dataGrid4_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if (dataGrid4.CurrentRowIndex>=0) 
			{
				dataGrid4.Select(dataGrid4.CurrentRowIndex);
				
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			about aboutForm = new about(this);
			aboutForm.ShowDialog();
			aboutForm.Dispose();
		}

		/// <summary>
		/// After the registration dialog closes, the view returns to the first tab.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			regForm RegForm = new regForm(this);
			RegForm.ShowDialog();
			RegForm.Dispose();
            tabControl1.SelectedIndex = 0;
		}

		/// <summary>
		/// On the disease and group tabs, unregistered use swaps the medicine grid for the matching
		/// text box, and registered use swaps it back; each swap runs only when the current state
		/// is the wrong one.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex==1)
			{
				menuItem6.MenuItems.Clear();
				if (isregged)
				{
					if (textBox3.Visible)
					{
						textBox3.Visible=false;
						textBox3.Dock = System.Windows.Forms.DockStyle.None;
						dataGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
						dataGrid3.Visible=true;
						return;
					}
				}
				else
				{
					if (dataGrid3.Visible)
					{
						dataGrid3.Visible=false;
						dataGrid3.Dock = System.Windows.Forms.DockStyle.None;
						textBox3.Dock = System.Windows.Forms.DockStyle.Fill;
						textBox3.Visible=true;
						return;
					}
				}
				return;
			}
			// The group tab is the only one that gets the two description submenu items.
			if (tabControl1.SelectedIndex==2)
			{
				menuItem6.MenuItems.Clear();
				menuItem6.MenuItems.Add(menuItem9);
				menuItem6.MenuItems.Add(menuItem8);
				if (isregged)
				{
					if (textBox4.Visible)
					{
						textBox4.Visible=false;
						textBox4.Dock = System.Windows.Forms.DockStyle.None;
						dataGrid4.Dock = System.Windows.Forms.DockStyle.Fill;
						dataGrid4.Visible=true;
						return;
					}
				}
				else
				{
					if (dataGrid4.Visible)
					{
						dataGrid4.Visible=false;
						dataGrid4.Dock = System.Windows.Forms.DockStyle.None;
						textBox4.Dock = System.Windows.Forms.DockStyle.Fill;
						textBox4.Visible=true;
						return;
					}
				}
				return;
			}
			// On the first tab the description menu has no submenu, so its Click goes to
			// menuItem6_Click.
			menuItem6.MenuItems.Clear();


		}

		/// <summary>
		/// On the group tab, focus is handed to the tree.
		/// </summary>
		private void tabControl1_GotFocus(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex==2) treeView1.Focus();
		}

		/// <summary>
		/// FindForm is disposed before exit because it was created separately and kept for reuse.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			this.FindForm.Dispose();
			Application.Exit();
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			dataGrid4_DoubleClick(sender, e);
		}

		/// <summary>
		/// Sets p_key from the first tab's current medicine, then builds the group description from
		/// the selected node's level code and number; the dialog is shown only when its text box
		/// received text.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			CurrencyManager cm = (CurrencyManager)dataGrid1.BindingContext[ds_preparat.Tables[0]];
			System.Data.DataRowView rowView = (DataRowView)cm.Current;
			System.Data.DataRow row = rowView.Row;
			p_key=row[0].ToString();
			



			glava_description descrForm = new glava_description(this, treeView1.SelectedNode.ImageIndex, treeView1.SelectedNode.Tag.ToString());
			if (descrForm.textBox1.Text != "")
			{
				descrForm.ShowDialog();
			}
			descrForm.Dispose();
		}

		/// <summary>
		/// On the group tab, the group description item is enabled only when the selected node was
		/// built from a row with desc_ = 1.
		/// </summary>
		private void menuItem6_Popup(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex==0)
			{
			    return;
			}
			if (tabControl1.SelectedIndex==1)
			{
			    return;
			}
			if (tabControl1.SelectedIndex==2)
			{
				menuItem8.Enabled = (treeView1.SelectedNode.SelectedImageIndex == 4);
			    return;
			}
		}

		/// <summary>
		/// Same focus handoff as tabControl1_GotFocus.
		/// </summary>
		private void mainForm_GotFocus(object sender, System.EventArgs e)
		{

			if (tabControl1.SelectedIndex==2) treeView1.Focus();
		}
	}
}
