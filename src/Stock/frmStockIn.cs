/*
 * Lists transfer bills waiting for (or already through) stock-in acceptance and opens a detail
 * form for the selected bill. DelayLoad runs the search once the form has loaded. ShowQueryForm
 * takes conditions from a search dialog, downloads the bills, sorts them and rebinds the grid, and
 * CountNum refreshes the total label. When SysParm.IsMerge is set, clicking the first column ticks
 * or unticks rows; _Oing and _BillType hold the sender and bill type every ticked row must share,
 * and _renolist holds their bill numbers. HAccept and a double-click both open FrmStockInDtl and
 * drop the row when it returns flag set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Business;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock
{
    public partial class FrmStockIn : BaseForm
    {
        List<Zenbenia.Entity.tc_transferDt> lst = new List<Zenbenia.Entity.tc_transferDt>();
        /// <summary>
        /// The grid's data source; ShowQueryForm replaces this instance with the downloaded list,
        /// so bindSource.DataSource is assigned again after each download.
        /// </summary>
        List<Zenbenia.Entity.tc_transfer> listBind = new List<Zenbenia.Entity.tc_transfer>();
        Zenbenia.Entity.tc_transfer transfer = new Zenbenia.Entity.tc_transfer();
        Zenbenia.Business.OnlineQuery online = new Zenbenia.Business.OnlineQuery();
        /// <summary>
        /// Ref_no of each ticked row, in the order ticked; once it is empty, the sender and type
        /// locks are cleared.
        /// </summary>
        private List<string> _renolist = new List<string>();
        /// <summary>
        /// Orig shared by the ticked rows; an empty string means no row is ticked and any sender is
        /// accepted.
        /// </summary>
        private string _Oing=string.Empty;
        private string _BillType = string.Empty;
        /// <summary>
        /// Set only after the first search returns, whether or not the user confirmed it; HExit
        /// does nothing until then.
        /// </summary>
        private bool loadingok = false;//是否加载已完成
        /// <summary>
        /// Taken from the search dialog's SheetState ("0" gives false, any other value true);
        /// passed to the detail form and used to choose the label text.
        /// </summary>
        private bool isFinished = false;//是否已验货
        public FrmStockIn()
        {
            InitializeComponent();
            // Without merging, the OK text is blanked and the Merge column is shrunk to zero width
            // so it does not show.
            if (!SysParm.IsMerge)
            {
                this.OKText = ""; dataGridTextBoxColumn10.Width = 0;
            }
            // Binding the empty list first lets CountNum show a total of 0 before any search.
            this.bindSource.DataSource = this.listBind;
            this.bindSource.ResetBindings(true);
            dgvOrder.CanDelete = false;

            CountNum();
        }
        #region 释放资源
        /// <summary> 
        /// 清理所有正在使用的资源。 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override void OnClosed(EventArgs e)
        {
            lst = null;
            listBind = null;
            transfer = null;
            base.OnClosed(e);
        }
        #endregion
        //主程序执行完后，执行该监听
        protected override void DelayLoad()
        {
            // The search dialog opens as soon as loading finishes; loadingok is set even if the
            // user cancels it.
            HSearch();
            loadingok = true;
        }
        #region 重载方法
        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("F3:查询入库单\n\n");
            if (Zenbenia.Entity.SysParm.IsMerge)
            {
                sb.Append("F4:合并出库单\n\n");
            }
            sb.Append("OK:查看入库验收明细\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            base.HelpMessage = sb.ToString();
            base.Help();
        }
        protected override void HExit()
        {
            // Exit is ignored while the first search is still open.
            if (this.loadingok)//入库验收
            {
                base.HExit();
            }
        }
        protected override void HAccept()
        {
            // Needs a non-empty list and a current row, otherwise nothing opens.
            if (listBind.Count > 0 && this.dgvOrder.CurrentRowIndex >= 0)
            {
                FrmStockInDtl frmStockInDtl = new FrmStockInDtl(this.listBind[this.dgvOrder.CurrentRowIndex], this.isFinished);
                frmStockInDtl.ShowDialog();
                if (frmStockInDtl.flag)
                {
                    // The row is looked up again by CurrentRowIndex after the dialog closes, so it
                    // is removed only when the detail form sets flag.
                    this.listBind.Remove(this.listBind[this.dgvOrder.CurrentRowIndex]);
                    this.bindSource.ResetBindings(true);
                    CountNum();
                }


                frmStockInDtl.Dispose();
                frmStockInDtl = null;
            }
        }
        protected override void HSearch()
        {
            this.ShowQueryForm();
        }
        #endregion
        #region 热键按下
        private void frmWarehousValidate_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                case (int)Keys.Escape:
                    break;
                case (int)Keys.Up:
                case (int)Keys.Right:
                case (int)Keys.Down:
                case (int)Keys.F1:         //F1-------帮助
                case (int)Keys.F2:
                case (int)Keys.F3:
                case (int)Keys.F4:
                case (int)Keys.F20:
                    break;
            }
        }
        #endregion
        #region datagrid行样式更新
        private void dgvOrder_Click(object sender, System.EventArgs e)
        {
            // Only a click in column 0, the Merge column, changes a row's tick.
            if (this.dgvOrder.CurrentCell.ColumnNumber == 0)//点击第一列后（合并）
            {
                if (!Zenbenia.Entity.SysParm.IsMerge) return;
                int rowindex = this.dgvOrder.CurrentRowIndex;
                if (rowindex < 0 || rowindex >= this.listBind.Count) return;
                // A non-empty Merge value means the row is ticked, so this branch unticks it and
                // drops its Ref_no.
                if (this.listBind[rowindex].Merge != "")//未选中
                {
                    
                    
                    this.listBind[rowindex].Merge = "";
                    int nIndex = 0;
                    // If the Ref_no is not found in the list, the locks stay unchanged.
                    nIndex = _renolist.FindIndex(value => value == this.listBind[rowindex].Ref_no);
                    if (nIndex >= 0)
                    {
                        _renolist.RemoveAt(nIndex);

                        // Once the last ticked row is removed, the sender and bill type locks are
                        // released and a row from any sender and of any type may be ticked next.
                        if (_renolist.Count == 0)//可以选店仓。
                        {
                            _Oing = string.Empty;
                            _BillType = string.Empty;
                        }
                    }
                }
                else//选中
                {
                    // With a sender already locked, a different Orig is refused. Example: ticking
                    // a row from A sets _Oing to A; ticking a row from B then shows the message
                    // and leaves that row unticked.
                    if (_Oing != this.listBind[rowindex].Orig && _Oing != string.Empty)
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "发货店仓不一致，不能合并入库。");
                        return;
                    }

                    if (_BillType != this.listBind[rowindex].BillType && _BillType != string.Empty)
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "单据类型不一致，不能合并出库。");
                        return;
                    }

                    // The type and sender are recorded only after both checks pass.
                    _BillType = this.listBind[rowindex].BillType;//记录单据类型
                    this.listBind[rowindex].Merge = "√";
                    _Oing = this.listBind[rowindex].Orig;
                    _renolist.Add(this.listBind[rowindex].Ref_no);
                }

                // Refreshes only the current row so the new tick shows.
                this.bindSource.ResetCurrentItem();
            }

        }        
        #endregion
        #region 统计数量
        private void CountNum()
        {
            string strText = "合计：{0}个待验收单";

            if (isFinished)
            {
                strText = "合计：{0}个已验收单";
            }

            this.labTotal.Text = string.Format(strText, this.listBind.Count);
        }
        #endregion
        #region 下载单据
        /// <summary>
        /// 下载单据
        /// </summary>
        private void ShowQueryForm()
        {
            FrmSearchCondition frm = new FrmSearchCondition("1");//入库查询
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // "0" asks for bills still waiting; any other state asks for accepted bills.
                isFinished = frm.SheetState.Equals("0") ? false : true;
                // Only the date part is kept, so the time chosen in the dialog is ignored.
                DateTime dt1 = frm.BeginTime.Date;
                DateTime dt2 = frm.EndTime.Date;
                string sendStore = frm.SendStore;
                string reciveStore = frm.ReciveStore;
                string provide = frm.Provide;
                // The ticked bills, their sender and bill type are reset for each new query.
                _BillType = string.Empty;
                _Oing = string.Empty;
                _renolist.Clear();
                try
                {
                    AsyncExecute.Show(
                    "获取数据",
                    "正在获取。。。",
                    delegate(AsyncExecute exe)
                    {
                        // Runs under AsyncExecute's progress display; the downloaded list replaces
                        // listBind, and the second delegate then sorts and binds it.
                        listBind.Clear();
                        listBind = online.DownLoadSheet(dt1, dt2, sendStore, reciveStore, provide, isFinished,false, Login.UserID);
                    },
                    delegate
                    {
                        // Sorts by BillType, then Orig, then Ref_no, so rows that may be merged
                        // sit together. Example: (B,X,2),(A,Y,1),(A,X,3) becomes
                        // (A,X,3),(A,Y,1),(B,X,2).
                        listBind.Sort((v1, v2) => { return v1.BillType.CompareTo(v2.BillType) == 0 ? v1.Orig.CompareTo(v2.Orig) == 0 ? v1.Ref_no.CompareTo(v2.Ref_no) : v1.Orig.CompareTo(v2.Orig) : v1.BillType.CompareTo(v2.BillType); });

                        this.bindSource.DataSource = this.listBind;
                        this.bindSource.ResetBindings(true);
                        CountNum();
                    },
                    false,
                    true);
                }
                catch (Exception ex)
                {
                    // An exception thrown out of AsyncExecute.Show is logged, and the user sees
                    // only a generic failure message.
                    LogManage.Instance.WriterLogs("frmStockIn.ShowQueryForm", ex);
                    MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据取得失败!");
                }
            }

            // The dialog is disposed whether it was confirmed or cancelled.
            frm.Dispose();
            frm = null;
        }
        #endregion
        /// <summary>
        /// Does the same as HAccept, but any exception is logged and its message is shown to the
        /// user.
        /// </summary>
        private void dgvOrder_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (listBind.Count > 0 && this.dgvOrder.CurrentRowIndex >= 0)
                {
                    FrmStockInDtl frmStockInDtl = new FrmStockInDtl(this.listBind[this.dgvOrder.CurrentRowIndex], this.isFinished);
                    frmStockInDtl.ShowDialog();

                    if (frmStockInDtl.flag)
                    {
                        this.listBind.Remove(this.listBind[this.dgvOrder.CurrentRowIndex]);
                        this.bindSource.ResetBindings(true);
                        CountNum();
                    }

                    frmStockInDtl.Dispose();
                    frmStockInDtl = null;
                }
            }
            catch (Exception ex)
            {
                LogManage.Instance.WriterLogs("frmStockIn.dgvOrder_DoubleClick", ex);
                MessageDialog.Instance.ShowErrorsDialog("系统提示", ex.Message);
            }
        }
    }
}
