/*
 * Collects the conditions for a stock-sheet search: a date range, a sheet status, a sending store,
 * a receiving store and a supplier. The typed constructor fills the status choices and records the
 * query type. Load fetches the store and supplier lists from the server, adds an "all" entry to
 * each, sorts them and binds them to the three combo boxes. OK copies the selections into the
 * public fields and closes with DialogResult.OK, while Cancel releases the lists and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Zenbenia.ControlEx;
using Zenbenia.DAL;
using Zenbenia.Skins;
using Zenbenia.Business;
using Zenbenia.Entity;


namespace Zenbenia.POS.Stock
{
    public partial class FrmSearchCondition : Form
    {
        #region 一些变量的声明
        /// <summary>
        /// These public result fields are only filled by lnkOK_Click, so callers should read them
        /// only after the dialog returns DialogResult.OK.
        /// </summary>
        public DateTime BeginTime = DateTime.Now;
        public DateTime EndTime = DateTime.Now;
        public string SheetState = string.Empty;
        public string SendStore = string.Empty;
        public string ReciveStore = string.Empty;
        public string Provide = string.Empty;
        /// <summary>
        /// Only the exact value "1" selects the first branch in the constructor and in
        /// GetOnlineShopID; any other value takes the else branch.
        /// </summary>
        private string querytype = "2";//查询类型 1：调拨单 2：调入单；
        /// <summary>
        /// storeListI feeds the receiving-store box, storeListO feeds the sending-store box and
        /// storeListP feeds the supplier box.
        /// </summary>
        private List<tc_store> storeListI = new List<tc_store>();
        private List<tc_store> storeListO = new List<tc_store>();
        private List<tc_store> storeListP = new List<tc_store>();
        /// <summary>
        /// Set at the end of Load even when loading failed, so OK works only after Load has run.
        /// </summary>
        private bool loadingok;
        private OnlineQuery Onlinebll = new OnlineQuery();
        #endregion 

        #region 构造函数
        public FrmSearchCondition()
        {
            InitializeComponent();
            //初始化下拉，防止数据量大时下拉显示按钮变化
            this.dateTimeBegin.ShowUpDown = this.dateTimeEnd.ShowUpDown = false;
            //查询日期；
            dateTimeBegin.Value = System.DateTime.Now.AddDays(-7);
            // Each assignment fires dateTimeEnd_ValueChanged, which recalculates the limits of
            // both pickers from their current values.
            dateTimeEnd.Value = System.DateTime.Now;
            // Overrides the location set in the designer.
            this.Location = new Point(5, 30);
        }
        /// <summary>
        /// The status list depends on the type, so the same SheetState index means a different
        /// status for each type: "0" is 已记账 for type "1" and 已审核 otherwise.
        /// </summary>
        public FrmSearchCondition(string type)
            : this()
        {
            cbxStatus.Items.Clear();
            this.querytype = type;
            if (type.Equals("1")) //调拨单
            {
                cbxStatus.Items.Add("已记账");
                cbxStatus.Items.Add("已验收");
            }
            else
            {
                cbxStatus.Items.Add("已审核");
                cbxStatus.Items.Add("已记账");
            }
            cbxStatus.SelectedIndex = 0;
            //查询日期；
            dateTimeBegin.Value = System.DateTime.Now.AddDays(-7);
            // Repeats the date setup already done by the chained parameterless constructor.
            dateTimeEnd.Value = System.DateTime.Now;
        }
        #endregion 
        #region 事件方法
        /// <summary>
        /// Shared by both pickers. Each limit is the other picker's date with its time removed by
        /// the ToShortDateString round trip. For example, an end value of 15:30 on some day gives
        /// the begin picker a maximum of 00:00 that day.
        /// </summary>
        private void dateTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            this.dateTimeBegin.MaxDate = Convert.ToDateTime(this.dateTimeEnd.Value.ToShortDateString());
            this.dateTimeEnd.MinDate = Convert.ToDateTime(this.dateTimeBegin.Value.ToShortDateString());
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees Enter and Escape before the focused
        /// control does.
        /// </summary>
        private void frmQuryCondition_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    lnkOK_Click(null, null);
                    break;
                case (int)Keys.Escape:
                    this.lnkR_Click(null, null);
                    break;
            }
        }

        private void GetOnlineShopID()
        {
            try
            {
                this.storeListI.Clear();
                this.storeListO.Clear();
                // The fetch runs inside AsyncExecute.Show, so the lists are assigned there. The
                // "all" entries below are added only after that call returns.
                AsyncExecute.Show("获取店仓,供应商信息", "正在获取...", (exe) =>
                {
                    // For type "1", store kind 2 goes to the receiving list and kind 1 to the
                    // sending list; the other type swaps them.
                    if (querytype == "1") //调拨
                    {
                        storeListI = Onlinebll.GetStoreAll(Login.UserID, 2);
                        storeListO = Onlinebll.GetStoreAll(Login.UserID, 1);
                    }
                    else //调入
                    {
                        storeListI = Onlinebll.GetStoreAll(Login.UserID, 1);
                        storeListO = Onlinebll.GetStoreAll(Login.UserID, 2);
                    }
                    storeListP = Onlinebll.GetProvideByUser(Login.UserID);//供应商
                }, null, false, true);

                tc_store store = new tc_store();
                store.StoreID = "$ALL";
                store.Storename = "所有仓库";
                // The same tc_store instance is inserted into both store lists, with "$ALL" as its
                // value.
                this.storeListI.Insert(0, store);
                this.storeListO.Insert(0, store);

                tc_store store2 = new tc_store();
                store2.StoreID = "$ALL";
                store2.Storename = "所有供应商";
                this.storeListP.Insert(0, store2);
            }
            catch (Exception ex)
            {
                LogManage.Instance.WriterLogs("门店选择", ex);
                AsyncExecute.ShowDialog("信息提示", "下载门店信息失败，无法连接服务器！", AlarmIcon.Error);
            }
        }
        /// <summary>
        /// The lists are sorted after the "all" entries were added, so those entries are not
        /// necessarily first. For that reason each box's selection is found by
        /// GetCmBoxSpecalItemIndex rather than set to 0.
        /// </summary>
        private void frmSearchCondition_Load(object sender, EventArgs e)
        {
            try
            {
                this.GetOnlineShopID();

                //发货方
                storeListO.Sort(
                    delegate(tc_store v1, tc_store v2)
                    {
                        return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);
                    });
                this.cmboxExSendStore.DataSource = storeListO;
                this.cmboxExSendStore.DisplayMember = "Storename";
                this.cmboxExSendStore.ValueMember = "StoreID";
                this.cmboxExSendStore.SelectedIndex =  GetCmBoxSpecalItemIndex(cmboxExSendStore);

                //接收
                storeListI.Sort(
                    delegate(tc_store v1, tc_store v2)
                    {
                        return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);
                    });
                this.cmboxExReciveStore.DataSource = this.storeListI;
                this.cmboxExReciveStore.DisplayMember = "Storename";
                this.cmboxExReciveStore.ValueMember = "StoreID";
                this.cmboxExReciveStore.SelectedIndex = GetCmBoxSpecalItemIndex(cmboxExReciveStore);

                //供应商
                storeListP.Sort(
                    delegate(tc_store v1, tc_store v2)
                    {
                        return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);
                    });
                this.cmboxExProvide.DataSource = this.storeListP;
                this.cmboxExProvide.DisplayMember = "Storename";
                this.cmboxExProvide.ValueMember = "StoreID";
                this.cmboxExProvide.SelectedIndex =GetCmBoxSpecalItemIndex(cmboxExProvide);
            }
            catch (Exception ex)
            {
                LogManage.Instance.WriterLogs("供应商", ex);
            }
            // Runs after the catch block as well, so OK is enabled even if loading failed.
            this.loadingok = true;          
        }
        /// <summary>
        /// Returns the index of the first item whose Storename contains "所有", or 0 if none does.
        /// For example, a sorted list [A, 所有仓库, B] gives 1. Every item must be a tc_store.
        /// </summary>
        private int GetCmBoxSpecalItemIndex(ComboboxEx cmbBox)
        {
            int index = 0;
            if (cmbBox.Items != null && cmbBox.Items.Count > 0)
            {
                for (int i = 0, len = cmbBox.Items.Count; i < len; i++)
                {
                    if (((tc_store)cmbBox.Items[i]).Storename.IndexOf("所有") >= 0)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }
        private void lnkOK_Click(object sender, EventArgs e)
        {
            // Clicks, including Enter via the key handler, do nothing until Load has finished.
            if (loadingok)
            {
                BeginTime = this.dateTimeBegin.Value;
                EndTime = this.dateTimeEnd.Value;
                // Stores the selected index as text, such as "0", not the status wording.
                SheetState = this.cbxStatus.SelectedIndex.ToString();
                // SelectedValue is null when nothing is selected, for example when free text is
                // typed into the DropDown box. In that case the typed text is returned instead of
                // a StoreID, such as "$ALL" or a real store ID. The same rule applies to the
                // receiving store and the supplier below.
                SendStore = (cmboxExSendStore.SelectedValue == null
                    ? cmboxExSendStore.Text
                    : cmboxExSendStore.SelectedValue.ToString());
                ReciveStore = (cmboxExReciveStore.SelectedValue == null
                    ? cmboxExReciveStore.Text
                    : cmboxExReciveStore.SelectedValue.ToString());
                Provide = (cmboxExProvide.SelectedValue == null
                    ? cmboxExProvide.Text
                    : cmboxExProvide.SelectedValue.ToString());
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Clears the lists and the query object before closing with DialogResult.Cancel.
        /// </summary>
        private void lnkR_Click(object sender, EventArgs e)
        {
            this.storeListI = null;
            this.storeListO = null;
            this.storeListP = null;
            this.Onlinebll= null;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Shows the store name under the box when the trimmed text equals a StoreID, ignoring
        /// case; for example, "s01" matches "S01". Each non-matching item passed before a match
        /// clears the label, and an empty list leaves it unchanged. This handler also runs when
        /// Load binds the list, and any exception is only logged.
        /// </summary>
        private void cmboxExSendStore_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string searchInfo =string.Empty;
                searchInfo = this.cmboxExSendStore.Text.Trim();
                if (this.storeListO.Count > 0)
                {
                    for (int i = 0; i < this.storeListO.Count; i++)
                    {
                        if (searchInfo.ToUpper() == storeListO[i].StoreID.Trim().ToUpper())
                        {
                            this.lblSender.Text = storeListO[i].Storename;
                            break;
                        }
                        else
                        {
                            this.lblSender.Text = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.Instance.WriterLogs("cmboxExSendStore", ex);
            }
        }

        /// <summary>
        /// Same lookup as the sending-store handler, using storeListI and writing to lblReceive.
        /// </summary>
        private void cmboxExReciveStore_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string searchInfo = string.Empty;
                searchInfo = this.cmboxExReciveStore.Text.Trim();
                if (this.storeListI .Count > 0)
                {
                    for (int i = 0; i < this.storeListI.Count; i++)
                    {
                        if (searchInfo.ToUpper() == storeListI[i].StoreID.Trim().ToUpper())
                        {
                            this.lblReceive.Text = storeListI[i].Storename;
                            break;
                        }
                        else
                        {
                            this.lblReceive.Text = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.Instance.WriterLogs("cmboxExReciveStore", ex);
            }
        }
        #endregion 
    }
}
