/*
 * Shows a fixed login dialog where Enter and Esc map to the OK and Cancel buttons, which close it
 * with that DialogResult, while the manage button opens the user-management dialog modally over
 * it.
 */
using System;
using System.Windows.Forms;

namespace PersonalPasswordManager
{
	public class Login : System.Windows.Forms.Form
	{
		private ElraTia.PanelEx panelEx1;
		private ElraTia.LabelX labelX1;
		private ElraTia.Controls.TextBoxX tbName;
		private ElraTia.LabelX labelX2;
		private ElraTia.Controls.TextBoxX tbPWD;
		private ElraTia.ButtonX btManage;
		private ElraTia.ButtonX btOK;
		private ElraTia.ButtonX btCancel;
		public Login()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both properties trim, so " alice " reads back as "alice".
		/// </summary>
		public string ZzName
		{
			get { return tbName.Text.Trim(); }
		}

		public string ZzPWD
		{
			get { return tbPWD.Text.Trim(); }
		}

		private void btManage_Click(object sender, System.EventArgs e)
		{
			try
			{
				using(PersonManager aManager = new PersonManager())
				{
					aManager.ShowDialog(this);
				}
			}
			catch(Exception)
			{
				
			}
		}

		private void InitializeComponent()
		{
			this.panelEx1 = new ElraTia.PanelEx();
			this.labelX1 = new ElraTia.LabelX();
			this.tbName = new ElraTia.Controls.TextBoxX();
			this.labelX2 = new ElraTia.LabelX();
			this.tbPWD = new ElraTia.Controls.TextBoxX();
			this.btManage = new ElraTia.ButtonX();
			this.btOK = new ElraTia.ButtonX();
			this.btCancel = new ElraTia.ButtonX();
			this.panelEx1.SuspendLayout();
			this.SuspendLayout();
			// panelEx1
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.panelEx1.Controls.Add(this.labelX1);
			this.panelEx1.Controls.Add(this.tbName);
			this.panelEx1.Controls.Add(this.labelX2);
			this.panelEx1.Controls.Add(this.tbPWD);
			this.panelEx1.Controls.Add(this.btManage);
			this.panelEx1.Controls.Add(this.btOK);
			this.panelEx1.Controls.Add(this.btCancel);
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
			this.labelX1.Size = new System.Drawing.Size(57, 23);
			this.labelX1.Text = "用户名：";
			this.labelX1.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbName
			this.tbName.Border.Class = "TextBoxBorder";
			this.tbName.Location = new System.Drawing.Point(66, 3);
			this.tbName.Size = new System.Drawing.Size(190, 21);
			this.tbName.TabIndex = 0;
			// labelX2
			this.labelX2.Location = new System.Drawing.Point(3, 32);
			this.labelX2.Size = new System.Drawing.Size(57, 23);
			this.labelX2.Text = "密码：";
			this.labelX2.TextAlignment = System.Drawing.StringAlignment.Center;
			// tbPWD
			this.tbPWD.Border.Class = "TextBoxBorder";
			this.tbPWD.Location = new System.Drawing.Point(66, 32);
			this.tbPWD.PasswordChar = '*';
			this.tbPWD.Size = new System.Drawing.Size(190, 21);
			this.tbPWD.TabIndex = 1;
			// btManage
			this.btManage.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btManage.Location = new System.Drawing.Point(3, 61);
			this.btManage.Size = new System.Drawing.Size(75, 23);
			this.btManage.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btManage.TabIndex = 4;
			this.btManage.Text = "用户管理";
			this.btManage.Click += new System.EventHandler(this.btManage_Click);
			// btOK
			this.btOK.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(100, 61);
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btOK.TabIndex = 2;
			this.btOK.Text = "确定";
			// btCancel
			this.btCancel.ColorTable = ElraTia.eButtonColor.OrangeWithBackground;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(181, 61);
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.Style = ElraTia.eDotNetBarStyle.VisualStudio2005;
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "取消";
			// Login
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(259, 87);
			this.Controls.Add(this.panelEx1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "登录";
			this.panelEx1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
