/*
 * Each test starts a fresh mainForm through App.Start and acts on it by setting control properties
 * such as SelectedIndex, SelectedNode, Text and CurrentRowIndex. It then reads back mainForm's
 * datasets and grids, and the using block disposes the form at the end. The expected counts and
 * titles are fixed by the rows in the database the program opens, so editing that data means
 * updating these numbers. Private controls are reached by field name through App.Get, so renaming
 * a field in mainForm breaks these tests at run time rather than at compile time.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace SLS.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void StartFillsMedicinesDiseasesAndGroupTree()
		{
			using (mainForm main = App.Start())
			{
				// 33 medicines are in the Russian-name list; the Latin-name test checks the 29
				// that remain when Latin names are shown.
				Assert.Equal(33, main.ds_preparat.Tables[0].DefaultView.Count);
				Assert.Equal("Азитромицин", App.Current(App.Get<DataGrid>(main, "dataGrid1"), main.ds_preparat.Tables[0], "title"));
				Assert.Equal(5, main.ds_pain.Tables[0].Rows.Count);
				// The first disease in title order is chosen, and its medicines are shown.
				Assert.Equal(3, main.ds_painref.Tables[0].Rows.Count);
				// There are three top nodes at the раздел level. Their children are chapters and
				// their grandchildren are points, as the next two lines check.
				Assert.Equal(new[] { "Противомикробные средства", "Средства, влияющие на сердечно-сосудистую систему", "Средства, влияющие на центральную нервную систему" },
					new[] { main.treeView1.Nodes[0].Text, main.treeView1.Nodes[1].Text, main.treeView1.Nodes[2].Text });
				Assert.Equal("Анальгетики", main.treeView1.Nodes[2].Nodes[0].Text);
				Assert.Equal("Наркотические анальгетики", main.treeView1.Nodes[2].Nodes[0].Nodes[0].Text);
				// The group list already has 9 rows before this test chooses any node.
				Assert.Equal(9, main.ds_preparat_group.Tables[0].Rows.Count);
			}
		}
	
		[Fact]
		public void QuickSearchMovesToFirstMatchRussianThenLatin()
		{
			using (mainForm main = App.Start())
			{
				DataGrid grid = App.Get<DataGrid>(main, "dataGrid1");
				TextBox find = App.Get<TextBox>(main, "textBox1");
				DataTable table = main.ds_preparat.Tables[0];
				// Each change of the text moves the grid to the first matching title.
				find.Text = "ам";
				Assert.Equal("Амлодипин", App.Current(grid, table, "title"));
				find.Text = "капт";
				Assert.Equal("Каптоприл", App.Current(grid, table, "title"));
				// Where the list scrolls to the match, the next letters still go to the search box.
				find.Focus();
				find.Text = "цит";
				Assert.Equal("Цитрамон", App.Current(grid, table, "title"));
				Assert.True(find.Focused);
				// Index 1 shows Latin names, and matching then runs on lattitle.
				main.comboBox1.SelectedIndex = 1;
				find.Text = "";
				find.Text = "am";
				Assert.Equal("Amlodipinum", App.Current(grid, table, "lattitle"));
				find.Text = "capt";
				Assert.Equal("Captoprilum", App.Current(grid, table, "lattitle"));
			}
		}
	
		[Fact]
		public void ChoosingDiseaseShowsItsMedicines()
		{
			using (mainForm main = App.Start())
			{
				main.tabControl1.SelectedIndex = 1;
				// Moving the disease grid's binding position is enough to refill ds_painref with
				// that disease's medicines.
				App.Choose(main.dataGrid2, main.ds_pain.Tables[0], "Стенокардия");
				DataView medicines = main.ds_painref.Tables[0].DefaultView;
				Assert.Equal(new[] { "Амлодипин", "Валидол", "Изосорбида динитрат", "Нитроглицерин" },
					new[] { medicines[0]["title"], medicines[1]["title"], medicines[2]["title"], medicines[3]["title"] });
				Assert.Equal(4, medicines.Count);
			}
		}

		[Fact]
		public void ChoosingGroupShowsItsMedicinesAtEachLevel()
		{
			using (mainForm main = App.Start())
			{
				main.tabControl1.SelectedIndex = 2;
				TreeNode razdel = main.treeView1.Nodes[2], chapter = razdel.Nodes[1], point = chapter.Nodes[0];
				main.treeView1.SelectedNode = razdel;
				// The list narrows with the node: 15 rows for the раздел, 6 for its second chapter
				// and 3 for that chapter's first point.
				Assert.Equal(15, main.ds_preparat_group.Tables[0].Rows.Count);
				main.treeView1.SelectedNode = chapter;
				Assert.Equal(6, main.ds_preparat_group.Tables[0].Rows.Count);
				main.treeView1.SelectedNode = point;
				Assert.Equal("Производные бензодиазепина", point.Text);
				DataView medicines = main.ds_preparat_group.Tables[0].DefaultView;
				Assert.Equal(new[] { "Диазепам", "Нитразепам", "Феназепам" }, new[] { medicines[0]["title"], medicines[1]["title"], medicines[2]["title"] });
				Assert.Equal(3, medicines.Count);
			}
		}

		[Fact]
		public void ChoosingAnotherDiseaseOrGroupAfterALaterMedicineShowsItsMedicinesFromTheFirst()
		{
			using (mainForm main = App.Start())
			{
				main.tabControl1.SelectedIndex = 1;
				DataGrid medicines = App.Get<DataGrid>(main, "dataGrid3");
				App.Choose(main.dataGrid2, main.ds_pain.Tables[0], "Артериальная гипертензия");
				// Row 3 is a later medicine of the first disease; after the switch, the grid must
				// start again at row 0.
				medicines.CurrentRowIndex = 3;
				App.Choose(main.dataGrid2, main.ds_pain.Tables[0], "Ангина");
				Assert.Equal(0, medicines.CurrentRowIndex);
				Assert.Equal("Азитромицин", App.Current(medicines, main.ds_painref.Tables[0], "title"));

				main.tabControl1.SelectedIndex = 2;
				DataGrid group = App.Get<DataGrid>(main, "dataGrid4");
				main.treeView1.SelectedNode = main.treeView1.Nodes[1].Nodes[1].Nodes[0];
				Assert.Equal("Ингибиторы АПФ", main.treeView1.SelectedNode.Text);
				group.CurrentRowIndex = 3;
				main.treeView1.SelectedNode = main.treeView1.Nodes[2].Nodes[1];
				Assert.Equal("Снотворные средства", main.treeView1.SelectedNode.Text);
				Assert.Equal(0, group.CurrentRowIndex);
				Assert.Equal("Диазепам", App.Current(group, main.ds_preparat_group.Tables[0], "title"));
				// This is the same chapter as in the previous test (Nodes[2].Nodes[1]), hence the
				// same 6 medicines.
				Assert.Equal(6, main.ds_preparat_group.Tables[0].Rows.Count);
			}
		}

		[Fact]
		public void BlankLastLineOfAListOpensAnEmptyDescription()
		{
			using (mainForm main = App.Start())
			{
				main.tabControl1.SelectedIndex = 1;
				// At start the first disease has 3 medicines, so row 3 is the grid's blank new-row
				// line.
				App.Get<DataGrid>(main, "dataGrid3").CurrentCell = new DataGridCell(3, 0);
				// The window shows only its caption Описание and an empty text box, hence the
				// trailing newline.
				Assert.Equal(new[] { "Описание\n" }, App.Modal(() => App.Click(main, "menuItem6_Click")));
			}
		}

		[Fact]
		public void GroupDescriptionShowsOnlyForGroupsThatHaveOne()
		{
			using (mainForm main = App.Start())
			{
				main.tabControl1.SelectedIndex = 2;
				main.treeView1.SelectedNode = main.treeView1.Nodes[2].Nodes[0].Nodes[1];
				// The second point under Анальгетики has a description, so the window text is the
				// caption, a newline and that description.
				Assert.Equal(new[] { "Описание\nАнальгетики, которые не вызывают лекарственной зависимости." }, App.Modal(() => App.Click(main, "menuItem8_Click")));
				main.treeView1.SelectedNode = main.treeView1.Nodes[2].Nodes[0].Nodes[0];
				// The Popup handler sets menuItem8.Enabled. Наркотические анальгетики has no
				// description, so the item comes out disabled.
				App.Click(main, "menuItem6_Popup");
				Assert.False(App.Get<MenuItem>(main, "menuItem8").Enabled);
			}
		}

		[Fact]
		public void UnregisteredDiseaseAndGroupTabsShowDemoNotices()
		{
			using (mainForm main = App.Start())
			{
				// Relies on no registration code being stored under the current user's registry
				// key that regForm writes; a stored valid code makes this test fail.
				Assert.False(main.isregged);
				main.tabControl1.SelectedIndex = 1;
				Assert.True(App.Get<TextBox>(main, "textBox3").Visible);
				Assert.False(App.Get<DataGrid>(main, "dataGrid3").Visible);
				Assert.Contains("демонстрационной версией", App.Get<TextBox>(main, "textBox3").Text);
				main.tabControl1.SelectedIndex = 2;
				Assert.True(App.Get<TextBox>(main, "textBox4").Visible);
				Assert.False(App.Get<DataGrid>(main, "dataGrid4").Visible);
				Assert.Contains("демонстрационной версией", App.Get<TextBox>(main, "textBox4").Text);
			}
		}

		[Fact]
		public void NameLanguageSwitchShowsLatinThenRussianNames()
		{
			using (mainForm main = App.Start())
			{
				DataGrid grid = App.Get<DataGrid>(main, "dataGrid1");
				main.comboBox1.SelectedIndex = 1;
				// 33 − 29 = 4 medicines drop out when Latin names are on, and Amlodipinum heads
				// the Latin list.
				Assert.Equal("Amlodipinum", grid[0, 0]);
				// Medicines without a Latin name are left out while Latin names are shown.
				Assert.Equal(29, main.ds_preparat.Tables[0].DefaultView.Count);
				main.comboBox1.SelectedIndex = 0;
				Assert.Equal("Азитромицин", grid[0, 0]);
			}
		}
	}
}
