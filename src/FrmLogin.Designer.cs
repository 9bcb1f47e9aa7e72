namespace Zenbenia.POS
{
    partial class FrmLogin
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PIC_Background = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.lblMsg = new Zenbenia.ControlEx.LinkButtonEx();
            this.txtShop = new Zenbenia.ControlEx.TextboxEx();
            this.txtPassword = new Zenbenia.ControlEx.TextboxEx();
            this.txtUserName = new Zenbenia.ControlEx.TextboxEx();
            this.pnlHelp = new Zenbenia.ControlEx.PanelEx();
            this.link_Exit = new Zenbenia.ControlEx.LinkButtonEx();
            this.link_OK = new Zenbenia.ControlEx.LinkButtonEx();
            this.link_Help = new Zenbenia.ControlEx.LinkButtonEx();
            this.chkboxOnline = new System.Windows.Forms.CheckBox();
            this.lblVersion = new Zenbenia.ControlEx.LinkButtonEx();
            this.pnlHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // PIC_Background
            // 
            this.PIC_Background.Location = new System.Drawing.Point(0, 0);
            this.PIC_Background.Name = "PIC_Background";
            this.PIC_Background.Size = new System.Drawing.Size(240, 288);
            // 
            // timer1
            // 
            this.timer1.Interval = 3;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(20, 166);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(200, 29);
            this.lblMsg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.lblMsg.TextColor = System.Drawing.Color.DarkGreen;
            this.lblMsg.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblMsg.TextMessage = "系统启动中,请稍后...";
            // 
            // txtShop
            // 
            this.txtShop.CanSelectedAll = true;
            this.txtShop.F2NotTab = false;
            this.txtShop.InputType = Zenbenia.ControlEx.InputType.Normal;
            this.txtShop.Location = new System.Drawing.Point(58, 192);
            this.txtShop.Name = "txtShop";
            this.txtShop.ReadOnly = true;
            this.txtShop.Size = new System.Drawing.Size(164, 23);
            this.txtShop.TabIndex = 3;
            this.txtShop.Visible = false;
            // 
            // txtPassword
            // 
            this.txtPassword.CanSelectedAll = true;
            this.txtPassword.F2NotTab = false;
            this.txtPassword.InputType = Zenbenia.ControlEx.InputType.Normal;
            this.txtPassword.Location = new System.Drawing.Point(59, 242);
            this.txtPassword.MaxLength = 30;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(164, 23);
            this.txtPassword.TabIndex = 1;
            // 
            // txtUserName
            // 
            this.txtUserName.CanSelectedAll = true;
            this.txtUserName.F2NotTab = false;
            this.txtUserName.InputType = Zenbenia.ControlEx.InputType.Normal;
            this.txtUserName.Location = new System.Drawing.Point(59, 209);
            this.txtUserName.MaxLength = 30;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(164, 23);
            this.txtUserName.TabIndex = 0;
            // 
            // pnlHelp
            // 
            this.pnlHelp.Background = null;
            this.pnlHelp.Controls.Add(this.link_Exit);
            this.pnlHelp.Controls.Add(this.link_OK);
            this.pnlHelp.Controls.Add(this.link_Help);
            this.pnlHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHelp.Location = new System.Drawing.Point(0, 288);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(240, 32);
            this.pnlHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // link_Exit
            // 
            this.link_Exit.Location = new System.Drawing.Point(160, 2);
            this.link_Exit.Name = "link_Exit";
            this.link_Exit.Size = new System.Drawing.Size(80, 28);
            this.link_Exit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.link_Exit.TextColor = System.Drawing.Color.White;
            this.link_Exit.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.link_Exit.TextMessage = "R:关闭";
            this.link_Exit.Click += new System.EventHandler(this.link_Exit_Click);
            // 
            // link_OK
            // 
            this.link_OK.Location = new System.Drawing.Point(80, 2);
            this.link_OK.Name = "link_OK";
            this.link_OK.Size = new System.Drawing.Size(80, 28);
            this.link_OK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.link_OK.TextColor = System.Drawing.Color.White;
            this.link_OK.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.link_OK.TextMessage = "OK:登录";
            this.link_OK.Click += new System.EventHandler(this.link_OK_Click);
            // 
            // link_Help
            // 
            this.link_Help.Location = new System.Drawing.Point(0, 2);
            this.link_Help.Name = "link_Help";
            this.link_Help.Size = new System.Drawing.Size(80, 28);
            this.link_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.link_Help.TextColor = System.Drawing.Color.White;
            this.link_Help.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.link_Help.TextMessage = "F4:配置";
            this.link_Help.Click += new System.EventHandler(this.link_Help_Click);
            // 
            // chkboxOnline
            // 
            this.chkboxOnline.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkboxOnline.Location = new System.Drawing.Point(58, 270);
            this.chkboxOnline.Name = "chkboxOnline";
            this.chkboxOnline.Size = new System.Drawing.Size(112, 18);
            this.chkboxOnline.TabIndex = 7;
            this.chkboxOnline.Text = "在线登录";
            this.chkboxOnline.Visible = false;
            this.chkboxOnline.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkboxOnline_KeyDown);
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(150, 30);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(90, 25);
            this.lblVersion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.lblVersion.TextColor = System.Drawing.Color.DarkGreen;
            this.lblVersion.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblVersion.TextMessage = "版本 V1.0.0.0";
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.chkboxOnline);
            this.Controls.Add(this.txtShop);
            this.Controls.Add(this.pnlHelp);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.PIC_Background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmLogin";
            this.Text = "登陆";
            this.pnlHelp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox PIC_Background;
        private Zenbenia.ControlEx.TextboxEx txtPassword;
        private Zenbenia.ControlEx.TextboxEx txtUserName;
        private Zenbenia.ControlEx.TextboxEx txtShop;
        private System.Windows.Forms.Timer timer1;
        private Zenbenia.ControlEx.LinkButtonEx lblMsg;
        private Zenbenia.ControlEx.PanelEx pnlHelp;
        private System.Windows.Forms.CheckBox chkboxOnline;
        private Zenbenia.ControlEx.LinkButtonEx lblVersion;
        private Zenbenia.ControlEx.LinkButtonEx link_Exit;
        private Zenbenia.ControlEx.LinkButtonEx link_OK;
        private Zenbenia.ControlEx.LinkButtonEx link_Help;
    }
}
