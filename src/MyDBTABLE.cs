/*
 * Shows the 收支明细 table in a C1FlexGrid for browsing, editing, filtering, totalling, exporting and
 * printing. The toolbar buttons pass the grid to GridEdit for add, copy, delete and save, and to
 * GridStyle.Grid_initialize for loading and for the two sum queries; afterwards sqlAccess.shouru
 * and sqlAccess.zhichu are copied into the bottom boxes. The static sqlAccess class holds the
 * shared state: a fresh Connection is created before each load and opened before each helper call,
 * and savetip marks unsaved edits, which query and closing check first. A hidden multiline box
 * covers 备注说明 cells during editing, and a timer keeps it in place.
 */
using System;
using System. Drawing;
using System. Collections;
using System. ComponentModel;
using System. Windows. Forms;
using System. Data;
using System. Data. OleDb;

namespace MyDBApp {

public class 收支明细 : System.Windows.Forms.Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ToolStrip toolStrip;
	private System.Windows.Forms.ToolStripButton tbQuery;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
	private System.Windows.Forms.ToolStripButton tbadd;
	private System.Windows.Forms.ToolStripButton tbcopy;
	private System.Windows.Forms.ToolStripButton tbdel;
	private System.Windows.Forms.ToolStripButton tbsave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
	private System.Windows.Forms.ToolStripButton tbexport;
	private System.Windows.Forms.ToolStripButton tbprint;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
	private System.Windows.Forms.ToolStripButton tbexit;
	private System.Windows.Forms.Timer timer1;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripLabel toolStripLabel1;
	private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
	private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
	private System.Windows.Forms.TextBox textBox1;
	private System.Windows.Forms.ToolStripLabel toolStripLabel2;
	private System.Windows.Forms.ToolStripComboBox toolStripComboBox2;
	private System.Windows.Forms.ToolStripLabel toolStripLabel3;
	private System.Windows.Forms.ToolStripLabel toolStripLabel4;
	private System.Windows.Forms.ToolStripTextBox zhichu;
	private System.Windows.Forms.ToolStripTextBox shouru;
	private System.Windows.Forms.ToolStripLabel toolStripLabel5;
	private System.Windows.Forms.ToolStripTextBox zhaiyao;
	private System.Windows.Forms.ToolStripLabel currentUser;
	private System.Windows.Forms.ToolStripLabel toolStripLabel6;
	private System.Windows.Forms.ToolStripComboBox toolStripComboBox3;
		
	/// <summary>
	/// Overlay position for textBox1, rebuilt from the grid origin on every ChangeEdit in the 备注说明
	/// column.
	/// </summary>
	private int tempX;
	private int tempY;
	/// <summary>
	/// Vertical offset of the overlay inside the grid, recomputed by realtextboxY on each timer
	/// tick.
	/// </summary>
	private int textboxY;	
		
