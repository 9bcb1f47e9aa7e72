namespace Zenbenia.POS.Stock
{
    partial class FrmStockIn
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.bindSource = new Zenbenia.ControlEx.BindingSourceEx();
            this.dgvOrder = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labTotal = new System.Windows.Forms.Label();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.labTotal);
            this.PanConent.Controls.Add(this.dgvOrder);
            // 
            // bindSource
            // 
            this.bindSource.AmountField = "";
            this.bindSource.AmountFormat = "f2";
            this.bindSource.QuantityField = "";
            // 
            // dgvOrder
            // 
            this.dgvOrder.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvOrder.CanDelete = true;
            this.dgvOrder.DataSource = this.bindSource;
            this.dgvOrder.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgvOrder.FieldTypeCollection = null;
            this.dgvOrder.IsAutoSize = false;
            this.dgvOrder.Location = new System.Drawing.Point(0, 0);
            this.dgvOrder.Name = "dgvOrder";
            this.dgvOrder.Readonly = false;
            this.dgvOrder.RowHeadersVisible = false;
            this.dgvOrder.Size = new System.Drawing.Size(240, 221);
            this.dgvOrder.TabIndex = 0;
            this.dgvOrder.TableStyles.Add(this.dataGridTableStyle1);
            this.dgvOrder.TabStop = false;
            this.dgvOrder.DoubleClick += new System.EventHandler(this.dgvOrder_DoubleClick);
            this.dgvOrder.Click += new System.EventHandler(this.dgvOrder_Click);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn10);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn11);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.MappingName = "tc_transfer";
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.HeaderText = "合并";
            this.dataGridTextBoxColumn10.MappingName = "Merge";
            this.dataGridTextBoxColumn10.Width = 35;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "单据类型";
            this.dataGridTextBoxColumn6.MappingName = "BillType";
            this.dataGridTextBoxColumn6.Width = 70;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "调出单号";
            this.dataGridTextBoxColumn1.MappingName = "Ref_no";
            this.dataGridTextBoxColumn1.Width = 120;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "单据日期";
            this.dataGridTextBoxColumn2.MappingName = "BillDate";
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "发货方";
            this.dataGridTextBoxColumn3.MappingName = "Orig";
            this.dataGridTextBoxColumn3.Width = 85;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "收货方";
            this.dataGridTextBoxColumn4.MappingName = "Dest";
            this.dataGridTextBoxColumn4.Width = 85;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "数量";
            this.dataGridTextBoxColumn5.MappingName = "Qty";
            this.dataGridTextBoxColumn5.Width = 45;
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.HeaderText = "入库数量";
            this.dataGridTextBoxColumn9.MappingName = "QtyIn";
            this.dataGridTextBoxColumn9.Width = 60;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.HeaderText = "入库日期";
            this.dataGridTextBoxColumn7.MappingName = "AcceptDate";
            this.dataGridTextBoxColumn7.Width = 70;
            // 
            // dataGridTextBoxColumn11
            // 
            this.dataGridTextBoxColumn11.HeaderText = "审核人";
            this.dataGridTextBoxColumn11.MappingName = "Opr";
            this.dataGridTextBoxColumn11.Width = 55;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.HeaderText = "备注";
            this.dataGridTextBoxColumn8.MappingName = "Remark";
            this.dataGridTextBoxColumn8.Width = 80;
            // 
            // labTotal
            // 
            this.labTotal.Location = new System.Drawing.Point(3, 227);
            this.labTotal.Name = "labTotal";
            this.labTotal.Size = new System.Drawing.Size(235, 20);
            this.labTotal.Text = "合计：{0}个待验收单";
            // 
            // FrmStockIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmStockIn";
            this.OKText = "F4:合并拣货";
            this.OKVisible = true;
            this.Title = "入库验收";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWarehousValidate_KeyDown);
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.DataGridEx dgvOrder;
        private System.Windows.Forms.Label labTotal;
        private Zenbenia.ControlEx.BindingSourceEx bindSource;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn11;
    }
}
