namespace Zenbenia.POS.Stock.SalesReturn
{
    partial class FrmSaleReturn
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
            this.panelEx2 = new Zenbenia.ControlEx.PanelEx();
            this.labInfo = new Zenbenia.ControlEx.LabelEx();
            this.panelEx1 = new Zenbenia.ControlEx.PanelEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.bindingSourceEx = new Zenbenia.ControlEx.BindingSourceEx();
            this.dgOut = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PanConent.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.dgOut);
            this.PanConent.Location = new System.Drawing.Point(0, 69);
            this.PanConent.Size = new System.Drawing.Size(240, 197);
            // 
            // panelEx2
            // 
            this.panelEx2.BackColor = System.Drawing.Color.LightGray;
            this.panelEx2.Background = null;
            this.panelEx2.Controls.Add(this.labInfo);
            this.panelEx2.Location = new System.Drawing.Point(0, 267);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(240, 25);
            this.panelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labInfo
            // 
            this.labInfo.Background = null;
            this.labInfo.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labInfo.ForeColor = System.Drawing.Color.Maroon;
            this.labInfo.Location = new System.Drawing.Point(3, 4);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(234, 17);
            this.labInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labInfo.Text = "共{0}个销售退货单";
            // 
            // panelEx1
            // 
            this.panelEx1.BackColor = System.Drawing.Color.LightGray;
            this.panelEx1.Background = null;
            this.panelEx1.Controls.Add(this.labelEx2);
            this.panelEx1.Location = new System.Drawing.Point(0, 45);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(240, 25);
            this.panelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelEx2.Location = new System.Drawing.Point(1, 4);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(236, 17);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelEx2.Text = "　";
            // 
            // bindingSourceEx
            // 
            this.bindingSourceEx.AmountField = "";
            this.bindingSourceEx.AmountFormat = "f2";
            this.bindingSourceEx.QuantityField = "";
            // 
            // dgOut
            // 
            this.dgOut.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgOut.CanDelete = false;
            this.dgOut.DataSource = this.bindingSourceEx;
            this.dgOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgOut.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[0];
            this.dgOut.IsAutoSize = false;
            this.dgOut.Location = new System.Drawing.Point(0, 0);
            this.dgOut.Name = "dgOut";
            this.dgOut.Readonly = false;
            this.dgOut.RowHeadersVisible = false;
            this.dgOut.Size = new System.Drawing.Size(240, 197);
            this.dgOut.TabIndex = 1;
            this.dgOut.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn10);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.MappingName = "tc_transfer";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "调出单号";
            this.dataGridTextBoxColumn1.MappingName = "Ref_no";
            this.dataGridTextBoxColumn1.Width = 100;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.HeaderText = "单据类型";
            this.dataGridTextBoxColumn7.MappingName = "BillType";
            this.dataGridTextBoxColumn7.NullText = "";
            this.dataGridTextBoxColumn7.Width = 60;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "单据日期";
            this.dataGridTextBoxColumn2.MappingName = "BillDate";
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "收货仓库";
            this.dataGridTextBoxColumn5.MappingName = "Dest";
            this.dataGridTextBoxColumn5.Width = 85;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "发货仓库";
            this.dataGridTextBoxColumn3.MappingName = "Orig";
            this.dataGridTextBoxColumn3.Width = 85;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "数量";
            this.dataGridTextBoxColumn4.MappingName = "Qty";
            this.dataGridTextBoxColumn4.Width = 35;
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.HeaderText = "出库数量";
            this.dataGridTextBoxColumn9.MappingName = "QtyOut";
            this.dataGridTextBoxColumn9.Width = 60;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "退货类型";
            this.dataGridTextBoxColumn6.MappingName = "BillTypeNew";
            this.dataGridTextBoxColumn6.Width = 60;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.HeaderText = "备注";
            this.dataGridTextBoxColumn8.MappingName = "Remark";
            this.dataGridTextBoxColumn8.Width = 125;
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.HeaderText = "审核人";
            this.dataGridTextBoxColumn10.MappingName = "Opr";
            // 
            // FrmSaleReturn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmSaleReturn";
            this.OKText = "OK:明细";
            this.OKVisible = true;
            this.Title = "销售退货单";
            this.Load += new System.EventHandler(this.FrmSaleReturn_Load);
            this.Controls.SetChildIndex(this.panelEx1, 0);
            this.Controls.SetChildIndex(this.PanButtom, 0);
            this.Controls.SetChildIndex(this.PanConent, 0);
            this.Controls.SetChildIndex(this.panelEx2, 0);
            this.PanConent.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.PanelEx panelEx1;
        private Zenbenia.ControlEx.DataGridEx dgOut;
        private Zenbenia.ControlEx.PanelEx panelEx2;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private Zenbenia.ControlEx.LabelEx labInfo;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
    }
}
