using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyDBApp.Tests
{
	// Helpers that drive the program as a user does: a fresh db.mdb from the shipped schema, the
	// ledger logged in as a seeded user, toolbar clicks, cell edits and answers to the dialogs.
	public abstract class Ui : IDisposable
	{
		protected 收支明细 form;
		protected C1FlexGrid grid;
		private readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 50 };
		private readonly List<string> seen = new List<string>();
		private Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private Form last;

		protected Ui()
		{
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
			File.Delete("db.mdb");
			Sql(File.ReadAllText("db.sql") +
				"insert into 收支明细 (用户编号,日期,收支,金额,项目,摘要,备注说明) values " +
				"(1,'2026-12-01',1,100,1,'十二月工资',''), (1,'2026-12-02',2,30,3,'午饭',''), (2,'2026-12-03',2,20,4,'it''s 地铁','')");
			sqlAccess.savetip = false;
			dialogs.Tick += AnswerDialog;
			dialogs.Start();
		}

		public void Dispose()
		{
			sqlAccess.savetip = false;
			if (form != null) form.Dispose();
			dialogs.Dispose();
			Assert.Empty(seen);
		}

		protected static object Sql(string text)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=db.mdb"))
			{
				connection.Open();
				return new SqliteCommand(text, connection).ExecuteScalar();
			}
		}

		// The login sets these from 用户表
		protected void Open(string userid, string usertype, string user)
		{
			sqlAccess.userid = userid;
			sqlAccess.usertype = usertype;
			sqlAccess.textUser = user;
			form = new 收支明细();
			form.Show();
			grid = Field<C1FlexGrid>(form, "c1FlexGrid1");
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		protected void Click(string button)
		{
			Field<ToolStripItem>(form, button).PerformClick();
		}

		protected string Text(string item)
		{
			return Field<ToolStripItem>(form, item).Text;
		}

		protected void Choose(string combo, string text)
		{
			ToolStripComboBox box = Field<ToolStripComboBox>(form, combo);
			box.ComboBox.SelectedValue = text;
		}

		// Types into a cell, or picks from its list, as a user does.
		protected void Edit(int row, int col, string text)
		{
			grid.CurrentCell = ((DataGridView)grid).Rows[row - 1].Cells[col];
			grid.BeginEdit(true);
			if (grid.Editor is ComboBox)
			{
				((ComboBox)grid.Editor).SelectedItem = text;
			}
			else
			{
				grid.Editor.Text = text;
			}
			grid.EndEdit();
		}

		// Answers the dialog that has opened: with the next answer that the test gave, else with Cancel,
		// which Dispose reports as unexpected.
		private void AnswerDialog(object sender, EventArgs e)
		{
			if (Application.OpenForms.Count == 0) return;
			Form top = Application.OpenForms[Application.OpenForms.Count - 1];
			if (top == last || !top.Modal) return;
			last = top;
			seen.Add(top.Text);
			Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Press(DialogResult.Cancel);
			// an answer may open the next dialog, and Mono fires no tick while one runs
			top.BeginInvoke((MethodInvoker)(() => answer(top)));
		}

		// Runs the action while each dialog that opens gets the next answer; gives back the dialogs' captions.
		protected List<string> Answering(Action action, params Action<Form>[] given)
		{
			answers = new Queue<Action<Form>>(given);
			action();
			List<string> captions = new List<string>(seen);
			seen.Clear();
			Assert.Equal(given.Length, captions.Count);
			return captions;
		}

		protected static Action<Form> Press(DialogResult result)
		{
			return dialog => dialog.DialogResult = result;
		}

		protected static Action<Form> Button(string text)
		{
			return dialog => Find<Button>(dialog, text).PerformClick();
		}

		protected static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control.GetType() == typeof(T) && (text == null || control.Text == text)) return (T)control;
				T inner = Find<T>(control, text);
				if (inner != null) return inner;
			}
			return null;
		}
	}
}
