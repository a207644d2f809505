/*
 * Loads a query result into a C1FlexGrid and tracks unsaved edits by a mark in column 0 of each
 * row. GridAdd and GridCopy append rows through NewRow with the "插入" mark, and GridDel marks a row
 * "删除" or removes an unsaved one. GridSave calls sqlAccess.UpdateDs, then returns early with
 * savetip still set if any mark remains; only when none is left does it clear savetip and reload
 * the income and expense totals.
 */
using System;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;
using System.Data.OleDb;

namespace MyDBApp
{
	public static class GridEdit
	{
		//把查询结果显示到网格：第0行为列名，第0列为行号
		public static void SetDatainGrid(C1FlexGrid grid, DataSet ds)
		{
			DataTable table = ds.Tables[0];
			// Cutting back to the header row first drops every row of the previous result, so the
			// rows added next start empty.
			grid.Rows.Count = 1;
			grid.Rows.Count = table.Rows.Count + 1;
			for (int j = 0; j < table.Columns.Count; j++)
			{
				grid[0, j + 1] = table.Columns[j].ColumnName;
			}
			for (int i = 0; i < table.Rows.Count; i++)
			{
				grid[i + 1, 0] = i + 1;
				for (int j = 0; j < table.Columns.Count; j++)
				{
					object value = table.Rows[i][j];
					// DBNull becomes null, so an empty field shows as an empty cell.
					grid[i + 1, j + 1] = value is DBNull ? null : value;
				}
			}
		}

		//在末尾添加一行，标记为插入，属于当前用户
		public static void GridAdd(C1FlexGrid grid)
		{
			int row = NewRow(grid);
			grid[row, (int)GridStyle.colname.用户编号] = sqlAccess.userid;
			grid.Select(row, (int)GridStyle.colname.日期);
		}

		//复制当前行到末尾，标记为插入
		public static void GridCopy(C1FlexGrid grid)
		{
			int from = grid.Row;
			if (from < 1) return;
			int row = NewRow(grid);
			for (int j = (int)GridStyle.colname.用户编号; j <= (int)GridStyle.colname.备注说明; j++)
			{
				grid[row, j] = grid[from, j];
			}
		}

		//当前行标记为删除；尚未保存的插入行直接移去
		public static void GridDel(C1FlexGrid grid)
		{
			int row = grid.Row;
			if (row < 1) return;
			// A row that was never saved has no record to delete, so it is simply taken out.
			if (Convert.ToString(grid[row, 0]) == "插入")
			{
				grid.Rows.Remove(row);
				return;
			}
			grid[row, 0] = "删除";
			GridStyle.Grid_Col_Color(grid, Color.Red, row);
		}

		//保存并刷新合计；保存失败时标记留在网格中，savetip不清除
		public static void GridSave(C1FlexGrid grid)
		{
			sqlAccess.UpdateDs(grid);
			for (int i = 1; i < grid.Rows.Count; i++)
			{
				string mark = Convert.ToString(grid[i, 0]);
				if (mark == "插入" || mark == "修改" || mark == "删除") return;
			}
			sqlAccess.savetip = false;
			sqlAccess.Connection = new OleDbConnection(sqlAccess.dbconnstring);
			sqlAccess.Connection.Open();
			GridStyle.Grid_initialize("收入", "select sum(金额) from 收支明细 where 收支=1");
			sqlAccess.Connection.Open();
			GridStyle.Grid_initialize("支出", "select sum(金额) from 收支明细 where 收支=2");
		}

		private static int NewRow(C1FlexGrid grid)
		{
			int row = grid.Rows.Count;
			grid.Rows.Count = row + 1;
			grid[row, 0] = "插入";
			GridStyle.Grid_Col_Color(grid, Color.Red, row);
			return row;
		}
	}
}
