/*
 * Checks the typed user name and password against 用户表 with a parameterized query. On a match it
 * copies the user's id, type, name and password into sqlAccess statics, then closes with OK so the
 * ledger opens.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace MyDBApp {

public class 登录 : System.Windows.Forms.Form {
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TextBox textUser;
	private System.Windows.Forms.TextBox textPwd;
	private System.Windows.Forms.Button btnLogin;
	private System.Windows.Forms.Button btnCancel;

	public 登录() {
		InitializeComponent();
	}

	private void InitializeComponent() {
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.textUser = new System.Windows.Forms.TextBox();
		this.textPwd = new System.Windows.Forms.TextBox();
		this.btnLogin = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(30, 28);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(60, 20);
		this.label1.Text = "用户名：";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(30, 63);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(60, 20);
		this.label2.Text = "密  码：";
		// 
		// textUser
		// 
		this.textUser.Location = new System.Drawing.Point(95, 25);
		this.textUser.Name = "textUser";
		this.textUser.Size = new System.Drawing.Size(140, 20);
		this.textUser.TabIndex = 0;
		// 
		// textPwd
		// 
		this.textPwd.Location = new System.Drawing.Point(95, 60);
		this.textPwd.Name = "textPwd";
		this.textPwd.PasswordChar = '*';
		this.textPwd.Size = new System.Drawing.Size(140, 20);
		this.textPwd.TabIndex = 1;
		// 
		// btnLogin
		// 
		this.btnLogin.Location = new System.Drawing.Point(60, 100);
		this.btnLogin.Name = "btnLogin";
		this.btnLogin.Size = new System.Drawing.Size(75, 25);
		this.btnLogin.TabIndex = 2;
		this.btnLogin.Text = "登录";
		this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(150, 100);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 25);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.Text = "取消";
		// 
		// 登录
		// 
		this.AcceptButton = this.btnLogin;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(280, 145);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.textUser);
		this.Controls.Add(this.textPwd);
		this.Controls.Add(this.btnLogin);
		this.Controls.Add(this.btnCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "登录";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "登录";
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	//按用户表核对用户名和密码，通过后记下用户编号、类型和名称
	private void btnLogin_Click(object sender, System.EventArgs e) {
		try 
		{
			sqlAccess.Connection = new OleDbConnection(sqlAccess.dbconnstring);
			OleDbDataAdapter da = new OleDbDataAdapter("select id,usertype from 用户表 where [user]=? and pwd=?", sqlAccess.Connection);
			// OleDb binds "?" placeholders by position, so these two calls must stay in the order
			// of user then pwd.
			da.SelectCommand.Parameters.AddWithValue("?", textUser.Text);
			da.SelectCommand.Parameters.AddWithValue("?", textPwd.Text);
			DataSet ds = new DataSet();
			da.Fill(ds);
			if (ds.Tables[0].Rows.Count == 0) 
			{
				MessageBox.Show("用户名或密码错误，请重新输入！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
				return;
			}
			sqlAccess.userid = ds.Tables[0].Rows[0][0].ToString();
			sqlAccess.usertype = ds.Tables[0].Rows[0][1].ToString();
			sqlAccess.textUser = textUser.Text;
			sqlAccess.textPwd = textPwd.Text;
			// A wrong password only shows the message, leaving the dialog open for another try.
			this.DialogResult = DialogResult.OK;
		}
		catch(System.Exception er) 
		{
			// Any failure, such as a missing database file, is shown, and the dialog stays open.
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}
	}

}

}
