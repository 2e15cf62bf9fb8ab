/*
 * Runs one search, set up on the search form passed to the constructor, against the main window's
 * SQL Server CE connection. It shows the hits as a modal dialog with three tabs: medicines,
 * diseases and groups. showREZ fills one DataSet per tab, styles each grid and disposes every tab
 * that got no rows; if none remain it returns false without showing the dialog. The tab fields it
 * sets to null tell the "Перейти" handler which grids still hold data. That handler runs from the
 * menu or a double-click on any grid, moves the main window to the chosen row and closes the
 * dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;


namespace SLS
{
	public class findrezform : System.Windows.Forms.Form
	{
		/// <summary>
		/// Search form that supplies the search text, the checkboxes choosing what to search, and
		/// the link to the main window whose connection, tabs, list and tree are used.
		/// </summary>
		private extfind extfindform;
		/// <summary>
		/// Adapters and data sets stay in fields after showREZ so the click handler can read the
		/// current row of each tab's table.
		/// </summary>
		public SqlCeDataAdapter da_preparat;
		public DataSet ds_preparat;
		public SqlCeDataAdapter da_pain;
		public DataSet ds_pain;
		public SqlCeDataAdapter da_glava;
		public DataSet ds_glava;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.DataGrid dataGrid2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.DataGrid dataGrid3;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Returns false after telling the user when nothing matched; otherwise it blocks in
		/// ShowDialog and returns true once the dialog closes. The text is wrapped in % so LIKE
		/// matches it anywhere in a column: "аспир" becomes "%аспир%".
		/// </summary>
		public bool showREZ()
		{
			string find="%"+this.extfindform.findtext.Text+"%";
			///////////////лекарства
			da_preparat = new SqlCeDataAdapter("select 1 as [ttt]",extfindform.mainform.cn);
			da_preparat.SelectCommand.Parameters.AddWithValue("@find", find);
			ds_preparat = new DataSet();
			if(extfindform.checkBox1.Checked)
			{
				// Each Fill appends to the same "preparat" table, so a medicine matched by its
				// Russian name, its Latin name and a synonym appears once per match, each with its
				// own _where tag. With no box checked no Fill runs and no table exists, which the
				// Tables.Count checks guard against.
				da_preparat.SelectCommand.CommandText = 
					"SELECT number,rustitle as title,'русское' as _where FROM preparat where rustitle like @find";
				da_preparat.Fill(ds_preparat, "preparat");
				da_preparat.SelectCommand.CommandText = 
					"SELECT number,lattitle as title,'латинское' as _where FROM preparat where lattitle like @find";
				da_preparat.Fill(ds_preparat, "preparat");
			}
			if(extfindform.checkBox2.Checked)
			{
				da_preparat.SelectCommand.CommandText = 
					"select preparatnumber as number,title,'синоним' as _where from sonames where title like @find";
				da_preparat.Fill(ds_preparat, "preparat");
			}
			if(extfindform.checkBox3.Checked)
			{
				da_preparat.SelectCommand.CommandText = 
					"SELECT number,rustitle as title,'описание' as _where FROM preparat where description like @find";
				da_preparat.Fill(ds_preparat, "preparat");
			}
			
			if(ds_preparat.Tables.Count>0)
			{
			dataGrid1.DataSource=ds_preparat.Tables[0];
			DataGridTableStyle ts1 = new DataGridTableStyle();
			ts1.MappingName = "preparat";
			DataGridColumnStyle cs1 = new DataGridTextBoxColumn();
			cs1.MappingName = "title";
			// The title column takes the form width less 85, and the found-in column takes 69 of
			// that; on a 240-pixel form the title gets 155.
			cs1.Width = this.Width-85;
			cs1.HeaderText = "Названия";
			cs1.NullText = "";
			ts1.GridColumnStyles.Add(cs1);

			cs1 = new DataGridTextBoxColumn();
			cs1.MappingName = "_where";
			cs1.Width = 69;
			cs1.HeaderText = "Найдено";
			cs1.NullText = "";
			ts1.GridColumnStyles.Add(cs1);

			dataGrid1.TableStyles.Add(ts1);

			// Sorting the default view reorders the grid without reordering the table; the click
			// handler reads through the grid's CurrencyManager, so it gets the row shown, not the
			// row at that table index.
			ds_preparat.Tables[0].DefaultView.Sort="Title";

			// Highlights the whole starting row, as the CurrentCellChanged handlers do for later
			// moves.
			if(dataGrid1.CurrentRowIndex>-1)
				dataGrid1.Select(dataGrid1.CurrentRowIndex);
			}
			///////////////заболевания
			da_pain = new SqlCeDataAdapter("select 1 as [ttt]",extfindform.mainform.cn);
			da_pain.SelectCommand.Parameters.AddWithValue("@find", find);
			ds_pain = new DataSet();
			if(extfindform.checkBox4.Checked)
			{
				da_pain.SelectCommand.CommandText = 
					"SELECT number,title FROM pain where title like @find";
				da_pain.Fill(ds_pain, "pain");
			}
			if(ds_pain.Tables.Count>0)
			{
				dataGrid2.DataSource=ds_pain.Tables[0];
				DataGridTableStyle	ts2 = new DataGridTableStyle();
				ts2.MappingName = "pain";
				DataGridColumnStyle cs2 = new DataGridTextBoxColumn();
				cs2.MappingName = "Title";
				// A single column here, so it spans nearly the whole form.
				cs2.Width = this.Width-15;
				cs2.HeaderText = "Заболевания";
				cs2.NullText = "";
				ts2.GridColumnStyles.Add(cs2);
				dataGrid2.TableStyles.Add(ts2);
				ds_pain.Tables[0].DefaultView.Sort="Title";

				if(dataGrid2.CurrentRowIndex>-1)
					dataGrid2.Select(dataGrid2.CurrentRowIndex);
			}

			///////////////группы
			da_glava = new SqlCeDataAdapter("select 1 as [ttt]",extfindform.mainform.cn);
			ds_glava = new DataSet();
			// Each of the three levels below replaces the command text and clears the parameters
			// before adding its own, because all three reuse the names @title and @descr. " or "
			// joins the two conditions only when both boxes of a pair are checked, and a pair with
			// neither box checked skips its level. With 5 and 6 checked the text ends "where title
			// like @title  or description like @descr ". All three Fill into one "glava" table,
			// tagged by level.
			if(extfindform.checkBox5.Checked || extfindform.checkBox6.Checked) //глава
			{
				da_glava.SelectCommand.CommandText = 
					"SELECT number,title,'глава' as _where FROM razdel where ";
				da_glava.SelectCommand.Parameters.Clear();
				if(extfindform.checkBox5.Checked)
				{
					da_glava.SelectCommand.CommandText+="title like @title ";
					da_glava.SelectCommand.Parameters.AddWithValue("@title", find);
				}
				if(extfindform.checkBox5.Checked && extfindform.checkBox6.Checked) da_glava.SelectCommand.CommandText+=
					" or ";
				if(extfindform.checkBox6.Checked)
				{
					da_glava.SelectCommand.CommandText+="description like @descr ";
					da_glava.SelectCommand.Parameters.AddWithValue("@descr", find);
				}

				da_glava.Fill(ds_glava, "glava");
			}
			// In this pair checkBox8 is the title box and checkBox7 the description box, the
			// reverse of the pair above; checkBox10 and checkBox9 below follow the same order as
			// this pair.
			if(extfindform.checkBox7.Checked || extfindform.checkBox8.Checked) //раздел
			{
				da_glava.SelectCommand.CommandText = 
					"SELECT chapternumber as number,title,'раздел' as _where FROM chapter where ";
				da_glava.SelectCommand.Parameters.Clear();
				if(extfindform.checkBox8.Checked)
				{
					da_glava.SelectCommand.CommandText+="title like @title ";
					da_glava.SelectCommand.Parameters.AddWithValue("@title", find);
				}
				if(extfindform.checkBox8.Checked && extfindform.checkBox7.Checked) da_glava.SelectCommand.CommandText+=
					" or ";
				if(extfindform.checkBox7.Checked)
				{
					da_glava.SelectCommand.CommandText+="description like @descr ";
					da_glava.SelectCommand.Parameters.AddWithValue("@descr", find);
				}

				da_glava.Fill(ds_glava, "glava");
			}
			if(extfindform.checkBox9.Checked || extfindform.checkBox10.Checked) //пункт
			{
				da_glava.SelectCommand.CommandText = 
					"SELECT pointnumber as number,title,'пункт' as _where FROM point where ";
				da_glava.SelectCommand.Parameters.Clear();
				if(extfindform.checkBox10.Checked)
				{
					da_glava.SelectCommand.CommandText+="title like @title ";
					da_glava.SelectCommand.Parameters.AddWithValue("@title", find);
				}
				if(extfindform.checkBox10.Checked && extfindform.checkBox9.Checked) da_glava.SelectCommand.CommandText+=
					" or ";
				if(extfindform.checkBox9.Checked)
				{
					da_glava.SelectCommand.CommandText+="description like @descr ";
					da_glava.SelectCommand.Parameters.AddWithValue("@descr", find);
				}
				da_glava.Fill(ds_glava, "glava");
			}
			
				if(ds_glava.Tables.Count>0)
				{
					dataGrid3.DataSource=ds_glava.Tables[0];
					DataGridTableStyle	ts3 = new DataGridTableStyle();
					ts3.MappingName = "glava";
					DataGridColumnStyle cs3 = new DataGridTextBoxColumn();
					cs3.MappingName = "Title";
					cs3.Width = this.Width-85;
					cs3.HeaderText = "Названия";
					cs3.NullText = "";
					ts3.GridColumnStyles.Add(cs3);
					cs3 = new DataGridTextBoxColumn();
					cs3.MappingName = "_where";
					cs3.Width = 69;
					cs3.HeaderText = "Найдено";
					cs3.NullText = "";
					ts3.GridColumnStyles.Add(cs3);
					dataGrid3.TableStyles.Add(ts3);

					ds_glava.Tables[0].DefaultView.Sort="Title";

					if(dataGrid3.CurrentRowIndex>-1)
						dataGrid3.Select(dataGrid3.CurrentRowIndex);
				}
				// A tab goes when its query never ran or found no rows. Pages are disposed from
				// index 2 down to 0, so each removal leaves the lower indices still to be checked
				// in place. Setting the field to null marks that tab's data as absent for the
				// click handler.
				if(ds_glava.Tables.Count<1 || ds_glava.Tables[0].DefaultView.Count<1){this.tabControl1.TabPages[2].Dispose();this.tabPage3.Dispose();this.tabPage3=null;}
				if(this.ds_pain.Tables.Count<1 || ds_pain.Tables[0].DefaultView.Count<1){this.tabControl1.TabPages[1].Dispose();this.tabPage2.Dispose();this.tabPage2=null;}
				if(ds_preparat.Tables.Count<1 || ds_preparat.Tables[0].DefaultView.Count<1){this.tabControl1.TabPages[0].Dispose();this.tabPage1.Dispose();this.tabPage1=null;}

				Cursor.Current=Cursors.Default;
				if(this.tabControl1.TabPages.Count==0)
				{
					MessageBox.Show("Ничего не найдено.");
					return false;
				}
				this.tabControl1.SelectedIndex=0;
				ShowDialog();
			return true;

		}
		/// <summary>
		/// Only lays out the three empty tabs; showREZ must be called next to run the queries and
		/// show the dialog.
		/// </summary>
		public findrezform(extfind sender)
		{
			extfindform=sender;
			InitializeComponent();
		}
		/// <summary>
		/// Depth-first search of the main window's tree, where a null mainnode starts from the root
		/// nodes. A node matches when its Tag text equals key and its ImageIndex equals type. The
		/// first match is selected, and true is returned up through each recursive call, which
		/// stops the walk.
		/// </summary>
		private bool findnode(int type, string key, System.Windows.Forms.TreeNode mainnode)
		{
			System.Windows.Forms.TreeNode curnode;
			for(int i=0; i<(mainnode==null?extfindform.mainform.treeView1.Nodes.Count:mainnode.Nodes.Count);i++)
			{
				curnode=mainnode==null?extfindform.mainform.treeView1.Nodes[i]:mainnode.Nodes[i];
				if(curnode.Tag.ToString()==key && curnode.ImageIndex==type)
				{
					extfindform.mainform.treeView1.SelectedNode=curnode;
					return true;
				}
				if(curnode.Nodes.Count>0)
					if(findnode(type, key, curnode)) return true;
			}
			return false;
		}
		/// <summary>
		/// Acts only on the grid that has focus, itself or in the cell it edits, and only if its tab
		/// was not removed. The focused grid's current row picks the entry to show in the main
		/// window.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if(tabPage1!=null && dataGrid1.ContainsFocus)
			{
				extfindform.mainform.tabControl1.SelectedIndex=0;		//лекарства
				// The grid's CurrencyManager yields the row shown in the sorted view; column 0
				// holds the number and column 2 the _where tag set by the query.
				System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)dataGrid1.BindingContext[ds_preparat.Tables[0]];
				DataRowView CurRow = (DataRowView)cm.Current;
				DataRow r=CurRow.Row;
				string id=r[0].ToString();
				string w=r[2].ToString();
				// comboBox1 is moved between indices 0 and 1 to match where the name was found.
				// Any other index is left untouched. The medicine is located after that, in the
				// list of the names it now shows; the blank last line, where the grid adds a row,
				// has no number to locate.
				if(w=="латинское")
				{
					if(extfindform.mainform.comboBox1.SelectedIndex==0) extfindform.mainform.comboBox1.SelectedIndex=1;
				}
				else
				{
					if(extfindform.mainform.comboBox1.SelectedIndex==1) extfindform.mainform.comboBox1.SelectedIndex=0;
				}
				if(id!="") extfindform.mainform.locate_by_number(id);
			}

			if(tabPage2!=null && dataGrid2.ContainsFocus)
			{
				extfindform.mainform.tabControl1.SelectedIndex=1;		//заболевания

				System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)dataGrid2.BindingContext[ds_pain.Tables[0]];
				DataRowView CurRow = (DataRowView)cm.Current;
				DataRow r=CurRow.Row;
				// Only the title is carried over. Find searches the main window's disease view by
				// that view's sort key, so this depends on that view being sorted by title.
				string name=r[1].ToString();

				// The old row's highlight goes first, as in the main window's quick search.
				extfindform.mainform.dataGrid2.UnSelect(extfindform.mainform.dataGrid2.CurrentRowIndex);
				extfindform.mainform.dataGrid2.BindingContext[extfindform.mainform.ds_pain.Tables[0]].Position=extfindform.mainform.ds_pain.Tables[0].DefaultView.Find(name);
			}

			if(tabPage3!=null && dataGrid3.ContainsFocus)
			{
				extfindform.mainform.tabControl1.SelectedIndex=2;		//группы

				System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)dataGrid3.BindingContext[ds_glava.Tables[0]];
				DataRowView CurRow = (DataRowView)cm.Current;
				DataRow r=CurRow.Row;
				string num,where;
				// Rows tagged "раздел" come from chapter and map to image 0, and "пункт" rows come
				// from point and map to 1. Every other row is a "глава" row from razdel and keeps
				// 3.
				int type=3;
				num=r[0].ToString();
				where=r[2].ToString();
				if(where=="раздел")type=0;
				else if(where=="пункт") type=1;
				this.findnode(type, num, null);
			}
			// Reached even when no grid has focus; setting DialogResult closes the modal dialog
			// and ends the ShowDialog call in showREZ.
			DialogResult=DialogResult.Yes;
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Closes the dialog without moving the main window.
			DialogResult=DialogResult.Cancel;
		}

		private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
		{
				// All three double-click handlers call the same handler, which picks the grid by
				// focus rather than by sender, so it acts on the grid just clicked.
				menuItem1_Click(sender, e);
		}

		private void dataGrid2_DoubleClick(object sender, System.EventArgs e)
		{
			menuItem1_Click(sender, e);
		}

		private void dataGrid3_DoubleClick(object sender, System.EventArgs e)
		{
			menuItem1_Click(sender, e);
		}

		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Selecting the current row keeps the whole row highlighted as the cursor moves
			// between cells.
			this.dataGrid1.Select(dataGrid1.CurrentRowIndex);
		
		}

		private void dataGrid2_CurrentCellChanged(object sender, System.EventArgs e)
		{
			this.dataGrid2.Select(dataGrid2.CurrentRowIndex);
		}

		private void dataGrid3_CurrentCellChanged(object sender, System.EventArgs e)
		{
			this.dataGrid3.Select(dataGrid3.CurrentRowIndex);
		}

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
		/// <summary>
		/// Pages are added in the order medicines, diseases, groups, giving the indices 0, 1 and 2
		/// that showREZ disposes by.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.dataGrid2 = new System.Windows.Forms.DataGrid();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.dataGrid3 = new System.Windows.Forms.DataGrid();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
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
			this.tabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.dataGrid1);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(240, 245);
			this.tabPage1.Text = "Лекарства";
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.Size = new System.Drawing.Size(240, 245);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.dataGrid2);
			this.tabPage2.Location = new System.Drawing.Point(0, 0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(240, 245);
			this.tabPage2.Text = "Заболевания";
			// 
			// dataGrid2
			// 
			this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid2.Location = new System.Drawing.Point(0, 0);
			this.dataGrid2.Name = "dataGrid2";
			this.dataGrid2.RowHeadersVisible = false;
			this.dataGrid2.Size = new System.Drawing.Size(240, 245);
			this.dataGrid2.TabIndex = 0;
			this.dataGrid2.DoubleClick += new System.EventHandler(this.dataGrid2_DoubleClick);
			this.dataGrid2.CurrentCellChanged += new System.EventHandler(this.dataGrid2_CurrentCellChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.dataGrid3);
			this.tabPage3.Location = new System.Drawing.Point(0, 0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(240, 245);
			this.tabPage3.Text = "Группы";
			// 
			// dataGrid3
			// 
			this.dataGrid3.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dataGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid3.Location = new System.Drawing.Point(0, 0);
			this.dataGrid3.Name = "dataGrid3";
			this.dataGrid3.RowHeadersVisible = false;
			this.dataGrid3.Size = new System.Drawing.Size(240, 245);
			this.dataGrid3.TabIndex = 0;
			this.dataGrid3.DoubleClick += new System.EventHandler(this.dataGrid3_DoubleClick);
			this.dataGrid3.CurrentCellChanged += new System.EventHandler(this.dataGrid3_CurrentCellChanged);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Перейти";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Закрыть";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// findrezform
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tabControl1);
			this.Menu = this.mainMenu1;
			this.Name = "findrezform";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
