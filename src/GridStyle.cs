/*
 * Builds and runs SQL that reads entries from 收支明细, joined to its 收支 and 收支项目 lookup tables, then
 * loads the results into a C1FlexGrid, formats that grid and colours its rows. Every query reads
 * the shared sqlAccess.usertype and sqlAccess.userid, and adds a "用户编号 = userid" filter for
 * restricted users. The grid overloads pass their DataSet to GridEdit.SetDatainGrid, while the
 * formatting branch finds columns through colname, so the select list and that enum must stay in
 * step. The string overload stores one formatted total in sqlAccess.shouru or sqlAccess.zhichu
 * instead.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;
using System.Collections.Specialized;

namespace MyDBApp
{
	internal class GridStyle
	{
		#region 初始化界面 令说就是初始化各个网格
		public static void Grid_initialize(string textbox,string sqlstr )
		{
			string str1 = "";			//保存结果1
			
			// The appended clause starts with " and", so the caller's sqlstr must already contain
			// a where clause; unlike the grid overloads, which test for "√", only the value "×"
			// adds the filter here.
			if(sqlAccess.usertype == "×")//根据权限添加查询条件
			{
				sqlstr = sqlstr+" and 用户编号= "+sqlAccess.userid;
			}
			DataSet ds = sqlAccess.selectdb(sqlstr);	//申请一个DataSet
					
			// Only the first column of the first row is read, and with zero rows neither total is
			// changed.
			if(ds.Tables[0].Rows.Count>0)
			{		
				str1=ds.Tables[0].Rows[0].ItemArray[0].ToString();
				// A database null in that cell becomes empty text, which Convert.ToDecimal would
				// reject, so it is replaced by "0" and stored as a zero amount.
				if(str1=="")
				{
					str1 = "0";
				}

				if(textbox == "收入")
				{
					// "C2" formats as currency in the current culture with two decimals, e.g.
					// 1234.5 becomes "¥1,234.50" under zh-CN; text other than 收入 or 支出 stores
					// nothing.
					sqlAccess.shouru=Convert.ToDecimal(str1).ToString("C2");
				}
				else if(textbox == "支出")
				{
					sqlAccess.zhichu=Convert.ToDecimal(str1).ToString("C2");
				}
			}
		}

		public static void Grid_initialize(C1.Win.C1FlexGrid.C1FlexGrid Grid, string key, string value)
		{
			try
			{
				string sqlStr = "";				//保存查询语句

				if(value == "收支")
				{
					// The key becomes plain integer text before it goes into the SQL; non-numeric
					// input throws and ends in the message box below.
					string idKey = NumericKey(key);
					if(sqlAccess.usertype == "√")//根据权限头添加查询条件
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.收支="+idKey+
							" order by a.id";
					}
					else
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.收支="+idKey+
							" and a.用户编号= "+sqlAccess.userid+" order by a.id";
					}
				}
				else if(value == "项目")
				{
					string idKey = NumericKey(key);
					if(sqlAccess.usertype == "√")//根据权限头添加查询条件
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.项目="+idKey+
							" order by a.id";
					}
					else
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.项目="+idKey+
							" and a.用户编号= "+sqlAccess.userid+" order by a.id";
					}
				}
				else if(value == "摘要")
				{
					// Doubling single quotes keeps the key inside the quoted LIKE pattern; a null
					// key gives '%%', which matches every non-null summary.
					string likeKey = (key ?? "").Replace("'", "''");	//转义单引号
					if(sqlAccess.usertype == "√")//根据权限头添加查询条件
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.摘要 like '%"+likeKey+"%'"+
							" order by a.id";
					}
					else
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.摘要 like '%"+likeKey+"%'"+
							" and a.用户编号= "+sqlAccess.userid+" order by a.id";
					}
				}
				else if(value == "用户")
				{
					// Like the other filters, a user other than "√" sees only his own entries.
					sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
						"from 收支明细 a, 收支 b,收支项目 c "+
						"where a.收支=b.id and a.项目=c.id "+
						"and a.用户编号= "+NumericKey(key)+
						(sqlAccess.usertype == "√" ? "" : " and a.用户编号= "+sqlAccess.userid)+" order by a.id";
				}

				DataSet ds = sqlAccess.selectdb(sqlStr);		// 响应按钮进行查询

				GridEdit.SetDatainGrid(Grid,ds);		//加载网格
			}
			catch(Exception ex)
			{
				// An exception raised before the load, such as a bad numeric key or a failed
				// query, skips GridEdit.SetDatainGrid, so the grid keeps its earlier contents.
				MessageBox.Show(ex.Message.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		//将编号类查询条件转换为整数文本
		private static string NumericKey(string key)
		{
			// For example " 007 " gives 7 and then "7", and "-5" stays "-5"; empty, non-numeric or
			// out-of-range text throws FormatException or OverflowException, and a null key throws
			// on Trim.
			long number = long.Parse(key.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
			return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void Grid_initialize(C1.Win.C1FlexGrid.C1FlexGrid Grid,string qrystr)
		{
			// Any non-null qrystr, whatever its text, reloads all entries this user may see; null
			// formats the columns instead, which needs the grid to have at least the nine columns
			// that colname and column 0 address.
			if(qrystr != null)
			{
				try
				{
					string sqlStr = "";				//保存查询语句

					if(sqlAccess.usertype == "√")//根据权限头添加查询条件
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"order by a.id";
					}
					else
					{
						sqlStr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 "+
							"from 收支明细 a, 收支 b,收支项目 c "+
							"where a.收支=b.id and a.项目=c.id "+
							"and a.用户编号= "+sqlAccess.userid+" order by a.id";
					}
					
					DataSet ds = sqlAccess.selectdb(sqlStr);		// 响应按钮进行查询

					GridEdit.SetDatainGrid(Grid,ds);		//加载网格
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				//以下代码为对网格格式设置的

				//设置日期列、金额列的数据类型
				Grid.Cols[(int)colname.日期].DataType = typeof(DateTime);
				// This formatting branch has no try block, so a failed lookup query or a duplicate
				// key below reaches the caller.
				Grid.Cols[(int)colname.金额].DataType = typeof(decimal);

				//为收支列、项目列加载数据映射
				DataSet dsShouzhi = sqlAccess.selectdb("select id,收支 from 收支");
				DataSet dsXiangmu = sqlAccess.selectdb("select id,项目 from 收支项目");
				// Keys are trimmed id text and values are trimmed names; ListDictionary.Add throws
				// ArgumentException when two rows share a trimmed id.
				ListDictionary shouzhiMap = new ListDictionary();
				ListDictionary xiangmuMap = new ListDictionary();
				foreach(DataRow dr in dsShouzhi.Tables[0].Rows)
				{
					shouzhiMap.Add(dr[0].ToString().Trim(), dr[1].ToString().Trim());
				}
				Grid.Cols[(int)colname.收支].DataMap = shouzhiMap;
				foreach(DataRow dr in dsXiangmu.Tables[0].Rows)
				{
					xiangmuMap.Add(dr[0].ToString().Trim(), dr[1].ToString().Trim());
				}
				Grid.Cols[(int)colname.项目].DataMap = xiangmuMap;

				//将id、用户编号列设置为不显示
				Grid.Cols[(int)colname.id].Visible = false;
				Grid.Cols[(int)colname.用户编号].Visible = false;

				#region 显示列对齐方式
				//首列对齐方式
				Grid.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				//日期列对齐方式
				Grid.Cols[(int)colname.日期].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				//收支列对齐方式
				Grid.Cols[(int)colname.收支].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				//金额列对齐方式
				Grid.Cols[(int)colname.金额].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				//项目列对齐方式
				Grid.Cols[(int)colname.项目].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				//备注对齐方式
				Grid.Cols[(int)colname.备注说明].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				//固定列对齐方式设为统一的居中对齐
				for(int i=0;i<Grid.Cols.Count;i++)
				{
					// TextAlignFixed applies to fixed cells such as the header row, so headers
					// stay centred even over the left-aligned 备注说明 column.
					Grid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				}
				#endregion

				#region 第一行高度、列的宽度
				//设置标题行的高度
				Grid.Rows[0].Height = 24;
				//设置ID列的宽度
				Grid.Cols[(int)colname.id].Width = 31;
				//设置日期列的宽度
				Grid.Cols[(int)colname.日期].Width = 90;
				//设置收支列的宽度
				Grid.Cols[(int)colname.收支].Width = 80;
				//设置金额列的宽度
				Grid.Cols[(int)colname.金额].Width = 100;
				//设置项目列的宽度
				Grid.Cols[(int)colname.项目].Width = 100;
				//设置摘要列的宽度
				Grid.Cols[(int)colname.摘要].Width = 100;
				//设置备注说明列的宽度
				Grid.Cols[(int)colname.备注说明].Width = 400;
				#endregion
			}
		}
		#endregion

		#region 加背景色
		/** 
		* 方法：公用方法      
		* 功能：对某一行的首列设置字体颜色
		* 参数：FlexGrid Grid 传入C1Grid对象
		* 参数：Color color 传入字体颜色
		* 参数：int rowindex 传入哪 行
		**/
		public static void Grid_Col_Color(C1.Win.C1FlexGrid.C1FlexGrid Grid,Color color,int rowindex)
		{
			// The style is named after the colour, e.g. "Red" for Color.Red, and only its
			// ForeColor is set, on column 0 of the given row.
			CellStyle style = Grid.Styles.Add(color.Name);
			style.ForeColor = color;
			Grid.SetCellStyle(rowindex,0,style);
		}

		/** 
		* 方法：公用方法      
		* 功能：对网格的某一行设置颜色
		* 参数：FlexGrid Grid 传入C1Grid对象
		* 参数：Color color 传入行颜色
		* 参数：int rowindex 传入哪 行
		**/
		public static void Row_Color(C1.Win.C1FlexGrid.C1FlexGrid Grid,Color color,int rowindex)
		{
			// One style named after the colour is applied to every non-fixed cell of the row, and
			// only its BackColor is set.
			CellStyle style = Grid.Styles.Add(color.Name);
			style.BackColor = color;
			// The loop starts at 1 so the fixed first column keeps its own style.
			for(int i=1;i<Grid.Cols.Count;i++)
				Grid.SetCellStyle(rowindex,i,style);
		}
		#endregion
				#region 内部枚举
		//网格列结构 开始的序号是1
		public enum colname:int
		{
			/// <summary>
			/// The numbers match the positions of a.id through a.备注说明 in the select lists, with
			/// grid column 0 left outside the enum; reordering either misplaces every colname
			/// lookup.
			/// </summary>
			id=1,
			用户编号=2,
			日期=3,
			收支=4,
			金额=5,
			项目=6,
			摘要=7,
			备注说明=8
		}
		#endregion
	}
}
