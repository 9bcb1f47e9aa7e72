namespace Zenbenia.POS.Stock
{
    partial class FrmShopQuery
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new Zenbenia.ControlEx.PanelEx();
            this.bindingSourceEx = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Background = null;
            this.panelEx1.Controls.Add(this.dataGridEx1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(198, 195);
            this.panelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // bindingSourceEx
            // 
            this.bindingSourceEx.AmountField = "";
            this.bindingSourceEx.AmountFormat = "f2";
            this.bindingSourceEx.QuantityField = "";
            // 
            // dataGridEx1
            // 
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridEx1.CanDelete = false;
            this.dataGridEx1.DataSource = this.bindingSourceEx;
            this.dataGridEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridEx1.FieldTypeCollection = null;
            this.dataGridEx1.Location = new System.Drawing.Point(0, 0);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(198, 195);
            this.dataGridEx1.TabIndex = 0;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.MappingName = "ShopInfo";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "门店编号";
            this.dataGridTextBoxColumn1.MappingName = "store";
            this.dataGridTextBoxColumn1.Width = 60;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "门店名称";
            this.dataGridTextBoxColumn2.MappingName = "st_name";
            this.dataGridTextBoxColumn2.Width = 160;
            // 
            // labelEx1
            // 
            this.labelEx1.Background = null;
            this.labelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelEx1.Location = new System.Drawing.Point(0, 198);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(198, 17);
            this.labelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx1.Text = "OK:确定  \u3000\u3000                   R:关闭\u3000";
            this.labelEx1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmShopQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(198, 215);
            this.ControlBox = false;
            this.Controls.Add(this.labelEx1);
            this.Controls.Add(this.panelEx1);
            this.KeyPreview = true;
            this.Name = "frmShopQuery";
            this.Text = "门店查询";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShopQuery_KeyDown);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.PanelEx panelEx1;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx;
        public Zenbenia.ControlEx.LabelEx labelEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;

    }
}
