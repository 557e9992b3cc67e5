/*
 * Edits records of title, user name, password and second password held in
 * PersonalDataHelper.ZzPersonalDataHelper.m_tCurPersonData.m_lstListItems. Each list-view row
 * keeps its PersonalDataItem in Tag. Add, Delete and Modify change both the list and the row, and
 * call SavePersonalData. A double-click loads the selected record into the text boxes and switches
 * to modify mode, where only Modify is enabled. Clicking Modify writes the boxes back and switches
 * to the normal mode, where Add and Delete are enabled instead.
 */
using System;
using System.Windows.Forms;

namespace PersonalPasswordManager
{
	public class Form1 : System.Windows.Forms.Form
	{
		private ElraTia.PanelEx panelEx1;
		private ElraTia.LabelX labelX1;
		private ElraTia.Controls.TextBoxX tbTitle;
		private ElraTia.LabelX labelX2;
		private ElraTia.Controls.TextBoxX tbName;
		private ElraTia.LabelX labelX3;
		private ElraTia.Controls.TextBoxX tbPWD;
		private ElraTia.LabelX labelX4;
		private ElraTia.Controls.TextBoxX tbPWD2;
		private ElraTia.ButtonX btDelete;
		private ElraTia.ButtonX btModify;
		private ElraTia.ButtonX btAdd;
		private ElraTia.Controls.ListViewEx listViewEx1;
		private System.Windows.Forms.ColumnHeader liTitle;
		private System.Windows.Forms.ColumnHeader liName;
		public Form1()
		{
			InitializeComponent();
			Init();
			btModify.Enabled = false;
			btAdd.Enabled = true;
			btDelete.Enabled = true;
		}
		private void Init()
		{
			try
			{
				foreach(PersonalDataItem aDataItem in PersonalDataHelper.ZzPersonalDataHelper.m_tCurPersonData.m_lstListItems)
				{
					// The Tag links each row to its item; Delete, Modify and the double-click read
					// it back.
					listViewEx1.Items.Add(new ListViewItem(new string[] { aDataItem.m_strTitle, aDataItem.m_strName })).Tag = aDataItem;
				}
			}
			catch(Exception)
			{
				
			}
		}

		private void btDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With nothing selected, indexing throws and the catch leaves both the list and
				// the rows unchanged.
				ListViewItem liItem = listViewEx1.SelectedItems[0];
				if(DialogResult.Yes == MessageBox.Show("是否确定要删除当前选择记录，删除之后将无法恢复！","警告",MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
				{
					// The item is removed from the data list and saved before its row is removed.
					PersonalDataHelper.ZzPersonalDataHelper.m_tCurPersonData.m_lstListItems.Remove(liItem.Tag as PersonalDataItem);
					PersonalDataHelper.ZzPersonalDataHelper.SavePersonalData();
					listViewEx1.Items.Remove(liItem);
				}
			}
			catch(Exception)
			{
				
			}
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A title that is blank after trimming adds nothing.
				if(this.tbTitle.Text.Trim() == "")
				{
					return;
				}
				PersonalDataItem aDataItem = new PersonalDataItem();
				// The row starts with two empty columns so SubItems[1] exists for SetItem to fill.
				SetItem(aDataItem, listViewEx1.Items.Add(new ListViewItem(new string[] { "", "" })));
				PersonalDataHelper.ZzPersonalDataHelper.m_tCurPersonData.m_lstListItems.Add(aDataItem);
				PersonalDataHelper.ZzPersonalDataHelper.SavePersonalData();
			}
			catch(Exception)
			{
				
			}
		}

