/*
 * Lists sales return bills fetched from a server and opens the detail of the selected bill. The
 * load path and the search key both open FrmSaleSearchCon. On OK, its SheetState sets the bill
 * state, table and charged flag. The bills are then downloaded inside AsyncExecute, sorted and
 * bound to the grid. Enter or the OK link passes the current row, plus the state and table from
 * the last query, to FrmSaleReturnDt. When that form reports _flag, the row is removed from the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Business;
using Zenbenia.Entity;
using Zenbenia.Config;

namespace Zenbenia.POS.Stock.SalesReturn
{
    /// <summary>
    /// 销售退货单
    /// </summary>
    public partial class FrmSaleReturn : BaseForm
    {
        /// <summary>
        /// Holds the bound bills. The download replaces it with a new list, and OnClosed clears it
        /// and drops the reference.
        /// </summary>
        List<tc_transfer> _listBind = new List<tc_transfer>();
        /// <summary>
        /// Table name passed to the detail form; ShowQueryForm sets it for both sheet states.
        /// </summary>
        string billTable = string.Empty;
        string _Dest = string.Empty;
        string _BillType = string.Empty;
        //单据状态
        tc_transfer.BillState _BillState;
        /// <summary>
        /// Decides in HAccept whether a bill is removed from the list after its detail form reports
        /// _flag.
        /// </summary>
        bool _isFinished;
        #region 构造函数
        public FrmSaleReturn()
        {
            InitializeComponent();
        }
        #endregion

        protected override void OnClosed(EventArgs e)
        {
            if (_listBind.Count > 0)
                _listBind.Clear();
            _listBind = null;
            base.OnClosed(e);
        }

        private void FrmSaleReturn_Load(object sender, EventArgs e)
        {
            this.dgOut.CanDelete = false;
            // Binds the empty list first, so the grid has a source before any query runs.
            this.bindingSourceEx.DataSource = _listBind;
            this.bindingSourceEx.ResetBindings(true);
        }
        /// <summary>
        /// 帮助
        /// </summary>
        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("F3:查询销售退货单\n\n");
            sb.Append("OK:查看销售退货单明细\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = sb.ToString();
            base.Help();
        }
        /// <summary>
        /// 回车事件
        /// </summary>
        protected override void HAccept()
        {
            // Only acts while the grid has focus, so Enter elsewhere opens nothing.
            if (this.dgOut.Focused)
            {
                //暂存单据明细信息
                if (!_isFinished)
                {
                    // Reads the list back from the binding source; the cast expects the source to
                    // be a List<tc_transfer>.
                    List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                    if (list.Count > 0)
                    {
                        FrmSaleReturnDt frmTCTransferDt = new FrmSaleReturnDt(list[dgOut.CurrentRowIndex], _BillState,billTable);
                        frmTCTransferDt.ShowDialog();
                        // When the detail form sets _flag, the bill leaves the list and the grid
                        // and count refresh. For example, 5 bills with one handled leave 4, and
                        // the label reads 共4个销售退货单.
                        if (frmTCTransferDt._flag)
                        {
                            list.Remove(list[dgOut.CurrentRowIndex]);
                            bindingSourceEx.DataSource = list;
                            bindingSourceEx.ResetBindings(true);
                            //统计信息
                            CountQuantity();
                        }
                        // ShowDialog does not dispose the form on close, so it is disposed here.
                        frmTCTransferDt.Dispose();
                    }
                }
                else if (_isFinished)
                {
                    // In this branch the detail is only viewed; the list stays unchanged.
                    List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                    if (list.Count > 0)
                    {
                        FrmSaleReturnDt frmTCTransferDt = new FrmSaleReturnDt(list[dgOut.CurrentRowIndex],
                            _BillState,billTable);
                        frmTCTransferDt.ShowDialog();
                        frmTCTransferDt.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// 定时加载
        /// </summary>
        protected override void DelayLoad()
        {
            // DelayLoad and HSearch share the same query path.
            ShowQueryForm();
        }
        /// <summary>
        /// 查询
        /// </summary>
        protected override void HSearch()
        {
            ShowQueryForm();
        }

        protected override void link_OK_Click(object sender, EventArgs e)
        {
            // The OK link behaves like Enter.
            HAccept();
        }
        /// <summary>
        /// 统计信息
        /// </summary>
        private void CountQuantity()
        {
            // Counts whatever list is bound; a null source leaves the label unchanged.
            List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
            if (list != null)
                labInfo.Text = string.Format("共{0}个销售退货单", list.Count);
        }

        /// <summary>
        /// 弹出查询坐标窗体
        /// </summary>
        private void ShowQueryForm()
        {
            using (FrmSaleSearchCon f = new FrmSaleSearchCon("1"))
            {   
                // A cancelled dialog leaves the current list and query state untouched.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _Dest = string.Empty;
                    _BillType = string.Empty;
                    string _ischarged = "false";
                    // "0" selects uncharged returns and "1" charged ones, both from TBusSalRet.
                    // Any other value keeps the previous state and table, with _ischarged at
                    // "false".
                    switch (f.SheetState)
                    {
                        case "0":
                            labelEx2.Text = "销售退货单（待记账）：";
                            _BillState = tc_transfer.BillState.Return;
                            billTable = "TBusSalRet";
                            _isFinished = false;
                            _ischarged = "false";
                            break;
                        case "1":
                            labelEx2.Text = "销售退货单（已记账）：";
                            _BillState = tc_transfer.BillState.Returned;
                            billTable = "TBusSalRet";
                            _isFinished = false;                            
                            _ischarged = "true";
                            break;
                    }
                    try
                    {
                        // Only the date parts are sent, so times in the dialog are dropped. The
                        // values are copied into locals, which the download delegate captures.
                        DateTime dt1 = f.BeginTime.Date;
                        DateTime dt2 = f.EndTime.Date;
                        string sendStore = f.SendStore;
                        string reciveStore = f.ReciveStore;
                        string provide = f.Provide;
                        OnlineQuery sa = new OnlineQuery();
                        // The first delegate downloads and replaces _listBind; the second sorts
                        // and rebinds the result.
                        AsyncExecute.Show("下载数据", "正在下载。。。",
                            exe =>
                            {
                                exe.SetMessage("正在下载销售退货单...");
                                _listBind = sa.DownLoadSalesReturn(dt1, dt2, sendStore, reciveStore, provide, _isFinished, false, Login.UserID, _ischarged);
                            },
                            () =>
                            {
                                //排序
                                _listBind.Sort(delegate(tc_transfer v1, tc_transfer v2)
                                {
                                    // Orders by BillType, then BillDate, then Dest, then Ref_no.
                                    // Each key is compared only when all earlier keys are equal.
                                    if (v1.BillType.CompareTo(v2.BillType) == 0)
                                    {
                                        if (v1.BillDate.CompareTo(v2.BillDate) == 0)
                                        {
                                            if (v1.Dest.CompareTo(v2.Dest) == 0)
                                                return v1.Ref_no.CompareTo(v2.Ref_no);
                                            return v1.Dest.CompareTo(v2.Dest);
                                        }
                                        return v1.BillDate.CompareTo(v2.BillDate);
                                    }
                                    return v1.BillType.CompareTo(v2.BillType);
                                });
                                //datagridview绑定
                                bindingSourceEx.DataSource = _listBind;
                                this.bindingSourceEx.ResetBindings(true); 
                            }, false, true); 
                        //统计信息
                        CountQuantity();
                    }
                    catch (Exception)
                    {
                        // Any exception caught here is reported as a failure to reach the server.
                        AsyncExecute.ShowDialog("信息提示", "下载失败，无法连接服务器！", AlarmIcon.Exclam);
                    }
                }
            }
        }
    }
}
