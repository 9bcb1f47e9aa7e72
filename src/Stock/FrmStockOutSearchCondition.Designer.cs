using System.Windows.Forms;
using System.Drawing;

namespace Zenbenia.POS.Stock
{
    partial class FrmStockOutSearchCondition
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimeBegin = new System.Windows.Forms.DateTimePicker();
            this.dateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnExCancel = new Zenbenia.ControlEx.ButtonEx();
            this.btnExOK = new Zenbenia.ControlEx.ButtonEx();
            this.labSenStore = new System.Windows.Forms.Label();
            this.labReciveStore = new System.Windows.Forms.Label();
            this.labProvide = new System.Windows.Forms.Label();
            this.cmboxExSendStore = new Zenbenia.ControlEx.ComboboxEx();
            this.cmboxExReciveStore = new Zenbenia.ControlEx.ComboboxEx();
            this.cmboxExProvide = new Zenbenia.ControlEx.ComboboxEx();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(-2, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 22);
            this.label1.Text = "日期：";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(128, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 20);
            this.label2.Text = "--";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 21);
            this.label3.Text = "单据状态：";
            // 
            // dateTimeBegin
            // 
            this.dateTimeBegin.CalendarFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.dateTimeBegin.CustomFormat = "yyyy-MM-dd";
            this.dateTimeBegin.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dateTimeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBegin.Location = new System.Drawing.Point(33, 9);
            this.dateTimeBegin.Name = "dateTimeBegin";
            this.dateTimeBegin.Size = new System.Drawing.Size(96, 20);
            this.dateTimeBegin.TabIndex = 1;
            this.dateTimeBegin.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
            // 
            // dateTimeEnd
            // 
            this.dateTimeEnd.CalendarFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.dateTimeEnd.CustomFormat = "yyyy-MM-dd";
            this.dateTimeEnd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeEnd.Location = new System.Drawing.Point(141, 9);
            this.dateTimeEnd.Name = "dateTimeEnd";
            this.dateTimeEnd.Size = new System.Drawing.Size(96, 20);
            this.dateTimeEnd.TabIndex = 2;
            this.dateTimeEnd.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.comboBox1.Items.Add("已审核");
            this.comboBox1.Items.Add("已记账");
            this.comboBox1.Location = new System.Drawing.Point(67, 121);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(147, 21);
            this.comboBox1.TabIndex = 6;

            // 
            // btnExCancel
            // 
            this.btnExCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExCancel.Location = new System.Drawing.Point(137, 154);
            this.btnExCancel.Name = "btnExCancel";
            this.btnExCancel.Size = new System.Drawing.Size(72, 27);
            this.btnExCancel.TabIndex = 8;
            this.btnExCancel.Text = "取消";
            // 
            // btnExOK
            // 
            this.btnExOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnExOK.Location = new System.Drawing.Point(27, 154);
            this.btnExOK.Name = "btnExOK";
            this.btnExOK.Size = new System.Drawing.Size(72, 27);
            this.btnExOK.TabIndex = 7;
            this.btnExOK.Text = "确定";
            // 
            // labSenStore
            // 
            this.labSenStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labSenStore.Location = new System.Drawing.Point(3, 41);
            this.labSenStore.Name = "labSenStore";
            this.labSenStore.Size = new System.Drawing.Size(59, 18);
            this.labSenStore.Text = "发货仓：";
            // 
            // labReciveStore
            // 
            this.labReciveStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labReciveStore.Location = new System.Drawing.Point(3, 69);
            this.labReciveStore.Name = "labReciveStore";
            this.labReciveStore.Size = new System.Drawing.Size(59, 20);
            this.labReciveStore.Text = "接收仓：";
            // 
            // labProvide
            // 
            this.labProvide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labProvide.Location = new System.Drawing.Point(3, 96);
            this.labProvide.Name = "labProvide";
            this.labProvide.Size = new System.Drawing.Size(59, 22);
            this.labProvide.Text = "供应商：";
            // 
            // cmboxExSendStore
            // 
            this.cmboxExSendStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExSendStore.Location = new System.Drawing.Point(66, 36);
            this.cmboxExSendStore.Name = "cmboxExSendStore";
            this.cmboxExSendStore.Size = new System.Drawing.Size(148, 21);
            this.cmboxExSendStore.TabIndex = 3;
            // 
            // cmboxExReciveStore
            // 
            this.cmboxExReciveStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExReciveStore.Location = new System.Drawing.Point(65, 63);
            this.cmboxExReciveStore.Name = "cmboxExReciveStore";
            this.cmboxExReciveStore.Size = new System.Drawing.Size(148, 21);
            this.cmboxExReciveStore.TabIndex = 4;
            // 
            // cmboxExProvide
            // 
            this.cmboxExProvide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cmboxExProvide.Location = new System.Drawing.Point(65, 92);
            this.cmboxExProvide.Name = "cmboxExProvide";
            this.cmboxExProvide.Size = new System.Drawing.Size(149, 21);
            this.cmboxExProvide.TabIndex = 5;


            // 
            // frmStockOutSearchCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(238, 191);
            this.Controls.Add(this.cmboxExProvide);
            this.Controls.Add(this.cmboxExReciveStore);
            this.Controls.Add(this.cmboxExSendStore);
            this.Controls.Add(this.labProvide);
            this.Controls.Add(this.labReciveStore);
            this.Controls.Add(this.labSenStore);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.dateTimeEnd);
            this.Controls.Add(this.dateTimeBegin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnExCancel);
            this.Controls.Add(this.btnExOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(1, 27);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStockOutSearchCondition";
            this.Text = "出库查询条件";
            this.Load += new System.EventHandler(this.frmStockOutSearchCondition_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStockOutSearchCondition_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.ButtonEx btnExOK;
        private Zenbenia.ControlEx.ButtonEx btnExCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimeBegin;
        private System.Windows.Forms.DateTimePicker dateTimeEnd;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label labSenStore;
        private System.Windows.Forms.Label labReciveStore;
        private System.Windows.Forms.Label labProvide;
        private Zenbenia.ControlEx.ComboboxEx cmboxExSendStore;
        private Zenbenia.ControlEx.ComboboxEx cmboxExReciveStore;
        private Zenbenia.ControlEx.ComboboxEx cmboxExProvide;
    }
}
