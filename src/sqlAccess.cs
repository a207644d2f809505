/*
 * Runs SQL against an Access .mdb file through one shared OleDb connection and shows any error in
 * a message box instead of throwing it. Callers must open Connection before a command. sqlexec and
 * selectdb close it in finally, and sqlquery closes it after a successful fill, so each command in
 * a sequence needs its own Open. Query results go into a DataSet, which is either returned or
 * passed to GridEdit.SetDatainGrid. UpdateDs reads a per-row action marker from grid column 0,
 * writes inserts and updates row by row, gathers deletes into one statement, and reloads the grid
 * only when every command succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using C1.Win.C1FlexGrid;   //引入组件

using System.Data.OleDb;  //引入数据库连接中日库

namespace MyDBApp
{
    public static class sqlAccess
    {
        /// <summary>
        /// Bound as the user filter in UpdateDs's reload query whenever usertype is not "√".
        /// </summary>
        public static string userid = "";     //全局变量
        /// <summary>
        /// Shared by every method here and must be assigned before use; in this file only UpdateDs
        /// creates it, from dbconnstring.
        /// </summary>
        public static OleDbConnection Connection;
        public static OleDbCommand sqlexecute;
        /// <summary>
        /// The value "√" makes UpdateDs reload every user's rows; any other value limits the reload
        /// to userid.
        /// </summary>
        public static string usertype = "";  
        public static string textUser = "";
        public static string textPwd = "";
        public static string textUserName = "";
        public static string shouru = "";       //识别收入
        public static string zhichu = "";

        /// <summary>
        /// Jet resolves this relative Data Source against the process's current directory.
        /// </summary>
        public static string dbconnstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=db.mdb";
        /// <summary>
        /// Reused by every query; each call replaces it with a new adapter.
        /// </summary>
        private static OleDbDataAdapter da;

        public static bool savetip = false;

        /// <summary>
        /// Connection must already be open, because ExecuteNonQuery on a closed connection throws;
        /// that error is shown and false is returned.
        /// </summary>
        public static bool sqlexec(string sqlstr) //实现对数据库操作的方法sqlexec/，成功时返回true
        {
            try     // try    catch 抓取异常并处理
            {
                sqlexecute = new OleDbCommand();
                sqlexecute.CommandText = sqlstr;
                sqlexecute.CommandType = CommandType.Text;
                sqlexecute.Connection = Connection;
                sqlexecute.ExecuteNonQuery();
                return true;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            finally
            {
                // The connection is closed even on success, so a caller must Open again before the
                // next command.
                sqlexecute.Dispose();        //dispose() 释放命令对象
                Connection.Close();
            }
        }

        //带参数执行数据库操作，成功时返回true
        private static bool sqlexec(string sqlstr, params object[] values)
        {
            try
            {
                sqlexecute = new OleDbCommand();
                sqlexecute.CommandText = sqlstr;
                sqlexecute.CommandType = CommandType.Text;
                sqlexecute.Connection = Connection;
                foreach (object value in values)
                {
                    // OleDb binds "?" placeholders by position, not by name, so values must arrive
                    // in placeholder order; a null value is written as database NULL.
                    sqlexecute.Parameters.AddWithValue("?", value ?? DBNull.Value);
                }
                sqlexecute.ExecuteNonQuery();
                return true;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            finally
            {
                sqlexecute.Dispose();
                Connection.Close();
            }
        }

        //查询并显示在网格内
        public static void sqlquery(C1FlexGrid Grid, string sqlstr)
        {
            try
            {
                DataSet mydataset = new DataSet();
                da = new OleDbDataAdapter(sqlstr, Connection);
                // Fill opens a closed connection itself and closes it again, so the Close below
                // only matters when the caller opened it; on an exception the connection is not
                // closed here.
                da.Fill(mydataset);
                GridEdit.SetDatainGrid(Grid, mydataset);
                Connection.Close();
            }
            catch (Exception e1)

            {
                MessageBox.Show(e1.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //带参数查询并显示在网格内
        private static void sqlquery(C1FlexGrid Grid, string sqlstr, params object[] values)
        {
            try
            {
                DataSet mydataset = new DataSet();
                da = new OleDbDataAdapter(sqlstr, Connection);
                foreach (object value in values)
                {
                    // Same positional binding as the parameterized sqlexec, so values follow the
                    // order of the "?" marks in sqlstr.
                    da.SelectCommand.Parameters.AddWithValue("?", value ?? DBNull.Value);
                }
                da.Fill(mydataset);
                GridEdit.SetDatainGrid(Grid, mydataset);
                Connection.Close();
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public static DataSet selectdb(string querystr)   //在dataset 显示数据
        {
            try
            {
                DataSet mydataset = new DataSet();
                da = new OleDbDataAdapter(querystr, Connection);
                da.Fill(mydataset);
                return mydataset;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // A failed query returns null, so callers must check the result before using it.
                return null;
            }
            finally
            {
                Connection.Close();
            }
        }

        //////保存网格的操作处理
        public static void UpdateDs(C1FlexGrid Grid)
        {
            try
            {
                string sqlwheredel = "";
                string sqlstrins = "";   //插入
                string sqlstrupd = "";   //修改
                string sqlstrdel = "";    //删除
                List<object> delids = new List<object>();
                bool saved = true;   //各命令是否都已执行成功
                // Each save starts with a fresh connection built from dbconnstring.
                Connection = new OleDbConnection(dbconnstring);
                string querystr;
                object[] queryvalues;
                if (usertype == "√")
                {
                    querystr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 from 收支明细 a, 收支 b,收支项目 c where a.收支=b.id and a.项目=c.id order by a.id,a.用户编号";
                    queryvalues = new object[0];
                }
                else
                {
                    querystr = "select a.id,a.用户编号,a.日期,b.收支,a.金额,c.项目,a.摘要,a.备注说明 from 收支明细 a, 收支 b,收支项目 c where a.收支=b.id and a.项目=c.id and a.用户编号= ? order by a.id";
                    queryvalues = new object[] { userid };
                }
         

                #region switch处理网格行层操作
                // Row 0 is skipped. Column 0 of every other row holds "插入", "修改" or "删除"; any
                // other value leaves the row untouched.
                for (int i = 1; i < Grid.Rows.Count; i++) //处理网格内的插入、修改与删除的update/insert/delete
                {
                    string szid="" ;   //收支
                    string xmid="" ;  //子类
                   /////////////
                    foreach (string key in Grid.Cols[(int)GridStyle.colname.收支].DataMap.Keys)  //收支列
                    {
                        // Maps the cell back to a DataMap key: the cell matches if it equals a
                        // key's display text or the key itself. The last match wins, and no match
                        // leaves "" to be written. Example: with {"1":"收入","2":"支出"}, the cell
                        // "支出" gives "2" and the cell "1" gives "1".
                        if (Grid.Cols[(int)GridStyle.colname.收支].DataMap[key].ToString() == Grid[i, (int)GridStyle.colname.收支].ToString())
                        {
                            szid = key;
                        }
                        else if (key == Grid[i, (int)GridStyle.colname.收支].ToString())
                        {
                            szid = key;
                        }
                    }

                    // Same lookup as for 收支, giving the key for the 项目 column.
                    foreach (string key in Grid.Cols[(int)GridStyle.colname.项目].DataMap.Keys)  //子类列
                    {
                        if (Grid.Cols[(int)GridStyle.colname.项目].DataMap[key].ToString() == Grid[i, (int)GridStyle.colname.项目].ToString())
                        {
                            xmid = key;
                        }
                        else if (key == Grid[i, (int)GridStyle.colname.项目].ToString())
                        {
                            xmid = key;
                        }
                    }
                    if (Grid[i, 0].ToString()== "插入")
                    {
                        sqlstrins = "insert into 收支明细 (用户编号,日期,收支,金额,项目,摘要,备注说明) values (?,?,?,?,?,?,?)";

                        // Opened before every command because sqlexec closes the connection when
                        // it finishes.
                        Connection.Open(); //打开连接
                        // Arguments follow the seven placeholders in column order: 用户编号, 日期, 收支,
                        // 金额, 项目, 摘要, 备注说明. A failure clears saved and skips the recoloring below.
                        if (!sqlexec(sqlstrins, Convert.ToString(Grid[i, (int)GridStyle.colname.用户编号]), Convert.ToString(Grid[i, (int)GridStyle.colname.日期]), szid, Grid[i, (int)GridStyle.colname.金额], xmid,
                            Convert.ToString(Grid[i, (int)GridStyle.colname.摘要]), Convert.ToString(Grid[i, (int)GridStyle.colname.备注说明]))) { saved = false; continue; }
                        // Replaces the action marker with the row number, so a second save does
                        // not insert this row again. A row that failed keeps its marker.
                        Grid[i, 0] = i;
                        // After a successful insert, row i is passed to the GridStyle helpers with
                        // black and with white.
                        GridStyle.Grid_Col_Color(Grid, Color.Black, i);
                        GridStyle.Row_Color(Grid, Color.White, i);
                    }
                    else if(Grid[i, 0].ToString() == "修改")
                    {
                        // id comes last among the arguments because its placeholder follows the
                        // six in the set clause.
                        sqlstrupd = "update 收支明细 set 日期 = ?, 收支 = ?, 金额 = ?, 项目 = ?, 摘要 = ?, 备注说明 = ? where id = ?";

                        Connection.Open(); //打开连接
                        // A failure only clears saved; the loop still goes on to the remaining
                        // rows.
                        if (!sqlexec(sqlstrupd, Convert.ToString(Grid[i, (int)GridStyle.colname.日期]), szid, Grid[i, (int)GridStyle.colname.金额], xmid,
                            Convert.ToString(Grid[i, (int)GridStyle.colname.摘要]), Convert.ToString(Grid[i, (int)GridStyle.colname.备注说明]), Grid[i, (int)GridStyle.colname.id].ToString())) saved = false;
                    }
                    else if (Grid[i, 0].ToString() == "删除" )
                    {
                        // Each deleted row adds one "?", joined by " or id = ". Example: ids 5 and
                        // 9 give "? or id = ?", and delids holds ["5","9"] in the same order.
                        if (sqlstrdel != "")
                        {
                            sqlstrdel += " or id = ";
                        }
                        sqlstrdel += "?";
                        delids.Add(Grid[i, (int)GridStyle.colname.id].ToString());
                    }


                }

                // Deletes run after all inserts and updates, as one command with every collected
                // id.
                if (sqlstrdel != "")  //执行sqlstrdel的删除操作 
                {
                    // With the example above this becomes "delete from 收支明细 where id = ? or id =
                    // ?".
                    sqlwheredel = "delete from 收支明细 where id = " + sqlstrdel;
                    Connection.Open();
                    if (!sqlexec(sqlwheredel, delids.ToArray())) saved = false;
                }

                // After a failed command the grid is not reloaded, so the rows that were not
                // written keep their markers and can be saved again.
                if (!saved) return;

                // Opened for the reload; sqlquery closes it after filling the grid.
                Connection.Open();
              
                // For "√" the value list is empty, so no parameter is added and all rows come
                // back.
                sqlquery(Grid, querystr, queryvalues);      //重显刷新确保数据是最新的
                for (int i = 1; i < Grid.Rows.Count; i++)
                {
                    if (Grid[i, 0].ToString() == "删除")
                    {
                        Grid.Rows.Remove(i);
                        // Stepping back after Remove makes the row that moved into index i get
                        // checked too.
                        i--;
                    }
                }

               #endregion switch
              
            }
            catch (Exception e1)
            {
                // Errors the helpers do not catch land here, such as Open failing, and the
                // remaining rows are then left unprocessed.
                MessageBox.Show(e1.Message.ToString(), "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

    }
}
