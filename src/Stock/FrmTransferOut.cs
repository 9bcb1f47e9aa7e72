/*
 * Lists transfer-out bills downloaded from the server for a chosen date range and set of stores.
 * The user can open one bill's details or, when merging is enabled, mark several bills and pass
 * them together to the detail form. The query dialog sets the bill state and whether bills are
 * posted, the download fills _listBind, and the grid shows that list through bindingSourceEx after
 * a sort. Clicks on the merge column add bills to _listMerge, and _Dest and _BillType require
 * every marked bill to share one destination and one bill type. A new query clears the marks, and
 * both the F4 action and the OK link send _listMerge to FrmTransferOutDt2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.DAL;
using Zenbenia.Entity;
using System.Text;

namespace Zenbenia.POS.Stock
{
    public class FrmTransferOut : BaseForm
    {

        #region "设计器生成的变量"
        private PanelEx panelEx1;
        private DataGridEx dgOut;
        private PanelEx panelEx2;
        private BindingSourceEx bindingSourceEx;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private LabelEx labInfo;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private LabelEx labelEx2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
        private DataGridTextBoxColumn dataGridTextBoxColumn7;
        private DataGridTextBoxColumn dataGridTextBoxColumn8;
        private DataGridTextBoxColumn dataGridTextBoxColumn9;
        private DataGridTextBoxColumn dataGridTextBoxColumn10;
        private DataGridTextBoxColumn dataGridTextBoxColumn11;
        private DataGridTextBoxColumn dataGridTextBoxColumn12;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Set from the query dialog's SheetState and passed to every detail form opened for a
        /// single bill.
        /// </summary>
        private Zenbenia.Entity.tc_transfer.BillState _BillState; // 出库的单据状态(已审或已记账)
        /// <summary>
        /// True after a query for posted bills ("1"); detail forms are then opened view-only and
        /// never remove a row.
        /// </summary>
        private bool _isFinished; // 是否单据机算完成
        /// <summary>
        /// Grid data source; a query replaces this list with the downloaded one rather than filling
        /// it, and row removals act on it through bindingSourceEx.
        /// </summary>
        private List<tc_transfer> _listBind = new List<tc_transfer>();
        /// <summary>
        /// Bills marked for merging, in click order; shared by the click handler, MergeBill and
        /// link_OK_Click, and emptied by each new query.
        /// </summary>
        private List<tc_transfer> _listMerge = new List<tc_transfer>();
        /// <summary>
        /// Destination and bill type of the marked bills, or empty while none are marked; a bill
        /// can join only when both match.
        /// </summary>
        private string _Dest = string.Empty;
        private string _BillType = string.Empty;
        /// <summary>
        /// Send and receive store ids of the last query, as picked in the search dialog.
        /// </summary>
        private string _origId = string.Empty;
        private string _destId = string.Empty;

        public FrmTransferOut()
        {
            // Must run first: it creates dataGridTextBoxColumn10, which the merge check below
            // resizes.
            InitializeComponent();
            // With merging turned off, the F4 caption is cleared and the merge column is narrowed to
            // zero width, so only the click handler's IsMerge check stops selection.
            if (!SysParm.IsMerge)
            {
                OKText = "";
                dataGridTextBoxColumn10.Width = 0;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (_listBind.Count > 0)
            {
                _listBind.Clear();
            }
            _listBind = null;
            base.OnClosed(e);
        }

        private void frmTransferOut_Load(object sender, EventArgs e)
        {
            // Binds the still-empty list, so the grid starts with no rows until a query downloads
            // bills.
            bindingSourceEx.DataSource = _listBind;
            bindingSourceEx.ResetBindings(true);
        }

        protected override void Help()
        {
            // Builds the key help for the base form; the F4 merge line appears only when merging
            // is enabled, matching the F4 caption the constructor clears.
            StringBuilder sb = new StringBuilder();
            sb.Append("F3:查询出库单\n\n");
            if (SysParm.IsMerge)
            {
                sb.Append("F4:合并出库单\n\n");
            }
            sb.Append("OK:查看出库明细\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            HelpMessage = sb.ToString();
            base.Help();
        }

        /// <summary>
        /// 显示出库详细信息
        /// </summary>
        protected override void HAccept()
        {
            // For unposted bills the detail form may report through _flag that the bill was
            // handled, and the row is then removed and the count refreshed; posted bills are only
            // viewed. Example: with 5 bills and the third current, a true _flag leaves 4 rows and
            // the label reads 共4个出库单.
            if (!_isFinished)
            {
                List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                if (list.Count > 0)
                {
                    // The grid's current row index is used as the list index, which holds because
                    // the grid shows this same list in the same order.
                    FrmTransferOutDt2 frm = new FrmTransferOutDt2(list[dgOut.CurrentRowIndex], _BillState);
                    frm.ShowDialog();
                    if (frm._flag == true)
                    {
                        list.Remove(list[dgOut.CurrentRowIndex]);
                        bindingSourceEx.DataSource = list;
                        bindingSourceEx.ResetBindings(true);
                        CountQuantity();
                    }
                    frm.Dispose();
                }
            }
            else if (_isFinished)
            {
                List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                if (list.Count > 0)
                {
                    // The using block disposes the view-only dialog once it closes.
                    using (FrmTransferOutDt2 frm = new FrmTransferOutDt2(list[dgOut.CurrentRowIndex], _BillState))
                    {
                        frm.ShowDialog();
                    }
                }
            }
        }


        /// <summary>
        /// 查询出库单
        /// </summary>
        protected override void DelayLoad()
        {
            // This and HSearch open the same query dialog.
            ShowQueryForm();
        }

        /// <summary>
        /// 查询出库单
        /// </summary>
        protected override void HSearch()
        {
            ShowQueryForm();
        }

        /// <summary>
        /// 合并出库
        /// </summary>
        protected override void HOK()
        {
            MergeBill();
        }

        /// <summary>
        /// 选择出库单合并
        /// </summary>
        private void dgOut_Click(object sender, EventArgs e)
        {
            // Only clicks on column 0, the merge column, of a current row toggle selection; clicks
            // on other columns or on an empty list do nothing here.
            if (dgOut.CurrentCell.ColumnNumber == 0 && dgOut.CurrentRowIndex > -1 && dgOut.CurrentRowIndex < _listBind.Count)
            {
                if (!SysParm.IsMerge) return;
                int index = dgOut.CurrentRowIndex;
                // An empty Merge value means unmarked and "√" means marked; the Merge column shows
                // this value.
                if (_listBind[index].Merge != "")
                {
                    _listBind[index].Merge = "";
                    int n = 0;
                    // Bills are matched by Ref_no, not by reference.
                    n = _listMerge.FindIndex(delegate(tc_transfer value) { return value.Ref_no == _listBind[index].Ref_no; });
                    if (n >= 0)
                    {
                        _listMerge.RemoveAt(n);
                        // Removing the last marked bill releases the destination and type locks,
                        // so any bill can be picked next.
                        if (_listMerge.Count == 0) { _Dest = string.Empty; _BillType = string.Empty; }
                    }
                }
                else
                {
                    // Example: after a bill with Dest "A" is marked, a bill with Dest "B" is
                    // refused here and stays unmarked, while another bill for "A" of the same type
                    // is accepted.
                    if (_Dest != _listBind[index].Dest && _Dest != string.Empty)
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "收货店仓不一致，不能合并出库。");
                        return;
                    }
                    if (_BillType != _listBind[index].BillType && _BillType != string.Empty)
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "单据类型不一致，不能合并出库。");
                        return;
                    }
                    _listBind[index].Merge = "√";
                    _Dest = _listBind[index].Dest;
                    _BillType = _listBind[index].BillType;
                    _listMerge.Add(_listBind[index]);
                }
                // Redraws only the current row so the changed Merge mark shows.
                bindingSourceEx.ResetCurrentItem();
            }
        }

        /// <summary>
        /// 查看合并出库单
        /// </summary>
        protected override void link_OK_Click(object sender, EventArgs e)
        {
            // 显示合并信息
            if (_listBind.Count > 0)
            {
                // Nothing opens unless the list has rows and at least one bill is marked; the
                // detail form gets the whole marked list.
                if (_listMerge.Count > 0)
                {
                    FrmTransferOutDt2 frm = new FrmTransferOutDt2(_listMerge);
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
        }

        #region "显示结果"

        /// <summary>
        /// 统计出库单数量
        /// </summary>
        private void CountQuantity()
        {
            // Counts whatever list the grid is bound to; the label is left unchanged if that is
            // not a tc_transfer list.
            List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
            if (list != null)
            {
                labInfo.Text = string.Format("共{0}个出库单", list.Count);
            }
        }
        #endregion

        #region "调用子窗口"
        private void ShowCreateForm()
        {
        }

        /// <summary>
        /// 显示查询窗口
        /// </summary>
        private void ShowQueryForm()
        {
            FrmSearchCondition frm = new FrmSearchCondition("2");
            // 显示详细
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Clears the merge locks and the bills picked for merging: the new list starts with
                // none marked.
                _Dest = string.Empty;
                _BillType = string.Empty;
                _listMerge.Clear();
                // 记账状态
                switch (frm.SheetState)
                {
                    case "0":
                        labelEx2.Text = "出库单（已审核）：";
                        _BillState = Zenbenia.Entity.tc_transfer.BillState.已审状态;
                        _isFinished = false;
                        break;
                    case "1":
                        labelEx2.Text = "出库单（已记账）：";
                        _BillState = Zenbenia.Entity.tc_transfer.BillState.已记账;
                        _isFinished = true;
                        break;
                }
                try
                {
                    // Only the date part of both bounds is sent, so any time of day from the
                    // dialog is dropped.
                    DateTime dt1 = frm.BeginTime.Date;
                    DateTime dt2 = frm.EndTime.Date;
                    string sendStore = frm.SendStore;
                    string reciveStore = frm.ReciveStore;
                    string provide = frm.Provide;
                    _origId = sendStore;
                    _destId = reciveStore;

                    OnlineQuery online = new OnlineQuery();
                    // The first delegate downloads the bills and replaces _listBind. The second
                    // sorts the new list and rebinds the grid, which otherwise would still point
                    // at the old list object.
                    AsyncExecute.Show("下载数据", "正在下载。。。", delegate(AsyncExecute exe)
                    {
                        exe.SetMessage("正在下载出库单...");
                        _listBind = online.DownLoadSheet(dt1, dt2, sendStore, reciveStore, provide, _isFinished, true, Login.UserID);
                    }, delegate()
                        {
                            // Sorted by BillType, then BillTypeNew, then Dest, then Ref_no.
                            _listBind.Sort(delegate(tc_transfer v1, tc_transfer v2) { return v1.BillType.CompareTo(v2.BillType) == 0 ? (v1.BillTypeNew.CompareTo(v2.BillTypeNew) == 0 ? (v1.Dest.CompareTo(v2.Dest) == 0 ? (v1.Ref_no.CompareTo(v2.Ref_no)) : v1.Dest.CompareTo(v2.Dest)) : v1.BillTypeNew.CompareTo(v2.BillTypeNew)) : v1.BillType.CompareTo(v2.BillType); });
                            bindingSourceEx.DataSource = _listBind;
                            bindingSourceEx.ResetBindings(true);
                        }, false, true, 1f);
                    CountQuantity();
                }
                catch (Exception)
                {
                    // Any exception caught here is reported as a failure to reach the server.
                    AsyncExecute.ShowDialog("信息提示", "下载失败，无法连接服务器！", AlarmIcon.Error);
                }
            }
            // The search dialog is disposed whether or not it returned OK.
            frm.Dispose();
        }

        /// <summary>
        /// 合并出库
        /// </summary>
        private void MergeBill()
        {
            // 合并出库单
            if (_listBind.Count > 0)
            {
                // Runs the same steps as link_OK_Click, for the F4 key through HOK.
                if (_listMerge.Count > 0)
                {
                    Zenbenia.POS.Stock.FrmTransferOutDt2 frm = new Zenbenia.POS.Stock.FrmTransferOutDt2(_listMerge);
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
        }
        #endregion

        private void dgOut_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a row does the same as HAccept: unposted bills are opened for
            // handling and removed when the detail form sets _flag, and posted bills are only
            // viewed.
            if (dgOut.CurrentRowIndex > -1)
            {
                if (!_isFinished)
                {
                    List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                    if (list.Count > 0)
                    {
                        FrmTransferOutDt2 frm = new FrmTransferOutDt2(list[dgOut.CurrentRowIndex], _BillState);
                        frm.ShowDialog();
                        if (frm._flag == true)
                        {
                            list.Remove(list[dgOut.CurrentRowIndex]);
                            bindingSourceEx.DataSource = list;
                            bindingSourceEx.ResetBindings(true);
                            CountQuantity();
                        }
                        frm.Dispose();
                    }
                }
                else if (_isFinished)
                {
                    List<tc_transfer> list = bindingSourceEx.DataSource as List<tc_transfer>;
                    if (list.Count > 0)
                    {
                        using (FrmTransferOutDt2 frm = new FrmTransferOutDt2(list[dgOut.CurrentRowIndex], _BillState))
                        {
                            frm.ShowDialog();
                        }
                    }
                }
            }
        }

        #region 设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

      

      
        /// <summary>
        /// The merge column (dataGridTextBoxColumn10) is added first to the table style, which
        /// makes it column 0, the column dgOut_Click checks; reordering the column styles would
        /// break merge selection. The table style's MappingName matches the tc_transfer element
        /// type of the bound list.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx2 = new Zenbenia.ControlEx.PanelEx();
            this.labInfo = new Zenbenia.ControlEx.LabelEx();
            this.panelEx1 = new Zenbenia.ControlEx.PanelEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.bindingSourceEx = new Zenbenia.ControlEx.BindingSourceEx();
            this.dgOut = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn12 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PanConent.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.dgOut);
            this.PanConent.Location = new System.Drawing.Point(0, 69);
            this.PanConent.Size = new System.Drawing.Size(240, 197);
            // 
            // panelEx2
            // 
            this.panelEx2.BackColor = System.Drawing.Color.LightGray;
            this.panelEx2.Background = null;
            this.panelEx2.Controls.Add(this.labInfo);
            this.panelEx2.Location = new System.Drawing.Point(0, 267);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(240, 25);
            this.panelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labInfo
            // 
            this.labInfo.Background = null;
            this.labInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInfo.ForeColor = System.Drawing.Color.Maroon;
            this.labInfo.Location = new System.Drawing.Point(3, 4);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(234, 17);
            this.labInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labInfo.Text = "共{0}个出库单";
            // 
            // panelEx1
            // 
            this.panelEx1.BackColor = System.Drawing.Color.LightGray;
            this.panelEx1.Background = null;
            this.panelEx1.Controls.Add(this.labelEx2);
            this.panelEx1.Location = new System.Drawing.Point(0, 45);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(240, 25);
            this.panelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEx2.Location = new System.Drawing.Point(1, 4);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(236, 17);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelEx2.Text = "待出库单：　";
            // 
            // bindingSourceEx
            // 
            this.bindingSourceEx.AmountField = "";
            this.bindingSourceEx.AmountFormat = "f2";
            this.bindingSourceEx.QuantityField = "";
            // 
            // dgOut
            // 
            this.dgOut.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgOut.CanDelete = false;
            this.dgOut.DataSource = this.bindingSourceEx;
            this.dgOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgOut.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[0];
            this.dgOut.IsAutoSize = false;
            this.dgOut.Location = new System.Drawing.Point(0, 0);
            this.dgOut.Name = "dgOut";
            this.dgOut.Readonly = false;
            this.dgOut.RowHeadersVisible = false;
            this.dgOut.Size = new System.Drawing.Size(240, 197);
            this.dgOut.TabIndex = 1;
            this.dgOut.TableStyles.Add(this.dataGridTableStyle1);
            this.dgOut.DoubleClick += new System.EventHandler(this.dgOut_DoubleClick);
            this.dgOut.Click += new System.EventHandler(this.dgOut_Click);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn10);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn11);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn12);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.MappingName = "tc_transfer";
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.HeaderText = "合并";
            this.dataGridTextBoxColumn10.MappingName = "Merge";
            this.dataGridTextBoxColumn10.NullText = "";
            this.dataGridTextBoxColumn10.Width = 35;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "单据类型";
            this.dataGridTextBoxColumn6.MappingName = "BillType";
            this.dataGridTextBoxColumn6.Width = 70;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "调出单号";
            this.dataGridTextBoxColumn1.MappingName = "Ref_no";
            this.dataGridTextBoxColumn1.Width = 120;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "单据日期";
            this.dataGridTextBoxColumn2.MappingName = "BillDate";
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "收货仓库";
            this.dataGridTextBoxColumn5.MappingName = "Dest";
            this.dataGridTextBoxColumn5.Width = 85;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "发货仓库";
            this.dataGridTextBoxColumn3.MappingName = "Orig";
            this.dataGridTextBoxColumn3.Width = 85;
            // 
            // dataGridTextBoxColumn11
            // 
            this.dataGridTextBoxColumn11.HeaderText = "类型";
            this.dataGridTextBoxColumn11.MappingName = "BillTypeNew";
            this.dataGridTextBoxColumn11.NullText = "";
            this.dataGridTextBoxColumn11.Width = 70;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "数量";
            this.dataGridTextBoxColumn4.MappingName = "Qty";
            this.dataGridTextBoxColumn4.Width = 35;
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.HeaderText = "出库数量";
            this.dataGridTextBoxColumn9.MappingName = "QtyOut";
            this.dataGridTextBoxColumn9.Width = 62;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.HeaderText = "出库日期";
            this.dataGridTextBoxColumn7.MappingName = "ChargeDate";
            this.dataGridTextBoxColumn7.Width = 70;
            // 
            // dataGridTextBoxColumn12
            // 
            this.dataGridTextBoxColumn12.HeaderText = "审核人";
            this.dataGridTextBoxColumn12.MappingName = "Opr";
            this.dataGridTextBoxColumn12.NullText = "";
            this.dataGridTextBoxColumn12.Width = 55;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.HeaderText = "备注";
            this.dataGridTextBoxColumn8.MappingName = "Remark";
            this.dataGridTextBoxColumn8.Width = 125;
            // 
            // FrmTransferOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmTransferOut";
            this.OKText = "F4:合并出库";
            this.OKVisible = true;
            this.Title = "出库单";
            this.Load += new System.EventHandler(this.frmTransferOut_Load);
            this.Controls.SetChildIndex(this.panelEx1, 0);
            this.Controls.SetChildIndex(this.PanButtom, 0);
            this.Controls.SetChildIndex(this.PanConent, 0);
            this.Controls.SetChildIndex(this.panelEx2, 0);
            this.PanConent.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }




        #endregion
    }
}
