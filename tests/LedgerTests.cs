/*
 * Drives the ledger form through the Ui helpers against the three seeded entries, logged in as
 * admin (user 1, type "√") or as the ordinary user (user 2, type "×"). Each test clicks toolbar
 * items, edits cells or answers dialogs. It then checks the grid, the income and expense labels or
 * the database through Sql. Grid row 0 holds the column names, and column 0 holds row numbers or
 * an edit mark.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MyDBApp.Tests
{
	// The seeded ledger: 1 admin 收入 100 工资, 2 admin 支出 30 餐饮 午饭, 3 user 支出 20 交通 it's 地铁
	public class LedgerTests : Ui
	{
		/// <summary>
		/// The DataGridView counts data rows from 0, while grid row 0 is the header, so grid row r
		/// is DataGridView row r-1; column indexes are the same.
		/// </summary>
		private DataGridViewCell Cell(int row, int col)
		{
			return ((DataGridView)grid).Rows[row - 1].Cells[col];
		}

		private void AssertTotals(decimal income, decimal expense)
		{
			// Both totals are compared as currency with two decimals in the zh-CN culture that Ui
			// sets.
			Assert.Equal(income.ToString("C2"), Text("shouru"));
			Assert.Equal(expense.ToString("C2"), Text("zhichu"));
		}

		[Fact]
		public void OpeningAsOrdinaryUserShowsTheNameLabelAndOwnEntries()
		{
			Open("2", "×", "user");

			Assert.Equal(2, Field<ToolStripComboBox>(form, "toolStripComboBox1").Items.Count);
			Assert.Equal(6, Field<ToolStripComboBox>(form, "toolStripComboBox2").Items.Count);
			Assert.False(Field<ToolStripComboBox>(form, "toolStripComboBox3").Visible);
			Assert.Equal(" 当前用户: [ user ] ", Text("currentUser"));
			// Count includes the header row, so 2 means the ordinary user sees only the one entry
			// of user 2.
			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal("it's 地铁", grid[1, 7]);
			Assert.False(grid.Cols[1].Visible);
			Assert.Equal(new DateTime(2026, 12, 3), grid[1, 3]);
		}

		[Fact]
		public void QueryShowsEveryEntryWithTotals()
		{
			Open("1", "√", "admin");
			Click("tbQuery");

			Assert.Equal(4, grid.Rows.Count);
			Assert.Equal("日期", grid[0, 3]);
			Assert.Equal("收入", grid[1, 4]);
			// Income is the single 100 entry; expense is 30 + 20 = 50.
			AssertTotals(100, 50);
		}

		[Fact]
		public void OrdinaryUserQueriesAndTotalsOnlyOwnEntries()
		{
			Open("2", "×", "user");
			Click("tbQuery");

			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal("2", grid[1, 2].ToString());
			// Only user 2's entry counts, so income is 0 and expense 20.
			AssertTotals(0, 20);
		}

		[Fact]
		public void AddedEntryIsSavedForTheUserAndReloaded()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Click("tbadd");

			// The new row takes index 4, the old Count, and becomes the current row.
			Assert.Equal("插入", grid[4, 0]);
			Assert.Equal(4, grid.Row);
			Edit(4, 3, "2026-12-05");
			Edit(4, 4, "支出");
			Edit(4, 5, "12.5");
			Edit(4, 6, "交通");
			Edit(4, 7, "打车");
			Click("tbsave");

			Assert.False(sqlAccess.savetip);
			Assert.Equal(5, grid.Rows.Count);
			// After a successful save the grid is reloaded, so column 0 holds the row number 4
			// instead of the mark.
			Assert.Equal(4, grid[4, 0]);
			Assert.Equal(new DateTime(2026, 12, 5), grid[4, 3]);
			Assert.Equal("交通", grid[4, 6]);
			// Expense grows from 50 to 50 + 12.5 = 62.5.
			AssertTotals(100, 62.5m);
			// The item chosen as 交通 is stored as its key 4, the same key the seeded 交通 entry uses.
			Assert.Equal(1L, Sql("select count(*) from 收支明细 where 用户编号=1 and 收支=2 and 金额=12.5 and 项目=4 and 摘要='打车'"));
		}

		[Fact]
		public void FailedInsertKeepsItsMarkAndTheNextRowsAreSaved()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Click("tbadd");
			// Row 4 gets no date, so its insert fails; the copy of row 1 appended next as row 5 is
			// still saved.
			Edit(4, 4, "收入");
			Edit(4, 6, "奖金");
			grid.Select(1, 3);
			Click("tbcopy");

			Assert.Equal(new[] { "提示" }, Answering(() => Click("tbsave"), Press(DialogResult.OK)));
			Assert.Equal("插入", grid[4, 0]);
			Assert.True(sqlAccess.savetip);
			// Two records now carry row 1's summary, the seeded one and the saved copy.
			Assert.Equal(2L, Sql("select count(*) from 收支明细 where 摘要='十二月工资'"));
			Edit(4, 3, "2026-12-07");
			Click("tbsave");
			Assert.False(sqlAccess.savetip);
			// With a date given, the second save succeeds: header plus 3 seeded rows plus 2 new
			// ones makes 6.
			Assert.Equal(6, grid.Rows.Count);
		}

		[Fact]
		public void CopiedEntryIsSavedAsANewOne()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			grid.Select(2, 3);
			Click("tbcopy");

			Assert.Equal("插入", grid[4, 0]);
			Assert.Equal("午饭", grid[4, 7]);
			Click("tbsave");

			Assert.Equal(5, grid.Rows.Count);
			Assert.Equal(2L, Sql("select count(*) from 收支明细 where 用户编号=1 and 收支=2 and 金额=30 and 项目=3 and 摘要='午饭'"));
		}

		[Fact]
		public void EditedEntryIsUpdatedWithItemListAndMemoBox()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			// Item 7 is added to the database after the form opened, and the edit below must still
			// be able to choose it.
			Sql("insert into 收支项目 values (7, '医疗')");
			Edit(2, 6, "医疗");
			Edit(2, 5, "35");

			// Editing a saved row gives it the 修改 mark.
			Assert.Equal("修改", grid[2, 0]);
			TextBox memo = Field<TextBox>(form, "textBox1");
			// While column 8 is being edited, the memo box is shown, so text with line breaks can
			// be entered there; selecting another row hides it.
			grid.CurrentCell = Cell(2, 8);
			grid.BeginEdit(true);
			grid.Editor.Text = "x";
			Assert.True(memo.Visible);
			grid.EndEdit();
			memo.Text = "第一行\r\n第二行";
			grid.Select(1, 3);
			Assert.False(memo.Visible);
			Click("tbsave");

			Assert.Equal(1L, Sql("select count(*) from 收支明细 where id=2 and 项目=7 and 金额=35 and 备注说明='第一行\r\n第二行'"));
			Assert.Equal("医疗", grid[2, 6]);
		}

		[Fact]
		public void DeletedEntryIsGoneAfterSave()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			grid.Select(2, 3);
			Click("tbdel");

			Assert.Equal("删除", grid[2, 0]);
			Click("tbsave");

			// Three rows minus one deleted leaves 2 data rows, and the third entry moves up to row
			// 2.
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal("十二月工资", grid[1, 7]);
			Assert.Equal("it's 地铁", grid[2, 7]);
			Assert.Equal(0L, Sql("select count(*) from 收支明细 where id=2"));
		}

		[Fact]
		public void DeletingAnUnsavedRowTakesItOut()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Click("tbadd");
			Click("tbdel");

			// The unsaved row is removed at once, so Count is back to 4, and the save adds no
			// record.
			Assert.Equal(4, grid.Rows.Count);
			Click("tbsave");
			Assert.Equal(3L, Sql("select count(*) from 收支明细"));
		}

		[Fact]
		public void OneSaveAppliesInsertUpdateAndSeveralDeletes()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Edit(1, 5, "120");
			grid.Select(2, 3);
			Click("tbdel");
			grid.Select(3, 3);
			Click("tbdel");
			Click("tbadd");
			Edit(4, 3, "2026-12-06");
			Edit(4, 4, "收入");
			Edit(4, 6, "奖金");
			Click("tbsave");

			// Three seeded records, minus two deleted, plus one inserted, leaves 2 records and a
			// grid of header plus 2 rows.
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal(2L, Sql("select count(*) from 收支明细"));
			Assert.Equal(120m, Convert.ToDecimal(Sql("select 金额 from 收支明细 where id=1")));
		}

		[Fact]
		public void FailedSaveKeepsMarksAndBlocksClosing()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Edit(1, 7, "奖金");
			// With the file gone, the connection cannot open, so the save fails.
			File.Delete("db.mdb");

			Assert.Equal(new[] { "提示" }, Answering(() => Click("tbsave"), Press(DialogResult.OK)));
			Assert.True(sqlAccess.savetip);
			Assert.Equal("修改", grid[1, 0]);
			// Yes at the close prompt tries to save again; that fails and shows a message, so the
			// form stays open.
			Answering(() => Click("tbexit"), Press(DialogResult.Yes), Press(DialogResult.OK));
			Assert.True(form.Visible);
		}

		[Fact]
		public void FilterByIncomeOrExpense()
		{
			Open("1", "√", "admin");
			// Choosing a value reloads the grid at once, with no query click.
			Choose("toolStripComboBox1", "支出");

			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal("支出", grid[1, 4]);
			Assert.Equal("支出", grid[2, 4]);
			AssertTotals(0, 50);
		}

		[Fact]
		public void FilterByItem()
		{
			Open("1", "√", "admin");
			Choose("toolStripComboBox2", "餐饮");

			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal("午饭", grid[1, 7]);
			AssertTotals(0, 30);
		}

		[Fact]
		public void FilterBySummaryTextWithAQuote()
		{
			Open("1", "√", "admin");
			ToolStripTextBox summary = Field<ToolStripTextBox>(form, "zhaiyao");
			// The quote in the filter text must not break the query.
			summary.Text = "it's";

			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal("it's 地铁", grid[1, 7]);
			AssertTotals(0, 20);
			// Clearing the box leaves the grid and totals as they were.
			summary.Text = "";
			Assert.Equal(2, grid.Rows.Count);
			AssertTotals(0, 20);
		}

		[Fact]
		public void FilterByUser()
		{
			Open("1", "√", "admin");
			Choose("toolStripComboBox3", "user");

			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal("it's 地铁", grid[1, 7]);
			AssertTotals(0, 20);
			form.Dispose();
			Open("2", "×", "user");
			Choose("toolStripComboBox3", "admin");
			// The ordinary user filtering by admin gets only the header row.
			Assert.Equal(1, grid.Rows.Count);
		}

		[Fact]
		public void NonNumericFilterKeyShowsMessageAndRunsNoQuery()
		{
			Open("1", "√", "admin");
			Click("tbQuery");

			// A key that is not a number only shows a message, and the grid keeps its 4 rows.
			Assert.Equal(new[] { "提示" }, Answering(() => GridStyle.Grid_initialize(grid, "1 or 1=1", "收支"), Press(DialogResult.OK)));
			Assert.Equal(4, grid.Rows.Count);
		}

		[Fact]
		public void ExportWritesTabSeparatedGridFromColumnThree()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			string path = Path.GetFullPath("收支.xls");
			File.Delete(path);
			Action<Form> saveAs = dialog =>
			{
				Find<ComboBox>(dialog, "").Text = path;
				Find<Button>(dialog, "Save").PerformClick();
			};

			// Cancelling the save dialog writes no file.
			Answering(() => Click("tbexport"), Press(DialogResult.Cancel));
			Assert.False(File.Exists(path));
			Click("tbadd");
			Answering(() => Click("tbexport"), saveAs, Press(DialogResult.OK));
			string[] lines = File.ReadAllLines(path, Encoding.GetEncoding(0));
			// The empty added row becomes five tabs between six empty fields, since export starts
			// at column 3.
			Assert.Equal("\t\t\t\t\t", lines[4]);
			Assert.Equal("日期\t收支\t金额\t项目\t摘要\t备注说明", lines[0]);
			Assert.Equal(new DateTime(2026, 12, 1) + "\t收入\t100\t工资\t十二月工资\t", lines[1]);
		}

		[Fact]
		public void PrintShowsDialogsThenPrintsLandscape()
		{
			Open("1", "√", "admin");
			// Printing an empty grid opens no dialog, as Answering with no answers expects.
			Answering(() => Click("tbprint"));
			Click("tbQuery");
			PrintDocument document = grid.PrintParameters.PrintDocument;
			// The preview controller renders pages without a printer, so the page count can be
			// checked.
			document.PrintController = new PreviewPrintController();

			Answering(() => Click("tbprint"), Press(DialogResult.OK), Press(DialogResult.OK));
			Assert.True(document.DefaultPageSettings.Landscape);
			Assert.Single(((PreviewPrintController)document.PrintController).GetPreviewPageInfo());
		}

		[Fact]
		public void SelectedAmountsAreSummed()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Click("tbadd");
			grid.CurrentCell = Cell(1, 5);
			Cell(4, 5).Selected = true;
			// The selected sum is computed on mouse move, so OnMouseMove is called directly by
			// reflection.
			typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0) });

			// 150 equals 100 + 30 + 20, so the sum covers rows 1 to 4, and the empty new row adds
			// nothing.
			Assert.Equal("    求和 = " + 150m.ToString("C2"), Text("toolStripLabel6"));
		}

		[Fact]
		public void ClosingWithUnsavedChangesAsksAndCancelStays()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Edit(1, 7, "奖金");

			// Cancel at the close prompt keeps the form; Yes then saves and closes it.
			Answering(() => Click("tbexit"), Press(DialogResult.Cancel));
			Assert.True(form.Visible);
			Answering(() => Click("tbexit"), Press(DialogResult.Yes));
			Assert.False(form.Visible);
			Assert.Equal("奖金", Sql("select 摘要 from 收支明细 where id=1"));
		}

		[Fact]
		public void QueryWithUnsavedChangesCanDiscardThem()
		{
			Open("1", "√", "admin");
			Click("tbQuery");
			Edit(1, 7, "奖金");

			// Answering No discards the edit: savetip is cleared and the grid is reloaded from the
			// unchanged record.
			Answering(() => Click("tbQuery"), Press(DialogResult.No));
			Assert.False(sqlAccess.savetip);
			Assert.Equal("十二月工资", grid[1, 7]);
			Assert.Equal("十二月工资", Sql("select 摘要 from 收支明细 where id=1"));
		}

		[Fact]
		public void SelectdbOnAFailingQueryAnswersNull()
		{
			Open("1", "√", "admin");
			// The result starts non-null, so the null check proves selectdb overwrote it.
			DataSet result = new DataSet();

			Answering(() => result = sqlAccess.selectdb("select * from 没有的表"), Press(DialogResult.OK));
			Assert.Null(result);
		}
	}
}
