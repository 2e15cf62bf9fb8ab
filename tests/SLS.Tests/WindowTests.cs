/*
 * Tests drive the main window through App: start the form, select a grid row by name, call an
 * event handler by its name, and collect the text of each modal box it raises. Each expected
 * string puts the box caption first, then a line break, then the message.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SLS.Tests
{
	public class WindowTests
	{
		[Fact]
		public void DescriptionShowsTheChosenMedicine()
		{
			using (mainForm main = App.Start())
			{
				App.Choose(App.Get<DataGrid>(main, "dataGrid1"), main.ds_preparat.Tables[0], "Аспирин");
				Assert.Equal(new[] { "Описание\nАспирин\r\nAspirinum\r\n\r\nСнимает боль, жар и воспаление, препятствует слипанию тромбоцитов." },
					App.Modal(() => App.Click(main, "menuItem6_Click")));
			}
		}

		[Fact]
		public void DemoOpensOnly31MedicinesDescriptions()
		{
			using (mainForm main = App.Start())
			{
				DataGrid grid = App.Get<DataGrid>(main, "dataGrid1");
				// The 31st row has no Latin name, so its window has no line for one.
				App.Choose(grid, main.ds_preparat.Tables[0], "Цитрамон");
				// Position is zero-based, so 30 puts Цитрамон at row 31, the last the test expects
				// the demo to open; Эналаприл then gets the demo notice instead.
				Assert.Equal(30, grid.BindingContext[main.ds_preparat.Tables[0]].Position);
				Assert.Equal(new[] { "Описание\nЦитрамон\r\n\r\nТаблетки от головной боли." }, App.Modal(() => App.Click(main, "dataGrid1_DoubleClick")));
				App.Choose(grid, main.ds_preparat.Tables[0], "Эналаприл");
				string shown = Assert.Single(App.Modal(() => App.Click(main, "dataGrid1_DoubleClick")));
				Assert.StartsWith("Вы работаете с демонстрационной версией", shown);
			}
		}

		[Fact]
		public void AboutShowsNameAndDemoState()
		{
			using (mainForm main = App.Start())
			{
				Assert.Equal(new[] { "О программе\nСправочник лекарственных средств\nДемонстрационная версия." }, App.Modal(() => App.Click(main, "menuItem4_Click")));
			}
		}

		[Fact]
		public void RegistrationRefusesWrongCodesAndStoresNothing()
		{
			using (mainForm main = App.Start())
			using (regForm reg = new regForm(main))
			{
				// CreateSubKey opens or creates the key; reading it first lets the last check
				// prove refusals left it unchanged.
				object stored = Registry.CurrentUser.CreateSubKey("Software\\SolmeRio").GetValue("Info");
				reg.Show();
				foreach (string code in new[] { "123456789", "код", "" })
				{
					// Digits, non-digit text and empty input each must give the same refusal and
					// leave the window open.
					reg.textBox2.Text = code;
					Assert.Equal(new[] { "Неверный регистрационный код." }, App.Modal(() => App.Click(reg, "menuItem1_Click")));
					Assert.True(reg.Visible);
				}
				Assert.Equal(stored, Registry.CurrentUser.CreateSubKey("Software\\SolmeRio").GetValue("Info"));
				// The main form's registration state must stay unset after refusals.
				Assert.False(main.isregged);
				Assert.Equal(0UL, main.reginfo);
			}
		}
	}
}
