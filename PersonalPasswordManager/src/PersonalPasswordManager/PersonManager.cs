/*
 * Lets the user add, delete and re-password entries of a shared person list held in
 * PersonalDataHelper.ZzPersonalDataHelper.m_tPersonData, shown one per row in a list view. Each
 * row's Tag holds its PersonData object, so handlers reach the shared entry through the selected
 * row and then call SavePersonalData to persist the change. Double-clicking a row enters a modify
 * mode where only the Modify button is enabled. A Modify attempt that succeeds, or that fails the
 * old-password check, returns to the Add/Delete mode. Each handler swallows exceptions, so acting
 * with no selected row does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElraTia.Controls;
using ElraTia;

namespace PersonalPasswordManager
{
	public class PersonManager :  System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private ElraTia.PanelEx panelEx1;
		private ElraTia.Controls.ListViewEx listViewEx1;
		private System.Windows.Forms.ColumnHeader liTitle;
		private ElraTia.ButtonX btDelete;
		private ElraTia.ButtonX btModify;
		private ElraTia.Controls.TextBoxX tbNPWD;
		private ElraTia.LabelX labelX4;
		private ElraTia.Controls.TextBoxX tbSPWD;
		private ElraTia.LabelX labelX3;
		private ElraTia.Controls.TextBoxX tbName;
		private ElraTia.LabelX labelX2;
		private ElraTia.ButtonX btAdd;
		public PersonManager()
		{
			InitializeComponent();
			// Init must follow InitializeComponent because it fills listViewEx1, which only exists
			// after that call.
			Init();
			btModify.Enabled = false;
			btAdd.Enabled = true;
			btDelete.Enabled = true;
		}
		private void Init()
		{
			try
			{
				ListViewItem liItem;
				foreach(PersonData  personData in PersonalDataHelper.ZzPersonalDataHelper.m_tPersonData)
				{
					liItem = listViewEx1.Items.Add(personData.m_strName);
					liItem.Tag = personData;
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
				// With no row selected this indexer throws, and the empty catch ends the click
				// silently.
				ListViewItem liItem = listViewEx1.SelectedItems[0];
				if(DialogResult.Yes == MessageBox.Show("是否确定要删除当前选择记录，删除之后将无法恢复！","警告",MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
				{
					// The entry is removed from the shared list and saved before its row leaves
					// the view.
					PersonalDataHelper.ZzPersonalDataHelper.m_tPersonData.Remove(liItem.Tag as PersonData);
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
			// A trimmed empty name or password cancels the add with no message.
			if(this.tbName.Text.Trim() == "" || this.tbSPWD.Text.Trim() == "")
			{
				return;
			}
			PersonData pd = new PersonData();
			pd.m_strName = this.tbName.Text.Trim();
			pd.m_strPWD = this.tbSPWD.Text.Trim();
			ListViewItem liItem = listViewEx1.Items.Add(pd.m_strName);
			liItem.Tag = pd;
			// A new entry starts with an empty item list.
			pd.m_lstListItems = new System.Collections.Generic.List<PersonalDataItem>();
			PersonalDataHelper.ZzPersonalDataHelper.m_tPersonData.Add(pd);
			PersonalDataHelper.ZzPersonalDataHelper.SavePersonalData();
		}

		private void btModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				ListViewItem liItem = listViewEx1.SelectedItems[0];
				
				PersonData pd = liItem.Tag as PersonData;
				// The old password is read from tbSPWD and compared after trimming, so a stored
				// "abc" matches an input of " abc ".
				if(pd.m_strPWD != tbSPWD.Text.Trim())
				{
					MessageBox.Show("源密码不正确，无法修改！");
					this.btModify.Enabled = false;
					btAdd.Enabled = true;
					btDelete.Enabled = true;
					return;
				}
				// An empty new password returns without leaving modify mode, so Add and Delete
				// stay disabled.
				if(this.tbNPWD.Text.Trim() == "")
				{
					return;
				}
				pd.m_strPWD = this.tbNPWD.Text.Trim();
				PersonalDataHelper.ZzPersonalDataHelper.SavePersonalData();
				this.btModify.Enabled = false;
				btAdd.Enabled = true;
				btDelete.Enabled = true;

			}
			catch(Exception)
			{
				
			}
		}

		private void listViewEx1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				btModify.Enabled = true;
				btAdd.Enabled = false;
				btDelete.Enabled = false;
				ListViewItem liItem = listViewEx1.SelectedItems[0];
				PersonData pd = liItem.Tag as PersonData;
				
				tbName.Text = pd.m_strName;
			}
			catch(Exception)
			{
				
			}
		}

		private void listViewEx1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Only Ctrl+Alt+Shift+F12 on the list shows the selected entry's name and
				// password, and only when the trimmed tbSPWD text matches its stored password.
				if(e.Alt && e.Control && e.Shift && e.KeyCode == Keys.F12)
				{
					ListViewItem liItem = listViewEx1.SelectedItems[0];
					PersonData pd = liItem.Tag as PersonData;
					if(pd.m_strPWD == tbSPWD.Text.Trim())
						MessageBox.Show(string.Format("Name:{0}\r\nPWD:{1}",pd.m_strName,pd.m_strPWD));
				}
				
			}
			catch(Exception)
			{
				
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.panelEx1 = new ElraTia.PanelEx();
			this.btDelete = new ElraTia.ButtonX();
			this.btModify = new ElraTia.ButtonX();
			this.tbNPWD = new ElraTia.Controls.TextBoxX();
			this.labelX4 = new ElraTia.LabelX();
			this.tbSPWD = new ElraTia.Controls.TextBoxX();
			this.labelX3 = new ElraTia.LabelX();
			this.tbName = new ElraTia.Controls.TextBoxX();
			this.labelX2 = new ElraTia.LabelX();
			this.btAdd = new ElraTia.ButtonX();
			this.listViewEx1 = new ElraTia.Controls.ListViewEx();
			this.liTitle = new System.Windows.Forms.ColumnHeader();
			this.panelEx1.SuspendLayout();
			this.SuspendLayout();
			// panelEx1
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.panelEx1.Controls.Add(this.btDelete);
			this.panelEx1.Controls.Add(this.btModify);
			this.panelEx1.Controls.Add(this.tbNPWD);
			this.panelEx1.Controls.Add(this.labelX4);
			this.panelEx1.Controls.Add(this.tbSPWD);
			this.panelEx1.Controls.Add(this.labelX3);
			this.panelEx1.Controls.Add(this.tbName);
			this.panelEx1.Controls.Add(this.labelX2);
			this.panelEx1.Controls.Add(this.btAdd);
			this.panelEx1.Controls.Add(this.listViewEx1);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx1.Location = new System.Drawing.Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(296, 266);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = ElraTia.eColorSchemePart.BarBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = ElraTia.eColorSchemePart.BarBackground2;
			this.panelEx1.Style.Border = ElraTia.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = ElraTia.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = ElraTia.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 0;
			// btDelete
			this.btDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btDelete.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btDelete.Location = new System.Drawing.Point(56, 88);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(75, 23);
			this.btDelete.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btDelete.TabIndex = 5;
			this.btDelete.Text = "删除(&D)";
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// btModify
			this.btModify.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btModify.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btModify.Location = new System.Drawing.Point(137, 88);
			this.btModify.Name = "btModify";
			this.btModify.Size = new System.Drawing.Size(75, 23);
			this.btModify.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btModify.TabIndex = 4;
			this.btModify.Text = "修改(&M)";
			this.btModify.Click += new System.EventHandler(this.btModify_Click);
			// tbNPWD
			this.tbNPWD.Border.Class = "TextBoxBorder";
			this.tbNPWD.Location = new System.Drawing.Point(66, 61);
			this.tbNPWD.Name = "tbNPWD";
			this.tbNPWD.PasswordChar = '*';
			this.tbNPWD.Size = new System.Drawing.Size(227, 21);
			this.tbNPWD.TabIndex = 2;
			// labelX4
			this.labelX4.BackgroundStyle.Class = "";
			this.labelX4.Location = new System.Drawing.Point(3, 61);
			this.labelX4.Name = "labelX4";
			this.labelX4.Size = new System.Drawing.Size(57, 23);
			this.labelX4.TabIndex = 6;
			this.labelX4.Text = "新密码：";
			this.labelX4.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbSPWD
			this.tbSPWD.Border.Class = "TextBoxBorder";
			this.tbSPWD.Location = new System.Drawing.Point(66, 32);
			this.tbSPWD.Name = "tbSPWD";
			this.tbSPWD.PasswordChar = '*';
			this.tbSPWD.Size = new System.Drawing.Size(227, 21);
			this.tbSPWD.TabIndex = 1;
			// labelX3
			this.labelX3.BackgroundStyle.Class = "";
			this.labelX3.Location = new System.Drawing.Point(3, 32);
			this.labelX3.Name = "labelX3";
			this.labelX3.Size = new System.Drawing.Size(57, 23);
			this.labelX3.TabIndex = 7;
			this.labelX3.Text = "原密码：";
			this.labelX3.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbName
			this.tbName.Border.Class = "TextBoxBorder";
			this.tbName.Location = new System.Drawing.Point(66, 3);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(227, 21);
			this.tbName.TabIndex = 0;
			// labelX2
			this.labelX2.BackgroundStyle.Class = "";
			this.labelX2.Location = new System.Drawing.Point(3, 3);
			this.labelX2.Name = "labelX2";
			this.labelX2.Size = new System.Drawing.Size(57, 23);
			this.labelX2.TabIndex = 8;
			this.labelX2.Text = "用户名：";
			this.labelX2.TextAlignment = System.Drawing.StringAlignment.Center;
			// btAdd
			this.btAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btAdd.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btAdd.Location = new System.Drawing.Point(218, 88);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(75, 23);
			this.btAdd.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btAdd.TabIndex = 3;
			this.btAdd.Text = "添加(A)";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// listViewEx1
			this.listViewEx1.Border.Class = "ListViewBorder";
			this.listViewEx1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.liTitle});
			this.listViewEx1.Location = new System.Drawing.Point(3, 117);
			this.listViewEx1.Name = "listViewEx1";
			this.listViewEx1.Size = new System.Drawing.Size(290, 146);
			this.listViewEx1.TabIndex = 6;
			this.listViewEx1.UseCompatibleStateImageBehavior = false;
			this.listViewEx1.View = System.Windows.Forms.View.Details;
			this.listViewEx1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewEx1_KeyDown);
			this.listViewEx1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewEx1_MouseDoubleClick);
			// liTitle
			this.liTitle.Text = "用户";
			this.liTitle.Width = 230;
			// PersonManager
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(296, 266);
			this.Controls.Add(this.panelEx1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PersonManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "用户管理";
			this.panelEx1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
