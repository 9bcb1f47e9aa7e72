namespace Zenbenia.POS.Stock.pand
{
    partial class FrmPandMenu
    {
        private System.ComponentModel.IContainer components;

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
            this.btnpand = new Zenbenia.ControlEx.ButtonEx();
            this.btnquery = new Zenbenia.ControlEx.ButtonEx();
            this.btnupload = new Zenbenia.ControlEx.ButtonEx();
            this.btnprint = new Zenbenia.ControlEx.ButtonEx();
            this.PanContent.SuspendLayout();
            this.PanButtom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanContent
            // 
            this.PanContent.Controls.Add(this.btnprint);
            this.PanContent.Controls.Add(this.btnupload);
            this.PanContent.Controls.Add(this.btnquery);
            this.PanContent.Controls.Add(this.btnpand);
            // 
            // link_Exit
            // 
            this.link_Exit.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            // 
            // link_Help
            // 
            this.link_Help.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            // 
            // btnpand
            // 
            this.btnpand.Location = new System.Drawing.Point(18, 77);
            this.btnpand.Name = "btnpand";
            this.btnpand.Size = new System.Drawing.Size(85, 20);
            this.btnpand.TabIndex = 0;
            this.btnpand.Text = "1.盘点";
            // 
            // btnquery
            // 
            this.btnquery.Location = new System.Drawing.Point(138, 192);
            this.btnquery.Name = "btnquery";
            this.btnquery.Size = new System.Drawing.Size(85, 20);
            this.btnquery.TabIndex = 3;
            this.btnquery.Text = "4.盘点查询";
            // 
            // btnupload
            // 
            this.btnupload.Location = new System.Drawing.Point(18, 192);
            this.btnupload.Name = "btnupload";
            this.btnupload.Size = new System.Drawing.Size(85, 20);
            this.btnupload.TabIndex = 2;
            this.btnupload.Text = "3.数据上传";
            // 
            // btnprint
            // 
            this.btnprint.Location = new System.Drawing.Point(138, 77);
            this.btnprint.Name = "btnprint";
            this.btnprint.Size = new System.Drawing.Size(85, 20);
            this.btnprint.TabIndex = 1;
            this.btnprint.Text = "2.数据管理";
            // 
            // FrmPandMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPandMenu";
            this.Text = "";
            this.Title = "盘点管理";
            this.PanContent.ResumeLayout(false);
            this.PanButtom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zenbenia.ControlEx.ButtonEx btnprint;
        private Zenbenia.ControlEx.ButtonEx btnupload;
        private Zenbenia.ControlEx.ButtonEx btnquery;
        private Zenbenia.ControlEx.ButtonEx btnpand;
    }
}
