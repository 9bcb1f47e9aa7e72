/*
 * A packing screen that assigns the goods on a transfer bill to numbered boxes. The operator sets
 * a current box number, then each scanned or typed barcode adds one unit to that box's row for the
 * matching bill line, and no SKU may be packed beyond its bill quantity. F4 uploads the box list
 * and then writes each SKU's boxed total back onto the bill lines as the send quantity. In
 * read-only mode the input fields are hidden and the screen only shows the box list fetched from
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock
{
    /// <summary>
    /// 装箱
    /// </summary>
    public class FrmBoxing : BaseForm
    {
        #region 窗体变量
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labBill;
        private System.Windows.Forms.Label labBoxNo;
        private TextboxEx txtBoxNo;
        private System.Windows.Forms.Label labBarcode;
        private TextboxEx txtBarcode;
        private System.Windows.Forms.Label labBox;
        private System.Windows.Forms.Label labGoods;
        private DataGridEx dataGridEx1;
        private BindingSourceEx bindingSourceEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.Label labSum;
        #endregion

        #region 变量
        /// <summary>
        /// 装箱完毕后单据的明细（发货数 = 装箱数）
        /// </summary>
        public List<tc_transferDt> fromDtList;
        /// <summary>
        /// 单据是否有装箱单
        /// </summary>
        public bool isExistsBox;
        /// <summary>
        /// Bill lines passed in by the caller: their Qty caps how many units may be boxed, and on a
        /// successful F4 their Sendqty and Line are overwritten.
        /// </summary>
        private List<tc_transferDt> _dtList;
        /// <summary>
        /// Box rows bound to the grid, one per box number and SKU pair, with Qty as the units in
        /// that box; GetBoxes may replace this list object.
        /// </summary>
        private List<tc_transferDt> _boxList = new List<tc_transferDt>();
        private string _ref_no = string.Empty;
        private string _billTable = string.Empty;
        /// <summary>
        /// Current box number; while empty, AddGoods refuses every barcode.
        /// </summary>
        private string _boxNo = string.Empty;
        private bool _readOnly;
        #endregion

        #region 构造函数
        /// <summary>
        /// 装箱：list 为单据明细，isBox 为真时取服务器上已有的装箱单
        /// </summary>
        public FrmBoxing(List<tc_transferDt> list, bool isBox, string refNo, string billTable, bool readOnly, string destId, string destName)
        {
            // Must run first, because the following lines write to labels and fields it creates.
            InitializeComponent();
            _dtList = list;
            _ref_no = refNo;
            _billTable = billTable;
            _readOnly = readOnly;
            isExistsBox = isBox;
            labBill.Text = "单号：" + refNo + "  收货：" + destName;
            if (_readOnly)
            {
                labBoxNo.Visible = false;
                txtBoxNo.Visible = false;
                labBarcode.Visible = false;
                txtBarcode.Visible = false;
                // Clears the F4 caption, since HOK returns at once in read-only mode.
                OKText = "";
            }
            if (isBox)
            {
                GetBoxes();
            }
            // Binding happens after GetBoxes because that call assigns a new list to _boxList;
            // binding earlier would leave the grid on the discarded empty list.
            bindingSourceEx1.DataSource = _boxList;
            bindingSourceEx1.ResetBindings(true);
            Calculate();
        }

        /// <summary>
        /// 查看单据的装箱单
        /// </summary>
        public FrmBoxing(bool isBox, string refNo, string billTable, bool readOnly, string destId, string destName)
            : this(new List<tc_transferDt>(), isBox, refNo, billTable, readOnly, destId, destName)
        {
        }
        #endregion

        #region 重载方法
        /// <summary>
        /// 扫描枪由出库明细界面打开，这里不再开关
        /// </summary>
        protected override void DelayLoad()
        {
            // Focus starts on the box number field so the first scan or OK goes to SetBox.
            if (!_readOnly)
            {
                txtBoxNo.Focus();
            }
            else
            {
                dataGridEx1.Focus();
            }
        }

        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();
            if (!_readOnly)
            {
                sb.Append("先输入或扫描箱号,再扫描商品装入当前箱\n\n");
                sb.Append("OK:确认箱号或商品条码\n\n");
                sb.Append("F3:换箱(输入新箱号)\n\n");
                sb.Append("F4:装箱完毕(上传装箱单)\n\n");
                sb.Append("C:删除表格当前行\n\n");
            }
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            HelpMessage = sb.ToString();
            base.Help();
        }

        protected override void HScan()
        {
            if (_readOnly) return;
            // Focus decides the meaning of a scan: on the box field it sets the box, anywhere else
            // it is treated as a goods barcode.
            string code = Utility.GetScanString(POS_ScanBarcode());
            if (string.IsNullOrEmpty(code)) return;
            // 箱号框有焦点时扫的是箱号，否则是商品
            if (txtBoxNo.Focused)
            {
                txtBoxNo.Text = code;
                SetBox(code);
            }
            else
            {
                txtBarcode.Text = code;
                AddGoods(code);
            }
        }

        protected override void HAccept()
        {
            if (_readOnly) return;
            if (txtBoxNo.Focused)
            {
                SetBox(txtBoxNo.Text.Trim());
            }
            else if (txtBarcode.Focused)
            {
                string code = txtBarcode.Text.Trim();
                // Empty or rejected codes are ignored; SelectAll keeps the text selected so the
                // next typed or scanned code replaces it.
                if (code.Length > 0 && Utility.azAZ09(code))
                {
                    AddGoods(code);
                }
                txtBarcode.SelectAll();
            }
        }

        /// <summary>
        /// F3 换箱
        /// </summary>
        protected override void HSearch()
        {
            if (_readOnly) return;
            // Only the current box is cleared; rows already packed stay, and goods scans are
            // refused until a new box number is set.
            _boxNo = string.Empty;
            txtBoxNo.Text = string.Empty;
            txtBoxNo.Focus();
            Calculate();
        }

        /// <summary>
        /// F4 装箱完毕：装箱单保存到服务器，单据的发货数为各商品的装箱数
        /// </summary>
        protected override void HOK()
        {
            if (_readOnly) return;
            if (DialogResult.Yes != MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否装箱完毕并上传装箱单?(Y/N)"))
            {
                return;
            }
            bool isSaved = false;
            // isSaved becomes true only when SaveBillBox returns true inside the delegate.
            AsyncExecute.Show("上传装箱单", "正在上传数据。。。", delegate(AsyncExecute exe)
            {
                isSaved = new OnlineQuery().SaveBillBox(_boxList, _ref_no, _billTable);
            });
            // On a failed upload the bill lines are left untouched and the form stays open.
            if (!isSaved) return;
            foreach (tc_transferDt dt in _dtList)
            {
                // Send quantity is the SKU's total over all boxes, e.g. 3 in box A plus 2 in box B
                // gives 5; a SKU never packed gets 0.
                dt.Sendqty = Boxed(dt.Sku);
                // Every line gets the same flag: 1 when any box row exists, otherwise 0.
                dt.Line = _boxList.Count > 0 ? 1 : 0;
            }
            fromDtList = _dtList;
            isExistsBox = _boxList.Count > 0;
            // Closing with Yes signals the caller that fromDtList and isExistsBox hold the result.
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// C 键删除表格当前行
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Acts on key value 8 (Backspace) or Delete, and only while the grid has focus.
            if (!_readOnly && dataGridEx1.Focused && (e.KeyValue == 8 || e.KeyCode == Keys.Delete))
            {
                int index = dataGridEx1.CurrentRowIndex;
                // Bounds check covers an empty grid, where the current row index may not point at
                // any row.
                if (index >= 0 && index < _boxList.Count)
                {
                    _boxList.RemoveAt(index);
                    bindingSourceEx1.ResetBindings(false);
                    Calculate();
                }
            }
        }
        #endregion

        #region 装箱
        /// <summary>
        /// 设置当前箱号
        /// </summary>
        private void SetBox(string boxNo)
        {
            // A box number already used is accepted again, so its existing rows are reused and
            // packing into that box resumes.
            if (boxNo.Length == 0 || !Utility.azAZ09(boxNo))
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "请输入正确的箱号。");
                txtBoxNo.Focus();
                return;
            }
            _boxNo = boxNo;
            Calculate();
            txtBarcode.Text = string.Empty;
            txtBarcode.Focus();
        }

        /// <summary>
        /// 商品装入当前箱：须是单据上的商品，装箱总数不能超过调拨数
        /// </summary>
        private void AddGoods(string barcode)
        {
            if (_boxNo.Length == 0)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "请先输入或扫描箱号。");
                txtBoxNo.Focus();
                return;
            }
            // Matching ignores case, so scanning "ab12" finds bill SKU "AB12"; later comparisons
            // use dt.Sku, so box rows always carry the bill's spelling.
            tc_transferDt dt = _dtList.Find(delegate(tc_transferDt v) { return v.Sku.ToUpper() == barcode.ToUpper(); });
            if (dt == null)
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "该商品不在本单据中。");
                return;
            }
            // The cap counts units in all boxes: with Qty 5 and 5 already boxed, 5 + 1 > 5 and the
            // scan is refused.
            if (Boxed(dt.Sku) + 1 > dt.Qty)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "装箱数量不能大于调拨数量。");
                return;
            }
            // An existing row for this box and SKU is reused; otherwise a new row is appended and
            // receives its first unit from the increment below.
            int index = _boxList.FindIndex(delegate(tc_transferDt v) { return v.BoxNo == _boxNo && v.Sku == dt.Sku; });
            if (index < 0)
            {
                tc_transferDt box = new tc_transferDt();
                box.BoxNo = _boxNo;
                box.Sku = dt.Sku;
                box.Pname = dt.Pname;
                box.ColorName = dt.ColorName;
                box.SizeName = dt.SizeName;
                _boxList.Add(box);
                index = _boxList.Count - 1;
            }
            _boxList[index].Qty += 1;
            bindingSourceEx1.ResetBindings(false);
            // Moves the grid cursor to the row that just changed.
            dataGridEx1.CurrentRowIndex = index;
            // Shows the SKU's progress over all boxes, e.g. "已装3/5".
            labGoods.Text = dt.Sku + " " + dt.ColorName + " " + dt.SizeName + "  已装" + Boxed(dt.Sku) + "/" + dt.Qty;
            Calculate();
        }

        /// <summary>
        /// 商品在各箱中的数量合计
        /// </summary>
        private int Boxed(string sku)
        {
            // Sums the SKU's Qty across every box row, using an exact, case-sensitive comparison.
            int qty = 0;
            foreach (tc_transferDt box in _boxList)
            {
                if (box.Sku == sku) qty += box.Qty;
            }
            return qty;
        }

        /// <summary>
        /// 当前箱和整单的合计
        /// </summary>
        private void Calculate()
        {
            // Example: rows A:2, A:1, B:4 with current box A give 2 boxes, 3 units in the current
            // box and 7 in total.
            List<string> boxes = new List<string>();
            int boxQty = 0, sumQty = 0, billQty = 0;
            foreach (tc_transferDt box in _boxList)
            {
                if (!boxes.Contains(box.BoxNo)) boxes.Add(box.BoxNo);
                if (box.BoxNo == _boxNo) boxQty += box.Qty;
                sumQty += box.Qty;
            }
            // Bill total is shown only when bill lines exist; the view-only constructor passes an
            // empty list, so it is omitted there.
            foreach (tc_transferDt dt in _dtList)
            {
                billQty += dt.Qty;
            }
            labBox.Text = _boxNo.Length > 0 ? "当前箱：" + _boxNo + "  " + boxQty + "件" : "当前箱：无";
            labSum.Text = "合计：" + boxes.Count + "箱  装箱数量 " + sumQty + (_dtList.Count > 0 ? "/调拨数量 " + billQty : "");
        }

        /// <summary>
        /// 取服务器上的装箱单
        /// </summary>
        private void GetBoxes()
        {
            // If the query throws, an error is shown and _boxList keeps its earlier list.
            try
            {
                bool isLoaded = false;
                AsyncExecute.Show("获取装箱单", "正在获取数据。。。", delegate(AsyncExecute exe)
                {
                    _boxList = new OnlineQuery().GetBillBox(_ref_no, _billTable);
                    isLoaded = true;
                });
                if (isLoaded)
                {
                    // isExistsBox is updated only after a completed fetch, reflecting whether the
                    // server returned any rows.
                    isExistsBox = _boxList.Count > 0;
                }
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "获取装箱数据失败");
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Disposes the designer component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; the grid's table style is mapped to "tc_transferDt" with columns
        /// bound to BoxNo, Sku, Qty, ColorName and SizeName.
        /// </summary>
        private void InitializeComponent()
        {
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labBill = new System.Windows.Forms.Label();
            this.labBoxNo = new System.Windows.Forms.Label();
            this.txtBoxNo = new Zenbenia.ControlEx.TextboxEx();
            this.labBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new Zenbenia.ControlEx.TextboxEx();
            this.labBox = new System.Windows.Forms.Label();
            this.labGoods = new System.Windows.Forms.Label();
            this.labSum = new System.Windows.Forms.Label();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.labSum);
            this.PanConent.Controls.Add(this.dataGridEx1);
            this.PanConent.Controls.Add(this.labGoods);
            this.PanConent.Controls.Add(this.labBox);
            this.PanConent.Controls.Add(this.txtBarcode);
            this.PanConent.Controls.Add(this.labBarcode);
            this.PanConent.Controls.Add(this.txtBoxNo);
            this.PanConent.Controls.Add(this.labBoxNo);
            this.PanConent.Controls.Add(this.labBill);
            this.PanConent.Location = new System.Drawing.Point(0, 26);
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
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridEx1.CanDelete = false;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[0];
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(0, 104);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = true;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(237, 144);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.MappingName = "tc_transferDt";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "箱号";
            this.dataGridTextBoxColumn1.MappingName = "BoxNo";
            this.dataGridTextBoxColumn1.Width = 60;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "条码";
            this.dataGridTextBoxColumn2.MappingName = "Sku";
            this.dataGridTextBoxColumn2.Width = 110;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "数量";
            this.dataGridTextBoxColumn3.MappingName = "Qty";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "颜色";
            this.dataGridTextBoxColumn4.MappingName = "ColorName";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 50;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "尺码";
            this.dataGridTextBoxColumn5.MappingName = "SizeName";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 40;
            // 
            // labBill
            // 
            this.labBill.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBill.Location = new System.Drawing.Point(3, 2);
            this.labBill.Name = "labBill";
            this.labBill.Size = new System.Drawing.Size(232, 16);
            // 
            // labBoxNo
            // 
            this.labBoxNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBoxNo.Location = new System.Drawing.Point(3, 22);
            this.labBoxNo.Name = "labBoxNo";
            this.labBoxNo.Size = new System.Drawing.Size(73, 18);
            this.labBoxNo.Text = "箱    号：";
            // 
            // txtBoxNo
            // 
            this.txtBoxNo.CanSelectedAll = true;
            this.txtBoxNo.F2NotTab = false;
            this.txtBoxNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtBoxNo.InputType = Zenbenia.ControlEx.InputType.CommonChar;
            this.txtBoxNo.Location = new System.Drawing.Point(80, 20);
            this.txtBoxNo.Name = "txtBoxNo";
            this.txtBoxNo.Size = new System.Drawing.Size(155, 21);
            this.txtBoxNo.TabIndex = 0;
            // 
            // labBarcode
            // 
            this.labBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBarcode.Location = new System.Drawing.Point(3, 46);
            this.labBarcode.Name = "labBarcode";
            this.labBarcode.Size = new System.Drawing.Size(73, 18);
            this.labBarcode.Text = "扫描条码：";
            // 
            // txtBarcode
            // 
            this.txtBarcode.CanSelectedAll = true;
            this.txtBarcode.F2NotTab = false;
            this.txtBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtBarcode.InputType = Zenbenia.ControlEx.InputType.CommonChar;
            this.txtBarcode.Location = new System.Drawing.Point(80, 44);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(155, 21);
            this.txtBarcode.TabIndex = 1;
            // 
            // labBox
            // 
            this.labBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBox.Location = new System.Drawing.Point(3, 68);
            this.labBox.Name = "labBox";
            this.labBox.Size = new System.Drawing.Size(232, 16);
            // 
            // labGoods
            // 
            this.labGoods.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labGoods.Location = new System.Drawing.Point(3, 86);
            this.labGoods.Name = "labGoods";
            this.labGoods.Size = new System.Drawing.Size(232, 16);
            // 
            // labSum
            // 
            this.labSum.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labSum.Location = new System.Drawing.Point(1, 250);
            this.labSum.Name = "labSum";
            this.labSum.Size = new System.Drawing.Size(235, 15);
            this.labSum.Text = "合计";
            // 
            // FrmBoxing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmBoxing";
            this.OKText = "F4:装箱完毕";
            this.OKVisible = true;
            this.Title = "装箱";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
