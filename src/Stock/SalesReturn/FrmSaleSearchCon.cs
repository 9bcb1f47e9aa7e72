/*
 * Collects search filters for a sales-return query in a modal dialog: a date range, a sheet
 * status, a sending warehouse, a receiving warehouse and a supplier. The constructor fills the
 * status list and sets default dates. Load fetches the three store lists online, sorts them and
 * preselects each list's "所有" entry. OK copies the choices into the public fields and closes with
 * DialogResult.OK, so callers read BeginTime through Provide after ShowDialog returns OK. On
 * cancel those fields keep their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Skins;
using Zenbenia.Business;
using Zenbenia.Entity;
using Zenbenia.DAL;


namespace Zenbenia.POS.Stock.SalesReturn
{
    /// <summary>
    /// 查询条件
    /// </summary>
    public partial class FrmSaleSearchCon : Form
    {

        #region 属性

        /// <summary>
        /// These are written only by lnkOK_Click; until then they hold the construction time and
        /// empty strings.
        /// </summary>
        public DateTime BeginTime = DateTime.Now;
        public DateTime EndTime = DateTime.Now;
        /// <summary>
        /// Holds the status combo's selected index as text, such as "0" or "1", not the status
        /// label.
        /// </summary>
        public String SheetState = string.Empty;//单状态
        public String SendStore = string.Empty;//发货仓
        public String ReciveStore = string.Empty;//接收仓
        public String Provide = string.Empty;//供应商
       #endregion
       
       #region 字段
        /// <summary>
        /// Each list gets an "$ALL" entry at index 0 in GetOnlineShopID.
        /// </summary>
        List<tc_store> storeListI = new List<tc_store>();//接收仓
        List<tc_store> storeListO = new List<tc_store>();//发货仓
        List<tc_store> storeListP = new List<tc_store>();//供应商

        OnlineQuery Onlinebll = new OnlineQuery();

        /// <summary>
        /// Set at the end of Load even when loading failed, so OK does nothing only if pressed
        /// before Load has run.
        /// </summary>
        bool loadingok;
       #endregion

       #region 构造

        public FrmSaleSearchCon()
        {
            InitializeComponent();
            // Turns off the up-down spinners the designer enables and replaces the designer's
            // fixed dates with a default range from seven days ago up to now.
            dateTimeBegin.ShowUpDown = dateTimeEnd.ShowUpDown = false;
            dateTimeBegin.Value = DateTime.Now.AddDays(-7);
            dateTimeEnd.Value = DateTime.Now;

            Location = new System.Drawing.Point(5, 30);//变更界面位置            
        }

        /// <summary>
        /// A type of "2" offers 已记账/已验收 and any other value offers 待记账/已记账. Index 0 is preselected,
        /// so SheetState "0" means the first item of whichever pair was loaded.
        /// </summary>
        public FrmSaleSearchCon(string type)
            :this()
        {
            cbxStatus.Items.Clear();

            if (type.Equals("2"))
            {
                cbxStatus.Items.Add("已记账");
                cbxStatus.Items.Add("已验收");
            }
            else
            {
                cbxStatus.Items.Add("待记账");
                cbxStatus.Items.Add("已记账");
            }
            cbxStatus.SelectedIndex = 0;

            dateTimeBegin.Value = DateTime.Now.AddDays(-7);

            dateTimeEnd.Value = DateTime.Now;

        }
        #endregion
       
       

        #region 事件

        /// <summary>
        /// Handles ValueChanged for both pickers. It caps the begin picker at the end date and
        /// floors the end picker at the begin date, each cut to midnight by formatting as a short
        /// date and parsing it back. For example, an end value at 15:30 gives the begin picker a
        /// MaxDate of 00:00 that day, so the begin date can equal the end date but not pass it.
        /// </summary>
        private void dateTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            dateTimeBegin.MaxDate = Convert.ToDateTime(dateTimeEnd.Value.ToShortDateString());
            dateTimeEnd.MinDate = Convert.ToDateTime(dateTimeBegin.Value.ToShortDateString());

        }

        private void FrmSaleSearchCon_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form even when a child control has focus.
            // The handlers are called with a null sender and null args, and neither reads them.
            switch (e.KeyValue)
            {
                case CommKeys.POS_KEY_13:
                    lnkOK_Click(null, null);
                    break;
                case CommKeys.POS_KEY_27:
                    lnkR_Click(null, null);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Fetches receiving warehouses (6), sending warehouses (5) and suppliers for the logged-in
        /// user, then puts "$ALL" first in the three lists.
        /// </summary>
        void GetOnlineShopID()
        {
            try
            {
                storeListI.Clear();
                storeListO.Clear();

                // The lambda assigns new list objects to all three fields rather than filling the
                // cleared ones.
                AsyncExecute.Show("获取店仓,供应商信息", "正在获取...", (exe =>
                {
                    storeListI = Onlinebll.GetStoreAll(Login.UserID, 6);//接收仓
                    storeListO = Onlinebll.GetStoreAll(Login.UserID, 5);//发货仓
                    storeListP = Onlinebll.GetProvideByUser(Login.UserID);//供应商
                }), null, false, true);
              
                // One shared tc_store instance goes into both warehouse lists. If a fetch left a
                // list null, Insert throws and the catch below shows the connection error.
                tc_store storeInfo = new tc_store();
                storeInfo.StoreID = "$ALL";
                storeInfo.Storename = "所有仓库";
                storeListI.Insert(0, storeInfo);
                storeListO.Insert(0, storeInfo);

                tc_store provideInfo = new tc_store();
                provideInfo.StoreID = "$ALL";
                provideInfo.Storename = "所有供应商";
                storeListP.Insert(0, provideInfo);
              
            }
            catch (Exception)
            {
                AsyncExecute.ShowDialog("信息提示", "下载门店信息失败，无法连接服务器！", AlarmIcon.Error);
            }
        }

        private void FrmSaleSearchCon_Load(object sender, EventArgs e)
        {
            try
            {
                GetOnlineShopID();

                // Sorting by Storename can move the "所有" entries away from index 0, so the
                // selection is found by GetCmBoxSpecalItemIndex rather than set to 0. DataSource
                // is bound before SelectedIndex is set, so the index refers to the bound items.
                storeListO.Sort((v1, v2) => { return Comparer<string>.Default.Compare(v1.Storename, v2.Storename); });
                cmboxExSendStore.DataSource = storeListO;
                cmboxExSendStore.DisplayMember = "Storename";
                cmboxExSendStore.ValueMember = "StoreID";
                cmboxExSendStore.SelectedIndex = GetCmBoxSpecalItemIndex(cmboxExSendStore);

                storeListI.Sort((v1, v2) => { return Comparer<string>.Default.Compare(v1.Storename, v2.Storename); });
                cmboxExReciveStore.DataSource = storeListI;
                cmboxExReciveStore.DisplayMember = "Storename";
                cmboxExReciveStore.ValueMember = "StoreID";
                cmboxExReciveStore.SelectedIndex = GetCmBoxSpecalItemIndex(cmboxExReciveStore);

                storeListP.Sort((v1, v2) => { return Comparer<string>.Default.Compare(v1.Storename, v2.Storename); });
                cmboxExProvide.DataSource = storeListP;
                cmboxExProvide.DisplayMember = "Storename";
                cmboxExProvide.ValueMember = "StoreID";
                cmboxExProvide.SelectedIndex = GetCmBoxSpecalItemIndex(cmboxExProvide);

            }
            catch (Exception ex)
            {
                // A failure is only logged; loadingok is still set below.
                LogManage.Instance.WriterLogs("供应商", ex);
            }

            loadingok = true;
        }

        /// <summary>
        /// Returns the index of the first item whose Storename contains "所有", or 0 when nothing
        /// matches or the box is empty. Each item is cast to tc_store, so the box must be bound to
        /// a tc_store list. For items in the order A, 所有仓库, B it returns 1.
        /// </summary>
        int GetCmBoxSpecalItemIndex(ComboboxEx cmbBox)
        {
            int index = 0;
            if (cmbBox.Items != null && cmbBox.Items.Count > 0)
            {
                int count = cmbBox.Items.Count;
                for (int i = 0; i < count; i++)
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

       #endregion


        #region 事件

        private void lnkOK_Click(object sender, EventArgs e)
        {
            if (loadingok)
            {
                BeginTime = dateTimeBegin.Value;
                EndTime = dateTimeEnd.Value;
                SheetState = cbxStatus.SelectedIndex.ToString();
                // SelectedValue is the bound StoreID, so choosing the "所有" entry gives "$ALL"; a
                // null selection becomes an empty string.
                SendStore = cmboxExSendStore.SelectedValue == null ? string.Empty : cmboxExSendStore.SelectedValue.ToString();
                ReciveStore = cmboxExReciveStore.SelectedValue == null ? string.Empty : cmboxExReciveStore.SelectedValue.ToString();
                Provide = cmboxExProvide.SelectedValue == null ? string.Empty : cmboxExProvide.SelectedValue.ToString();

                // Setting DialogResult ends the modal ShowDialog call and closes the form.
                DialogResult = DialogResult.OK;
            }
        }

        private void lnkR_Click(object sender, EventArgs e)
        {
            // Drops the fetched lists and the query service before closing; the public result
            // fields are left unchanged.
            storeListI = null;
            storeListO = null;
            storeListP = null;
            Onlinebll = null;

            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }


}
