/*
 * Shows the lines of one sales return bill on a handheld scanner, lets the user count returned
 * quantities by scanning or typing barcodes, and uploads the counts. The bill constructor sets the
 * bill state and reference number, then GetDetail fills the shared _list from a local copy or from
 * the server and binds it to the grid. Scans and Enter go through ScanBarCode and LoadData to
 * IsExistBarcode, which either adds one to a line's Sendqty, capped at Qty, or only shows that
 * line in the labels. Calculate refreshes the totals after each change. F3 and F4 pass the bound
 * list to GetDataTemp, which checks the totals and calls UpToServer with operation type 3 or 1; a
 * billed bill opens read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Zenbenia.ControlEx;
using Zenbenia.Skins.Win32;
using Zenbenia.Entity;
using Zenbenia.POS;
using Zenbenia.Business;
using Zenbenia.DAL;
using Zenbenia.Config;

namespace Zenbenia.POS.Stock.SalesReturn
{
    /// <summary>
    /// 功能描述：
    /// 销售退货单明细window界面
    /// </summary>
    public class FrmSaleReturnDt : BaseForm
    {
        #region controls
        private IContainer components;
        private Label labBarcode;
        private DataGridEx dataGridEx1;
        private BindingSourceEx bindingSourceEx1;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
        private DataGridTextBoxColumn dataGridTextBoxColumn7;
        private TextboxEx txtExRemark;
        private DateTimeEx daTimeEx;
        private Label labDate;
        private Label labRemark;
        private Label labSum;
        private TextboxEx txtExBarcode;
        private Label label1;
        private Label label3;
        private Label label2;
        private TextboxEx textboxEx1;
        private Label label5;
        private Label label4;
        private Label lblQty;
        private Label lblBarcade;
        private Label lblName;
        private Label lblColor;
        private Label lblSize;
        private Label label6;
        private DataGridTextBoxColumn dataGridTextBoxColumn8;
        /// <summary>
        /// Set to true only after a successful upload with operation type 1, the F4 charge path;
        /// saving with F3 leaves it false.
        /// </summary>
        public bool _flag = false;
        /// <summary>
        /// Chooses between the read-only view (Billed) and the editable view; HOK, F3 and Home
        /// check it before doing anything.
        /// </summary>
        private Zenbenia.Entity.tc_transfer.BillState _BillState;
        private DataGridTextBoxColumn dataGridTextBoxColumn9;
        #endregion

        #region Overrides
      

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer never assigns components, so it may still be null here, which the check
            // allows for.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridEx.FieldType fieldType1 = new DataGridEx.FieldType();
            this.bindingSourceEx1 = new BindingSourceEx();
            this.dataGridEx1 = new DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labBarcode = new System.Windows.Forms.Label();
            this.labRemark = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.daTimeEx = new DateTimeEx();
            this.txtExRemark = new TextboxEx();
            this.labSum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtExBarcode = new TextboxEx();
            this.textboxEx1 = new TextboxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblBarcade = new System.Windows.Forms.Label();
            this.lblQty = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.lblColor);
            this.PanConent.Controls.Add(this.label5);
            this.PanConent.Controls.Add(this.lblSize);
            this.PanConent.Controls.Add(this.label6);
            this.PanConent.Controls.Add(this.lblQty);
            this.PanConent.Controls.Add(this.lblBarcade);
            this.PanConent.Controls.Add(this.lblName);
            this.PanConent.Controls.Add(this.label4);
            this.PanConent.Controls.Add(this.label3);
            this.PanConent.Controls.Add(this.label2);
            this.PanConent.Controls.Add(this.textboxEx1);
            this.PanConent.Controls.Add(this.txtExBarcode);
            this.PanConent.Controls.Add(this.label1);
            this.PanConent.Controls.Add(this.labSum);
            this.PanConent.Controls.Add(this.txtExRemark);
            this.PanConent.Controls.Add(this.daTimeEx);
            this.PanConent.Controls.Add(this.labDate);
            this.PanConent.Controls.Add(this.labRemark);
            this.PanConent.Controls.Add(this.labBarcode);
            this.PanConent.Controls.Add(this.dataGridEx1);
            this.PanConent.Location = new System.Drawing.Point(0, 27);
            this.PanConent.Size = new System.Drawing.Size(240, 265);
            // 
            // bindingSourceEx1
            // 
            this.bindingSourceEx1.AmountField = "";
            this.bindingSourceEx1.AmountFormat = "f2";
            this.bindingSourceEx1.QuantityField = "";
            // 
            // dataGridEx1
            // 
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "Sendqty";
            fieldType1.FieldsType = ((Zenbenia.ControlEx.InputType)(10));
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] {
        fieldType1};
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(1, 126);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(237, 124);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            this.dataGridEx1.EditedCell += new Zenbenia.ControlEx.EditedCellEventHandler(this.dataGridEx1_EditedCell);
            this.dataGridEx1.GotFocus += new System.EventHandler(this.dataGridEx1_GotFocus);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.MappingName = "tc_transferDt";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "条码";
            this.dataGridTextBoxColumn1.MappingName = "Sku";
            this.dataGridTextBoxColumn1.Width = 110;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "单据数";
            this.dataGridTextBoxColumn2.MappingName = "Qty";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "出库数";
            this.dataGridTextBoxColumn3.MappingName = "Sendqty";
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.HeaderText = "预计库存";
            this.dataGridTextBoxColumn9.MappingName = "StockQty";
            this.dataGridTextBoxColumn9.Width = 65;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "款号";
            this.dataGridTextBoxColumn4.MappingName = "StyleNo";
            this.dataGridTextBoxColumn4.Width = 0;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "品名";
            this.dataGridTextBoxColumn5.MappingName = "PName";
            this.dataGridTextBoxColumn5.Width = 0;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "颜色";
            this.dataGridTextBoxColumn6.MappingName = "ColorName";
            this.dataGridTextBoxColumn6.NullText = "";
            this.dataGridTextBoxColumn6.Width = 70;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.HeaderText = "尺码";
            this.dataGridTextBoxColumn7.MappingName = "SizeName";
            this.dataGridTextBoxColumn7.NullText = "";
            this.dataGridTextBoxColumn7.Width = 60;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.HeaderText = "货仓货位";
            this.dataGridTextBoxColumn8.MappingName = "Attrib";
            this.dataGridTextBoxColumn8.Width = 45;
            // 
            // labBarcode
            // 
            this.labBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBarcode.Location = new System.Drawing.Point(7, 47);
            this.labBarcode.Name = "labBarcode";
            this.labBarcode.Size = new System.Drawing.Size(73, 19);
            this.labBarcode.Text = "扫描条码：";
            // 
            // labRemark
            // 
            this.labRemark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labRemark.Location = new System.Drawing.Point(7, 25);
            this.labRemark.Name = "labRemark";
            this.labRemark.Size = new System.Drawing.Size(53, 18);
            this.labRemark.Text = "备  注：";
            // 
            // labDate
            // 
            this.labDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labDate.Location = new System.Drawing.Point(7, 3);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(53, 14);
            this.labDate.Text = "日  期：";
            // 
            // daTimeEx
            // 
            this.daTimeEx.CustomFormat = "yyyy-MM-dd";
            this.daTimeEx.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.daTimeEx.Location = new System.Drawing.Point(66, 1);
            this.daTimeEx.Name = "daTimeEx";
            this.daTimeEx.ShowUpDown = true;
            this.daTimeEx.Size = new System.Drawing.Size(171, 22);
            this.daTimeEx.TabIndex = 3;
            this.daTimeEx.Value = new System.DateTime(2010, 3, 25, 0, 0, 0, 0);
            // 
            // txtExRemark
            // 
            this.txtExRemark.CanSelectedAll = true;
            this.txtExRemark.F2NotTab = false;
            this.txtExRemark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtExRemark.InputType = ((Zenbenia.ControlEx.InputType)(0));
            this.txtExRemark.Location = new System.Drawing.Point(66, 25);
            this.txtExRemark.Name = "txtExRemark";
            this.txtExRemark.Size = new System.Drawing.Size(171, 21);
            this.txtExRemark.TabIndex = 4;
            // 
            // labSum
            // 
            this.labSum.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labSum.Location = new System.Drawing.Point(1, 250);
            this.labSum.Name = "labSum";
            this.labSum.Size = new System.Drawing.Size(235, 15);
            this.labSum.Text = "合计";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(7, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 19);
            this.label1.Text = "查询条码：";
            // 
            // txtExBarcode
            // 
            this.txtExBarcode.CanSelectedAll = true;
            this.txtExBarcode.F2NotTab = false;
            this.txtExBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtExBarcode.InputType = ((Zenbenia.ControlEx.InputType)(0));
            this.txtExBarcode.Location = new System.Drawing.Point(66, 47);
            this.txtExBarcode.Name = "txtExBarcode";
            this.txtExBarcode.Size = new System.Drawing.Size(171, 21);
            this.txtExBarcode.TabIndex = 0;
            // 
            // textboxEx1
            // 
            this.textboxEx1.CanSelectedAll = true;
            this.textboxEx1.F2NotTab = false;
            this.textboxEx1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.textboxEx1.InputType = ((Zenbenia.ControlEx.InputType)(0));
            this.textboxEx1.Location = new System.Drawing.Point(66, 69);
            this.textboxEx1.Name = "textboxEx1";
            this.textboxEx1.Size = new System.Drawing.Size(171, 21);
            this.textboxEx1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(7, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 20);
            this.label2.Text = "条码";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(155, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 20);
            this.label3.Text = "状态";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(7, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 17);
            this.label4.Text = "名称";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(108, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 17);
            this.label5.Text = "颜色";
            // 
            // lblColor
            // 
            this.lblColor.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblColor.Location = new System.Drawing.Point(138, 110);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(33, 17);
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(39, 110);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(68, 17);
            // 
            // lblBarcade
            // 
            this.lblBarcade.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblBarcade.Location = new System.Drawing.Point(39, 91);
            this.lblBarcade.Name = "lblBarcade";
            this.lblBarcade.Size = new System.Drawing.Size(111, 17);
            // 
            // lblQty
            // 
            this.lblQty.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblQty.Location = new System.Drawing.Point(187, 93);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(69, 17);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(173, 110);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 17);
            this.label6.Text = "尺码";
            // 
            // lblSize
            // 
            this.lblSize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblSize.Location = new System.Drawing.Point(202, 110);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(38, 15);
            // 
            // FrmSaleReturnDt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmSaleReturnDt";
            this.OKText = "F4:记账";
            this.OKVisible = true;
            this.Title = "商品明细";
            PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 自定义变量
        /// <summary>
        /// 关联单号
        /// </summary>
        private string _ref_no = string.Empty;

        /// <summary>
        /// 单据表
        /// </summary>
        private string _billTable = string.Empty;

        /// <summary>
        /// 明细列表
        /// </summary> 
        private List<tc_transferDt> _list = new List<tc_transferDt>();

        /// <summary>
        /// 合并列表
        /// </summary>
        private List<tc_transfer> _listMerge = new List<tc_transfer>();
        /// <summary>
        /// When true, LoadData first asks the server to map a scanned code to another barcode
        /// before matching it against the lines.
        /// </summary>
        private bool _isUseSkuout;
        /// <summary>
        /// True means a barcode only looks up a line and shows it in the labels; false means the
        /// scan also adds one to that line's Sendqty.
        /// </summary>
        private bool _isLocalquery = false;
        /// <summary>
        /// Set by GetDetail when the lines came from local storage; UpToServer then deletes that
        /// local copy before uploading.
        /// </summary>
        private bool _isLocal = false;
        #endregion

        #region 初始化
        /// <summary>
        /// 自定义构造
        /// </summary>
        public FrmSaleReturnDt()
        {
            // Only builds the controls: the scanner is not powered on, no key or row handlers are
            // wired and no bill is loaded.
            this.InitializeComponent();
        }

        /// <summary>
        /// 自定义构造
        /// </summary>
        /// <param name="tc">销售退货单</param>
        public FrmSaleReturnDt(Zenbenia.Entity.tc_transfer tc, tc_transfer.BillState state, string billtable)
        {
            this.InitializeComponent();

            // Paired with POS_ScanPowerOff in OnClosed.
            this.POS_ScanPowerOn();

            // Wired here and not in the designer, so only a form built for a bill updates the
            // detail labels when the current row moves.
            this.dataGridEx1.CurrentCellChanged += new System.EventHandler(this.dataGridEx1_CurrentCellChanged);

            this.txtExBarcode.KeyDown += new KeyEventHandler(this.txtExBarcode_KeyDown);

            this._BillState = state;

            this._ref_no = tc.Ref_no;

            _billTable = billtable;
            // Overrides the designer's true, so bill lines can't be removed from the grid.
            this.dataGridEx1.CanDelete = false;

            this.daTimeEx.ShowUpDown = false;
            this.txtExRemark.Text = tc.Remark;

            // A billed bill is view-only: the grid, the Sendqty input field, the scan box, the
            // remark and the date are all locked.
            if (_BillState == tc_transfer.BillState.Billed)
            {
                this.dataGridEx1.Readonly = true;
                // Entry 0 of FieldTypeCollection is the one the designer set up for the Sendqty
                // column.
                this.dataGridEx1.FieldTypeCollection[0].Shield = true;
                this.dataGridEx1.Focus();
                this.txtExBarcode.ReadOnly = true;
                this.txtExRemark.ReadOnly = true;
                this.daTimeEx.Enabled = false;
                if (tc.ChargeDate.Length > 0)
                {
                    this.daTimeEx.Value = DateTime.Parse(tc.BillDate);
                }

                // A single space marks the read-only state; Help tests OKText against that same
                // space to leave out the F3, F4 and Home entries.
                this.OKText = " ";
            }
            else
            {
                // For an unbilled bill the date starts at the current time; UpToServer sends
                // whatever date the picker holds.
                this.daTimeEx.Value = DateTime.Now;
                this.OKText = "F4:记账";
            }

            // Runs last, so the loaded lines are bound and totalled only after the state and
            // remark are set.
            this.GetDetail(_ref_no, billtable);
        }

        private void txtExBarcode_KeyDown(object sender,KeyEventArgs e)
        {
            // A read-only scan box, as on a billed bill, ignores typed barcodes.
            if (!this.txtExBarcode.ReadOnly)
            {
                string txt = this.txtExBarcode.Text.Trim();
                // Blank or whitespace-only text is dropped before the key is even checked.
                if (txt.Length <= 0)
                {
                    return;
                }
                if (e.KeyValue == 13)
                {
                    // Typing a barcode and pressing Enter counts it, the same as a scan into this
                    // box.
                    this._isLocalquery = false;
                    this.LoadData(txt);
                    this.txtExBarcode.Text = string.Empty;

                }
            }
        }
        #endregion
        #region 重写方法
        /// <summary>
        ///F1
        /// </summary>
        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();

            // Save, charge and Home entries are listed only while the bill is still editable.
            if (OKText != " ")
            {
                sb.Append("F3:保存(未记账方式上传销售退货单据)\n\n");
                sb.Append("F4:记账(上传销售退货单据)\n\n");
                sb.Append("Home:自动匹配发货数量\n\n");
            }

            sb.Append("R:关闭本界面,返回上一级界面\n\n");

            this.HelpMessage = sb.ToString();

            base.Help();
        }

        protected override void OnClosed(EventArgs e)
        {
            this.POS_ScanPowerOff();
            // The grid is bound to this same list object after GetDetail, so clearing it also
            // empties the bound data.
            if (this._list.Count > 0)
            {
                this._list.Clear();
            }
        }

        /// <summary>
        /// F4主要记账使用
        /// </summary>
        protected override void HOK()
        {
            // A billed bill can't be charged again.
            if (_BillState == Zenbenia.Entity.tc_transfer.BillState.Billed)
            {
                return;
            }

            this.txtExBarcode.Focus();

            if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否记账?(Y/N)"))
            {
                List<tc_transferDt> lstRetSales = this.bindingSourceEx1.DataSource as List<tc_transferDt>;

                // Operation type 1 is the charge path; on success UpToServer sets _flag.
                GetDataTemp(lstRetSales, true, 1);
            }
        }

        private void GetDataTemp(List<tc_transferDt> lstRetSales, bool isChared, int opType)
        {
            int count = lstRetSales.Count;
            int sum1 = 0;
            int sum2 = 0;
            for (int i = 0; i < count; i++)
            {
                sum1 += lstRetSales[i].Qty;
                sum2 += lstRetSales[i].Sendqty;
            }

            // When the Sendqty total is zero, a separate question asks whether to upload anyway.
            if (sum2 > 0)
            {
                if (sum2 != sum1) //判断出库数量 和 单据数量是否一致
                {
                    if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "出库数不等于单据数量，是否继续保存数据?(Y/N)"))
                    {
                        return;
                    }
                }

                this.UpToServer(lstRetSales, opType);
                this.Close();
            }
            else
            {
                if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "出库数量都为零,是否继续上传?(Y/N)"))
                {
                    this.UpToServer(lstRetSales, opType);
                    this.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// 扫描键、回车查询、F3保存
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            switch (e.KeyValue)
            {
                // The scan key. If the query box has focus, the scan is a lookup; otherwise an
                // editable bill counts it through the scan box, and a read-only bill falls back to
                // a lookup in the query box.
                case 0x83: //扫描
                    {
                        if (textboxEx1.Focused)
                        {
                            _isLocalquery = true;
                            textboxEx1.Text = string.Empty;
                            ScanBarCode();
                            return;
                        }
                        if (!this.txtExBarcode.ReadOnly)
                        {
                            _isLocalquery = false;
                            textboxEx1.Text = string.Empty;
                            this.txtExBarcode.Focus();
                            ScanBarCode();
                            // The scanned code is cleared after LoadData, so the box is empty for
                            // the next scan.
                            this.txtExBarcode.Text = string.Empty;
                            this.txtExBarcode.Focus();
                        }
                        else
                        {
                            _isLocalquery = true;
                            textboxEx1.Text = string.Empty;
                            ScanBarCode();
                            textboxEx1.Focus();
                        }
                        break;
                    }
                case 13:
                    {
                        // Enter in the query box only looks up the line and does not count it;
                        // Enter in the scan box is handled by txtExBarcode_KeyDown.
                        if (textboxEx1.Focused)
                        {
                            _isLocalquery = true;
                            // Lookup runs only when Utility.azAZ09 accepts the typed text.
                            if(Zenbenia.Business.Utility.azAZ09(textboxEx1.Text))
                                LoadData(textboxEx1.Text.Trim());
                        }
                        break;
                    }
                case 114://F3
                    {
                        // F3 saves with operation type 3 and works only for a temp bill; nothing
                        // happens on a billed one.
                        if (_BillState == Zenbenia.Entity.tc_transfer.BillState.Temp)
                        {
                            this.dataGridEx1.Focus();
                            List<tc_transferDt> lstRetSales = this.bindingSourceEx1.DataSource as List<tc_transferDt>;
                            GetDataTemp(lstRetSales, false, 3);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// HOME
        /// </summary>
        protected override void Home()
        {
            // Home is ignored on a billed bill.
            if (this._BillState == tc_transfer.BillState.Temp)
            {
                if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否自动填充出库数量?(Y/N)"))
                {
                    return;
                }

                int count = this._list.Count;
                for (int i = 0; i < count; i++)
                {
                    this._list[i].Sendqty = this._list[i].Qty;
                }

                // The lines were changed directly in the list, so the grid has to re-read them to
                // show the new values.
                this.bindingSourceEx1.ResetBindings(true);

                this.Calculate();
            }
        }

        /// <summary>
        /// datagrid单元格编辑
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        private void dataGridEx1_EditedCell(int rowIndex, int colIndex)
        {
            // Column 1 is Qty and column 2 is Sendqty, following the table style order. An edit
            // above Qty or below zero is reset to 0 in the edited row, current or not.
            if (int.Parse(this.dataGridEx1[rowIndex, 2].ToString()) > int.Parse(this.dataGridEx1[rowIndex, 1].ToString()))
            {
                // The rejected value is replaced by 0, not by the old count.
                MessageDialog.Instance.ShowInfoDialog("系统提示", "出库数量不能大于单据数量");
                this.dataGridEx1[rowIndex, 2] = 0;
            }

            if (int.Parse(this.dataGridEx1[rowIndex, 2].ToString()) < 0)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "出库数量不能小于0");
                this.dataGridEx1[rowIndex, 2] = 0;
            }
            // Grid row indexes are used as _list indexes, which holds because the grid is bound to
            // _list in its own order.
            this.lblBarcade.Text = this._list[rowIndex].Sku;
            this.lblQty.Text = this._list[rowIndex].Qty.ToString() + "/" + this._list[rowIndex].Sendqty.ToString();
            this.lblName.Text = this._list[rowIndex].Pname;
            this.lblColor.Text = this._list[rowIndex].ColorName;
            this.lblSize.Text = this._list[rowIndex].SizeName;
            this.Calculate();
        }

        /// <summary>
        /// 当前行改变
        /// </summary>
        private void dataGridEx1_CurrentCellChanged(object sender, System.EventArgs e)
        {
            // When there is no current row, CurrentRowIndex is -1, or it can point past the list;
            // the indexer then throws and the empty catch leaves the labels unchanged.
            try
            {
                lblBarcade.Text = _list[dataGridEx1.CurrentRowIndex].Sku;
                lblQty.Text = _list[dataGridEx1.CurrentRowIndex].Qty.ToString() + "/" + _list[dataGridEx1.CurrentRowIndex].Sendqty.ToString();
                lblName.Text = _list[dataGridEx1.CurrentRowIndex].Pname;
                lblColor.Text = _list[dataGridEx1.CurrentRowIndex].ColorName;
                lblSize.Text = _list[dataGridEx1.CurrentRowIndex].SizeName;
            }
            catch { }
        }

        /// <summary>
        /// 第一次获取到焦点
        /// </summary>
        private void dataGridEx1_GotFocus(object sender, System.EventArgs e)
        {
            // Fills the labels only when nothing has been shown yet and the grid has a current
            // row.
            if (dataGridEx1.CurrentRowIndex != -1 && lblBarcade.Text.Length <= 0)
            {
                lblBarcade.Text = _list[dataGridEx1.CurrentRowIndex].Sku;
                lblQty.Text = _list[dataGridEx1.CurrentRowIndex].Qty.ToString() + "/" + _list[dataGridEx1.CurrentRowIndex].Sendqty.ToString();
                lblName.Text = _list[dataGridEx1.CurrentRowIndex].Pname;
                lblColor.Text =_list[dataGridEx1.CurrentRowIndex].ColorName;
                lblSize.Text = _list[dataGridEx1.CurrentRowIndex].SizeName;
            }
        }

        /// <summary>
        /// 扫描条码
        /// </summary>
        private void ScanBarCode()
        {
            string barcode = string.Empty;
            // The mode picks which box receives the scanned text; the other box is cleared so only
            // one holds a code.
            if (!this._isLocalquery)
            {
                textboxEx1.Text = "";
                this.txtExBarcode.Text = Utility.GetScanString(this.POS_ScanBarcode());
                barcode = this.txtExBarcode.Text;

            }
            else
            {
                this.txtExBarcode.Text = "";
                textboxEx1.Text = Utility.GetScanString(this.POS_ScanBarcode());
                barcode = textboxEx1.Text;
            }

            // An empty scan result does nothing.
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            LoadData(barcode);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="barcode">条码</param>
        private void LoadData(string barcode)
        {
            // An empty code returns before the server is asked to map a code or the totals are
            // refreshed.
            if (barcode.Length == 0) return;

            if (this._isUseSkuout)
            {
                OnlineQuery online = new OnlineQuery();
                string alterBarcode = online.GetBarcodeWithSkuout(barcode);
                // An empty mapping result keeps the scanned code as it was.
                if (alterBarcode.Length != 0)
                {
                    barcode = alterBarcode;
                }
            }
            
            bool isSuccess = this.IsExistBarcode(barcode);
            if (!isSuccess)
            {
                // The totals are still recalculated after this message.
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "不存在该条码。");
            }

            this.Calculate();
        }

        /// <summary>
        /// 是否存在此条码,存在更新此条记录
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns>存在返回TRUE,否则返回FALSE</returns>
        private bool IsExistBarcode(string barcode)
        {
            bool flag = false;
            int count = 0;

            // Only the first line whose Sku matches, ignoring case, is used; the loop breaks
            // there, so count is that line's index.
            foreach (tc_transferDt transferDt in _list)
            {
                if (transferDt.Sku.ToUpper() == barcode.ToUpper())
                {
                    flag = true;

                    if (!_isLocalquery)
                    {
                        // Counting stops at the bill quantity. Example: Qty 3 with Sendqty 2
                        // becomes 3, and a further scan shows the message and leaves it at 3.
                        if (transferDt.Sendqty + 1 <= transferDt.Qty)
                        {
                            transferDt.Sendqty += 1;
                            // Refreshes only the matched row in the grid.
                            this.bindingSourceEx1.ResetItem(count);
                        }
                        else
                        {
                            MessageDialog.Instance.ShowInfoDialog("系统提示", "出库数量必须小于或等于单据数量");
                        }
                    }

                    // Both counting and lookup show the matched line in the labels.
                    this.lblBarcade.Text = transferDt.Sku;
                    this.lblQty.Text = transferDt.Qty.ToString() + "/" + transferDt.Sendqty.ToString();
                    this.lblName.Text = transferDt.Pname;
                    this.lblColor.Text = transferDt.ColorName;
                    this.lblSize.Text = transferDt.SizeName;
                    break;
                }

                count++;
            }

            if (flag)
            {
                // Moves the grid to the matched row so the user sees which line the scan hit.
                this.dataGridEx1.Focus();
                this.dataGridEx1.EditCell(count, 0);
            }

            // On no match count equals the list length, but it is used only when a line was found.
            return flag;
        }

        /// <summary>
        /// 往服务器更新数据(记账)
        /// </summary>
        private void UpToServer(List<tc_transferDt> tranDtList,int opType)
        {
            OnlineQuery online = new OnlineQuery();

            string remark = this.txtExRemark.Text.Trim();
            // Remark and date are read on the UI thread before the background work starts.
            DateTime datIn = this.daTimeEx.Value;

            bool isUp = false;

            // The local cached copy is deleted before the server call; when the server can't be
            // reached, UpdateSale keeps the bill on the scanner again with these lines, as the
            // failure message says. A bill the server refuses is not kept.
            AsyncExecute.Show("上传销售退货单", "正在上传数据。。。", delegate(AsyncExecute exe)
            {
                // Only a bill loaded from local storage has a local copy to delete.
                if (_isLocal)
                {
                    LocalQuery local = new LocalQuery();
                    local.DeleteSaleReturn(_ref_no);
                }
                // Returns whether the server accepted the lines for this reference number,
                // operation type and bill table.
                isUp = online.UpdateSale(tranDtList, _ref_no, opType, _billTable, remark, datIn);
                if (isUp && opType==1)
                {
                    this._flag = true;
                }
                
            }, delegate()
            {
                // The completion delegate decides the message shown from the result of the
                // background work.
                if (isUp)
                {
                    UpdateSuccess();
                }
                else
                {
                    AsyncExecute.ShowMessage = "上传失败, 枪上已保存，请及时上传。";
                }
            }, false, true, 3f);
        }

        private void UpdateSuccess()
        {
            // After a successful upload the list is emptied, and since it is the same object as
            // _list, the form no longer holds the bill's lines.
            AsyncExecute.ShowDialog("信息", "上传完毕！", AlarmIcon.ExclamationInformation);

            List<tc_transferDt> tranDtList = this.bindingSourceEx1.DataSource as List<tc_transferDt>;
            tranDtList.Clear();
            this.bindingSourceEx1.DataSource = tranDtList;
            // Re-reads the now empty list so the grid shows no rows; Calculate is not rerun, so
            // the total label keeps its old text.
            this.bindingSourceEx1.ResetBindings(true);
        }

        /// <summary>
        /// 统计
        /// </summary>
        private void Calculate()
        {
            int numQty = 0;
            int countIn = 0;

            int count = this._list.Count;
            for (int i = 0; i < count; i++)
            {
                numQty += this._list[i].Qty;
                countIn += this._list[i].Sendqty;
            }

            this.labSum.Text = string.Format("合计：单据数量 {0}　出库数量 {1}", numQty, countIn);
        }

        /// <summary>
        /// 获取明细数据
        /// </summary>
        /// <param name="ref_no">单号</param>
        /// <param name="billTable">单据表</param>
        private void GetDetail(string ref_no, string billTable)
        {
            Zenbenia.Entity.tc_transfer transfer = new Zenbenia.Entity.tc_transfer();
            string remark = string.Empty;

            try
            {
                string title = "获取销售退货单明细";
                string text = "正在获取数据。。。";
                AsyncExecute.Show(title, text, delegate(AsyncExecute exe)
                {
                    LocalQuery local = new LocalQuery();
                    // A locally stored copy of the bill takes priority over the server.
                    if (local.GetSalesReturnCount(ref_no) > 0)
                    {
                        // Fills the existing _list in place and reads the bill header, including
                        // its remark, into transfer.
                        local.GetSalesReturn(ref_no, transfer, _list);
                        remark = transfer.Remark;

                        this._isLocal = true;
                    }
                    else
                    {
                        OnlineQuery online = new OnlineQuery();
                        // Replaces _list with a new list from the server; the remark is taken from
                        // the first line's Orig field.
                        this._list = online.GetBillSalesDtById(ref_no, "TBusSalRet");

                        if (this._list.Count > 0)
                        {
                            remark = this._list[0].Orig;
                        }
                    }
                }, (CompletedHandler)null, false, true);

                // When no lines came back, the remark set by the constructor from the bill stays.
                if (this._list.Count > 0)
                {
                    this.txtExRemark.Text = remark;
                }

                // Binding happens after the load, on either path, so the grid and _list share one
                // list object from here on.
                this.bindingSourceEx1.DataSource = this._list;
                this.bindingSourceEx1.ResetBindings(true);

            }
            catch
            {
                // On failure, the grid keeps whatever was bound before, and the totals are still
                // recalculated below.
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "获取明细数据失败");
            }

            this.Calculate();
        }

    }
}
