/*
 * Builds a dialog that collects the filters for a stock-out search: a date range, a sheet state, a
 * sending warehouse, a receiving warehouse and a supplier. The constructor sets defaults and the
 * two date pickers limit each other through one shared handler. On Load, each warehouse or
 * supplier list is fetched online, given an extra "$ALL" entry, sorted by name and bound to its
 * combo box, and then the "all" entry is selected. After the dialog closes with OK, from the
 * button or the Enter key, the caller reads the public properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Zenbenia.POS.Stock
{
    public partial class FrmStockOutSearchCondition : Form
    {
        public FrmStockOutSearchCondition()
        {
            InitializeComponent();
            // Index 0 is the first status item added in the designer (已审核), so SheetState starts
            // as "0".
            comboBox1.SelectedIndex = 0;
            // Each of these assignments fires the shared ValueChanged handler. Afterwards the
            // begin picker cannot go past today's date and the end picker cannot go before the
            // date seven days back.
            dateTimeEnd.Value = System.DateTime.Now;
            this.dateTimeBegin.Value = System.DateTime.Now.AddDays(-7);           
        }

        public DateTime BeginTime
        {
            get
            {
                return this.dateTimeBegin.Value;
            }
        }
        public DateTime EndTime
        {
            get
            {
                return this.dateTimeEnd.Value;
            }
        }
        public string SheetState
        {
            get
            {
                // Returns the index as text: "0" for 已审核, "1" for 已记账, and "-1" if nothing is
                // selected.
                return this.comboBox1.SelectedIndex.ToString();
            }
        }
        public string SendStore
        {
            get
            {
                // SelectedValue is the StoreID bound in Load, so the "all" entry yields "$ALL".
                return this.cmboxExSendStore.SelectedValue.ToString();
            }
        }
        public string ReciveStore
        {
            get
            {
                return this.cmboxExReciveStore.SelectedValue.ToString();
            }
        }
        public string Provide
        {
            get
            {
                return this.cmboxExProvide.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Both pickers use this handler. Converting through the short date string drops the time
        /// of day. For example, an end value of 15:30 on some day sets the begin MaxDate to 00:00
        /// of that same day, so a begin time later that day is still allowed.
        /// </summary>
        private void dateTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            this.dateTimeBegin.MaxDate = Convert.ToDateTime(this.dateTimeEnd.Value.ToShortDateString());
            this.dateTimeEnd.MinDate = Convert.ToDateTime(this.dateTimeBegin.Value.ToShortDateString());
        }
        private void frmStockOutSearchCondition_KeyDown(object sender, KeyEventArgs e)
        {

            // Because KeyPreview is on, the form sees these keys before the focused control. Enter
            // and Escape then act like the OK and Cancel buttons.
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
                case (int)Keys.Escape:
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;
                default:
                    break;
            }

        }

        private void GetShop(int shopType)
        {
        }
        /// <summary>
        /// The wait messages show that shopType 2 loads sending warehouses and 1 loads receiving
        /// ones. The delegate replaces storeList, and the list is read again only after Show
        /// returns.
        /// </summary>
        private List<Zenbenia.Entity.tc_store> GetOnlineShopID(int shopType)
        {
            List<Zenbenia.Entity.tc_store> storeList = new List<Zenbenia.Entity.tc_store>();
            Zenbenia.Business.OnlineQuery Onlinebll = 
                new Zenbenia.Business.OnlineQuery();
            Zenbenia.ControlEx.AsyncExecute.Show("店仓信息",
                "正在获取...",
                delegate(Zenbenia.ControlEx.AsyncExecute exe)
                {
                    if (shopType == 2)
                    {
                        exe.SetMessage("正在获取发货仓信息...");
                    }
                    else  if (shopType == 1)
                    {
                        exe.SetMessage("正在获取收货仓信息...");
                    }
                    storeList = Onlinebll.GetStoreAll(Zenbenia.Business.Login.UserID, shopType);
                });
            Zenbenia.Entity.tc_store store = new Zenbenia.Entity.tc_store();
            store.Storename = "所有仓库";
            store.StoreID = "$ALL";
            storeList.Insert(0, store);
            // Sorting by name moves the inserted "all" entry, so it is not guaranteed to stay at
            // index 0. Load finds it again with GetCmBoxSpecalItemIndex.
            storeList.Sort(delegate(Zenbenia.Entity.tc_store v1, Zenbenia.Entity.tc_store v2)
            {
                return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);
            });
            return storeList;
        }
        private List<Zenbenia.Entity.tc_store> GetOnlineProvide()
        {
            List<Zenbenia.Entity.tc_store> storeList = new List<Zenbenia.Entity.tc_store>();
            Zenbenia.Business.OnlineQuery Onlinebll =
                new Zenbenia.Business.OnlineQuery();
            Zenbenia.ControlEx.AsyncExecute.Show("供应商信息",
                "正在获取...",
                delegate(Zenbenia.ControlEx.AsyncExecute exe)
                {
                    storeList = Onlinebll.GetProvideByUser(Zenbenia.Business.Login.UserID);
                });
            Zenbenia.Entity.tc_store store = new Zenbenia.Entity.tc_store();
            store.Storename = "所有供应商";
            store.StoreID = "$ALL";
            storeList.Insert(0, store);
            storeList.Sort(delegate(Zenbenia.Entity.tc_store v1, Zenbenia.Entity.tc_store v2)
            {
                return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);
            });
            return storeList;
        }

        private void frmStockOutSearchCondition_Load(object sender, EventArgs e)
        {
            // Each list shows Storename and uses StoreID as the value.
            this.cmboxExSendStore.SetValueByEntity<Zenbenia.Entity.tc_store>(GetOnlineShopID(2), "Storename", "StoreID");
            this.cmboxExSendStore.SelectedIndex = this.GetCmBoxSpecalItemIndex(this.cmboxExSendStore);
            this.cmboxExReciveStore.SetValueByEntity<Zenbenia.Entity.tc_store>(GetOnlineShopID(1), "Storename", "StoreID");
            this.cmboxExReciveStore.SelectedIndex = this.GetCmBoxSpecalItemIndex(this.cmboxExReciveStore);
            // The supplier list has its own "all" entry (所有供应商), found the same way.
            this.cmboxExProvide.SetValueByEntity<Zenbenia.Entity.tc_store>(GetOnlineProvide(), "Storename", "StoreID");
            this.cmboxExProvide.SelectedIndex = this.GetCmBoxSpecalItemIndex(this.cmboxExProvide);
        }
        /// <summary>
        /// Returns the index of the first item whose Storename contains 所有, or 0 when there is no
        /// match or the list is empty. Every item is cast to tc_store, so the box must be bound to
        /// tc_store entities.
        /// </summary>
        private int GetCmBoxSpecalItemIndex(Zenbenia.ControlEx.ComboboxEx cmbBox)
        {
            int ret = 0;
            if (null !=cmbBox.Items && cmbBox.Items.Count > 0)
            {
                int rows = cmbBox.Items.Count;
                for (int i = 0; i < rows; i++)
                {
                    if (((Zenbenia.Entity.tc_store)cmbBox.Items[i]).Storename.IndexOf("所有") >= 0)
                    {
                        ret = i;
                        break;
                    }
                }             
            }
            return ret;
        }
    }
}
