namespace Zenbenia.POS
{
    partial class FrmMain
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
            this.picBatteries = new System.Windows.Forms.PictureBox();
            this.picgprs = new System.Windows.Forms.PictureBox();
            this.tabEx1 = new Zenbenia.ControlEx.TabControlEx.TabEx();
            this.tb_stock = new Zenbenia.ControlEx.TabControlEx.TabButtonEx();
            this.tp_stock = new Zenbenia.ControlEx.TabControlEx.TabPageEx();
            this.btnUpload = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnImp = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tabUpload = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnCheck = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnExp = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnPand = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tb_manager = new Zenbenia.ControlEx.TabControlEx.TabButtonEx();
            this.tp_manager = new Zenbenia.ControlEx.TabControlEx.TabPageEx();
            this.btnSaleUp = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnConfig = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnDown = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnUp = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnInit = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnSaleReturn = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tp_search = new Zenbenia.ControlEx.TabControlEx.TabPageEx();
            this.tb_onlineStock = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnComplexQry = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnBusinessQry = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tb_sales = new Zenbenia.ControlEx.TabControlEx.TabButtonEx();
            this.tp_sales = new Zenbenia.ControlEx.TabControlEx.TabPageEx();
            this.btnSales = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tbSalesUpload = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tabReturnGoods = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.btnVipSales = new Zenbenia.ControlEx.TabControlEx.TabButton();
            this.tb_search = new Zenbenia.ControlEx.TabControlEx.TabButtonEx();
            this.tp_stock.SuspendLayout();
            this.tp_manager.SuspendLayout();
            this.tp_search.SuspendLayout();
            this.tp_sales.SuspendLayout();
            this.SuspendLayout();
            // 
            // picBatteries
            // 
            this.picBatteries.Location = new System.Drawing.Point(195, 0);
            this.picBatteries.Name = "picBatteries";
            this.picBatteries.Size = new System.Drawing.Size(44, 31);
            this.picBatteries.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picgprs
            // 
            this.picgprs.Location = new System.Drawing.Point(0, 0);
            this.picgprs.Name = "picgprs";
            this.picgprs.Size = new System.Drawing.Size(44, 31);
            this.picgprs.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tabEx1
            // 
            this.tabEx1.Background = null;
            this.tabEx1.ButtomHeight = 31;
            this.tabEx1.ButtonAreBackground = null;
            this.tabEx1.ButtonAreSizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tabEx1.ButtonCollection = new Zenbenia.ControlEx.TabControlEx.TabButtonEx[] {
        this.tb_stock,
        this.tb_manager};
            this.tabEx1.CurrentPage = this.tp_manager;
            this.tabEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabEx1.Location = new System.Drawing.Point(0, 0);
            this.tabEx1.Name = "tabEx1";
            this.tabEx1.PageCollection = new Zenbenia.ControlEx.TabControlEx.TabPageEx[] {
        this.tp_stock,
        this.tp_manager};
            this.tabEx1.Size = new System.Drawing.Size(240, 320);
            this.tabEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tabEx1.TabIndex = 2;
            this.tabEx1.Text = "tabEx1";
            this.tabEx1.TabClose += new System.EventHandler(this.tabEx1_TabClose);
            // 
            // tb_stock
            // 
            this.tb_stock.Background = null;
            this.tb_stock.Dock = System.Windows.Forms.DockStyle.Left;
            this.tb_stock.FocusImage = null;
            this.tb_stock.Location = new System.Drawing.Point(0, 0);
            this.tb_stock.Name = "tb_stock";
            this.tb_stock.ShowFocus = true;
            this.tb_stock.Size = new System.Drawing.Size(120, 31);
            this.tb_stock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tb_stock.TabIndex = 0;
            this.tb_stock.TabPage = this.tp_stock;
            // 
            // tp_stock
            // 
            this.tp_stock.Background = null;
            this.tp_stock.Controls.Add(this.btnUpload);
            this.tp_stock.Controls.Add(this.btnImp);
            this.tp_stock.Controls.Add(this.tabUpload);
            this.tp_stock.Controls.Add(this.btnCheck);
            this.tp_stock.Controls.Add(this.btnExp);
            this.tp_stock.Controls.Add(this.btnPand);
            this.tp_stock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tp_stock.Location = new System.Drawing.Point(0, 0);
            this.tp_stock.Name = "tp_stock";
            this.tp_stock.Size = new System.Drawing.Size(240, 289);
            this.tp_stock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tp_stock.Tag = 0;
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(145, 231);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(82, 20);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "出入库上传";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnImp
            // 
            this.btnImp.Location = new System.Drawing.Point(25, 99);
            this.btnImp.Name = "btnImp";
            this.btnImp.Size = new System.Drawing.Size(72, 20);
            this.btnImp.TabIndex = 0;
            this.btnImp.Text = "入  库";
            this.btnImp.Click += new System.EventHandler(this.btnImp_Click);
            // 
            // tabUpload
            // 
            this.tabUpload.Location = new System.Drawing.Point(70, 257);
            this.tabUpload.Name = "tabUpload";
            this.tabUpload.Size = new System.Drawing.Size(72, 20);
            this.tabUpload.TabIndex = 2;
            this.tabUpload.Text = "配送出库";
            this.tabUpload.Visible = false;
            this.tabUpload.Click += new System.EventHandler(this.tabUpload_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(148, 257);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(72, 20);
            this.btnCheck.TabIndex = 4;
            this.btnCheck.Text = "销售出库";
            this.btnCheck.Visible = false;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnExp
            // 
            this.btnExp.Location = new System.Drawing.Point(144, 99);
            this.btnExp.Name = "btnExp";
            this.btnExp.Size = new System.Drawing.Size(82, 20);
            this.btnExp.TabIndex = 1;
            this.btnExp.Text = "出  库";
            this.btnExp.Click += new System.EventHandler(this.btnExp_Click);
            // 
            // btnPand
            // 
            this.btnPand.Location = new System.Drawing.Point(27, 231);
            this.btnPand.Name = "btnPand";
            this.btnPand.Size = new System.Drawing.Size(72, 20);
            this.btnPand.TabIndex = 2;
            this.btnPand.Text = "盘 点";
            this.btnPand.Click += new System.EventHandler(this.btnPand_Click);
            // 
            // tb_manager
            // 
            this.tb_manager.Background = null;
            this.tb_manager.Dock = System.Windows.Forms.DockStyle.Left;
            this.tb_manager.FocusImage = null;
            this.tb_manager.Location = new System.Drawing.Point(120, 0);
            this.tb_manager.Name = "tb_manager";
            this.tb_manager.ShowFocus = true;
            this.tb_manager.Size = new System.Drawing.Size(120, 31);
            this.tb_manager.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tb_manager.TabIndex = 1;
            this.tb_manager.TabPage = this.tp_manager;
            // 
            // tp_manager
            // 
            this.tp_manager.Background = null;
            this.tp_manager.Controls.Add(this.btnSaleUp);
            this.tp_manager.Controls.Add(this.btnConfig);
            this.tp_manager.Controls.Add(this.btnDown);
            this.tp_manager.Controls.Add(this.btnUp);
            this.tp_manager.Controls.Add(this.btnInit);
            this.tp_manager.Controls.Add(this.btnSaleReturn);
            this.tp_manager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tp_manager.Location = new System.Drawing.Point(0, 0);
            this.tp_manager.Name = "tp_manager";
            this.tp_manager.Size = new System.Drawing.Size(240, 289);
            this.tp_manager.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tp_manager.Tag = 1;
            // 
            // btnSaleUp
            // 
            this.btnSaleUp.Location = new System.Drawing.Point(146, 113);
            this.btnSaleUp.Name = "btnSaleUp";
            this.btnSaleUp.Size = new System.Drawing.Size(72, 20);
            this.btnSaleUp.TabIndex = 1;
            this.btnSaleUp.Text = "退货上传";
            this.btnSaleUp.Visible = false;
            this.btnSaleUp.Click += new System.EventHandler(this.btnSaleUp_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(84, 113);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(72, 20);
            this.btnConfig.TabIndex = 2;
            this.btnConfig.Text = "配    置";
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(84, 222);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(72, 20);
            this.btnDown.TabIndex = 3;
            this.btnDown.Text = "下    载";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Location = new System.Drawing.Point(86, 257);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(72, 20);
            this.btnUp.TabIndex = 6;
            this.btnUp.Text = "上    传";
            this.btnUp.Visible = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(159, 182);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(72, 20);
            this.btnInit.TabIndex = 3;
            this.btnInit.Text = "初 始 化";
            this.btnInit.Visible = false;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // btnSaleReturn
            // 
            this.btnSaleReturn.Location = new System.Drawing.Point(6, 113);
            this.btnSaleReturn.Name = "btnSaleReturn";
            this.btnSaleReturn.Size = new System.Drawing.Size(72, 20);
            this.btnSaleReturn.TabIndex = 0;
            this.btnSaleReturn.Text = "销售退货";
            this.btnSaleReturn.Visible = false;
            this.btnSaleReturn.Click += new System.EventHandler(this.btnSaleReturn_Click);
            // 
            // tp_search
            // 
            this.tp_search.Background = null;
            this.tp_search.Controls.Add(this.tb_onlineStock);
            this.tp_search.Controls.Add(this.btnComplexQry);
            this.tp_search.Controls.Add(this.btnBusinessQry);
            this.tp_search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tp_search.Location = new System.Drawing.Point(0, 0);
            this.tp_search.Name = "tp_search";
            this.tp_search.Size = new System.Drawing.Size(200, 169);
            this.tp_search.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tp_search.Tag = 2;
            // 
            // tb_onlineStock
            // 
            this.tb_onlineStock.Location = new System.Drawing.Point(20, 215);
            this.tb_onlineStock.Name = "tb_onlineStock";
            this.tb_onlineStock.Size = new System.Drawing.Size(79, 20);
            this.tb_onlineStock.TabIndex = 7;
            this.tb_onlineStock.Text = "在线店仓查询";
            this.tb_onlineStock.Click += new System.EventHandler(this.tb_onlineStock_Click);
            // 
            // btnComplexQry
            // 
            this.btnComplexQry.Location = new System.Drawing.Point(137, 118);
            this.btnComplexQry.Name = "btnComplexQry";
            this.btnComplexQry.Size = new System.Drawing.Size(79, 20);
            this.btnComplexQry.TabIndex = 6;
            this.btnComplexQry.Text = "综合查询";
            this.btnComplexQry.Click += new System.EventHandler(this.btnComplexQry_Click_1);
            // 
            // btnBusinessQry
            // 
            this.btnBusinessQry.Location = new System.Drawing.Point(20, 118);
            this.btnBusinessQry.Name = "btnBusinessQry";
            this.btnBusinessQry.Size = new System.Drawing.Size(79, 20);
            this.btnBusinessQry.TabIndex = 4;
            this.btnBusinessQry.Text = "业务查询";
            this.btnBusinessQry.Click += new System.EventHandler(this.btnBusinessQry_Click_1);
            // 
            // tb_sales
            // 
            this.tb_sales.Background = null;
            this.tb_sales.Dock = System.Windows.Forms.DockStyle.Left;
            this.tb_sales.FocusImage = null;
            this.tb_sales.Location = new System.Drawing.Point(0, 0);
            this.tb_sales.Name = "tb_sales";
            this.tb_sales.ShowFocus = true;
            this.tb_sales.Size = new System.Drawing.Size(59, 31);
            this.tb_sales.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tb_sales.TabIndex = 0;
            this.tb_sales.TabPage = this.tp_sales;
            // 
            // tp_sales
            // 
            this.tp_sales.Background = null;
            this.tp_sales.Controls.Add(this.btnSales);
            this.tp_sales.Controls.Add(this.tbSalesUpload);
            this.tp_sales.Controls.Add(this.tabReturnGoods);
            this.tp_sales.Controls.Add(this.btnVipSales);
            this.tp_sales.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tp_sales.Location = new System.Drawing.Point(0, 0);
            this.tp_sales.Name = "tp_sales";
            this.tp_sales.Size = new System.Drawing.Size(240, 289);
            this.tp_sales.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tp_sales.Tag = 0;
            // 
            // btnSales
            // 
            this.btnSales.Location = new System.Drawing.Point(22, 250);
            this.btnSales.Name = "btnSales";
            this.btnSales.Size = new System.Drawing.Size(72, 20);
            this.btnSales.TabIndex = 3;
            this.btnSales.Text = "调拨入库";
            this.btnSales.Click += new System.EventHandler(this.btnSales_Click);
            // 
            // tbSalesUpload
            // 
            this.tbSalesUpload.Location = new System.Drawing.Point(156, 250);
            this.tbSalesUpload.Name = "tbSalesUpload";
            this.tbSalesUpload.Size = new System.Drawing.Size(72, 20);
            this.tbSalesUpload.TabIndex = 4;
            this.tbSalesUpload.Text = "销售退货";
            this.tbSalesUpload.Click += new System.EventHandler(this.tbSalesUpload_Click);
            // 
            // tabReturnGoods
            // 
            this.tabReturnGoods.Location = new System.Drawing.Point(156, 109);
            this.tabReturnGoods.Name = "tabReturnGoods";
            this.tabReturnGoods.Size = new System.Drawing.Size(72, 20);
            this.tabReturnGoods.TabIndex = 2;
            this.tabReturnGoods.Text = "配送入库";
            this.tabReturnGoods.Click += new System.EventHandler(this.tabReturnGoods_Click);
            // 
            // btnVipSales
            // 
            this.btnVipSales.Location = new System.Drawing.Point(22, 109);
            this.btnVipSales.Name = "btnVipSales";
            this.btnVipSales.Size = new System.Drawing.Size(72, 20);
            this.btnVipSales.TabIndex = 1;
            this.btnVipSales.Text = "采购入库";
            this.btnVipSales.Click += new System.EventHandler(this.btnVipSales_Click);
            // 
            // tb_search
            // 
            this.tb_search.Background = null;
            this.tb_search.Dock = System.Windows.Forms.DockStyle.Left;
            this.tb_search.FocusImage = null;
            this.tb_search.Location = new System.Drawing.Point(118, 0);
            this.tb_search.Name = "tb_search";
            this.tb_search.ShowFocus = true;
            this.tb_search.Size = new System.Drawing.Size(59, 31);
            this.tb_search.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.tb_search.TabIndex = 2;
            this.tb_search.TabPage = this.tp_search;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.picgprs);
            this.Controls.Add(this.picBatteries);
            this.Controls.Add(this.tabEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmMain";
            this.Text = "主界面";
            this.tp_stock.ResumeLayout(false);
            this.tp_manager.ResumeLayout(false);
            this.tp_search.ResumeLayout(false);
            this.tp_sales.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picBatteries;
        private Zenbenia.ControlEx.TabControlEx.TabEx tabEx1;
        private Zenbenia.ControlEx.TabControlEx.TabButtonEx tb_sales;
        private Zenbenia.ControlEx.TabControlEx.TabPageEx tp_sales;
        private Zenbenia.ControlEx.TabControlEx.TabButtonEx tb_search;
        private Zenbenia.ControlEx.TabControlEx.TabButtonEx tb_manager;
        private Zenbenia.ControlEx.TabControlEx.TabPageEx tp_search;
        private Zenbenia.ControlEx.TabControlEx.TabPageEx tp_manager;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnSales;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnConfig;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnDown;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnUp;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnInit;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnVipSales;
        private Zenbenia.ControlEx.TabControlEx.TabButton tabReturnGoods;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnComplexQry;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnBusinessQry;
        private Zenbenia.ControlEx.TabControlEx.TabButton tbSalesUpload;
        private Zenbenia.ControlEx.TabControlEx.TabButtonEx tb_stock;
        private Zenbenia.ControlEx.TabControlEx.TabPageEx tp_stock;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnCheck;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnImp;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnExp;
        private Zenbenia.ControlEx.TabControlEx.TabButton tabUpload;
        public System.Windows.Forms.PictureBox picgprs;
        private Zenbenia.ControlEx.TabControlEx.TabButton tb_onlineStock;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnPand;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnUpload;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnSaleReturn;
        private Zenbenia.ControlEx.TabControlEx.TabButton btnSaleUp;
    }
}