	/// 清理所有正在使用的资源。
	protected override void Dispose( bool disposing ) {
		if ( disposing && components != null) {
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Builds the controls and wires their events. textBox1 is added to Controls first, so it sits
	/// on top of the grid in z-order. The filled grid is added before the two strips, so the strips
	/// dock first and the grid takes the remaining area. timer1 starts enabled, so its Tick handler
	/// runs from the moment the form exists.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(收支明细));
		this.toolStrip = new System.Windows.Forms.ToolStrip();
		this.tbQuery = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
		this.tbadd = new System.Windows.Forms.ToolStripButton();
		this.tbcopy = new System.Windows.Forms.ToolStripButton();
		this.tbdel = new System.Windows.Forms.ToolStripButton();
		this.tbsave = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		this.tbexport = new System.Windows.Forms.ToolStripButton();
		this.tbprint = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
		this.tbexit = new System.Windows.Forms.ToolStripButton();
		this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
		this.timer1 = new System.Windows.Forms.Timer(this.components);
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
		this.shouru = new System.Windows.Forms.ToolStripTextBox();
		this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
		this.zhichu = new System.Windows.Forms.ToolStripTextBox();
		this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
		this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
		this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
		this.toolStripComboBox2 = new System.Windows.Forms.ToolStripComboBox();
		this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
		this.zhaiyao = new System.Windows.Forms.ToolStripTextBox();
		this.currentUser = new System.Windows.Forms.ToolStripLabel();
		this.toolStripComboBox3 = new System.Windows.Forms.ToolStripComboBox();
		this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
		this.textBox1 = new System.Windows.Forms.TextBox();
		this.toolStrip.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
		this.SuspendLayout();
		// 
		// toolStrip
		// 
		this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																																							this.tbQuery,
																																							this.toolStripSeparator11,
																																							this.tbadd,
																																							this.tbcopy,
																																							this.tbdel,
																																							this.tbsave,
																																							this.toolStripSeparator9,
																																							this.tbexport,
																																							this.tbprint,
																																							this.toolStripSeparator10,
																																							this.tbexit,
																																							this.toolStripLabel6});
		this.toolStrip.Location = new System.Drawing.Point(0, 0);
		this.toolStrip.Name = "toolStrip";
		this.toolStrip.Size = new System.Drawing.Size(1005, 31);
		this.toolStrip.TabIndex = 3;
		this.toolStrip.Text = "ToolStrip";
		// 
		// tbQuery
		// 
		this.tbQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbQuery.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.query));
		this.tbQuery.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbQuery.Name = "tbQuery";
		this.tbQuery.Size = new System.Drawing.Size(28, 28);
		this.tbQuery.Text = "toolStripButton1";
		this.tbQuery.ToolTipText = "查询";
		this.tbQuery.Click += new System.EventHandler(this.tbQuery_Click);
		// 
		// toolStripSeparator11
		// 
		this.toolStripSeparator11.Name = "toolStripSeparator11";
		this.toolStripSeparator11.Size = new System.Drawing.Size(6, 31);
		// 
		// tbadd
		// 
		this.tbadd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbadd.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.@add));
		this.tbadd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbadd.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbadd.Name = "tbadd";
		this.tbadd.Size = new System.Drawing.Size(28, 28);
		this.tbadd.Text = "toolStripButton2";
		this.tbadd.ToolTipText = "添加";
		this.tbadd.Click += new System.EventHandler(this.tbadd_Click);
		// 
		// tbcopy
		// 
		this.tbcopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbcopy.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.copy));
		this.tbcopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbcopy.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbcopy.Name = "tbcopy";
		this.tbcopy.Size = new System.Drawing.Size(28, 28);
		this.tbcopy.Text = "toolStripButton3";
		this.tbcopy.ToolTipText = "复制";
		this.tbcopy.Click += new System.EventHandler(this.tbcopy_Click);
		// 
		// tbdel
		// 
		this.tbdel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbdel.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.del));
		this.tbdel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbdel.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbdel.Name = "tbdel";
		this.tbdel.Size = new System.Drawing.Size(28, 28);
		this.tbdel.Text = "toolStripButton4";
		this.tbdel.ToolTipText = "删除";
		this.tbdel.Click += new System.EventHandler(this.tbdel_Click);
		// 
		// tbsave
		// 
		this.tbsave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbsave.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.save));
		this.tbsave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbsave.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbsave.Name = "tbsave";
		this.tbsave.Size = new System.Drawing.Size(28, 28);
		this.tbsave.Text = "toolStripButton5";
		this.tbsave.ToolTipText = "保存";
		this.tbsave.Click += new System.EventHandler(this.tbsave_Click);
		// 
		// toolStripSeparator9
		// 
		this.toolStripSeparator9.Name = "toolStripSeparator9";
		this.toolStripSeparator9.Size = new System.Drawing.Size(6, 31);
		// 
		// tbexport
		// 
		this.tbexport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbexport.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.excel));
		this.tbexport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbexport.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbexport.Name = "tbexport";
		this.tbexport.Size = new System.Drawing.Size(28, 28);
		this.tbexport.Text = "toolStripButton6";
		this.tbexport.ToolTipText = "导出到Excel";
		this.tbexport.Click += new System.EventHandler(this.tbexport_Click);
		// 
		// tbprint
		// 
		this.tbprint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbprint.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.print));
		this.tbprint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbprint.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbprint.Name = "tbprint";
		this.tbprint.Size = new System.Drawing.Size(28, 28);
		this.tbprint.Text = "toolStripButton7";
		this.tbprint.ToolTipText = "打印";
		this.tbprint.Click += new System.EventHandler(this.tbprint_Click);
		// 
		// toolStripSeparator10
		// 
		this.toolStripSeparator10.Name = "toolStripSeparator10";
		this.toolStripSeparator10.Size = new System.Drawing.Size(6, 31);
		// 
		// tbexit
		// 
		this.tbexit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbexit.Image = ((System.Drawing.Image)(MyDBApp.Properties.Resources.exit));
		this.tbexit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tbexit.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbexit.Name = "tbexit";
		this.tbexit.Size = new System.Drawing.Size(28, 28);
		this.tbexit.Text = "toolStripButton8";
		this.tbexit.ToolTipText = "关闭";
		this.tbexit.Click += new System.EventHandler(this.tbexit_Click);
		// 
		// toolStripLabel6
		// 
		this.toolStripLabel6.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.toolStripLabel6.Name = "toolStripLabel6";
		this.toolStripLabel6.Size = new System.Drawing.Size(0, 28);
		// 
		// timer1
		// 
		this.timer1.Enabled = true;
		this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		// 
		// toolStrip1
		// 
		this.toolStrip1.AutoSize = false;
		this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																																							this.toolStripLabel3,
																																							this.shouru,
																																							this.toolStripLabel4,
																																							this.zhichu,
																																							this.toolStripLabel1,
																																							this.toolStripComboBox1,
																																							this.toolStripLabel2,
																																							this.toolStripComboBox2,
																																							this.toolStripLabel5,
																																							this.zhaiyao,
																																							this.currentUser,
																																							this.toolStripComboBox3});
		this.toolStrip1.Location = new System.Drawing.Point(0, 500);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
		this.toolStrip1.ShowItemToolTips = false;
		this.toolStrip1.Size = new System.Drawing.Size(1005, 41);
		this.toolStrip1.TabIndex = 7;
		this.toolStrip1.Text = "toolStrip1";
		// 
		// toolStripLabel3
		// 
		this.toolStripLabel3.Name = "toolStripLabel3";
		this.toolStripLabel3.Size = new System.Drawing.Size(107, 38);
		this.toolStripLabel3.Text = " 金额合计： 收入 ";
		// 
		// shouru
		// 
		this.shouru.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
		this.shouru.ForeColor = System.Drawing.Color.Blue;
		this.shouru.Name = "shouru";
		this.shouru.Size = new System.Drawing.Size(130, 41);
		// Mono lays a ToolStripTextBox out at the width of its text; the minimum keeps the designed width
		this.shouru.TextBox.MinimumSize = new System.Drawing.Size(130, 0);
		// 
		// toolStripLabel4
		// 
		this.toolStripLabel4.Name = "toolStripLabel4";
		this.toolStripLabel4.Size = new System.Drawing.Size(41, 38);
		this.toolStripLabel4.Text = " 支出 ";
		// 
		// zhichu
		// 
		this.zhichu.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
		this.zhichu.ForeColor = System.Drawing.Color.Red;
		this.zhichu.Name = "zhichu";
		this.zhichu.Size = new System.Drawing.Size(130, 41);
		this.zhichu.TextBox.MinimumSize = new System.Drawing.Size(130, 0);
		// 
		// toolStripLabel1
		// 
		this.toolStripLabel1.Name = "toolStripLabel1";
		this.toolStripLabel1.Size = new System.Drawing.Size(95, 38);
		this.toolStripLabel1.Text = " 筛 选： 收/支 ";
		// 
		// toolStripComboBox1
		// 
		this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.toolStripComboBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
		this.toolStripComboBox1.Name = "toolStripComboBox1";
		this.toolStripComboBox1.Size = new System.Drawing.Size(75, 41);
		this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
		// 
		// toolStripLabel2
		// 
		this.toolStripLabel2.Name = "toolStripLabel2";
		this.toolStripLabel2.Size = new System.Drawing.Size(41, 38);
		this.toolStripLabel2.Text = " 项目 ";
		// 
		// toolStripComboBox2
		// 
		this.toolStripComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.toolStripComboBox2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
		this.toolStripComboBox2.Name = "toolStripComboBox2";
		this.toolStripComboBox2.Size = new System.Drawing.Size(75, 41);
		this.toolStripComboBox2.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox2_SelectedIndexChanged);
		// 
		// toolStripLabel5
		// 
		this.toolStripLabel5.Name = "toolStripLabel5";
		this.toolStripLabel5.Size = new System.Drawing.Size(35, 38);
		this.toolStripLabel5.Text = " 摘要";
		// 
		// zhaiyao
		// 
		this.zhaiyao.MaxLength = 18;
		this.zhaiyao.Name = "zhaiyao";
		this.zhaiyao.Size = new System.Drawing.Size(100, 41);
		this.zhaiyao.TextBox.MinimumSize = new System.Drawing.Size(100, 0);
		this.zhaiyao.TextChanged += new System.EventHandler(this.zhaiyao_TextChanged);
		// 
		// currentUser
		// 
		this.currentUser.Name = "currentUser";
		this.currentUser.Size = new System.Drawing.Size(65, 38);
		this.currentUser.Text = " 当前用户:";
		// 
		// toolStripComboBox3
		// 
		this.toolStripComboBox3.BackColor = System.Drawing.Color.WhiteSmoke;
		this.toolStripComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.toolStripComboBox3.Name = "toolStripComboBox3";
		this.toolStripComboBox3.Size = new System.Drawing.Size(75, 41);
		this.toolStripComboBox3.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox3_SelectedIndexChanged);
		// 
		// c1FlexGrid1
		// 
		this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
		this.c1FlexGrid1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.c1FlexGrid1.Cols = new C1.Win.C1FlexGrid.ColumnCollection(9, 1, 0, 0, 0, 75, resources.GetString("c1FlexGrid1.Cols"));
		this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.c1FlexGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.c1FlexGrid1.Location = new System.Drawing.Point(0, 31);
		this.c1FlexGrid1.Name = "c1FlexGrid1";
		this.c1FlexGrid1.Rows.Count = 2;
		this.c1FlexGrid1.Size = new System.Drawing.Size(1005, 469);
		this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
		this.c1FlexGrid1.TabIndex = 8;
		this.c1FlexGrid1.LeaveCell += new System.EventHandler(this.c1FlexGrid1_LeaveCell);
		this.c1FlexGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_BeforeEdit);
		this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
		this.c1FlexGrid1.ChangeEdit += new System.EventHandler(this.c1FlexGrid1_ChangeEdit);
		this.c1FlexGrid1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseMove);
		// 
		// textBox1
		// 
		this.textBox1.Location = new System.Drawing.Point(526, 95);
		this.textBox1.MaxLength = 400;
		this.textBox1.Multiline = true;
		this.textBox1.Name = "textBox1";
		this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textBox1.Size = new System.Drawing.Size(144, 168);
		this.textBox1.TabIndex = 9;
		this.textBox1.Visible = false;
		this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
		// 
		// 收支明细
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1005, 541);
		this.Controls.Add(this.textBox1);
		this.Controls.Add(this.c1FlexGrid1);
		this.Controls.Add(this.toolStrip1);
		this.Controls.Add(this.toolStrip);
		this.Name = "收支明细";
		this.ShowIcon = false;
		this.Text = "收支表";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.收支明细_FormClosing);
		this.Load += new System.EventHandler(this.收支表_Load);
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	public static DataSet FlexGrid_ds = new DataSet() ;

	public 收支明细() {
		InitializeComponent();
	}

	private void 收支表_Load(object sender, System.EventArgs e) {
		 
		try {
			// Starts the grid with only the header row; the later queries fill it.
			c1FlexGrid1.Rows.Count = 1;
			c1FlexGrid1.Cols.Count = 9;
			c1FlexGrid1.Styles.Normal.WordWrap = true;
			sqlAccess. Connection = new OleDbConnection(sqlAccess.dbconnstring);
			sqlAccess.Connection .Open();
			GridStyle .Grid_initialize(c1FlexGrid1,null);
			sqlAccess.Connection .Open();	
			// Each combo is bound to the row id and display-name table, and ValueMember makes
			// SelectedValue the name; the filter handlers map that name back to the id.
			this.toolStripComboBox1. ComboBox .DataSource =  sqlAccess.selectdb ("select id,收支 from 收支") .Tables[0] ;
			this.toolStripComboBox1. ComboBox .ValueMember =  "收支" ; 

			sqlAccess.Connection .Open();
			this.toolStripComboBox2. ComboBox .DataSource =  sqlAccess.selectdb ("select id,项目 from 收支项目") .Tables[0] ;
			this.toolStripComboBox2. ComboBox .ValueMember =  "项目" ; 
	
			sqlAccess.Connection .Open();
			this.toolStripComboBox3. ComboBox .DataSource =  sqlAccess.selectdb ("select id,[user] from 用户表") .Tables[0] ;
			this.toolStripComboBox3. ComboBox .ValueMember =  "user" ; 
			String user="";
			// Finds the logged-in user by name in column 1. Setting SelectedIndex raises
			// SelectedIndexChanged whenever the index actually changes, and that runs the user
			// filter. If no name matches, the selection stays where it was.
			for (int i=0;i<this.toolStripComboBox3.Items.Count ;i++)
			{
				DataRowView dr = (DataRowView)this.toolStripComboBox3.Items[i];
				user=dr.Row.ItemArray[1].ToString();
				if (user==sqlAccess.textUser) 
				{
					this.toolStripComboBox3. ComboBox .SelectedIndex=i;
					break;
				}

			}
			// When usertype equals "×", the user filter combo is hidden and the label shows only
			// the current user's name.
			if (sqlAccess.usertype=="×") 
			{
				this.toolStripComboBox3.Visible =false;
				this.currentUser.Text= this.currentUser.Text+ " [ "+sqlAccess.textUser+" ] ";
			}
			else 
			{
				this.toolStripComboBox3.Visible =true;
			}
					

		}
		catch(System.Exception er) {
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}

	}

	private void tbQuery_Click(object sender, System.EventArgs e) {
		// With unsaved edits the user chooses to save, discard or keep editing. A save that leaves
		// savetip true stops the reload, so the edits are not thrown away.
		if (sqlAccess.savetip==true) 
		{
			c1FlexGrid1.Select (1,0);
			String answer = MessageBox.Show("是否保存数据？\n\n点[是]保存\n\n点[否]不保存\n\n点[取消]继续编辑数据","提示",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1).ToString() ;
			if (answer=="Yes") 
			{
				GridEdit . GridSave(c1FlexGrid1);
				if (sqlAccess.savetip==true) return ;
			}
			else if (answer=="Cancel") 
			{
				return;
			}
			else if (answer=="No") 
			{
				sqlAccess.savetip=false;
			}
		}
		// Reloads every row without a filter and recomputes both sums over the whole table, 收支=1
		// and 收支=2.
		sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
		sqlAccess.Connection.Open ();
		GridStyle . Grid_initialize (c1FlexGrid1,"");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("收入","select sum(金额) from 收支明细 where 收支=1");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("支出","select sum(金额) from 收支明细 where 收支=2");
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;

	}

	private void tbadd_Click(object sender, System.EventArgs e) {
		try 
		{
			GridEdit . GridAdd (c1FlexGrid1);
			// The add, copy and delete buttons all set savetip, so query and closing ask before
			// the grid is reloaded or closed.
			sqlAccess.savetip=true;
		}
		catch(System.Exception er) 
		{
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}
	}

	private void tbcopy_Click(object sender, System.EventArgs e) {
		GridEdit . GridCopy (c1FlexGrid1);	
		sqlAccess.savetip=true;
	}

	private void tbdel_Click(object sender, System.EventArgs e) {
		GridEdit . GridDel (c1FlexGrid1);	
		sqlAccess.savetip=true;

	}

	private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
		// Column 0 holds the row's state for saving. Rows already marked "插入" or "删除" keep that
		// mark; any other edited row becomes "修改" and is coloured blue.
		if (this.c1FlexGrid1 [e.Row ,0].ToString ()!="插入"&&this.c1FlexGrid1 [e.Row ,0].ToString ()!="删除") 
		{
			this.c1FlexGrid1 [e.Row ,0]="修改";
			sqlAccess.savetip=true;
			GridStyle . Grid_Col_Color(c1FlexGrid1,Color.Blue ,e.Row);
			c1FlexGrid1.Cols[0].TextAlign=C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter ; 
			c1FlexGrid1.AutoSizeRow (e.Row);
		}
	}

	private void tbsave_Click(object sender, System.EventArgs e) {
		// A grid with only the header row has nothing to save.
		if (c1FlexGrid1.Rows .Count ==1) return ;
		GridEdit . GridSave(c1FlexGrid1);	
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;
	}

	private void tbexit_Click(object sender, System.EventArgs e) {
		this.Close () ;
	}

	/// <summary>
	/// Runs as the editor text changes, and acts only in the 备注说明 column. It grows the row to fit
	/// the text and places textBox1 over the cell.
	/// </summary>
	private void c1FlexGrid1_ChangeEdit(object sender, System.EventArgs e) {
		Graphics g;
		g = c1FlexGrid1.CreateGraphics();
		try 
		{
			if (c1FlexGrid1.Col==(int)GridStyle.colname.备注说明) 
			{
				 this.textBox1.Visible =true;
				this.textBox1.Width =this.c1FlexGrid1.Cols [this.c1FlexGrid1.Col ].WidthDisplay ;

				tempX = c1FlexGrid1.Left;
				tempY = c1FlexGrid1.Top + 26;

				StringFormat format = new StringFormat();
				int width = c1FlexGrid1.Cols[c1FlexGrid1.Col].WidthDisplay - 2;
				string stringValue = c1FlexGrid1.Editor.Text;
				Font font = c1FlexGrid1.Font;

				// Measures the text wrapped to the column width minus 2. The row only grows: if
				// the text measures 40 high and the row is 18, the row becomes 44, and a shorter
				// text never shrinks it.
				SizeF stringsize = g.MeasureString(stringValue, font, width, format);

				C1.Win.C1FlexGrid.Row row = c1FlexGrid1.Rows[c1FlexGrid1.Row];

				if (stringsize.Height + 4 > row.HeightDisplay)
				{
					row.HeightDisplay = (int)stringsize.Height + 4;
				}

		
				// Setting Text raises textBox1_TextChanged, which writes the same value straight
				// back into the cell.
				this.textBox1.Text =(string)c1FlexGrid1 [this.c1FlexGrid1 .Row ,this.c1FlexGrid1 .Col ]    ;


				// Adds the widths of every column left of the current one, fixed column 0
				// included. With widths 20, 80 and 100 before column 3, tempX is Left + 200, and
				// the box then sits 2 pixels further right.
				for(int i = 0; i< c1FlexGrid1.Col; i++)
				{
					tempX += c1FlexGrid1.Cols[i].WidthDisplay;
				}

				
				// Adds the heights of rows 1 through the current row inclusive, on top of Top plus
				// a fixed 26.
				for (int i = 1; i <= c1FlexGrid1.Row; i++) 
				{
					tempY += c1FlexGrid1.Rows[i].HeightDisplay;
				}

				// ScrollPosition is negative once the grid is scrolled, so adding it moves the box
				// along with the visible cells.
				if (c1FlexGrid1.ScrollPosition.X<0)tempX=tempX+c1FlexGrid1.ScrollPosition .X;
				if (c1FlexGrid1.ScrollPosition.Y<0)tempY=tempY+c1FlexGrid1.ScrollPosition .Y;//绘制滚动条位置到行列值的位移	

				this.textBox1 .Left=tempX+2;
				this.textBox1 .Top =tempY ;

			}

		}
		catch(System.Exception er) 
		{
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}
		finally
		{
			// The Graphics object from CreateGraphics is released even when measuring or
			// positioning throws.
			g.Dispose();
		}

	}

	private void c1FlexGrid1_LeaveCell(object sender, System.EventArgs e) {
		// Hides the overlay as soon as the cursor moves to another cell, so it never shows over
		// the wrong cell.
		this.textBox1 .Visible =false;
	
	}

	/// <summary>
	/// An empty overlay leaves a null cell as it is; otherwise the text goes into the cell, and
	/// AutoSizeRow then refits the row to the new text.
	/// </summary>
	private void textBox1_TextChanged(object sender, System.EventArgs e) {
		if (c1FlexGrid1 [this.c1FlexGrid1 .Row,this.c1FlexGrid1 .Col]!=null||this.textBox1 .Text !="")
		{
			this.c1FlexGrid1 [this.c1FlexGrid1 .Row,this.c1FlexGrid1 .Col] =this.textBox1 .Text ;
			c1FlexGrid1.AutoSizeRow (c1FlexGrid1.Row);
		}

	}

	/// <summary>
	/// Repeats ChangeEdit's vertical sum without the grid Top and the 26 offset; timer1_Tick adds
	/// those itself.
	/// </summary>
	private void realtextboxY()
	{
		textboxY=0;
		for (int i = 1; i <= c1FlexGrid1.Row; i++) 
		{
			textboxY += c1FlexGrid1.Rows[i].HeightDisplay;
		}

		if (c1FlexGrid1.ScrollPosition.Y<0)textboxY=textboxY+c1FlexGrid1.ScrollPosition .Y;//绘制滚动条位置到行列值的位移	
	}

	private void timer1_Tick(object sender, System.EventArgs e) {
		// Only the top edge is refreshed, so the overlay follows row-height changes and vertical
		// scrolling but keeps its last horizontal place.
		if (c1FlexGrid1.Col!=(int)GridStyle.colname.备注说明) return ;
		realtextboxY();
		this.textBox1 .Top =textboxY+c1FlexGrid1.Top+ 26;

	}

	private void toolStripComboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
		String id="",name="";
		// Both boxes are cleared first, so they stay blank when the selected name has no match.
		shouru.Text ="";
		zhichu.Text ="";
		// The selected display text is looked up again among the bound rows to get its id in
		// column 0; if nothing matches, id stays empty and the filter is skipped.
		for (int i=0;i<this.toolStripComboBox1.Items.Count ;i++)
		{
			DataRowView dr = (DataRowView)this.toolStripComboBox1.Items[i];
			name=dr.Row.ItemArray[1].ToString();
			if (name==this.toolStripComboBox1 .ComboBox .SelectedValue .ToString()) 
			{
				id=dr.Row.ItemArray[0].ToString();
				break;
			}
				
		}
		if (id==""||name=="") return;

		sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
		sqlAccess.Connection.Open ();		
		GridStyle . Grid_initialize (c1FlexGrid1,id,"收支");
		// Only the total for the chosen side is queried. The other side is set to zero in the "C2"
		// currency format. For any other name neither value is recomputed, and the boxes show
		// whatever sqlAccess already holds.
		if (name=="收入")
		{
			sqlAccess.Connection .Open();	
			GridStyle . Grid_initialize("收入","select sum(金额) from 收支明细 where 收支=1");
			
			sqlAccess.zhichu =decimal.Zero.ToString ("C2");
		}
		else if (name=="支出")
		{
			sqlAccess.Connection.Open ();	
			GridStyle . Grid_initialize("支出","select sum(金额) from 收支明细 where 收支=2");
			sqlAccess.shouru =decimal.Zero.ToString ("C2");
		}
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;

	}

	/// <summary>
	/// Same lookup as the 收支 filter, but the grid and both sums are limited to rows whose 项目 equals
	/// the selected id.
	/// </summary>
	private void toolStripComboBox2_SelectedIndexChanged(object sender, System.EventArgs e) {
		String id="",name="";
		shouru.Text ="";
		zhichu.Text ="";
		for (int i=0;i<this.toolStripComboBox2.Items.Count ;i++)
		{
			DataRowView dr = (DataRowView)this.toolStripComboBox2.Items[i];
			name=dr.Row.ItemArray[1].ToString();
			if (name==this.toolStripComboBox2 .ComboBox .SelectedValue .ToString()) 
			{
				id=dr.Row.ItemArray[0].ToString();
				break;
			}
				
		}
		if (id==""||name=="") return;

		sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
		sqlAccess.Connection.Open ();		
		GridStyle . Grid_initialize (c1FlexGrid1,id,"项目");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("收入","select sum(金额) from 收支明细 where 收支=1 and 项目="+id);
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("支出","select sum(金额) from 收支明细 where 收支=2 and 项目="+id);
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;

	}

	private void zhaiyao_TextChanged(object sender, System.EventArgs e) {
		// Requeries on every keystroke. Emptying the box returns early, so the last filtered grid
		// and its totals stay on screen.
		if (zhaiyao.Text=="") return ;
		shouru.Text ="";
		zhichu.Text ="";
		sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
		sqlAccess.Connection.Open ();		
		GridStyle . Grid_initialize (c1FlexGrid1,zhaiyao.Text,"摘要");
		// Doubles single quotes so the text fits inside the LIKE literal: O'Neil becomes O''Neil.
		// Grid_initialize receives the raw text.
		String filter = zhaiyao.Text.Replace("'","''");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("收入","select sum(金额) from 收支明细 where 收支=1 and 摘要 like '%"+filter+"%'");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("支出","select sum(金额) from 收支明细 where 收支=2 and 摘要 like '%"+filter+"%'");
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;
	}

	private void tbexport_Click(object sender, System.EventArgs e) {
		try 
		{	
			System.Windows.Forms.SaveFileDialog dialog =new System.Windows.Forms.SaveFileDialog ();
			dialog.Filter = "Excel格式 (*.xls)|*.xls";

			dialog.FilterIndex = 0 ;
			dialog.RestoreDirectory = true;
			dialog.CreatePrompt = true;
			dialog.Title = "导出到Excel。。。";
			dialog.ShowDialog();
			// Cancelling the dialog leaves FileName empty; ShowDialog's result itself is not
			// checked.
			if (dialog.FileName =="") return ;
			System.IO.Stream  myStream ;
			myStream = dialog.OpenFile();

			// Writes plain tab-separated text in the system's default code page (GetEncoding(0)),
			// whatever the .xls extension. The header row, row 0, is written too.
			System.IO.StreamWriter sw=new System.IO.StreamWriter (myStream,System.Text.Encoding .GetEncoding (0));
			try 
			{
				for (int i = 0; i <c1FlexGrid1.Rows.Count ; i++) 
				{
					String line="";
					// Starts at the 日期 column, so columns before it are left out. A tab goes
					// before each later value, and line breaks inside a cell become spaces, so
					// each grid row stays on one line.
					for (int j = (int)GridStyle.colname.日期; j <c1FlexGrid1.Cols.Count ; j++) 
					{
						if (j>(int)GridStyle.colname.日期)	line+="\t";
						line+= System.Convert.ToString(c1FlexGrid1[i,j]).Replace("\r\n"," ");
					}
					sw.WriteLine(line );
				}
				sw.Close() ;
				myStream.Close() ;

			}
			catch(System.Exception er) 
			{
				MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
			}
			finally
			{
				// Closing again in finally covers the failure path; a second Close on an already
				// closed writer or stream does nothing.
				sw.Close() ;
				myStream.Close() ;
			}

		}
		catch(System.Exception er) 
		{
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}
	}

	private void tbprint_Click(object sender, System.EventArgs e) 
	{
		if (c1FlexGrid1.Rows .Count <=1) return ;
		try
		{
		  //直接用列头
		  System.Drawing.Printing.PrintDocument p =c1FlexGrid1.PrintParameters.PrintDocument ; 
		  		
		  // Margins are in hundredths of an inch, so 150 is one and a half inches.
		  p.DefaultPageSettings.Landscape =true;

		  p.DefaultPageSettings.Margins.Left =150; 
		  p.DefaultPageSettings.Margins.Right =150;  
		  p.DefaultPageSettings.Margins.Top =100;
		   c1FlexGrid1.PrintParameters.HeaderFont = new Font("Arial", 10, FontStyle.Bold);
		   c1FlexGrid1.PrintParameters.FooterFont = new Font("Arial", 8, FontStyle.Italic);
		   // Fits the grid to the page width and shows the page setup and print dialogs first. The
		   // header carries today's short date, and the footer holds the {0} / {1} placeholders.
		   c1FlexGrid1.PrintGrid ("支出明细",C1.Win.C1FlexGrid.PrintGridFlags.FitToPageWidth |  C1.Win.C1FlexGrid.PrintGridFlags.ShowPageSetupDialog |C1.Win.C1FlexGrid.PrintGridFlags.ShowPrintDialog ,"支出明细 (" +Microsoft.VisualBasic.Strings.Format(DateTime.Now , "d")+")","\t\t{0} / {1} 页");
		}
		catch(System.Exception er) {
			MessageBox.Show(er.Message.ToString(),"提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
		}
	}



	private void 收支明细_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
		// A grid with only the header row closes without asking, even when savetip is set.
		if (this.c1FlexGrid1 .Rows.Count <=1) return ;
		c1FlexGrid1.Select (1,2);
		String answer = "";
		if (sqlAccess.savetip==true)
		{
			answer = MessageBox.Show("是否保存对“收支表”的更改？\n\n点[是]保存\n\n点[否]不保存\n\n点[取消]继续编辑数据","提示",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1).ToString() ;
			if (answer=="Yes")
			{
				GridEdit . GridSave(c1FlexGrid1);
				// A save that leaves savetip true cancels the close, so unsaved rows are not lost.
				if (sqlAccess.savetip==true) 
				{
					e.Cancel =true ;
					return ;
				}
			}
			else if (answer=="Cancel")
			{
				e.Cancel =true ;
				return ;
			}
			else if (answer=="No")
			{
				// Clearing the shared flag here means no later check asks about these edits again.
				sqlAccess.savetip=false;
				e.Cancel =false ;
			}
		}
	}

	private void c1FlexGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
		// Rebuilds the 项目 DataMap from the table before every edit, so newly added items appear.
		// The cell stores the trimmed id and shows the name, and a duplicate id makes
		// ListDictionary.Add throw.
		if (e.Col ==(int)GridStyle.colname.项目) 
		{
			sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
			sqlAccess.Connection.Open ();		
			 
			System.Data.DataSet ds=sqlAccess.selectdb("select id,项目 from 收支项目");
			System.Collections.Specialized.ListDictionary list= new System.Collections.Specialized.ListDictionary  ();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				list.Add(row[0].ToString().Trim(),row[1].ToString ().Trim());
			}        
			c1FlexGrid1.Cols[(int)GridStyle.colname.项目].DataMap =list;
			c1FlexGrid1.Cols[(int)GridStyle.colname.项目].TextAlign =C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter ;
		}
	}

	private void c1FlexGrid1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
		// Sums the 金额 column over the selected rows, but only when at least two rows are selected
		// and the current column is 金额. For rows holding 10, 20 and 5.5 the label shows 35.50 in
		// currency format.
		int start=c1FlexGrid1.Selection.r1 ;
		int end=c1FlexGrid1.Selection.r2 ;
		decimal total=new decimal (0);
		if (end-start<1||c1FlexGrid1.Col !=(int)GridStyle.colname.金额)
		{
			this.toolStripLabel6.Text="" ;
			return ;
		}

		for (int i=start;i<=end;i++)
		{
	
		    // An empty amount counts as zero.
		    total+=System.Convert.ToDecimal(c1FlexGrid1[i,(int)GridStyle.colname.金额])  ;
			this.toolStripLabel6.Text="    求和 = "+total.ToString ("C2")   ;
		}
	}

	/// <summary>
	/// Filters the grid and both sums by the selected user's id in 用户编号. The same lookup as the
	/// other filter combos maps the name to the id.
	/// </summary>
	private void toolStripComboBox3_SelectedIndexChanged(object sender, System.EventArgs e) {
		String id="",name="";
		shouru.Text ="";
		zhichu.Text ="";
		for (int i=0;i<this.toolStripComboBox3.Items.Count ;i++)
		{
			DataRowView dr = (DataRowView)this.toolStripComboBox3.Items[i];
			name=dr.Row.ItemArray[1].ToString();
			if (name==this.toolStripComboBox3 .ComboBox .SelectedValue .ToString()) 
			{
				id=dr.Row.ItemArray[0].ToString();
				break;
			}

		}
		if (id==""||name=="") return;

		sqlAccess.Connection =new OleDbConnection (sqlAccess.dbconnstring);
		sqlAccess.Connection.Open ();		
		GridStyle . Grid_initialize (c1FlexGrid1,id,"用户");
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("收入","select sum(金额) from 收支明细 where 收支=1 and 用户编号="+id);
		sqlAccess.Connection.Open ();	
		GridStyle . Grid_initialize("支出","select sum(金额) from 收支明细 where 收支=2 and 用户编号="+id);
		this.shouru.Text =sqlAccess.shouru  ;
		this.zhichu.Text =sqlAccess.zhichu  ;
	}

}

}
