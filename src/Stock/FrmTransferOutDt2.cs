/*
 * Shows the lines of one stock-out transfer bill, or of several bills merged by Sku, on a handheld
 * form. The user scans or types barcodes to count each line's sent quantity, then saves with F3 or
 * posts with F4. Lines come from a local store when a copy exists there, otherwise from the
 * server, and are held in _list, which is bound to the grid. Every edit path changes _list and
 * then calls Calculate to refresh the totals. The bill state given to the constructor decides
 * whether the form is editable, and DelayLoad works out the earliest posting date that
 * daTimeEx_ValueChanged enforces.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.Entity;
using Zenbenia.ControlEx;
using Zenbenia.DAL;

namespace Zenbenia.POS.Stock
{
    /// <summary>
    /// 商品明细
    /// </summary>
    public class FrmTransferOutDt2 : BaseForm
    {
        #region 窗体变量
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labBarcode;
        /// <summary>
        /// Grid columns run Sku, Attrib, Qty, Sendqty, StockQty and then the name and colour
        /// columns, so index 2 is Qty and index 3 is Sendqty, as dataGridEx1_EditedCell reads them;
        /// only Sendqty is typed as a number field, and that entry is shielded on read-only bills.
        /// </summary>
        private DataGridEx dataGridEx1;
        private BindingSourceEx bindingSourceEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private TextboxEx txtExRemark;
        private DateTimeEx daTimeEx;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.Label labRemark;
        private System.Windows.Forms.Label labSum;
        /// <summary>
        /// Strict scan box: a barcode entered here adds one to the matching line's Sendqty; it is
        /// hidden when the bill is not Incomplete.
        /// </summary>
        private TextboxEx txtExBarcode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Query box: a barcode entered here only finds the line and shows its details, leaving
        /// quantities unchanged.
        /// </summary>
        private TextboxEx textboxEx1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// lblQty shows the current line as "Qty/Sendqty", for example "5/2" when 2 of 5 have been
        /// sent.
        /// </summary>
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.Label lblBarcade;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;

        #endregion

        #region 变量
        /// <summary>
        /// Bill number and bill table of the single bill; in the merged constructor only _billTable
        /// is set, taken from the first bill.
        /// </summary>
        private string _ref_no = string.Empty;
        private string _billTable = string.Empty;
        /// <summary>
        /// Lines shown in the grid; the binding source points at this same list, so grid row i is
        /// _list[i] wherever the code indexes one by the other.
        /// </summary>
        private List<tc_transferDt> _list = new List<tc_transferDt>();
        /// <summary>
        /// Non-empty only when built from several bills; UpToServer uses this to choose per-bill
        /// uploads over one upload of _list.
        /// </summary>
        private List<tc_transfer> _listMerge = new List<tc_transfer>();
        private string _destId = string.Empty;
        private string _destName = string.Empty;
        private string _origId = string.Empty;
        /// <summary>
        /// Set to true only after a posting upload (opType 2) succeeds.
        /// </summary>
        public bool _flag;
        /// <summary>
        /// True when the bill's first line has Line == 1; it blocks barcode counting and makes the
        /// grid read-only, so quantities change only through FrmBoxing.
        /// </summary>
        bool _isBox = false;
        tc_transfer.BillState _BillState;
        /// <summary>
        /// Filled by InOutBLL.GetBillMonthDate in DelayLoad; up to three date strings, the latest
        /// of which becomes dateTimeBeg.
        /// </summary>
        List<string> listMothDate = new List<string>();
        // With no month close known the window starts today: the picker takes the day after this.
        DateTime dateTimeBeg = DateTime.Today.AddDays(-1);
        /// <summary>
        /// Value given to the date picker in DelayLoad; it stays at construction time when no month
        /// dates come back.
        /// </summary>
        DateTime dateTimeEnd = DateTime.Now;
        /// <summary>
        /// Only when this is true does LoadData first ask the server to replace the scanned code.
        /// </summary>
        bool _isUseSkuout = false;
        /// <summary>
        /// True for query-mode lookups (textboxEx1) and false for counting scans (txtExBarcode);
        /// IsExistBarcode reads it to decide whether to add one.
        /// </summary>
        bool _isLocalquery = false;
        /// <summary>
        /// True when GetDetail loaded the bill from the local store; UpToServer then deletes that
        /// local copy before uploading.
        /// </summary>
        bool _isLocal = false;
        #endregion

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only when called from Dispose()
            // rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            Zenbenia.ControlEx.DataGridEx.FieldType fieldType1 = new Zenbenia.ControlEx.DataGridEx.FieldType();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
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
            this.daTimeEx = new Zenbenia.ControlEx.DateTimeEx();
            this.txtExRemark = new Zenbenia.ControlEx.TextboxEx();
            this.labSum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtExBarcode = new Zenbenia.ControlEx.TextboxEx();
            this.textboxEx1 = new Zenbenia.ControlEx.TextboxEx();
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
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.lblSize);
            this.PanConent.Controls.Add(this.label6);
            this.PanConent.Controls.Add(this.lblQty);
            this.PanConent.Controls.Add(this.lblBarcade);
            this.PanConent.Controls.Add(this.lblName);
            this.PanConent.Controls.Add(this.lblColor);
            this.PanConent.Controls.Add(this.label5);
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
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.Number;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] {
        fieldType1};
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(1, 127);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(237, 121);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            this.dataGridEx1.EditedCell += new Zenbenia.ControlEx.EditedCellEventHandler(this.dataGridEx1_EditedCell);
            this.dataGridEx1.GotFocus += new System.EventHandler(this.dataGridEx1_GotFocus);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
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
            this.dataGridTextBoxColumn2.HeaderText = "调拨数";
            this.dataGridTextBoxColumn2.MappingName = "Qty";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "发货数";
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
            this.dataGridTextBoxColumn8.Width = 70;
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
            this.daTimeEx.Value = new System.DateTime(2011, 10, 9, 0, 0, 0, 0);
            this.daTimeEx.ValueChanged += new System.EventHandler(this.daTimeEx_ValueChanged);
            // 
            // txtExRemark
            // 
            this.txtExRemark.CanSelectedAll = true;
            this.txtExRemark.F2NotTab = false;
            this.txtExRemark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtExRemark.InputType = Zenbenia.ControlEx.InputType.None;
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
            this.label1.Size = new System.Drawing.Size(113, 19);
            this.label1.Text = "查询扫描条码：";
            // 
            // txtExBarcode
            // 
            this.txtExBarcode.CanSelectedAll = true;
            this.txtExBarcode.F2NotTab = false;
            this.txtExBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtExBarcode.InputType = Zenbenia.ControlEx.InputType.None;
            this.txtExBarcode.Location = new System.Drawing.Point(94, 47);
            this.txtExBarcode.Name = "txtExBarcode";
            this.txtExBarcode.Size = new System.Drawing.Size(143, 21);
            this.txtExBarcode.TabIndex = 0;
            // 
            // textboxEx1
            // 
            this.textboxEx1.CanSelectedAll = true;
            this.textboxEx1.F2NotTab = false;
            this.textboxEx1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.textboxEx1.InputType = Zenbenia.ControlEx.InputType.None;
            this.textboxEx1.Location = new System.Drawing.Point(94, 69);
            this.textboxEx1.Name = "textboxEx1";
            this.textboxEx1.Size = new System.Drawing.Size(143, 21);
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
            this.label5.Location = new System.Drawing.Point(110, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 17);
            this.label5.Text = "颜色";
            // 
            // lblColor
            // 
            this.lblColor.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblColor.Location = new System.Drawing.Point(141, 110);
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
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular);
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
            // FrmTransferOutDt2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmTransferOutDt2";
            this.OKText = "F4:记账";
            this.OKVisible = true;
            this.Title = "商品明细";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTransferOutDt2_KeyDown);
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tc"></param>
        public FrmTransferOutDt2(tc_transfer tc, tc_transfer.BillState state)
        {
            // The designer setup must run first, since every later line touches controls it
            // creates.
            InitializeComponent();
            dataGridEx1.CurrentCellChanged += new EventHandler(dataGridEx1_CurrentCellChanged);

            // Header fields are copied out because the bill object itself is not kept.
            _BillState = state;
            _ref_no = tc.Ref_no;
            _destId = tc.DestID;
            _origId = tc.OrigID;
            _destName = tc.Dest;
            _billTable = tc.BillTable;
            dataGridEx1.CanDelete = false;
            daTimeEx.ShowUpDown = false;
            txtExRemark.Text = tc.Remark;
            // Any state other than Incomplete opens the bill read-only: no counting, no remark or
            // date edits, and the grid's Sendqty input is shielded.
            if (_BillState != tc_transfer.BillState.Incomplete)
            {
                dataGridEx1.Readonly = true;
                dataGridEx1.FieldTypeCollection[0].Shield = true;
                dataGridEx1.Focus();
                labBarcode.Visible = false;
                txtExBarcode.Visible = false;
                txtExRemark.ReadOnly = true;
                daTimeEx.Enabled = false;
                // A bill that was already charged shows its stored charge date; an empty
                // ChargeDate keeps the designer default.
                if (tc.ChargeDate.Length > 0)
                {
                    daTimeEx.Value = DateTime.Parse(tc.ChargeDate);
                }
                // An empty OKText also tells DelayLoad to skip the month-close date window.
                OKText = "";
            }
            else
            {
                OKText = "F4:记账";
            }
            // Loading runs last so the grid and the read-only flags are in place before the lines
            // are bound.
            GetDetail(_ref_no, _billTable);
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tc"></param>
        public FrmTransferOutDt2(List<tc_transfer> list)
        {
            // A merged pick list is always editable; the caller must pass at least one bill,
            // because the first bill supplies the bill table.
            InitializeComponent();
            dataGridEx1.CurrentCellChanged += new EventHandler(dataGridEx1_CurrentCellChanged);
            // The second assignment decides the button text; a non-empty OKText also lets
            // DelayLoad compute the date window.
            OKText = "";
            OKText = "F4:拣货完毕";
            _BillState = tc_transfer.BillState.Incomplete;
            _listMerge = list;
            _billTable = _listMerge[0].BillTable;
            GetDetailMerge();
        }
        #endregion
        #region 延迟加载
        /// <summary>
        /// 延迟加载
        /// </summary>
        protected override void DelayLoad()
        {
            base.DelayLoad();
            // The scanner is powered on here and powered off in OnClosed.
            POS_ScanPowerOn();
            // The posting date window is only needed when the form can post, which the
            // constructors signal by leaving OKText non-empty.
            if (!string.IsNullOrEmpty(OKText))
            {
                try
                {
                    InOutBLL inBLL = new InOutBLL();
                    // The call fills listMothDate in place, using the origin and destination ids.
                    inBLL.GetBillMonthDate(_origId, _destId, listMothDate);
                    if (listMothDate.Count > 0)
                    {
                        // An empty first entry skips the window calculation and lets the picker
                        // default to now.
                        if (!string.IsNullOrEmpty(listMothDate[0]))
                        {
                            if (!string.IsNullOrEmpty(listMothDate[0]))
                            {
                                dateTimeBeg = Convert.ToDateTime(listMothDate[0]);
                            }
                            // With two entries the later one wins; for example, month-close dates
                            // one month apart give dateTimeBeg the second one.
                            if (listMothDate.Count == 2 && !string.IsNullOrEmpty(listMothDate[0]) && !string.IsNullOrEmpty(listMothDate[1])
                                && Convert.ToDateTime(listMothDate[0]) < Convert.ToDateTime(listMothDate[1]))
                            {
                                dateTimeBeg = Convert.ToDateTime(listMothDate[1]);
                            }
                            // With three entries, dateTimeBeg ends as the latest of the three
                            // after comparing the first pair and then the third.
                            if (listMothDate.Count == 3)
                            {
                                if (!string.IsNullOrEmpty(listMothDate[0]) && !string.IsNullOrEmpty(listMothDate[1])
                                    && Convert.ToDateTime(listMothDate[0]) < Convert.ToDateTime(listMothDate[1]))
                                {
                                    dateTimeBeg = Convert.ToDateTime(listMothDate[1]);
                                }
                                if (!string.IsNullOrEmpty(listMothDate[2])
                                    && dateTimeBeg < Convert.ToDateTime(listMothDate[2]))
                                {
                                    dateTimeBeg = Convert.ToDateTime(listMothDate[2]);
                                }
                            }
                            // When now falls within three months after dateTimeBeg, the picker
                            // starts at now; otherwise it starts at the day after dateTimeBeg, the
                            // earliest date daTimeEx_ValueChanged allows.
                            if (dateTimeBeg < DateTime.Now && DateTime.Now < dateTimeBeg.AddMonths(3))
                            {
                                dateTimeEnd = DateTime.Now;
                            }
                            else
                            {
                                dateTimeEnd = dateTimeBeg.AddDays(1);
                            }
                        }
                        else
                        {
                            dateTimeEnd = DateTime.Now;
                        }
                    }
                    // Setting Value raises daTimeEx_ValueChanged, which applies the MinDate and
                    // MaxDate range around dateTimeBeg.
                    daTimeEx.Value = dateTimeEnd;
                }
                catch (Exception ex)
                {
                    // If a date string fails to parse or the call throws, the picker falls back to
                    // now and the failure is logged.
                    daTimeEx.Value = DateTime.Now;
                    LogManage.Instance.WriterLogs("获取月结", ex);
                }
            }
        }
        #endregion

        #region 帮助主菜单
        /// <summary>
        /// 帮助主菜单
        /// </summary>
        protected override void Help()
        {
            // The help text depends on state: only an Incomplete bill lists F3 save, F3 and F4
            // both for Incomplete, and F4 alone for AlreadyAffix.
            StringBuilder sb = new StringBuilder();
            sb.Append("F2:进入装箱界面\n\n");
            if (_BillState == tc_transfer.BillState.Incomplete)
            {
                sb.Append("F3:保存单据(上传出库单,不更新库存)\n\n");
                sb.Append("F4:记账(上传出库单,更新库存)\n\n");
            }
            else if (_BillState == tc_transfer.BillState.AlreadyAffix)
            {
                sb.Append("F4:记账\n\n");
            }
            sb.Append("Home:自动匹配发货数量\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            HelpMessage = sb.ToString();
            base.Help();
        }
        #endregion

        #region 关闭事件
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // The scanner is released and the line list emptied when the form closes, including
            // after a successful upload.
            POS_ScanPowerOff();
            if (_list.Count > 0)
            {
                _list.Clear();
            }
        }
        #endregion

        #region 记账
        /// <summary>
        ///  F4 记账
        /// </summary>
        protected override void HOK()
        {
            // Only a Completed bill is refused here; every other state may post.
            if (_BillState == tc_transfer.BillState.Completed)
            {
                return;
            }
            if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否记账?(Y/N)"))
            {

                // Totals are taken from the grid's bound list, which is _list.
                List<tc_transferDt> list = this.bindingSourceEx1.DataSource as List<tc_transferDt>;
                int count = list.Count;
                int sumqty = 0;
                int sumsendqty = 0;
                for (int i = 0; i < count; i++)
                {
                    sumqty += list[i].Qty;
                    sumsendqty += list[i].Sendqty;
                }
                // Any sent quantity lets the posting continue; a mismatch with the transfer total
                // needs a second confirmation, and an all-zero total needs its own.
                if (sumsendqty > 0)
                {
                    if (sumsendqty != sumqty)
                    {
                        if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "发货总数不等于调拨总数，是否继续保存数据?(Y/N)"))
                        {
                            return;
                        }
                    }
                    // opType 2 is the posting upload that the help text describes as updating
                    // stock; the form closes whether or not the upload succeeded.
                    UpToServer(list, 2);
                    this.Close();
                }
                else
                {
                    if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "出库数量都为零,是否继续上传?(Y/N)"))
                    {
                        UpToServer(list, 2);
                        this.Close();
                    }

                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        protected override void HScan()
        {
            //先判断全局模式下和严格模式下的焦点问题
            if (textboxEx1.Focused || !txtExBarcode.Visible)//全局模式
            {
                _isLocalquery = true;
                textboxEx1.Text = "";
                ScanBarCode();
            }
            else//严格模式
            {
                _isLocalquery = false;
                // Counting scans happen only on an Incomplete bill; on other states this branch
                // does nothing.
                if (_BillState == tc_transfer.BillState.Incomplete)
                {
                    txtExBarcode.Focus();
                    if (!_isBox)//装箱单不使用扫描
                    {
                        txtExBarcode.Text = "";
                        ScanBarCode();
                    }
                    else
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "装箱单，请以装箱方式加入商品。");
                    }
                }
            }
        }
        #endregion

        #region 自动匹配发货数量
        /// <summary>
        /// 自动匹配发货数量
        /// </summary>
        protected override void Home()
        {
            if (_BillState == tc_transfer.BillState.Incomplete)
            {
                if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否自动填充出库数量?(Y/N)"))
                {
                    return;
                }
                // Every line's sent quantity is set to its full transfer quantity, overwriting any
                // counts already made.
                int count = _list.Count;
                for (int i = 0; i < count; i++)
                {
                    _list[i].Sendqty = _list[i].Qty;
                }
                // The grid is refreshed before the totals because the lines were changed directly
                // rather than through the grid.
                bindingSourceEx1.ResetBindings(true);
                Calculate();
            }
        }
        #endregion

        #region dataGridEx1_EditedCell
        /// <summary>
        /// dataGridEx1_EditedCell
        /// </summary>
        private void dataGridEx1_EditedCell(int rowIndex, int colIndex)
        {
            // The cell values are parsed as text, with column 3 as Sendqty and column 2 as Qty, so
            // a send of 6 against a transfer of 5 is rejected and reset to 0.
            if (int.Parse(dataGridEx1[rowIndex, 3].ToString()) > int.Parse(dataGridEx1[rowIndex, 2].ToString()))
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "发货数量不能大于调拨数量");
                // The reset writes to the edited row, which need not be current any more.
                dataGridEx1[rowIndex, 3] = 0;
            }
            // This check runs after the first, so a value already reset to 0 passes it.
            if (int.Parse(dataGridEx1[rowIndex, 3].ToString()) < 0)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "发货数量不能小于0");
                dataGridEx1[rowIndex, 3] = 0;
            }
            // The details panel shows the edited row, which may differ from the current one.
            lblBarcade.Text = _list[rowIndex].Sku;
            lblQty.Text = _list[rowIndex].Qty.ToString() + "/" + _list[rowIndex].Sendqty.ToString();
            lblName.Text = _list[rowIndex].Pname;
            lblColor.Text = _list[rowIndex].ColorName;
            lblSize.Text = _list[rowIndex].SizeName;
            Calculate();
        }
        #endregion

        /// <summary>
        /// Keeps the details panel in step with the selected row.
        /// </summary>
        private void dataGridEx1_CurrentCellChanged(object sender, EventArgs e)
        {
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

        private void dataGridEx1_GotFocus(object sender, EventArgs e)
        {
            // The panel is filled only when it is still blank, so focus does not replace details
            // from the last scan.
            if (dataGridEx1.CurrentRowIndex != -1 && lblBarcade.Text.Length <= 0)
            {
                lblBarcade.Text = _list[dataGridEx1.CurrentRowIndex].Sku;
                lblQty.Text = _list[dataGridEx1.CurrentRowIndex].Qty.ToString() + "/" + _list[dataGridEx1.CurrentRowIndex].Sendqty.ToString();
                lblName.Text = _list[dataGridEx1.CurrentRowIndex].Pname;
                lblColor.Text = _list[dataGridEx1.CurrentRowIndex].ColorName;
                lblSize.Text = _list[dataGridEx1.CurrentRowIndex].SizeName;
            }
        }

        #region 点击键盘事件
        /// <summary>
        /// 点击键盘事件
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        private void frmTransferOutDt2_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid takes focus first so the F2 path starts from the grid rather than a text
            // box.
            switch (e.KeyValue)
            {
                case (int)Keys.F2:              //装箱
                    dataGridEx1.Focus();
                    // Boxing applies only to bill tables other than TBuspurret.
                    if (_billTable != "TBuspurret")
                    {
                        if (_BillState == tc_transfer.BillState.Incomplete)
                        {
                            //如果装箱界面有部分商品已经使用扫描出货数量的话就提示
                            if (!_isBox)
                            {
                                // A loose bill with any counted line asks once; Yes breaks out and
                                // continues, No leaves the form unchanged.
                                for (int i = 0; i < _list.Count; i++)
                                {
                                    if (_list[i].Sendqty > 0)//存在需要清除商品
                                    {
                                        if (DialogResult.No != MessageDialog.Instance.ShowQuentionDialog("系统提示", "当前单据已存在发货数量,进入装箱界面将清除当前的数量,是否继续?(Y/N)"))
                                        {
                                            break;
                                        }
                                        return;
                                    }
                                }
                            }
                            if (_isBox)
                            {
                                if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否进入装箱界面获取已存在的装箱单?(Y/N)"))
                                {
                                    return;
                                }
                            }
                            // FrmBoxing gets the current lines; on a Yes result its line list and
                            // boxed flag replace this form's state, and a boxed result locks the
                            // grid.
                            FrmBoxing frm = new FrmBoxing(_list, _isBox, _ref_no, _billTable, false, _destId, _destName);
                            frm.ShowDialog();
                            if (DialogResult.Yes == frm.DialogResult)
                            {
                                _list = frm.fromDtList;
                                _isBox = frm.isExistsBox;
                                bindingSourceEx1.DataSource = _list;
                                bindingSourceEx1.ResetBindings(true);
                                if (_isBox)
                                {
                                    dataGridEx1.Readonly = true;
                                }
                                else
                                {
                                    dataGridEx1.Readonly = false;
                                }
                            }
                            // The boxing form is disposed and totals recomputed whichever way it
                            // closed.
                            frm.Dispose();
                            Calculate();
                        }
                        else//只读模式
                        {
                            if (_isBox)
                            {
                                if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否进入装箱界面获取已存在的装箱单?(Y/N)"))
                                {
                                    return;
                                }
                                // Read-only bills open FrmBoxing in view mode without passing the
                                // lines; only the boxed flag is taken back.
                                FrmBoxing frm = new FrmBoxing(_isBox, _ref_no, _billTable, true, _destId, _destName);
                                frm.ShowDialog();
                                _isBox = frm.isExistsBox;
                                bindingSourceEx1.DataSource = _list;
                                bindingSourceEx1.ResetBindings(true);
                                frm.Dispose();
                                Calculate();
                            }
                            else
                            {
                                if (!_isBox)
                                {
                                    MessageDialog.Instance.ShowInfoDialog("系统提示", "该单据不存在装箱单!");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_billTable == "TBuspurret")
                        {
                            MessageDialog.Instance.ShowInfoDialog("系统提示", "采购退货出库没有装箱!");
                        }
                    }
                    break;
                case (int)Keys.F3:
                    if (_BillState == tc_transfer.BillState.Incomplete)
                    {
                        if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否保存数据?(Y/N)"))
                        {
                            // opType 0 is the save that the help text describes as uploading
                            // without updating stock; an all-zero sent total needs confirmation
                            // before it goes.
                            List<tc_transferDt> list = this.bindingSourceEx1.DataSource as List<tc_transferDt>;
                            int sumSent = 0;
                            foreach (tc_transferDt dt in list)
                            {
                                sumSent += dt.Sendqty;
                            }
                            if (sumSent > 0)
                            {
                                UpToServer(list, 0);
                                this.Close();
                            }
                            else
                            {
                                if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "出库数量都为零,是否继续上传?(Y/N)"))
                                {
                                    UpToServer(list, 0);
                                    this.Close();
                                }
                            }
                        }
                    }
                    break;
                case (int)Keys.Enter:
                    // Enter is checked against both boxes separately; a strict entry counts only
                    // when the bill is not boxed, and either entry is looked up only if
                    // Utility.azAZ09 accepts its text.
                    if (txtExBarcode.Focused)
                    {
                        if (!_isBox)
                        {
                            _isLocalquery = false;
                            if (Utility.azAZ09(txtExBarcode.Text))
                            {
                                LoadData(txtExBarcode.Text.Trim());
                            }
                        }
                        else
                        {
                            MessageDialog.Instance.ShowInfoDialog("系统提示", "装箱单，请以装箱方式加入商品。");
                        }
                    }
                    if (textboxEx1.Focused)
                    {
                        _isLocalquery = true;
                        if (Utility.azAZ09(textboxEx1.Text))
                        {
                            LoadData(textboxEx1.Text.Trim());
                        }
                    }
                    break;
            }
        }


        #endregion

        #region 查询扫描载入数据
        /// <summary>
        /// 查询扫描载入数据
        /// </summary>
        private void ScanBarCode()
        {
            // The scan goes into the box that matches the mode, and the other box is cleared so
            // only one shows a barcode.
            string barcode = string.Empty;
            if (!_isLocalquery)
            {
                textboxEx1.Text = "";
                txtExBarcode.Text = Utility.GetScanString(POS_ScanBarcode());
                barcode = txtExBarcode.Text;
            }
            else
            {
                txtExBarcode.Text = "";
                textboxEx1.Text = Utility.GetScanString(POS_ScanBarcode());
                barcode = textboxEx1.Text;
            }
            // An empty scan result ends here with no lookup and no totals refresh.
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }
            LoadData(barcode);
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="barcode"></param>
        private void LoadData(string barcode)
        {
            // An empty barcode returns before any lookup or totals update.
            if (barcode.Length == 0)
            {
                return;
            }
            if (_isUseSkuout) //出货限额
            {
                // When a server code comes back, it replaces the scanned barcode; an empty result
                // keeps the original.
                OnlineQuery online = new OnlineQuery();
                string cdCode = online.GetBarcodeWithSkuout(barcode);
                if (cdCode.Length > 0)
                {
                    barcode = cdCode;
                }
            }
            // A miss only shows an error; totals are recomputed either way.
            if (!IsExistBarcode(barcode))
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "不存在该条码。");
            }
            Calculate();
        }

        /// <summary>
        /// 判断该商品是否存在
        /// </summary>
        /// <returns></returns>
        private bool IsExistBarcode(string barcode)
        {
            // i tracks the index of the matched line so the grid can refresh and select that same
            // row.
            bool flag = false;
            int i = 0;
            foreach (tc_transferDt dt in _list)
            {
                // Matching ignores case, and only the first line with the Sku is used.
                if (dt.Sku.ToUpper() == barcode.ToUpper())
                {
                    flag = true;
                    if (!_isLocalquery)
                    {
                        // A counting scan adds one only while it stays within Qty; for example,
                        // Qty 3 with Sendqty 3 shows a message and stays at 3.
                        if (dt.Sendqty + 1 <= dt.Qty)
                        {
                            dt.Sendqty = dt.Sendqty + 1;
                            bindingSourceEx1.ResetItem(i);
                        }
                        else
                        {
                            MessageDialog.Instance.ShowInfoDialog("系统提示", "发货数量必须小于或等于调拨数量");
                        }
                    }
                    lblBarcade.Text = dt.Sku;
                    lblQty.Text = dt.Qty.ToString() + "/" + dt.Sendqty.ToString();
                    lblName.Text = dt.Pname;
                    lblColor.Text = dt.ColorName;
                    lblSize.Text = dt.SizeName;
                    break;
                }
                else
                {
                    i++;
                }
            }
            if (flag)
            {
                // The grid takes focus and edits the matched row's first column, so the found line
                // is visible after a scan.
                dataGridEx1.Focus();
                dataGridEx1.EditCell(i, 0);
            }
            return flag;
        }

        /// <summary>
        /// 上传服务器
        /// </summary>
        private void UpToServer(List<tc_transferDt> tranDtList, int opType)
        {
            // Remark and date are read on the UI thread before the background work starts, and the
            // closure writes its result to isUp for the completion callback.
            OnlineQuery online = new OnlineQuery();
            string remark = txtExRemark.Text.Trim();
            DateTime datIn = daTimeEx.Value;
            bool isUp = false;
            AsyncExecute.Show("上传出入库单", "正在上传数据。。。", delegate(AsyncExecute exe)
            {
                // The local copy is removed before the upload is sent.
                if (_isLocal)
                {
                    LocalQuery local = new LocalQuery();
                    local.DeleteTctransfer(_ref_no);
                }

                if (_listMerge.Count > 0)
                {
                    // Merged lines go up bill by bill: each bill's line takes what was picked of
                    // its Sku up to its own quantity, in the order the bills were picked. The
                    // remark box shows the first bill's remark; the others keep theirs.
                    isUp = true;
                    foreach (tc_transfer tc in _listMerge)
                    {
                        List<tc_transferDt> lines = online.GetBillDtById(tc.Ref_no, tc.BillTable);
                        foreach (tc_transferDt dt in lines)
                        {
                            // Matching is by exact Sku; picked.Sendqty is reduced as it is handed
                            // out, so later bills get only the rest: 5 picked across bills of 3
                            // and 4 gives 3 and then 2.
                            tc_transferDt picked = tranDtList.Find(delegate(tc_transferDt value) { return value.Sku == dt.Sku; });
                            dt.Sendqty = Math.Min(dt.Qty, picked.Sendqty);
                            picked.Sendqty -= dt.Sendqty;
                        }
                        // UpdateBill runs before the && check, so every bill is sent even after an
                        // earlier one fails.
                        isUp = online.UpdateBill(lines, tc.Ref_no, opType, tc.BillTable, tc == _listMerge[0] ? remark : tc.Remark, datIn) && isUp;
                    }
                }
                else
                {
                    isUp = online.UpdateBill(tranDtList, _ref_no, opType, _billTable, remark, datIn);
                }
                // Only a successful posting sets _flag; a successful save leaves it unchanged.
                if (isUp && opType == 2)
                {
                    _flag = true;
                }
            }
                    , delegate()
                    {
                        // The completion callback shows success or puts the failure text in
                        // AsyncExecute.ShowMessage.
                        if (isUp)
                        {
                            UpdateSuccess();
                        }
                        else
                        {
                            AsyncExecute.ShowMessage = "上传失败，枪上已保存，请及时上传。";
                        }
                    }
                    , false, true, 3f
            );
        }
        /// <summary>
        /// 上传成功
        /// </summary>
        private void UpdateSuccess()
        {
            AsyncExecute.ShowDialog("信息", "上传完毕！", AlarmIcon.Information);

            // The bound list is emptied in place, so _list is emptied too, and the grid is rebound
            // to show no lines.
            List<tc_transferDt> list = this.bindingSourceEx1.DataSource as List<tc_transferDt>;
            list.Clear();
            this.bindingSourceEx1.DataSource = list;
            this.bindingSourceEx1.ResetBindings(true);

        }

        /// <summary>
        /// 计算发货数量和调拨数量
        /// </summary>
        private void Calculate()
        {
            // Sums run over _list, not the grid; for example, lines of 3/1 and 2/2 give transfer 5
            // and sent 3.
            int qty = 0;
            int sendqty = 0;
            int count = _list.Count;
            for (int i = 0; i < count; i++)
            {
                qty = qty + _list[i].Qty;
                sendqty = sendqty + _list[i].Sendqty;
            }
            // The two totals are separated by an ideographic space.
            labSum.Text = "合计：调拨数量 " + qty + "\u3000发货数量 " + sendqty;
        }
        #endregion
        #region 初始化出库调拨单
        /// <summary>
        /// 获取调拨出库单
        /// </summary>
        private void GetDetail(string ref_no, string billTable)
        {
            try
            {
                tc_transfer tcarnsfer = new tc_transfer();
                string remark = string.Empty;
                AsyncExecute.Show("获取出库单明细", "正在获取数据。。。", delegate(AsyncExecute exe)
                {
                    // A copy in the local store takes precedence over the server, and loading from
                    // it marks the bill so UpToServer deletes the copy.
                    LocalQuery lo = new LocalQuery();
                    if (lo.GetTctransferCount(ref_no) > 0)
                    {
                        lo.GetTctransfer(ref_no, tcarnsfer, _list);
                        remark = tcarnsfer.Remark;
                        _isLocal = true;
                    }
                    else
                    {
                        OnlineQuery online = new OnlineQuery();
                        // From the server, the remark shown is the first line's Orig value.
                        _list = online.GetBillDtById(ref_no, billTable);
                        //remark
                        if (_list.Count > 0)
                        {
                            remark = _list[0].Orig;
                        }
                    }


                });

                // Box mode is read from the first line before sorting; a Line value other than 0
                // or 1 leaves _isBox unchanged.
                if (_list.Count > 0)
                {
                    if (_list[0].Line == 0)//装散
                    {
                        _isBox = false;
                    }
                    else if (_list[0].Line == 1)//有箱码
                    {
                        _isBox = true;
                        dataGridEx1.Readonly = true;
                    }
                    txtExRemark.Text = remark;

                    // Lines are sorted by location (Attrib) with the default string comparer so
                    // picking follows storage order.
                    _list.Sort(
                        delegate(tc_transferDt v1, tc_transferDt v2)
                        {
                            return Comparer<string>.Default.Compare(v1.Attrib, v2.Attrib);
                        });
                }

                // The list is bound even when empty, so the grid always reflects the latest load.
                bindingSourceEx1.DataSource = _list;
                bindingSourceEx1.ResetBindings(true);
            }
            catch
            {
                // Any failure, including in the background work, is reported with one generic
                // message; totals are still recomputed.
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "获取明细数据失败");
            }
            Calculate();
        }

        /// <summary>
        /// 获取合并后的明细
        /// </summary>
        private void GetDetailMerge()
        {
            try
            {
                AsyncExecute.Show("获取出库单明细", "正在获取数据。。。", delegate(AsyncExecute exe)
            {
                OnlineQuery onlineQuery = new OnlineQuery();
                List<tc_transferDt> tc_transferDtlist = new List<tc_transferDt>();

                // Lines of the first bill become _list; lines of each later bill either add Qty,
                // Sendqty and StockQty to the line with the same Sku or are appended. For example,
                // Sku A with 3 and then 2 becomes one line of 5.
                for (int i = 0; i < _listMerge.Count; i++)
                {
                    tc_transferDtlist = onlineQuery.GetBillDtById(_listMerge[i].Ref_no, _listMerge[i].BillTable);
                    if (i == 0)
                    {
                        _list = tc_transferDtlist;
                    }
                    else
                    {
                        int index = 0;

                        for (int j = 0; j < tc_transferDtlist.Count; j++)
                        {

                            index = 0;
                            index = _list.FindIndex(delegate(tc_transferDt value)
                           {
                               return value.Sku == tc_transferDtlist[j].Sku;
                           });
                            if (index >= 0)
                            {
                                _list[index].Qty += tc_transferDtlist[j].Qty;
                                _list[index].Sendqty += tc_transferDtlist[j].Sendqty;
                                _list[index].StockQty += tc_transferDtlist[j].StockQty;
                            }
                            else
                            {
                                _list.Add(tc_transferDtlist[j]);
                            }
                        }
                    }
                }
            }
                    , null);

                // As in GetDetail, the first line decides box mode and supplies the remark, but
                // the merged lines are not sorted.
                if (_list.Count > 0)
                {
                    if (_list[0].Line == 0)//装散
                    {
                        _isBox = false;
                    }
                    else if (_list[0].Line == 1)//有箱码
                    {
                        _isBox = true;
                        dataGridEx1.Readonly = true;
                    }
                    txtExRemark.Text = _list[0].Orig;
                }
                bindingSourceEx1.DataSource = _list;
                bindingSourceEx1.ResetBindings(true);
            }
            catch (Exception)
            {
                // A failure here is shown as an info dialog, and the totals are still recomputed.
                MessageDialog.Instance.ShowInfoDialog("系统提示", "获取明细数据失败");
            }
            Calculate();
        }

        #endregion


        /// <summary>
        /// Each date change re-clamps the picker to the day after dateTimeBeg through three months
        /// after it; if setting the range throws, the window falls back to today through three
        /// months from today. A read-only bill keeps the charge date it was opened with.
        /// </summary>
        private void daTimeEx_ValueChanged(object sender, EventArgs e)
        {
            // Read-only bills keep their range untouched, so the stored charge date stays shown.
            if (_BillState != tc_transfer.BillState.Incomplete)
            {
                return;
            }
            try
            {
                // A picker value outside the new range may make these assignments throw, which
                // selects the fallback range.
                daTimeEx.MinDate = dateTimeBeg.AddDays(1);
                daTimeEx.MaxDate = dateTimeBeg.AddMonths(3);
            }
            catch (Exception)
            {
                daTimeEx.MinDate = DateTime.Now;
                daTimeEx.MaxDate = DateTime.Now.AddMonths(3);
            }
        }

    }
}
