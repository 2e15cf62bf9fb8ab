using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace SLS.Tests
{
	/// <summary>
	/// The search window is reached only by registered users; these tests start at the window
	/// itself, the instance that mainForm made at its start.
	/// </summary>
	public class SearchTests
	{
		static List<string> Search(mainForm main, string words, Action<Form> look)
		{
			main.FindForm.Show();
			main.FindForm.findtext.Text = words;
			for (int i = 1; i <= 10; i++) App.Get<CheckBox>(main.FindForm, "checkBox" + i).Checked = true;
			return App.Modal(() => App.Click(main.FindForm, "menuItem1_Click"), look);
		}

		static string Rows(DataSet found)
		{
			string rows = "";
			foreach (DataRowView row in found.Tables[0].DefaultView) rows += row["title"] + " (" + row["_where"] + "); ";
			return rows;
		}

		/// <summary>Chooses a row on a tab of the results window and jumps to it.</summary>
		static Action<Form> JumpTo(int tab, string table, string title)
		{
			return delegate(Form results)
			{
				App.Get<TabControl>(results, "tabControl1").SelectedIndex = tab;
				DataGrid grid = App.Get<DataGrid>(results, "dataGrid" + (tab + 1));
				DataTable found = App.Get<DataSet>(results, table).Tables[0];
				grid.Focus();
				App.Choose(grid, found, title);
				App.Click(results, "menuItem1_Click");
			};
		}

		[Fact]
		public void SearchFindsInTickedFieldsAndJumpsToEachKind()
		{
			using (mainForm main = App.Start())
			{
				string tabs = "", medicines = "", diseases = "", groups = "";
				Search(main, "стенокард", delegate(Form results)
				{
					foreach (TabPage page in App.Get<TabControl>(results, "tabControl1").TabPages) tabs += page.Text + "; ";
					medicines = Rows(App.Get<DataSet>(results, "ds_preparat"));
					diseases = (string)App.Get<DataSet>(results, "ds_pain").Tables[0].Rows[0]["title"];
					groups = Rows(App.Get<DataSet>(results, "ds_glava"));
				});
				Assert.Equal("Лекарства; Заболевания; Группы; ", tabs);
				Assert.Equal("Изосорбида динитрат (описание); Нитроглицерин (описание); ", medicines);
				Assert.Equal("Стенокардия", diseases);
				Assert.Equal("Антиангинальные средства (раздел); ", groups);

				Search(main, "стенокард", JumpTo(1, "ds_pain", "Стенокардия"));
				Assert.Equal(1, main.tabControl1.SelectedIndex);
				Assert.Equal("Стенокардия", App.Current(main.dataGrid2, main.ds_pain.Tables[0], "title"));
				Assert.Equal(4, main.ds_painref.Tables[0].Rows.Count);
				Assert.False(main.dataGrid2.IsSelected(0));
				Assert.False(main.FindForm.Visible);

				Search(main, "стенокард", JumpTo(2, "ds_glava", "Антиангинальные средства"));
				Assert.Equal(2, main.tabControl1.SelectedIndex);
				Assert.Equal("Антиангинальные средства", main.treeView1.SelectedNode.Text);

				// A name found in Latin switches the medicine list to Latin names.
				Search(main, "ASPIR", JumpTo(0, "ds_preparat", "Aspirinum"));
				Assert.Equal(0, main.tabControl1.SelectedIndex);
				Assert.Equal(1, main.comboBox1.SelectedIndex);
				Assert.Equal("Aspirinum", App.Current(App.Get<DataGrid>(main, "dataGrid1"), main.ds_preparat.Tables[0], "lattitle"));

				// From the Latin list, a medicine that has no Latin name is reached by its Russian one.
				Search(main, "феназ", JumpTo(0, "ds_preparat", "Феназепам"));
				Assert.Equal(0, main.comboBox1.SelectedIndex);
				Assert.Equal("Феназепам", App.Current(App.Get<DataGrid>(main, "dataGrid1"), main.ds_preparat.Tables[0], "title"));

				// The blank last line of the results has no medicine to jump to.
				Search(main, "феназ", delegate(Form results)
				{
					DataGrid grid = App.Get<DataGrid>(results, "dataGrid1");
					grid.Focus();
					grid.CurrentCell = new DataGridCell(App.Get<DataSet>(results, "ds_preparat").Tables[0].Rows.Count, 0);
					App.Click(results, "menuItem1_Click");
				});
				Assert.Equal("Феназепам", App.Current(App.Get<DataGrid>(main, "dataGrid1"), main.ds_preparat.Tables[0], "title"));
			}
		}

		[Fact]
		public void SearchThatFindsNothingSaysSo()
		{
			using (mainForm main = App.Start())
			{
				Assert.Equal(new[] { "Ничего не найдено." }, Search(main, "нет такого слова", null));
				Assert.True(main.FindForm.Visible);
			}
		}
	}
}
