/*
 * Shows the lines of one transfer or purchase bill for receiving, lets the user count received
 * units by scanning or editing the grid, and uploads the counts with a save or an accept action.
 * The constructor that takes a tc_transfer stores the bill number, table, remark and finished
 * state. DelayLoad then hooks the grid events, powers on the scanner, works out the allowed
 * posting date range and calls LoadData. LoadData fills the shared list from a locally saved copy
 * or from the online bill. That same list is bound to the grid, searched by SetBarcodeValue,
 * totalled by Calculate and sent by UpToServer. For a finished bill the inputs are hidden or
 * read-only, and HOK, HSearch and Home return at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.DAL;
using Zenbenia.Entity;


namespace Zenbenia.POS.Stock
{
    public class FrmStockInDtl : Zenbenia.ControlEx.BaseForm
    {
        /// <summary>
        /// Set to true by UpToServer only when an accept upload (opType 3) succeeds; it is public
        /// and is not read inside this class.
        /// </summary>
        public bool flag = false;
        private string ref_no = string.Empty;
        private string billTable = string.Empty;
        /// <summary>
        /// Becomes true once LoadData has returned; until then HExit ignores exit requests.
        /// </summary>
        private bool loadingok = false;
        /// <summary>
        /// Bill lines shared by the grid binding, barcode lookup, totals and upload. LoadData may
        /// replace this instance with the one returned by the online query, which is why the
        /// binding source is set again after loading.
        /// </summary>
        private List<tc_transferDt> list = new List<tc_transferDt>();
        private OnlineQuery onquery = new OnlineQuery();
        private bool isFinished = false;
        /// <summary>
        /// Read once in the bill constructor; when true, SetBarcodeValue first maps each scanned
        /// code through GetBarcodeWithSkuout.
        /// </summary>
        private bool isUseSkuout = false;
        /// <summary>
        /// True when the current scan or entry came from the query box textboxEx1; SetBarcodeValue
        /// then only shows the matching line and adds no received unit.
        /// </summary>
        private bool isLocalquery = false;
        /// <summary>
        /// True when LoadData found a locally saved copy of this bill. LoadData then skips the
        /// purchase quantity copy, and UpToServer deletes that copy before uploading.
        /// </summary>
        private bool _isLocal = false;

        private string _destId = string.Empty;
        private string _origId = string.Empty;
        /// <summary>
        /// Filled by GetBillMonthDate with up to three date strings; DelayLoad takes the latest of
        /// them as the earliest allowed bill date.
        /// </summary>
        private List<string> listMothDate = new List<string>();
        /// <summary>
        /// Lower bound of the date picker; daTimeEx_ValueChanged sets the upper bound to three
        /// months after it.
        /// </summary>
        private DateTime dateTimeBeg = DateTime.Now;
        private DateTime dateTimeEnd = DateTime.Now;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label labtotal;
        private Zenbenia.ControlEx.TextboxEx txtExBarcode;
        private Label labBarcode;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx1;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
        private Zenbenia.ControlEx.TextboxEx txtExRemark;
        private Zenbenia.ControlEx.DateTimeEx daTimeEx;
        private Label labDate;
        private Label labRemark;
        private Label lblSize;
        private Label label6;
        private Label lblQty;
        private Label lblBarcade;
        private Label lblName;
        private Label lblColor;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Zenbenia.ControlEx.TextboxEx textboxEx1;
        private Label label1;
        private DataGridTextBoxColumn dataGridTextBoxColumn7;
        private DataGridTextBoxColumn dataGridTextBoxColumn8;

        /// <summary>
        /// Binds the still-empty list so the grid has a data source before any bill is loaded.
        /// </summary>
        public FrmStockInDtl()
        {
            InitializeComponent();
            bindingSourceEx1.DataSource = list;
            bindingSourceEx1.ResetBindings(true);
            dataGridEx1.CanDelete = false;
            txtExBarcode.Focus();
            daTimeEx.ShowUpDown = false;
        }

        /// <summary>
        /// Chains to the default constructor first, so the controls exist before the bill values
        /// are copied into them.
        /// </summary>
        public FrmStockInDtl(tc_transfer tc, bool finished)
            : this()
        {
            ref_no = tc.Ref_no;
            billTable = tc.BillTable;
            isFinished = finished;
            isUseSkuout = GoodsBLL.IsUseSkuOut();
            txtExRemark.Text = tc.Remark;
            _destId = tc.DestID;
            _origId = tc.OrigID;

            if (isFinished)
            {
                txtExBarcode.Visible = false;
                daTimeEx.Enabled = false;
                dataGridEx1.Readonly = true;
                labBarcode.Visible = false;
                txtExRemark.ReadOnly = true;
                // An empty OKText also makes DelayLoad skip the date lookup, so a finished bill
                // keeps its picker value.
                OKText = "";
            }
            // F10功能不启用
            dataGridEx1.CanDelete = false;
            daTimeEx.ShowUpDown = false;
        }


        /// <summary>
        /// Handlers are attached here rather than in the constructor, and LoadData runs last so
        /// they are already in place when the lines arrive.
        /// </summary>
        protected override void DelayLoad()
        {
            dataGridEx1.EditedCell += new Zenbenia.ControlEx.EditedCellEventHandler(dataGridEx1_EditedCell);
            dataGridEx1.CurrentCellChanged += new EventHandler(dataGridEx1_CurrentCellChanged);
            dataGridEx1.GotFocus += new EventHandler(dataGridEx1_GotFocus);
            // Paired with POS_ScanPowerOff in OnClosing.
            this.POS_ScanPowerOn();

            if (!string.IsNullOrEmpty(OKText))
            {
                try
                {
                    InOutBLL _inOutBLL = new InOutBLL();
                    _inOutBLL.GetBillMonthDate(_origId, _destId, listMothDate);
                    // If no dates come back, dateTimeBeg and dateTimeEnd keep their field value of
                    // the form's creation time, and the picker is set to that.
                    if (listMothDate.Count > 0)
                    {
                        // The first entry must be set; otherwise dateTimeBeg stays at creation
                        // time and only dateTimeEnd is reset to now.
                        if (!string.IsNullOrEmpty(listMothDate[0]))
                        {
                            if (!string.IsNullOrEmpty(listMothDate[0]))
                            {
                                this.dateTimeBeg = Convert.ToDateTime(listMothDate[0]);
                            }
                            // A second entry replaces the start only if it is later. With three
                            // entries, the third is then checked against the result. For example,
                            // entries A and A plus one month give a start of A plus one month.
                            if (listMothDate.Count == 2)
                                if (!string.IsNullOrEmpty(listMothDate[0]) && !string.IsNullOrEmpty(listMothDate[1]))
                                    if (Convert.ToDateTime(listMothDate[0]) < Convert.ToDateTime(listMothDate[1]))
                                        this.dateTimeBeg = Convert.ToDateTime(listMothDate[1]);
                            if (listMothDate.Count == 3)
                            {
                                if (!string.IsNullOrEmpty(listMothDate[0]) && !string.IsNullOrEmpty(listMothDate[1]))
                                    if (Convert.ToDateTime(listMothDate[0]) < Convert.ToDateTime(listMothDate[1]))
                                        this.dateTimeBeg = Convert.ToDateTime(listMothDate[1]);
                                if (!string.IsNullOrEmpty(listMothDate[2]))
                                    if (dateTimeBeg < Convert.ToDateTime(listMothDate[2]))
                                        this.dateTimeBeg = Convert.ToDateTime(listMothDate[2]);
                            }
                            // If today falls strictly inside the three-month window after the
                            // start, the picker shows today. Otherwise, for example when the start
                            // is still in the future, it shows the day after the start.
                            if (dateTimeBeg < DateTime.Now && DateTime.Now < dateTimeBeg.AddMonths(3))
                                dateTimeEnd = DateTime.Now;
                            else
                                dateTimeEnd = dateTimeBeg.AddDays(1);
                        }
                        else
                        {
                            dateTimeEnd = DateTime.Now;
                        }
                    }
                    // Assigning Value raises ValueChanged when the value differs, and that handler
                    // applies the dateTimeBeg range to the picker.
                    daTimeEx.Value = dateTimeEnd;
                }
                catch (Exception ex)
                {
                    // A failed lookup or an unparsable date string falls back to today and is
                    // logged.
                    daTimeEx.Value = System.DateTime.Now;
                    LogManage.Instance.WriterLogs("获取月结", ex);

                }
            }
            LoadData();
        }

        /// <summary>
        /// Empties the shared list before the base close logic runs.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The scanner powered on at load is powered off for every receipt.
            list.Clear();
            this.POS_ScanPowerOff();
            base.OnClosing(e);
        }


        /// <summary>
        /// Help text lists the save, accept and fill keys only for an unfinished bill, matching the
        /// methods that return early in that case.
        /// </summary>
        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();
            if (!isFinished)
            {
                sb.Append("F3:临时保存（上传入库单,不更新库存）\n\n");
                sb.Append("F4:验收（上传入库单并更新库存）\n\n");
                sb.Append("Home:一键设置入库验收数量为出库数量\n\n");
            }
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = sb.ToString();
            base.Help();
        }

        /// <summary>
        /// A scan goes to the query box when that box has focus or when the barcode box is hidden
        /// for a finished bill. Otherwise it goes to the barcode box, where each match adds one
        /// received unit.
        /// </summary>
        protected override void HScan()
        {
            if (textboxEx1.Focused || txtExBarcode.Visible == false)
            {
                isLocalquery = true;
            }
            else if (txtExBarcode.Visible)
            {
                txtExBarcode.Focus();
                isLocalquery = false;
            }
            else return;

            string ss = Utility.GetScanString(this.POS_ScanBarcode());

            // The box not in use is cleared so that only one of the two shows the last scan.
            if (isLocalquery == false)
            {
                textboxEx1.Text = "";
                txtExBarcode.Text = ss;
                isLocalquery = false;
            }
            else if (isLocalquery)
            {
                txtExBarcode.Text = "";
                textboxEx1.Text = ss;
                isLocalquery = true;
            }
            // An empty scan only clears the boxes and does no lookup.
            if (!string.IsNullOrEmpty(ss) && !SetBarcodeValue(ss))
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "不存在该条码。");
            }
        }


        /// <summary>
        /// Takes the typed code from whichever of the two boxes has focus; with neither focused, ss
        /// stays empty and nothing happens. A finished bill still allows lookups from the query
        /// box.
        /// </summary>
        protected override void HAccept()
        {
            string ss = string.Empty;

            if (txtExBarcode.Focused)
            {
                isLocalquery = false;
                if (isFinished) return;
                ss = txtExBarcode.Text.Trim();
            }
            else if (textboxEx1.Focused)
            {
                isLocalquery = true;
                ss = textboxEx1.Text.Trim();
            }
            // Lookups need a non-empty code, a loaded list and a passing Utility.azAZ09 check.
            if (0 < ss.Length && 0 < list.Count && Utility.azAZ09(ss))
            {
                if (!SetBarcodeValue(ss))
                    MessageDialog.Instance.ShowErrorsDialog("系统提示", "不存在该条码。");
                return;
            }
        }

        /// <summary>
        /// The totals check is only a warning. For example, sent 5 and 3 against received 5 and 2
        /// gives 8 against 7, and a second prompt asks whether to continue.
        /// </summary>
        protected override void HOK()
        {
            if (isFinished) return;
            if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否验收入库单,并更新库存?(Y/N)"))
            {
                int rowcount = list.Count;
                int sumSaleQty = 0, sumStockQty = 0;
                for (int i = 0; i < rowcount; i++)
                {
                    sumSaleQty += list[i].Sendqty;
                    sumStockQty += list[i].Receiveqty;
                }
                if (sumSaleQty != sumStockQty)
                {
                    if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "收货总数不等于发货总数，是否继续保存入库数据?(Y/N)"))
                        return;
                }
                // The form closes with OK once UpToServer returns; an upload failure shows only
                // through the message UpToServer sets.
                UpToServer(list, 3);
                DialogResult = DialogResult.OK;
            }
        }

        protected override void HExit()
        {
            if (loadingok) base.HExit();
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected override void HSearch()
        {
            if (isFinished == true) return;
            if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否保存本次入库单据数据?(Y/N)"))
            {
                // Uploads with opType 1, while HOK uses 3; only opType 3 can set flag.
                UpToServer(list, 1);
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 设置扫描数据
        /// </summary>
        /// <param name="barcode"></param>
        private bool SetBarcodeValue(string barcode)
        {
            // When the mapping returns an empty string, the scanned code is used unchanged.
            if (isUseSkuout)
            {
                OnlineQuery query = new OnlineQuery();
                string newBarcode = query.GetBarcodeWithSkuout(barcode);
                if (newBarcode.Length > 0) barcode = newBarcode;
            }

            // Matching ignores case and takes the first line whose Sku equals the code.
            int index = list.FindIndex(delegate(tc_transferDt ent)
            {
                return (ent.Sku.ToUpper() == barcode.ToUpper());
            });

            // An unknown code returns false and leaves the labels, grid and totals untouched; the
            // callers show the error.
            if (index >= 0)
            {
                if (!isLocalquery)
                {
                    list[index].Receiveqty += 1;
                }
            }
            else
            {
                return false;
            }

            // Caps received at sent by undoing the increment. For example, with sent 2 and
            // received 2, a scan makes 3, shows the message and goes back to 2.
            if (list[index].Receiveqty > list[index].Sendqty)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "收货数量不能大于发货数量。");
                //收货数量<=发货数量
                list[index].Receiveqty -= 1;
            }

            lblBarcade.Text = list[index].Sku;
            // Shows requested/sent/received, for example 10/8/3.
            lblQty.Text = list[index].Qty.ToString() + "/" + list[index].Sendqty.ToString() + "/" + list[index].Receiveqty.ToString();
            lblName.Text = list[index].Pname;
            lblColor.Text = list[index].ColorName;
            lblSize.Text = list[index].SizeName;

            dataGridEx1.Focus();
            // The list index is used as the grid row, which depends on the grid showing the list
            // in the same order.
            dataGridEx1.EditCell(index, 0);

            // Totals are only recomputed when a scan changed a count.
            if (!isLocalquery)
            {
                Calculate();
            }
            bindingSourceEx1.ResetBindings(false);//界面无变化
            return true;
        }

        /// <summary>
        /// 加载网络数据
        /// </summary>
        private void LoadData()
        {
            try
            {
                string remark = string.Empty;
                // The first delegate fetches the lines; the second applies them to the form.
                Zenbenia.ControlEx.AsyncExecute.Show("数据加载", "获取待验收明细单……", delegate(Zenbenia.ControlEx.AsyncExecute exe)
                {
                    LocalQuery query = new LocalQuery();
                    //判断暂时保存的记录原始单号是否一致
                    if (query.GetTctransferCount(ref_no) > 0)
                    {
                        tc_transfer tcf = new tc_transfer();
                        query.GetTctransfer(ref_no, tcf, list);
                        remark = tcf.Remark;
                        _isLocal = true;
                    }
                    else
                    {
                        list = onquery.GetBillDtById(ref_no, billTable);
                        if (list.Count > 0)
                        {
                            remark = list[0].Orig;
                        }
                    }
                },
                    delegate()
                    {
                        if (!_isLocal && list.Count > 0)
                        {
                            // For online purchase bills, Sendqty is filled from Qty, so the cap,
                            // the grid check and the totals use the requested quantity.
                            if (billTable == "TBusPurchase")
                            {
                                int rowcount = list.Count;
                                int iqty = 0;

                                for (int i = 0; i < rowcount; i++)
                                {
                                    iqty = list[i].Qty;
                                    list[i].Sendqty = iqty;
                                }
                            }
                        }

                        if (list.Count > 0)
                        {
                            this.txtExRemark.Text = remark;

                            // Lines are sorted by Attrib, the location column, with the default
                            // string comparer, which puts null values first. The sort happens
                            // before binding so that grid rows and list indexes stay aligned.
                            list.Sort(
                                delegate(tc_transferDt v1, tc_transferDt v2)
                                {
                                    return Comparer<string>.Default.Compare(v1.Attrib, v2.Attrib);
                                });
                        }

                        // Rebinding is needed because the work delegate may have replaced the list
                        // instance.
                        bindingSourceEx1.DataSource = list;
                        bindingSourceEx1.ResetBindings(true);
                        Calculate();
                    }, false, true);
            }
            catch (Exception ex)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", ex.Message);
            }
            loadingok = true;
        }

        /// <summary>
        /// 计算合计值
        /// </summary>
        private void Calculate()
        {
            // Sums sent and received over all lines. For example, lines with 4/4 and 3/1 show 7
            // sent and 5 received; an empty list shows 0 and 0.
            int s1 = 0, s2 = 0;
            foreach (tc_transferDt item in list)
            {
                s1 += item.Sendqty;
                s2 += item.Receiveqty;
            }
            this.labtotal.Text = string.Format("合计：发货数量 {0}　收货数量 {1}", s1, s2);
        }

        /// <summary>
        /// 更新到服务器
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="opType"></param>
        private void UpToServer(List<tc_transferDt> dtList, int opType)
        {
            // The remark and date are read from the controls before the work delegate runs, and
            // the date is sent as yyyy-MM-dd.
            try
            {
                string remark = txtExRemark.Text.Trim();
                DateTime dt = daTimeEx.Value;
                bool isUp = false;

                Zenbenia.ControlEx.AsyncExecute.Show("上传入库单", "正在上传。。。", delegate(Zenbenia.ControlEx.AsyncExecute exe)
                {
                    // The local copy is deleted before the upload, whatever the upload result.
                    if (_isLocal)
                    {
                        LocalQuery query = new LocalQuery();
                        query.DeleteTctransfer(ref_no);
                    }
                    isUp = onquery.UpdateBill(list, ref_no, opType, billTable, remark, dt.ToString("yyyy-MM-dd"));
                    if (isUp && opType == 3)
                    {
                        flag = true;
                    }
                }, delegate()
                {
                    // On failure, only the message text is set; the caller still sets its
                    // DialogResult.
                    if (isUp == false)
                    {
                        Zenbenia.ControlEx.AsyncExecute.ShowMessage = "上传失败，以保存在终端枪上，请及时上传。";
                    }
                }, false, true, 3);
            }
            catch (Exception ex)
            {
                MessageDialog.Instance.ShowQuentionDialog("系统提示", ex.Message);
            }
        }

        private void frmStockInDtl_KeyDown(object sender, KeyEventArgs e)
        {
            int index = e.KeyValue;

            switch (index)
            {
                case 113:
                    {
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// The edited value is compared with the column to its left. Sendqty sits directly before
        /// Receiveqty in the table style, so that is the sent count. A value over the sent count or
        /// below zero is reset to 0, not capped; for example, sent 5 and 7 entered gives 0.
        /// </summary>
        private void dataGridEx1_EditedCell(int rowIndex, int colIndex)
        {
            if (int.Parse(dataGridEx1[rowIndex, colIndex].ToString()) > int.Parse(dataGridEx1[rowIndex, colIndex - 1].ToString()))
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "收货数量不能大于发货数量");
                dataGridEx1[rowIndex, colIndex] = 0;
            }
            if (int.Parse(dataGridEx1[rowIndex, colIndex].ToString()) < 0)
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "收货数量不能小于0");
                dataGridEx1[rowIndex, colIndex] = 0;
            }
            Calculate();
        }

        private void dataGridEx1_CurrentCellChanged(object sender, EventArgs e)
        {
            // The current row index is used directly as a list index, so the grid row order must
            // match the list order. An empty grid has no line to show.
            if (dataGridEx1.CurrentRowIndex < 0 || dataGridEx1.CurrentRowIndex >= list.Count) return;
            lblBarcade.Text = list[dataGridEx1.CurrentRowIndex].Sku;
            lblQty.Text = list[dataGridEx1.CurrentRowIndex].Qty.ToString() + "/" + list[dataGridEx1.CurrentRowIndex].Sendqty.ToString() + "/" + list[dataGridEx1.CurrentRowIndex].Receiveqty.ToString();
            lblName.Text = list[dataGridEx1.CurrentRowIndex].Pname;
            lblColor.Text = list[dataGridEx1.CurrentRowIndex].ColorName;
            lblSize.Text = list[dataGridEx1.CurrentRowIndex].SizeName;
        }

        /// <summary>
        /// Fills the details when the grid first gets focus with a row selected, for example after
        /// a grid edit without any scan.
        /// </summary>
        private void dataGridEx1_GotFocus(object sender, EventArgs e)
        {
            // Details are filled on focus only when no line is shown yet and the grid has lines.
            if (dataGridEx1.CurrentRowIndex != -1 && dataGridEx1.CurrentRowIndex < list.Count && lblBarcade.Text.Length <= 0)
            {
                lblBarcade.Text = list[dataGridEx1.CurrentRowIndex].Sku;
                lblQty.Text = list[dataGridEx1.CurrentRowIndex].Qty.ToString() + "/" + list[dataGridEx1.CurrentRowIndex].Sendqty.ToString() + "/" + list[dataGridEx1.CurrentRowIndex].Receiveqty.ToString();
                lblName.Text = list[dataGridEx1.CurrentRowIndex].Pname;
                lblColor.Text = list[dataGridEx1.CurrentRowIndex].ColorName;
                lblSize.Text = list[dataGridEx1.CurrentRowIndex].SizeName;
            }
        }

        /// <summary>
        /// After confirmation, sets every line's received count to its sent count, then rebinds and
        /// refreshes the totals.
        /// </summary>
        protected override void Home()
        {
            if (isFinished) return;
            DialogResult dr;
            dr = MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否自动填充入库数量?(Y/N)");
            if (dr == DialogResult.No) return;
            int rowcount = list.Count;
            for (int i = 0; i < rowcount; i++)
            {
                list[i].Receiveqty = list[i].Sendqty;
            }
            bindingSourceEx1.ResetBindings(true);
            Calculate();
        }

        /// <summary>
        /// Limits the picker to dateTimeBeg through three months later. If assigning those bounds
        /// throws, a range starting today is used instead.
        /// </summary>
        private void daTimeEx_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                daTimeEx.MinDate = dateTimeBeg;
                daTimeEx.MaxDate = dateTimeBeg.AddMonths(3);
            }
            catch (Exception)
            {
                daTimeEx.MinDate = DateTime.Now;
                daTimeEx.MaxDate = DateTime.Now.AddMonths(3);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Builds the layout. The grid column order is Sku, Attrib, Qty, Sendqty, Receiveqty,
        /// StockQty, ColorName, SizeName, which dataGridEx1_EditedCell relies on, and only
        /// Receiveqty is set up as integer input. ShowUpDown set here is turned off again in the
        /// constructors.
        /// </summary>
        private void InitializeComponent()
        {
            Zenbenia.ControlEx.DataGridEx.FieldType fieldType1 = new Zenbenia.ControlEx.DataGridEx.FieldType();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labBarcode = new System.Windows.Forms.Label();
            this.txtExBarcode = new Zenbenia.ControlEx.TextboxEx();
            this.labtotal = new System.Windows.Forms.Label();
            this.txtExRemark = new Zenbenia.ControlEx.TextboxEx();
            this.daTimeEx = new Zenbenia.ControlEx.DateTimeEx();
            this.labDate = new System.Windows.Forms.Label();
            this.labRemark = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblQty = new System.Windows.Forms.Label();
            this.lblBarcade = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textboxEx1 = new Zenbenia.ControlEx.TextboxEx();
            this.label1 = new System.Windows.Forms.Label();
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
            this.PanConent.Controls.Add(this.label1);
            this.PanConent.Controls.Add(this.txtExRemark);
            this.PanConent.Controls.Add(this.daTimeEx);
            this.PanConent.Controls.Add(this.labDate);
            this.PanConent.Controls.Add(this.labRemark);
            this.PanConent.Controls.Add(this.labtotal);
            this.PanConent.Controls.Add(this.txtExBarcode);
            this.PanConent.Controls.Add(this.labBarcode);
            this.PanConent.Controls.Add(this.dataGridEx1);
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
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "Receiveqty";
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.Integer;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] { fieldType1 };
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(0, 128);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(237, 120);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.MappingName = "tc_transferDt";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "条码";
            this.dataGridTextBoxColumn1.MappingName = "Sku";
            this.dataGridTextBoxColumn1.Width = 110;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.HeaderText = "货仓货位";
            this.dataGridTextBoxColumn7.MappingName = "Attrib";
            this.dataGridTextBoxColumn7.Width = 70;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "申请数";
            this.dataGridTextBoxColumn2.MappingName = "Qty";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "发货数";
            this.dataGridTextBoxColumn3.MappingName = "Sendqty";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "收货数";
            this.dataGridTextBoxColumn4.MappingName = "Receiveqty";
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.HeaderText = "预计库存";
            this.dataGridTextBoxColumn8.MappingName = "StockQty";
            this.dataGridTextBoxColumn8.Width = 65;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "颜色";
            this.dataGridTextBoxColumn5.MappingName = "ColorName";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 70;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "尺寸";
            this.dataGridTextBoxColumn6.MappingName = "SizeName";
            this.dataGridTextBoxColumn6.NullText = "";
            this.dataGridTextBoxColumn6.Width = 60;

            // 
            // labBarcode
            // 
            this.labBarcode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labBarcode.Location = new System.Drawing.Point(3, 48);
            this.labBarcode.Name = "labBarcode";
            this.labBarcode.Size = new System.Drawing.Size(77, 20);
            this.labBarcode.Text = "扫描条码：";
            // 
            // txtExBarcode
            // 
            this.txtExBarcode.CanSelectedAll = true;
            this.txtExBarcode.F2NotTab = false;
            this.txtExBarcode.InputType = Zenbenia.ControlEx.InputType.CommonChar;
            this.txtExBarcode.Location = new System.Drawing.Point(89, 46);
            this.txtExBarcode.Name = "txtExBarcode";
            this.txtExBarcode.Size = new System.Drawing.Size(146, 23);
            this.txtExBarcode.TabIndex = 0;
            // 
            // labtotal
            // 
            this.labtotal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labtotal.Location = new System.Drawing.Point(3, 250);
            this.labtotal.Name = "labtotal";
            this.labtotal.Size = new System.Drawing.Size(229, 15);
            this.labtotal.Text = "合计：";
            // 
            // txtExRemark
            // 
            this.txtExRemark.CanSelectedAll = true;
            this.txtExRemark.F2NotTab = false;
            this.txtExRemark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.txtExRemark.InputType = Zenbenia.ControlEx.InputType.CommonChar;
            this.txtExRemark.Location = new System.Drawing.Point(56, 24);
            this.txtExRemark.Name = "txtExRemark";
            this.txtExRemark.Size = new System.Drawing.Size(179, 21);
            this.txtExRemark.TabIndex = 4;
            // 
            // daTimeEx
            // 
            this.daTimeEx.CustomFormat = "yyyy-MM-dd";
            this.daTimeEx.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.daTimeEx.Location = new System.Drawing.Point(56, 0);
            this.daTimeEx.Name = "daTimeEx";
            this.daTimeEx.ShowUpDown = true;
            this.daTimeEx.Size = new System.Drawing.Size(179, 22);
            this.daTimeEx.TabIndex = 3;
            this.daTimeEx.Value = new System.DateTime(2011, 10, 9, 0, 0, 0, 0);
            this.daTimeEx.ValueChanged += daTimeEx_ValueChanged;
            // 
            // labDate
            // 
            this.labDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labDate.Location = new System.Drawing.Point(5, 2);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(53, 14);
            this.labDate.Text = "日  期：";
            // 
            // labRemark
            // 
            this.labRemark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labRemark.Location = new System.Drawing.Point(5, 24);
            this.labRemark.Name = "labRemark";
            this.labRemark.Size = new System.Drawing.Size(53, 18);
            this.labRemark.Text = "备  注：";
            // 
            // lblSize
            // 
            this.lblSize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblSize.Location = new System.Drawing.Point(200, 112);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(36, 15);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(170, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 15);
            this.label6.Text = "尺码";
            // 
            // lblQty
            // 
            this.lblQty.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblQty.Location = new System.Drawing.Point(182, 95);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(55, 15);
            // 
            // lblBarcade
            // 
            this.lblBarcade.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblBarcade.Location = new System.Drawing.Point(32, 93);
            this.lblBarcade.Name = "lblBarcade";
            this.lblBarcade.Size = new System.Drawing.Size(118, 15);
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(34, 112);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(67, 15);
            // 
            // lblColor
            // 
            this.lblColor.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblColor.Location = new System.Drawing.Point(136, 112);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(36, 15);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(105, 112);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 15);
            this.label5.Text = "颜色";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(2, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 15);
            this.label4.Text = "名称";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(151, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 15);
            this.label3.Text = "状态";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(2, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 15);
            this.label2.Text = "条码";
            // 
            // textboxEx1
            // 
            this.textboxEx1.CanSelectedAll = true;
            this.textboxEx1.F2NotTab = false;
            this.textboxEx1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.textboxEx1.InputType = Zenbenia.ControlEx.InputType.CommonChar;
            this.textboxEx1.Location = new System.Drawing.Point(89, 71);
            this.textboxEx1.Name = "textboxEx1";
            this.textboxEx1.Size = new System.Drawing.Size(146, 21);
            this.textboxEx1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(2, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 19);
            this.label1.Text = "查询扫描条码：";
            // 
            // FrmStockInDtl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmStockInDtl";
            this.OKText = "F4:验收";
            this.OKVisible = true;
            this.Title = "入库明细验收";
            this.KeyDown += frmStockInDtl_KeyDown;
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