		private void btModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				ListViewItem liItem = listViewEx1.SelectedItems[0];
				// The item the row already references is changed in place, so nothing is added to
				// the data list.
				SetItem(liItem.Tag as PersonalDataItem, liItem);
				PersonalDataHelper.ZzPersonalDataHelper.SavePersonalData();
				this.btModify.Enabled = false;
				btAdd.Enabled = true;
				btDelete.Enabled = true;
			}
			catch(Exception)
			{
				
			}
		}

		private void SetItem(PersonalDataItem aDataItem, ListViewItem liItem)
		{
			aDataItem.m_strTitle = this.tbTitle.Text.Trim();
			aDataItem.m_strName = this.tbName.Text.Trim();
			aDataItem.m_strPwd = this.tbPWD.Text.Trim();
			aDataItem.m_strPwd2 = this.tbPWD2.Text.Trim();
			liItem.Tag = aDataItem;
			// Only the title and user name appear in the row; both passwords live only in the
			// item.
			liItem.Text = aDataItem.m_strTitle;
			liItem.SubItems[1].Text = aDataItem.m_strName;
		}

		private void listViewEx1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				btModify.Enabled = true;
				btAdd.Enabled = false;
				btDelete.Enabled = false;
				PersonalDataItem aDataItem = listViewEx1.SelectedItems[0].Tag as PersonalDataItem;
				tbTitle.Text = aDataItem.m_strTitle;
				tbName.Text = aDataItem.m_strName;
				tbPWD.Text = aDataItem.m_strPwd;
				tbPWD2.Text = aDataItem.m_strPwd2;
			}
			catch(Exception)
			{
				
			}
		}

		/// <summary>
		/// Lays out the form: the panel fills it, and labels sit at x = 3 beside text boxes at x =
		/// 78 in rows 29 px apart. The buttons share y = 119 with the list below at y = 148. The
		/// tab order runs Add, Modify, Delete. Each border Class value switches its box or list to
		/// a FixedSingle border through StyleChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelEx1 = new ElraTia.PanelEx();
			this.labelX1 = new ElraTia.LabelX();
			this.tbTitle = new ElraTia.Controls.TextBoxX();
			this.labelX2 = new ElraTia.LabelX();
			this.tbName = new ElraTia.Controls.TextBoxX();
			this.labelX3 = new ElraTia.LabelX();
			this.tbPWD = new ElraTia.Controls.TextBoxX();
			this.labelX4 = new ElraTia.LabelX();
			this.tbPWD2 = new ElraTia.Controls.TextBoxX();
			this.btDelete = new ElraTia.ButtonX();
			this.btModify = new ElraTia.ButtonX();
			this.btAdd = new ElraTia.ButtonX();
			this.listViewEx1 = new ElraTia.Controls.ListViewEx();
			this.liTitle = new System.Windows.Forms.ColumnHeader();
			this.liName = new System.Windows.Forms.ColumnHeader();
			this.panelEx1.SuspendLayout();
			this.SuspendLayout();
			// panelEx1
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.panelEx1.Controls.Add(this.labelX1);
			this.panelEx1.Controls.Add(this.tbTitle);
			this.panelEx1.Controls.Add(this.labelX2);
			this.panelEx1.Controls.Add(this.tbName);
			this.panelEx1.Controls.Add(this.labelX3);
			this.panelEx1.Controls.Add(this.tbPWD);
			this.panelEx1.Controls.Add(this.labelX4);
			this.panelEx1.Controls.Add(this.tbPWD2);
			this.panelEx1.Controls.Add(this.btDelete);
			this.panelEx1.Controls.Add(this.btModify);
			this.panelEx1.Controls.Add(this.btAdd);
			this.panelEx1.Controls.Add(this.listViewEx1);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = ElraTia.eColorSchemePart.BarBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = ElraTia.eColorSchemePart.BarBackground2;
			this.panelEx1.Style.Border = ElraTia.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = ElraTia.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = ElraTia.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			// labelX1
			this.labelX1.Location = new System.Drawing.Point(3, 3);
			this.labelX1.Size = new System.Drawing.Size(69, 23);
			this.labelX1.Text = "标题：";
			this.labelX1.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbTitle
			this.tbTitle.Border.Class = "TextBoxBorder";
			this.tbTitle.Location = new System.Drawing.Point(78, 3);
			this.tbTitle.Size = new System.Drawing.Size(299, 21);
			this.tbTitle.TabIndex = 0;
			// labelX2
			this.labelX2.Location = new System.Drawing.Point(3, 32);
			this.labelX2.Size = new System.Drawing.Size(69, 23);
			this.labelX2.Text = "用户名：";
			this.labelX2.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbName
			this.tbName.Border.Class = "TextBoxBorder";
			this.tbName.Location = new System.Drawing.Point(78, 32);
			this.tbName.Size = new System.Drawing.Size(299, 21);
			this.tbName.TabIndex = 1;
			// labelX3
			this.labelX3.Location = new System.Drawing.Point(3, 61);
			this.labelX3.Size = new System.Drawing.Size(69, 23);
			this.labelX3.Text = "密码：";
			this.labelX3.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbPWD
			this.tbPWD.Border.Class = "TextBoxBorder";
			this.tbPWD.Location = new System.Drawing.Point(78, 61);
			this.tbPWD.Size = new System.Drawing.Size(299, 21);
			this.tbPWD.TabIndex = 2;
			// labelX4
			this.labelX4.Location = new System.Drawing.Point(3, 90);
			this.labelX4.Size = new System.Drawing.Size(69, 23);
			this.labelX4.Text = "二级密码：";
			this.labelX4.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbPWD2
			this.tbPWD2.Border.Class = "TextBoxBorder";
			this.tbPWD2.Location = new System.Drawing.Point(78, 90);
			this.tbPWD2.Size = new System.Drawing.Size(299, 21);
			this.tbPWD2.TabIndex = 3;
			// btDelete
			this.btDelete.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btDelete.Location = new System.Drawing.Point(140, 119);
			this.btDelete.Size = new System.Drawing.Size(75, 23);
			this.btDelete.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btDelete.TabIndex = 6;
			this.btDelete.Text = "删除(&D)";
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// btModify
			this.btModify.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btModify.Location = new System.Drawing.Point(221, 119);
			this.btModify.Size = new System.Drawing.Size(75, 23);
			this.btModify.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btModify.TabIndex = 5;
			this.btModify.Text = "修改(&M)";
			this.btModify.Click += new System.EventHandler(this.btModify_Click);
			// btAdd
			this.btAdd.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btAdd.Location = new System.Drawing.Point(302, 119);
			this.btAdd.Size = new System.Drawing.Size(75, 23);
			this.btAdd.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btAdd.TabIndex = 4;
			this.btAdd.Text = "添加(&A)";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// listViewEx1
			this.listViewEx1.Border.Class = "ListViewBorder";
			this.listViewEx1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.liTitle,
			this.liName});
			this.listViewEx1.FullRowSelect = true;
			this.listViewEx1.Location = new System.Drawing.Point(3, 148);
			this.listViewEx1.Size = new System.Drawing.Size(374, 189);
			this.listViewEx1.TabIndex = 7;
			this.listViewEx1.View = System.Windows.Forms.View.Details;
			this.listViewEx1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewEx1_MouseDoubleClick);
			// liTitle
			this.liTitle.Text = "标题";
			this.liTitle.Width = 180;
			// liName
			this.liName.Text = "用户名";
			this.liName.Width = 180;
			// Form1
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(380, 340);
			this.Controls.Add(this.panelEx1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "个人密码管理";
			this.panelEx1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
