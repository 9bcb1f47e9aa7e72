namespace Zenbenia.POS.Stock.pand
{
    partial class FrmpandShelf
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
            Zenbenia.ControlEx.DataGridEx.FieldType fieldType1 = new Zenbenia.ControlEx.DataGridEx.FieldType();
            this.lblOrderNO = new Zenbenia.ControlEx.LabelEx();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labelEx7 = new Zenbenia.ControlEx.LabelEx();
            this.lblShelfQty = new Zenbenia.ControlEx.LabelEx();
            this.txtShelf = new Zenbenia.ControlEx.TextboxEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanButtom
            // 
            this.PanButtom.Location = new System.Drawing.Point(0, 292);
            this.PanButtom.Size = new System.Drawing.Size(240, 28);
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.txtShelf);
            this.PanConent.Controls.Add(this.labelEx2);
            this.PanConent.Controls.Add(this.lblShelfQty);
            this.PanConent.Controls.Add(this.labelEx7);
            this.PanConent.Controls.Add(this.dataGridEx1);
            this.PanConent.Controls.Add(this.lblOrderNO);
            this.PanConent.Controls.Add(this.labelEx1);
            // 
            // lblOrderNO
            // 
            this.lblOrderNO.Background = null;
            this.lblOrderNO.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblOrderNO.Location = new System.Drawing.Point(38, 3);
            this.lblOrderNO.Name = "lblOrderNO";
            this.lblOrderNO.Size = new System.Drawing.Size(199, 14);
            this.lblOrderNO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labelEx1
            // 
            this.labelEx1.Background = null;
            this.labelEx1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx1.Location = new System.Drawing.Point(3, 3);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(63, 14);
            this.labelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx1.Text = "编号: ";
            // 
            // bindingSourceEx1
            // 
            this.bindingSourceEx1.AmountField = "";
            this.bindingSourceEx1.AmountFormat = "f2";
            this.bindingSourceEx1.QuantityField = "";
            // 
            // dataGridEx1
            // 
            this.dataGridEx1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "GdSum";
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.Decimal;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] {
        fieldType1};
            this.dataGridEx1.Location = new System.Drawing.Point(0, 44);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(240, 178);
            this.dataGridEx1.TabIndex = 1;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.MappingName = "tc_Pand";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "货架";
            this.dataGridTextBoxColumn1.MappingName = "Shelf";
            this.dataGridTextBoxColumn1.Width = 160;
            // 
            // labelEx7
            // 
            this.labelEx7.Background = null;
            this.labelEx7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx7.Location = new System.Drawing.Point(0, 225);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(54, 17);
            this.labelEx7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx7.Text = "货架数:";
            // 
            // lblShelfQty
            // 
            this.lblShelfQty.Background = null;
            this.lblShelfQty.Location = new System.Drawing.Point(47, 225);
            this.lblShelfQty.Name = "lblShelfQty";
            this.lblShelfQty.Size = new System.Drawing.Size(113, 17);
            this.lblShelfQty.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblShelfQty.Text = "0";
            // 
            // txtShelf
            // 
            this.txtShelf.CanSelectedAll = true;
            this.txtShelf.F2NotTab = false;
            this.txtShelf.InputType = Zenbenia.ControlEx.InputType.ByteCode;
            this.txtShelf.Location = new System.Drawing.Point(38, 20);
            this.txtShelf.Name = "txtShelf";
            this.txtShelf.Size = new System.Drawing.Size(199, 23);
            this.txtShelf.TabIndex = 0;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx2.Location = new System.Drawing.Point(3, 25);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(75, 14);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "货架:  ";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "状态";
            this.dataGridTextBoxColumn2.MappingName = "Remark";
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // frmpandShelf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "frmpandShelf";
            this.OKText = "F3:新增";
            this.OKVisible = true;
            this.Text = "";
            this.Title = "货架选择";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.LabelEx lblOrderNO;
        private Zenbenia.ControlEx.LabelEx labelEx1;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private Zenbenia.ControlEx.LabelEx labelEx7;
        private Zenbenia.ControlEx.LabelEx lblShelfQty;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private Zenbenia.ControlEx.TextboxEx txtShelf;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
    }
}
