/*
 * Counts stock on one shelf of a stocktake order on a handheld form. Scanned or typed barcodes
 * become tc_PandDt rows (order number, shelf, sku, name, quantity) in an updatable SqlCe result
 * set that the grid edits in place. Each barcode goes through FindSku, which either adds one to a
 * row already holding that barcode or looks the goods up and appends a row with quantity 1.
 * InsertPand then writes the order's master row and the count labels are refreshed. The
 * constructor chosen sets the mode: a new shelf typed and checked against the order's shelves, a
 * known shelf loaded locally or re-downloaded in DelayLoad, or a read-only view of finished data.
 * The result set is shared by every handler and is closed with the connection when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Xml;

using Zenbenia.ControlEx;
using Zenbenia.Entity;
using Zenbenia.Business;
using Zenbenia.DAL;
using Zenbenia.Skins;

namespace Zenbenia.POS.Stock.pand
{
    public class FrmPandOrderDetail : BaseForm
    {
        private System.ComponentModel.IContainer components;

        #region 自定义变量
        /// <summary>
        /// Used only for the database sum when the grid is too long to add up row by row.
        /// </summary>
        private PandBLL _pandBll = new PandBLL();
        /// <summary>
        /// Order header whose Refno keys every query and every inserted row; the constructor
        /// argument replaces this instance.
        /// </summary>
        private tc_Pand _pandOrder = new tc_Pand();//主数据
        /// <summary>
        /// Shelves already on the order; the lost-focus check rejects a typed shelf matching one of
        /// them, ignoring case.
        /// </summary>
        private List<tc_Pand> _shelflst = new List<tc_Pand>();//货架数据
        /// <summary>
        /// Public; OnClosed copies the shelf box text into it.
        /// </summary>
        public string _BoxNo = string.Empty;
        public string _OprName = string.Empty;
        #endregion

        private Zenbenia.ControlEx.LabelEx labelEx1;
        private Zenbenia.ControlEx.LabelEx lblOrderNO;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private Zenbenia.ControlEx.LabelEx labelEx3;
        private Zenbenia.ControlEx.LabelEx lblScaner;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;   
        #region 公共变量
        private Zenbenia.ControlEx.Configure.Configure _conf = Zenbenia.ControlEx.Configure.Configure.Instance;//配置文件
        /// <summary>
        /// Data layer behind every local query in this form; OnClosed closes its connection.
        /// </summary>
        private IDALayer _da = DalFactory.SqlCeNewDAL();
        #endregion
        private Zenbenia.ControlEx.LabelEx lblSkuQty;
        private Zenbenia.ControlEx.LabelEx labelEx7;
        private Zenbenia.ControlEx.LabelEx labQuantity;
        private Zenbenia.ControlEx.LabelEx labelEx5;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private Zenbenia.ControlEx.TextboxEx txtbarcode;
        private Zenbenia.ControlEx.LabelEx labelEx4;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx1;
        private Zenbenia.ControlEx.TextboxEx txtShelf;
        private ButtonEx btnTest;
        private TextboxEx txtNum;
        /// <summary>
        /// 0 for a typed shelf; 1 replaces the shelf's local rows with downloaded ones; any other
        /// positive value reloads the local rows only (see DelayLoad).
        /// </summary>
        private int _model;
        /// <summary>
        /// Style numbers that orders of type "2" or "6" are limited to; an empty array lets any
        /// style through.
        /// </summary>
        private string[] _styleLst;//款号数组
        protected override void HScan()
        {
            // A scan fills whichever box is active: while the shelf is still open the scan becomes
            // the shelf and focus moves on to the barcode, so the shelf box's lost-focus check
            // rejects a shelf already listed or locks it; otherwise it counts a barcode.
            if (txtShelf.Focused == true && txtShelf.ReadOnly == false)
            {
                // An empty scan is ignored and leaves the boxes and focus unchanged.
                string barcode = Utility.GetScanString(POS_ScanBarcode());
                if (string.IsNullOrEmpty(barcode)) return;
                #region MyRegion
                txtShelf.Text = barcode;
                txtbarcode.Focus();
                #endregion
            }
            else
            {
                // In view mode the barcode box is read-only, so scans are dropped here.
                if (!txtbarcode.ReadOnly)
                {
                    string barcode = Utility.GetScanString(POS_ScanBarcode());
                    if (string.IsNullOrEmpty(barcode)) return;
                    txtbarcode.Focus();
                    // FindSku reads the barcode box, so the scan is written there before the
                    // lookup.
                    txtbarcode.Text = barcode;
                    FindSku();
                }
            }
        }

        protected override void HOK()
        {
            // If the shelf box holds focus, moving focus away raises its lost-focus check.
            txtbarcode.Focus();
            Save();
        }
        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("F2:切换焦点\n\n");
            sb.Append("OK:确认并检测手工输入条码\n\n");
            sb.Append("C: 删除盘点明细数据\n\n");
            sb.Append("Home: 修改数量\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            sb.Append("扫描同时数据已经被实时保存\n");


            // HelpMessage is set before base.Help is called.
            HelpMessage = sb.ToString();
            base.Help();
        }

        protected override void OnClosed(EventArgs e)
        {
            // _reSet is still null when no shelf was ever loaded, hence the check before closing
            // it.
            _BoxNo = txtShelf.Text;
            txtbarcode.KeyDown -= new KeyEventHandler(text_keydown);
            if (_reSet!=null)
            {
                _reSet.Close();
                _reSet.Dispose();
            }
            _da.CloseConnection();
            GC.Collect();
            base.OnClosed(e);
        }

        protected override void HExit()
        {
            // If the shelf box holds focus, this raises its lost-focus check before the total is
            // copied.
            txtbarcode.Focus();
            // The displayed total is kept as text in _TempTotalQty before the base exit runs.
            _TempTotalQty =this.labQuantity.Text.Trim();
            base.HExit();
        }
        /// <summary>
        /// 明细扫描条码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_keydown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter; FindSku runs only when the box text also passes
            // Utility.azAZ09, otherwise the key does nothing here.
            if (e.KeyValue==13 && Utility.azAZ09(txtbarcode.Text))
            {
                FindSku();
            }
        }
        /// <summary>
        /// 失去焦点 货架 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtShelf_LostFocus(object sender, EventArgs e)
        {
            try
            {
                #region MyRegion
                // The check runs only while the shelf is editable; once the shelf is locked below,
                // later focus changes pass straight through.
                if (!string.IsNullOrEmpty(txtShelf.Text) && txtShelf.ReadOnly == false)
                {
                    for (int i = 0; i < _shelflst.Count; i++)
                    {
                        // Case is ignored, so a typed "a1" matches an existing "A1" and is
                        // refused.
                        if (_shelflst[i].Shelf.ToLower() == txtShelf.Text.ToLower())
                        {
                            MessageDialog.Instance.ShowInfoDialog("系统提示", "该货架已经存在，不能新增。");
                            txtShelf.Text = string.Empty;
                            txtShelf.Focus();
                            return;
                        }
                    }
                    txtShelf.ReadOnly = true;
                    // A result set left from earlier is closed before the grid is rebound to this
                    // shelf's rows.
                    if (_reSet != null)
                    {
                        _reSet.Close();
                    }
                    _reSet = GetPandByResultSet(_pandOrder.Refno, txtShelf.Text);
                    bindingSourceEx1.DataSource = _reSet.ResultSetView;
                }
                #endregion
            }
            catch (Exception)
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "创建失败。");

            }

        }
        /// <summary>
        /// 表格现实修改后的事件
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        private void dataGridEx1_EditedCell(int rowIndex, int colIndex)
        {
            // Only a real change to a cell value commits and recounts; leaving a cell unchanged
            // does nothing.
            if (!this.dataGridEx1.IsChangeCurrentValue)
            {
                return;
            }
            this.bindingSourceEx1.EndEdit();
            this.InsertPand();
            // An edited quantity can change by any amount, so the total is summed again rather
            // than adjusted.
            ComputeQuantity();
        }

        private void dataGridEx1_DeletedRow(int rowIndex)
        {
            // Removing a row removes its quantity, so the total is summed again after the commit.
            this.bindingSourceEx1.EndEdit();
            this.InsertPand();
            ComputeQuantity();
        }

        #region 检测条码
        /// <summary>
        /// 检测条码
        /// </summary>
        private void FindSku()
        {
            string barcode = string.Empty;
            bool exsitstyle = false;
            try
            {
                // Every new row stores the shelf, so without one the user is sent back to the
                // shelf box.
                if (string.IsNullOrEmpty(txtShelf.Text))
                {
                    MessageDialog.Instance.ShowInfoDialog("系统提示", "该货架为空，不能保存。");
                    txtShelf.Focus();
                    return;
                }
                barcode = txtbarcode.Text.Trim();
                if (barcode.Length <= 0) return;
                // Opened here when no earlier step has opened it, for example a typed shelf whose
                // lost-focus check has not run yet.
                if (_reSet == null)
                {
                    _reSet = GetPandByResultSet(_pandOrder.Refno, txtShelf.Text);
                    bindingSourceEx1.DataSource = _reSet.ResultSetView;
                }
                //检测该条码在表格是否已经存在，有的话，数量递增,并跳转到焦点行
                int TempCount = this.bindingSourceEx1.Count; 
                // The search runs from the last row upward, so the newest row with this barcode
                // gets the increment; e.g. qty 2 in that row becomes 3, the total goes up by one
                // and no goods lookup is made.
                for (int iRow = TempCount - 1; iRow >= 0; iRow--)
                {
                    if (barcode == this.dataGridEx1[iRow, 0].ToString())//焦点行
                    {
                        this.dataGridEx1.Focus();
                        this.dataGridEx1.EditCell(iRow, 0);
                        this.dataGridEx1[iRow, 2] = Convert.ToInt32(this.dataGridEx1[iRow, 2].ToString()) + 1;
                        this.bindingSourceEx1.EndEdit();
                        this.txtbarcode.Text = "";
                        // ComputeQuantity1 adds one to the running total instead of re-summing,
                        // which stays correct only while _TotalQty matches the grid.
                        ComputeQuantity1();
                        this.InsertPand();
                        return;


                    }
                }
                // The barcode is not in the grid yet, so the goods are looked up; more than one
                // hit means the user must choose.
                List<goods> glist = GoodsBLL.getGoodsInfo(barcode);//新增该条码在表格中不存在
                int count = Environment.TickCount;
                if (glist.Count >= 1)
                {
                    #region 检测该条码是否在盘点的限制款式范围内
                    // For order types "2" and "6" only the first hit's style is compared with
                    // _styleLst, ignoring case; a miss leaves the barcode in the box and adds
                    // nothing.
                    if (this._pandOrder.PandType == "2" || this._pandOrder.PandType=="6")
                    {
                        if (_styleLst.Length == 0)
                        {
                            exsitstyle = true;
                        }
                        else
                        {
                            for (int i = 0; i < _styleLst.Length; i++)
                            {
                                if (_styleLst[i].ToLower() == glist[0].StyleNo.ToLower())
                                {
                                    exsitstyle = true;
                                    break;
                                }
                            }
                            if (!exsitstyle)
                            {
                                MessageDialog.Instance.ShowInfoDialog("系统提示", "该商品不在此盘点单的商品条件范围内");
                                return; 
                            }
                        }
                    }
                    #endregion
                    if (glist.Count > 1)
                    {
                        // The pick list's result replaces the lookup result; each chosen item
                        // either adds one to its existing row or becomes a new row with quantity
                        // 1.
                        FrmGoodsList GList = new FrmGoodsList(glist, 0);
                        GList.ShowDialog();
                        this.Refresh();
                        glist.Clear();
                        glist = GList.returnGoods;
                        GList.Dispose();
                        int TempRow = 0;
                        dataGridEx1.Focus();
                        for (int i = 0; i < glist.Count; i++)
                        {
                            bool flg = false;
                            TempRow = 0;
                            // Only the TempCount rows that existed before this scan are searched;
                            // rows appended inside this loop are not.
                            for (; TempRow < TempCount; TempRow++)
                            {
                                if (glist[i].BarCode == this.dataGridEx1[TempRow, 0].ToString())
                                {
                                    this.dataGridEx1[TempRow, 2] = Convert.ToInt32(this.dataGridEx1[TempRow, 2].ToString()) + 1;
                                    flg = true;
                                    break;
                                }
                            }
                            if (!flg)
                            {
                                // Values follow the column order of the select: ref_no, shelf,
                                // sku, pname, qty.
                                object[] obj = new object[5];
                                SqlCeUpdatableRecord record = this._reSet.CreateRecord();
                                obj[0] = _pandOrder.Refno;
                                obj[1] = txtShelf.Text;
                                obj[2] = glist[i].BarCode;
                                obj[3] = glist[i].GoodsName;
                                obj[4] = 1;
                                record.SetValues(obj);
                                this._reSet.Insert(record, DbInsertOptions.PositionOnInsertedRow);
                            }
                        }

                        this.bindingSourceEx1.EndEdit();
                        // TempRow holds the index left by the last item's search: its matched row,
                        // or TempCount when that item was appended.
                        dataGridEx1.EditCell(TempRow, 0);
                        this.txtbarcode.Text = "";
                        // Several rows may have changed, so the total is summed again.
                        ComputeQuantity();
                        this.InsertPand();
                    }
                    else if (glist.Count == 1)
                    {
                        object[] obj = new object[5];
                        SqlCeUpdatableRecord record = this._reSet.CreateRecord();
                        obj[0] = _pandOrder.Refno;
                        obj[1] = txtShelf.Text;
                        obj[2] = glist[0].BarCode;
                        obj[3] = glist[0].GoodsName;
                        obj[4] = 1;
                        record.SetValues(obj);
                        this._reSet.Insert(record, DbInsertOptions.PositionOnInsertedRow);

                        dataGridEx1.Focus();
                        // TempCount is one past the last row before the insert; e.g. with rows 0
                        // to 3 the cursor goes to row 4.
                        dataGridEx1.EditCell(TempCount, 0);
                        this.txtbarcode.Text = "";
                        ComputeQuantity1();
                        this.InsertPand();
                    }

                }
                else
                {
                    MessageDialog.Instance.ShowInfoDialog("系统提示", "条码或款号不存在");

                }

            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "条码查找失败。");
            }
        }
        #endregion
        /// <summary>
        /// 总量统计
        /// </summary>
        private void ComputeQuantity()
        {
            // Up to 500 rows the total is the sum of the grid's qty column; above that it comes
            // from PandBLL.GetSumPandDt for this order and shelf. E.g. rows holding 3 and 2 give a
            // total of 5 and a row count of 2.
            this._TotalQty = 0;
            int iRowCount = this.bindingSourceEx1.Count;
            if (iRowCount > 500)
            {
                this._TotalQty = _pandBll.GetSumPandDt(this._pandOrder.Refno, txtShelf.Text);
            }
            else
            {
                for (int iRow = 0; iRow < iRowCount; iRow++)
                {
                    this._TotalQty += int.Parse(this.dataGridEx1[iRow, 2].ToString());
                }
            }
            labQuantity.Text = this._TotalQty.ToString();
            // The second label counts grid rows, not units.
            lblSkuQty.Text = iRowCount.ToString();

        }

        private void ComputeQuantity1()
        {
            // Used after a single-unit scan: a total of 5 becomes 6 without the grid being read
            // again.
            this._TotalQty += 1;
            labQuantity.Text = this._TotalQty.ToString();
            lblSkuQty.Text = this.bindingSourceEx1.Count.ToString();
        }

        /// <summary>
        /// 保存盘点数据
        /// </summary>
        private void Save()
        {
           
        }

        #region 获取盘点数据
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value fits inside a quoted SQL literal: a'b becomes
            // a''b; null stays null, and string.Format writes null as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取盘点数据
        /// </summary>
        /// <param name="refno"></param>
        /// <param name="shelf"></param>
        public SqlCeResultSet GetPandByResultSet(string refno, string shelf)
        {
            // The rows come back in an updatable result set, so inserts and edits made through it
            // go to the local table.
            return _da.ExecuteResultSet(string.Format("select ref_no,shelf,sku, pname,qty from tc_PandDt where ref_no ='{0}' and shelf = '{1}'", SqlText(refno), SqlText(shelf)));
        }
        /// <summary>
        /// 批量保存打包数据
        /// </summary>
        /// <param name="refno"></param>
        /// <param name="shelf"></param>
        /// <param name="delflg"></param>
        public SqlCeResultSet InsertPandByResultSet(string refno, string shelf, bool delflg)
        {
            StringBuilder sb = new StringBuilder();
            SqlCeResultSet rset = null;
            try
            {
                //创建Xml文件
                XmlDocument xmldoc = new XmlDocument();
                Zenbenia.Business.spWebService webser = new spWebService();
                // Data is fetched and parsed before anything is deleted, so a failed call or
                // unreadable XML leaves the local rows as they were.
                sb.Append(webser.GetDataDtByMasterIdBoxId(refno, shelf));
                xmldoc.LoadXml(sb.ToString());
                XmlNodeList xnlt = xmldoc.SelectSingleNode("TBusPandData").ChildNodes;
                // With delflg set, the shelf's master and detail rows are removed locally before
                // the downloaded rows are added.
                if (delflg)
                {
                    string upd10 = string.Format("delete from tc_Pand where ref_no ='{0}' and shelf = '{1}'", SqlText(refno), SqlText(shelf));
                    string upd20 = string.Format("delete from tc_PandDt where ref_no = '{0}' and shelf = '{1}'", SqlText(refno), SqlText(shelf));
                    _da.ExecuteNonQuery(upd10,false);
                    _da.ExecuteNonQuery(upd20,false);
                }
                rset = _da.ExecuteResultSet(string.Format("select ref_no,shelf,sku, pname,qty from tc_PandDt where ref_no ='{0}' and shelf = '{1}'", SqlText(refno), SqlText(shelf)));
                // Each child node becomes one detail row. A missing StyleName is stored as an
                // empty name, while a missing MasterId, BoxNo, Sku or Qty throws and ends in the
                // catch.
                foreach (XmlNode xn in xnlt)
                {
                    SqlCeUpdatableRecord record = rset.CreateRecord();
                    record.SetValue(0, xn.SelectSingleNode("MasterId").InnerText);
                    record.SetValue(1, xn.SelectSingleNode("BoxNo").InnerText);
                    record.SetValue(2, xn.SelectSingleNode("Sku").InnerText);
                    record.SetValue(3, xn.SelectSingleNode("StyleName") == null ? "" : xn.SelectSingleNode("StyleName").InnerText);
                    record.SetValue(4, xn.SelectSingleNode("Qty").InnerText);
                    rset.Insert(record);
                }
                return rset;


            }
            catch (Exception ex)
            {
                // On any failure the partly filled set is closed, the cause is logged and the
                // caller gets an ApplicationException carrying the network message.
                if (rset != null)
                {
                    rset.Close();
                }
                Zenbenia.DAL.LogManage.Instance.WriterLogs(" 用ResultSet 实时保存", ex);
                throw new ApplicationException("无法连接网络，请稍候再重新操作!");
            }

        }
        #endregion

        #region 保存主数据总数量
        private void InsertPand()
        {
            try
            {
                // While _ModifyFig is true, later changes skip the master write.
                if (this._ModifyFig)
                {

                    return;
                }
                PandBLL bll = new PandBLL();
                // A failure is reported, and the flag stays false so the next change tries the
                // write again.
                if (bll.InsertPand(this._pandOrder, txtShelf.Text) > 0)
                {
                    this._ModifyFig = true;
                }
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "保存失败。");
            }
        }
        #endregion
        /// <summary>
        /// Result set bound to the grid; null until a shelf is loaded.
        /// </summary>
        private SqlCeResultSet _reSet;
        /// <summary>
        /// Running total shown in labQuantity.
        /// </summary>
        public int _TotalQty;
        /// <summary>
        /// Set to true once the master write reports at least one row.
        /// </summary>
        public bool _ModifyFig;
        /// <summary>
        /// Holds the total label text captured in HExit; "0" until then.
        /// </summary>
        public string _TempTotalQty = "0";

        /// <summary>
        /// For a new shelf: the shelf box stays editable and focused, and its lost-focus check
        /// compares the typed shelf with shelflst.
        /// </summary>
        public FrmPandOrderDetail(tc_Pand pandOrder, List<tc_Pand> shelflst,string[] styleLst)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            base.POS_ScanPowerOn();
            this._pandOrder = pandOrder;
            lblOrderNO.Text = pandOrder.Refno;
            lblScaner.Text = Login.UserName;
            this._shelflst = shelflst;
            txtShelf.Focus();
            this._model = 0;
            this._styleLst = styleLst;
            this.dataGridEx1.CanDelete = true;
            txtShelf.LostFocus += new EventHandler(txtShelf_LostFocus);
        }

        /// <summary>
        /// For a known shelf: the shelf box is locked and DelayLoad fills the grid as model
        /// directs.
        /// </summary>
        public FrmPandOrderDetail(tc_Pand pandOrder, string shelf,string[] styleLst ,int model)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            base.POS_ScanPowerOn();
            _pandOrder = pandOrder;
            lblOrderNO.Text = pandOrder.Refno;
            lblScaner.Text = Login.UserName;
            txtShelf.Text = shelf;
            txtShelf.ReadOnly = true;
            txtbarcode.Focus();
            this._model = model;
            this.dataGridEx1.CanDelete = true;
            this._styleLst = styleLst;
        }
        /// <summary>
        /// 用于查看已完成数据
        /// </summary>
        /// <param name="pandOrder"></param>
        public FrmPandOrderDetail(tc_Pand pandOrder)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            base.POS_ScanPowerOn();
            _pandOrder = pandOrder;
            lblOrderNO.Text = pandOrder.Refno;
            lblScaner.Text = pandOrder.Biller;
            txtShelf.Text = pandOrder.Shelf;
            // View mode loads the rows at once and locks the grid and both boxes, so scans and
            // edits have no effect; the scanner label shows the order's Biller.
            this._reSet = GetPandByResultSet(pandOrder.Refno, pandOrder.Shelf);
            this.bindingSourceEx1.DataSource = _reSet.ResultSetView;
            this.dataGridEx1.CanDelete = false;
            this.dataGridEx1.Readonly = true;
            this.txtShelf.ReadOnly = true;
            this.txtbarcode.ReadOnly = true;
            ComputeQuantity();

        }

        #region 延迟加载
        protected override void DelayLoad()
        {
            try
            {
                OKText = "";
                string shlef = txtShelf.Text;
                List<tc_PandDt> lst = new List<tc_PandDt>();
                // A positive model loads through AsyncExecute, and the grid is rebound only if a
                // result set came back; model 0 waits for a typed shelf, so only the lost-focus
                // handler is attached.
                if (this._model > 0)
                {
                    AsyncRunHandler ap = delegate(AsyncExecute exe)
                    {
                        // The previous set is closed before the new one replaces it.
                        if (_reSet != null)
                        { _reSet.Close(); }
                        if (this._model == 1)
                        {
                            _reSet = InsertPandByResultSet(this._pandOrder.Refno, shlef, true);
                        }
                        else
                        {
                           _reSet = GetPandByResultSet(this._pandOrder.Refno, shlef);
                        }
                    };
                    AsyncExecute.Show("获取数据", "正在获取数据。。。", ap, null, false, true);
                    if (_reSet != null)
                    {
                        this.bindingSourceEx1.DataSource = _reSet.ResultSetView;
                    }
                }
                else
                    txtShelf.LostFocus += new EventHandler(txtShelf_LostFocus);
                // The Enter handler is attached in every mode and removed in OnClosed.
                this.txtbarcode.KeyDown += new KeyEventHandler(text_keydown);
                ComputeQuantity();
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据取得失败！");
            }
        }
        #endregion

        protected override void Home()
        {
            // -1 means no current row; otherwise the qty column (index 2) of that row opens for
            // editing.
            if (this.dataGridEx1.CurrentRowIndex != -1)
            {
                int rowIndex = this.dataGridEx1.CurrentRowIndex;
                this.dataGridEx1.Focus();
                this.dataGridEx1.EditCell(rowIndex, 2);
            }
        }

        #region Dispose method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; _reSet and the connection are released
            // in OnClosed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Zenbenia.ControlEx.DataGridEx.FieldType fieldType1 = new Zenbenia.ControlEx.DataGridEx.FieldType();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.lblOrderNO = new Zenbenia.ControlEx.LabelEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.labelEx3 = new Zenbenia.ControlEx.LabelEx();
            this.lblScaner = new Zenbenia.ControlEx.LabelEx();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labQuantity = new Zenbenia.ControlEx.LabelEx();
            this.labelEx5 = new Zenbenia.ControlEx.LabelEx();
            this.lblSkuQty = new Zenbenia.ControlEx.LabelEx();
            this.labelEx7 = new Zenbenia.ControlEx.LabelEx();
            this.txtbarcode = new Zenbenia.ControlEx.TextboxEx();
            this.labelEx4 = new Zenbenia.ControlEx.LabelEx();
            this.txtShelf = new Zenbenia.ControlEx.TextboxEx();
            this.btnTest = new Zenbenia.ControlEx.ButtonEx();
            this.txtNum = new Zenbenia.ControlEx.TextboxEx();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.txtNum);
            this.PanConent.Controls.Add(this.btnTest);
            this.PanConent.Controls.Add(this.txtShelf);
            this.PanConent.Controls.Add(this.txtbarcode);
            this.PanConent.Controls.Add(this.labelEx4);
            this.PanConent.Controls.Add(this.lblSkuQty);
            this.PanConent.Controls.Add(this.labelEx7);
            this.PanConent.Controls.Add(this.labQuantity);
            this.PanConent.Controls.Add(this.labelEx5);
            this.PanConent.Controls.Add(this.dataGridEx1);
            this.PanConent.Controls.Add(this.lblScaner);
            this.PanConent.Controls.Add(this.labelEx3);
            this.PanConent.Controls.Add(this.labelEx2);
            this.PanConent.Controls.Add(this.lblOrderNO);
            this.PanConent.Controls.Add(this.labelEx1);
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
            // lblOrderNO
            // 
            this.lblOrderNO.Background = null;
            this.lblOrderNO.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblOrderNO.Location = new System.Drawing.Point(38, 3);
            this.lblOrderNO.Name = "lblOrderNO";
            this.lblOrderNO.Size = new System.Drawing.Size(196, 14);
            this.lblOrderNO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx2.Location = new System.Drawing.Point(3, 23);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(75, 14);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "货架:  ";
            // 
            // labelEx3
            // 
            this.labelEx3.Background = null;
            this.labelEx3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx3.Location = new System.Drawing.Point(120, 23);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(59, 14);
            this.labelEx3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx3.Text = "扫描人:";
            // 
            // lblScaner
            // 
            this.lblScaner.Background = null;
            this.lblScaner.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblScaner.Location = new System.Drawing.Point(170, 23);
            this.lblScaner.Name = "lblScaner";
            this.lblScaner.Size = new System.Drawing.Size(64, 14);
            this.lblScaner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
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
            this.dataGridEx1.CanDelete = false;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "qty";
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.Number;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] {fieldType1};
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(2, 67);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(234, 157);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.dataGridEx1.EditedCell += new Zenbenia.ControlEx.EditedCellEventHandler(this.dataGridEx1_EditedCell);
            this.dataGridEx1.DeletedRow += new Zenbenia.ControlEx.DeleteRowEventHandler(this.dataGridEx1_DeletedRow);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3});
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "条码";
            this.dataGridTextBoxColumn1.MappingName = "sku";
            this.dataGridTextBoxColumn1.Width = 110;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "名称";
            this.dataGridTextBoxColumn2.MappingName = "pname";
            this.dataGridTextBoxColumn2.Width = 65;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "数量";
            this.dataGridTextBoxColumn3.MappingName = "qty";
            this.dataGridTextBoxColumn3.Width = 38;
            // 
            // labQuantity
            // 
            this.labQuantity.Background = null;
            this.labQuantity.Location = new System.Drawing.Point(163, 227);
            this.labQuantity.Name = "labQuantity";
            this.labQuantity.Size = new System.Drawing.Size(74, 17);
            this.labQuantity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labQuantity.Text = "0";
            // 
            // labelEx5
            // 
            this.labelEx5.Background = null;
            this.labelEx5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx5.Location = new System.Drawing.Point(112, 227);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(54, 17);
            this.labelEx5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx5.Text = "总数量:";
            // 
            // lblSkuQty
            // 
            this.lblSkuQty.Background = null;
            this.lblSkuQty.Location = new System.Drawing.Point(55, 227);
            this.lblSkuQty.Name = "lblSkuQty";
            this.lblSkuQty.Size = new System.Drawing.Size(59, 17);
            this.lblSkuQty.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblSkuQty.Text = "0";
            // 
            // labelEx7
            // 
            this.labelEx7.Background = null;
            this.labelEx7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx7.Location = new System.Drawing.Point(3, 227);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(54, 17);
            this.labelEx7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx7.Text = "款统计:";
            // 
            // txtbarcode
            // 
            this.txtbarcode.CanSelectedAll = true;
            this.txtbarcode.F2NotTab = false;
            this.txtbarcode.InputType = Zenbenia.ControlEx.InputType.Text;
            this.txtbarcode.Location = new System.Drawing.Point(38, 42);
            this.txtbarcode.Name = "txtbarcode";
            this.txtbarcode.Size = new System.Drawing.Size(196, 23);
            this.txtbarcode.TabIndex = 1;
            // 
            // labelEx4
            // 
            this.labelEx4.Background = null;
            this.labelEx4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx4.Location = new System.Drawing.Point(2, 47);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(74, 17);
            this.labelEx4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx4.Text = "条码:";
            // 
            // txtShelf
            // 
            this.txtShelf.CanSelectedAll = true;
            this.txtShelf.F2NotTab = false;
            this.txtShelf.InputType = Zenbenia.ControlEx.InputType.Text;
            this.txtShelf.Location = new System.Drawing.Point(38, 18);
            this.txtShelf.Name = "txtShelf";
            this.txtShelf.Size = new System.Drawing.Size(76, 23);
            this.txtShelf.TabIndex = 0;
            this.txtShelf.LostFocus += new System.EventHandler(this.txtShelf_LostFocus);
            // 
            // btnTest
            // 
            this.btnTest.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnTest.Location = new System.Drawing.Point(170, 2);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(43, 15);
            this.btnTest.TabIndex = 12;
            this.btnTest.Text = "测试";
            this.btnTest.Visible = false;
            // 
            // txtNum
            // 
            this.txtNum.CanSelectedAll = true;
            this.txtNum.F2NotTab = false;
            this.txtNum.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.txtNum.InputType = Zenbenia.ControlEx.InputType.Text;
            this.txtNum.Location = new System.Drawing.Point(136, 1);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(30, 18);
            this.txtNum.TabIndex = 13;
            this.txtNum.Text = "10";
            this.txtNum.Visible = false;
            // 
            // FrmPandOrderDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmPandOrderDetail";
            this.OKVisible = true;
            this.Text = "frmPandOrderDetail";
            this.Title = "盘点明细";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
