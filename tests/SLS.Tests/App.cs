using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using SLS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SLS.Tests
{
	/// <summary>
	/// Starts the program as Program.Main does, with the README's two arguments, and reaches into
	/// its windows the way a user would.
	/// </summary>
	public static class App
	{
		public static readonly string[] Args =
		{
			"SELECT number, rustitle as title, lattitle FROM preparat",
			"SELECT preparat.number, preparat.rustitle as title, preparat.lattitle FROM preparat, painref WHERE painref.preparatnumber = preparat.number AND painref.painnumber = @panenumber",
		};

		public static mainForm Start()
		{
			mainForm main = new mainForm(Args);
			main.Show();
			Application.DoEvents();
			return main;
		}

		public static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>Runs an event handler of the form, as a click on its control does.</summary>
		public static void Click(object form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Moves a grid to the row whose sort key in the table's view is text.</summary>
		public static void Choose(DataGrid grid, DataTable table, string text)
		{
			grid.BindingContext[table].Position = table.DefaultView.Find(text);
		}

		public static string Current(DataGrid grid, DataTable table, string column)
		{
			return ((DataRowView)grid.BindingContext[table].Current)[column].ToString();
		}

		/// <summary>
		/// Runs act and hands each modal window it opens (a MessageBox too) to look, then closes
		/// it. Returns what each window showed.
		/// </summary>
		public static List<string> Modal(Action act, Action<Form> look = null)
		{
			List<string> shown = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (!f.Modal || f.IsDisposed || f.Tag != null) continue;
					f.Tag = "seen";
					shown.Add(Shows(f));
					if (look != null) look(f);
					if (!f.IsDisposed && f.Visible) f.Close();
					return;
				}
			};
			timer.Start();
			try { act(); } finally { timer.Dispose(); }
			return shown;
		}

		static string Shows(Control c)
		{
			FieldInfo message = c.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (message != null) return (string)message.GetValue(c);
			string text = c.Text;
			foreach (Control child in c.Controls) text += "\n" + Shows(child);
			return text;
		}
	}
}
