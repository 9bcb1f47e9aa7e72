namespace Zenbenia.POS.Stock
{
    partial class FrmSearchCondition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labSenStore = new System.Windows.Forms.Label();
            this.labReciveStore = new System.Windows.Forms.Label();
            this.labProvide = new System.Windows.Forms.Label();
            this.cbxStatus = new Zenbenia.ControlEx.ComboboxEx();
            this.panelEx1 = new Zenbenia.ControlEx.PanelEx();
            this.lnkR = new Zenbenia.ControlEx.LinkButtonEx();
            this.lnkOK = new Zenbenia.ControlEx.LinkButtonEx();
            this.cmboxExProvide = new Zenbenia.ControlEx.ComboboxEx();
            this.cmboxExReciveStore = new Zenbenia.ControlEx.ComboboxEx();
            this.cmboxExSendStore = new Zenbenia.ControlEx.ComboboxEx();
            this.dateTimeEnd = new Zenbenia.ControlEx.DateTimeEx();
            this.dateTimeBegin = new Zenbenia.ControlEx.DateTimeEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblReceive = new System.Windows.Forms.Label();
            this.lblSender = new System.Windows.Forms.Label();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 19);
            this.label1.Text = "日期：";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(129, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 20);
            this.label2.Text = "--";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(2, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 21);
            this.label3.Text = "单状态：";
            // 
            // labSenStore
            // 
            this.labSenStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labSenStore.Location = new System.Drawing.Point(3, 36);
            this.labSenStore.Name = "labSenStore";
            this.labSenStore.Size = new System.Drawing.Size(59, 18);
            this.labSenStore.Text = "发货仓：";
            // 
            // labReciveStore
            // 
            this.labReciveStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labReciveStore.Location = new System.Drawing.Point(3, 91);
            this.labReciveStore.Name = "labReciveStore";
            this.labReciveStore.Size = new System.Drawing.Size(59, 20);
            this.labReciveStore.Text = "接收仓：";
            // 
            // labProvide
            // 
            this.labProvide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labProvide.Location = new System.Drawing.Point(3, 179);
            this.labProvide.Name = "labProvide";
            this.labProvide.Size = new System.Drawing.Size(59, 22);
            this.labProvide.Text = "供应商：";
            this.labProvide.Visible = false;
            // 
            // cbxStatus
            // 
            this.cbxStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cbxStatus.Location = new System.Drawing.Point(51, 147);
            this.cbxStatus.Name = "cbxStatus";
            this.cbxStatus.Size = new System.Drawing.Size(171, 21);
            this.cbxStatus.TabIndex = 12;
            // 
            // panelEx1
            // 
            this.panelEx1.Background = null;
            this.panelEx1.Controls.Add(this.lnkR);
            this.panelEx1.Controls.Add(this.lnkOK);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Location = new System.Drawing.Point(0, 175);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(228, 25);
            this.panelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // lnkR
            // 
            this.lnkR.Dock = System.Windows.Forms.DockStyle.Right;
            this.lnkR.Location = new System.Drawing.Point(110, 0);
            this.lnkR.Name = "lnkR";
            this.lnkR.Size = new System.Drawing.Size(118, 25);
            this.lnkR.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(17)))), ((int)(((byte)(0)))));
            this.lnkR.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lnkR.TextMessage = "R:取消";
            this.lnkR.Click += new System.EventHandler(this.lnkR_Click);
            // 
            // lnkOK
            // 
            this.lnkOK.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkOK.Location = new System.Drawing.Point(0, 0);
            this.lnkOK.Name = "lnkOK";
            this.lnkOK.Size = new System.Drawing.Size(110, 25);
            this.lnkOK.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(17)))), ((int)(((byte)(0)))));
            this.lnkOK.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lnkOK.TextMessage = "OK:确定";
            this.lnkOK.Click += new System.EventHandler(this.lnkOK_Click);
            // 
            // cmboxExProvide
            // 
            this.cmboxExProvide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmboxExProvide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExProvide.Location = new System.Drawing.Point(51, 178);
            this.cmboxExProvide.Name = "cmboxExProvide";
            this.cmboxExProvide.Size = new System.Drawing.Size(171, 21);
            this.cmboxExProvide.TabIndex = 5;
            this.cmboxExProvide.Visible = false;
            // 
            // cmboxExReciveStore
            // 
            this.cmboxExReciveStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmboxExReciveStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExReciveStore.Location = new System.Drawing.Point(51, 89);
            this.cmboxExReciveStore.Name = "cmboxExReciveStore";
            this.cmboxExReciveStore.Size = new System.Drawing.Size(171, 21);
            this.cmboxExReciveStore.TabIndex = 4;
            this.cmboxExReciveStore.TextChanged += new System.EventHandler(this.cmboxExReciveStore_TextChanged);
            // 
            // cmboxExSendStore
            // 
            this.cmboxExSendStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmboxExSendStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExSendStore.Location = new System.Drawing.Point(51, 35);
            this.cmboxExSendStore.Name = "cmboxExSendStore";
            this.cmboxExSendStore.Size = new System.Drawing.Size(171, 21);
            this.cmboxExSendStore.TabIndex = 3;
            this.cmboxExSendStore.TextChanged += new System.EventHandler(this.cmboxExSendStore_TextChanged);
            // 
            // dateTimeEnd
            // 
            this.dateTimeEnd.CalendarFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.dateTimeEnd.CustomFormat = "yyyy-MM-dd";
            this.dateTimeEnd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeEnd.Location = new System.Drawing.Point(141, 6);
            this.dateTimeEnd.Name = "dateTimeEnd";
            this.dateTimeEnd.ShowUpDown = true;
            this.dateTimeEnd.Size = new System.Drawing.Size(81, 20);
            this.dateTimeEnd.TabIndex = 2;
            this.dateTimeEnd.Value = new System.DateTime(2010, 3, 24, 0, 0, 0, 0);
            this.dateTimeEnd.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
            // 
            // dateTimeBegin
            // 
            this.dateTimeBegin.CalendarFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.dateTimeBegin.CustomFormat = "yyyy-MM-dd";
            this.dateTimeBegin.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dateTimeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBegin.Location = new System.Drawing.Point(51, 6);
            this.dateTimeBegin.Name = "dateTimeBegin";
            this.dateTimeBegin.ShowUpDown = true;
            this.dateTimeBegin.Size = new System.Drawing.Size(81, 20);
            this.dateTimeBegin.TabIndex = 1;
            this.dateTimeBegin.Value = new System.DateTime(2010, 3, 24, 0, 0, 0, 0);
            this.dateTimeBegin.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 18);
            this.label4.Text = "发货仓：";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(3, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 18);
            this.label5.Text = "接收仓：";
            // 
            // lblReceive
            // 
            this.lblReceive.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblReceive.Location = new System.Drawing.Point(51, 119);
            this.lblReceive.Name = "lblReceive";
            this.lblReceive.Size = new System.Drawing.Size(171, 18);
            // 
            // lblSender
            // 
            this.lblSender.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblSender.Location = new System.Drawing.Point(51, 61);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new System.Drawing.Size(171, 18);
            // 
            // FrmSearchCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(228, 200);
            this.Controls.Add(this.cbxStatus);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.cmboxExProvide);
            this.Controls.Add(this.cmboxExReciveStore);
            this.Controls.Add(this.cmboxExSendStore);
            this.Controls.Add(this.labProvide);
            this.Controls.Add(this.labReciveStore);
            this.Controls.Add(this.lblSender);
            this.Controls.Add(this.lblReceive);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labSenStore);
            this.Controls.Add(this.dateTimeEnd);
            this.Controls.Add(this.dateTimeBegin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(1, 27);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearchCondition";
            this.Text = "查询条件";
            this.Load += new System.EventHandler(this.frmSearchCondition_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmQuryCondition_KeyDown);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Zenbenia.ControlEx.DateTimeEx dateTimeBegin;
        private Zenbenia.ControlEx.DateTimeEx dateTimeEnd;
        private System.Windows.Forms.Label labSenStore;
        private System.Windows.Forms.Label labReciveStore;
        private System.Windows.Forms.Label labProvide;
        private Zenbenia.ControlEx.ComboboxEx cmboxExSendStore;
        private Zenbenia.ControlEx.ComboboxEx cmboxExReciveStore;
        private Zenbenia.ControlEx.ComboboxEx cmboxExProvide;
        private Zenbenia.ControlEx.PanelEx panelEx1;
        public Zenbenia.ControlEx.LinkButtonEx lnkR;
        public Zenbenia.ControlEx.LinkButtonEx lnkOK;
        private Zenbenia.ControlEx.ComboboxEx cbxStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblReceive;
        private System.Windows.Forms.Label lblSender;
    }
}
