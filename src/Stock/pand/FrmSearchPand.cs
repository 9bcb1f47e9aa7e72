/*
 * A small modal dialog collects stocktake search criteria: a date range and a store. Its defaults
 * are the last seven days and the first store of type 2 fetched from the server. The two date
 * pickers limit each other so that the begin date cannot come after the end date. On OK, the
 * chosen values are copied into the public fields BeginTime, EndTime and SendStore, where the
 * caller reads them after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock.pand
{
    /// <summary>
    /// 盘点查询界面
    /// </summary>
    public class FrmSearchPand : Form
    {
        private IContainer components;

        private ComboboxEx cmboxExSendStore;

        private Label labSenStore;

        /// <summary>
        /// Filled by lbtOK_Click. They keep their initial values of now and an empty string if the
        /// dialog is cancelled.
        /// </summary>
        public DateTime BeginTime = DateTime.Now;
        public DateTime EndTime = DateTime.Now;
        public string SendStore = string.Empty;

        private Label label1;
        private Label label2;

        private LinkButtonEx lbtOK;
        private LinkButtonEx lbnCancel;

        private DateTimeEx dateTimeBegin;
        private DateTimeEx dateTimeEnd;

        public FrmSearchPand()
        {
            InitializeComponent();
            this.dateTimeEnd.Value = DateTime.Now;
            // Setting these values triggers datetime_valuechange, which sets up the mutual date
            // limits.
            this.dateTimeBegin.Value =DateTime.Now.AddDays(-7);

           
            // Fixed screen position for the dialog, which replaces any position set at design
            // time.
            this.Location = new Point(3, 85);
            this.dateTimeBegin.ShowUpDown = false;
            this.dateTimeEnd.ShowUpDown = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labSenStore = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimeEnd = new Zenbenia.ControlEx.DateTimeEx();
            this.dateTimeBegin = new Zenbenia.ControlEx.DateTimeEx();
            this.lbnCancel = new Zenbenia.ControlEx.LinkButtonEx();
            this.lbtOK = new Zenbenia.ControlEx.LinkButtonEx();
            this.cmboxExSendStore = new Zenbenia.ControlEx.ComboboxEx();
            this.SuspendLayout();
            // 
            // labSenStore
            // 
            this.labSenStore.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labSenStore.Location = new System.Drawing.Point(5, 44);
            this.labSenStore.Name = "labSenStore";
            this.labSenStore.Size = new System.Drawing.Size(81, 18);
            this.labSenStore.Text = "盘点店仓：";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label1.Location = new System.Drawing.Point(-1, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 22);
            this.label1.Text = "日期：";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label2.Location = new System.Drawing.Point(126, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 20);
            this.label2.Text = "--";
            // 
            // dateTimeEnd
            // 
            this.dateTimeEnd.CalendarFont = new System.Drawing.Font("Tahoma", 9F);
            this.dateTimeEnd.CustomFormat = "yyyy-MM-dd";
            this.dateTimeEnd.Font = new System.Drawing.Font("Tahoma", 9F);
            this.dateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeEnd.Location = new System.Drawing.Point(138, 6);
            this.dateTimeEnd.Name = "dateTimeEnd";
            this.dateTimeEnd.ShowUpDown = true;
            this.dateTimeEnd.Size = new System.Drawing.Size(90, 22);
            this.dateTimeEnd.TabIndex = 18;
            this.dateTimeEnd.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateTimeEnd.ValueChanged += new System.EventHandler(this.datetime_valuechange);
            // 
            // dateTimeBegin
            // 
            this.dateTimeBegin.CalendarFont = new System.Drawing.Font("Tahoma", 9F);
            this.dateTimeBegin.CustomFormat = "yyyy-MM-dd";
            this.dateTimeBegin.Font = new System.Drawing.Font("Tahoma", 9F);
            this.dateTimeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBegin.Location = new System.Drawing.Point(34, 6);
            this.dateTimeBegin.Name = "dateTimeBegin";
            this.dateTimeBegin.ShowUpDown = true;
            this.dateTimeBegin.Size = new System.Drawing.Size(91, 22);
            this.dateTimeBegin.TabIndex = 18;
            this.dateTimeBegin.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateTimeBegin.ValueChanged += new System.EventHandler(this.datetime_valuechange);
            // 
            // lbnCancel
            // 
            this.lbnCancel.BackColor = System.Drawing.Color.Silver;
            this.lbnCancel.Location = new System.Drawing.Point(111, 82);
            this.lbnCancel.Name = "lbnCancel";
            this.lbnCancel.Size = new System.Drawing.Size(118, 23);
            this.lbnCancel.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(41)), ((System.Byte)(17)), ((System.Byte)(0)));
            this.lbnCancel.TextFont = new System.Drawing.Font("Tahoma", 10F);
            this.lbnCancel.TextMessage = "R:取消";
            this.lbnCancel.Click += new System.EventHandler(this.lbnCancel_Click);
            // 
            // lbtOK
            // 
            this.lbtOK.BackColor = System.Drawing.Color.Silver;
            this.lbtOK.Location = new System.Drawing.Point(0, 82);
            this.lbtOK.Name = "lbtOK";
            this.lbtOK.Size = new System.Drawing.Size(111, 23);
            this.lbtOK.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(41)), ((System.Byte)(17)), ((System.Byte)(0)));
            this.lbtOK.TextFont = new System.Drawing.Font("Tahoma", 10F);
            this.lbtOK.TextMessage = "OK:确定";
            this.lbtOK.Click += new System.EventHandler(this.lbtOK_Click);
            // 
            // cmboxExSendStore
            // 
            this.cmboxExSendStore.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cmboxExSendStore.Location = new System.Drawing.Point(75, 41);
            this.cmboxExSendStore.Name = "cmboxExSendStore";
            this.cmboxExSendStore.Size = new System.Drawing.Size(147, 21);
            this.cmboxExSendStore.TabIndex = 11;
            // 
            // FrmSearchPand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(229, 106);
            this.Controls.Add(this.dateTimeEnd);
            this.Controls.Add(this.dateTimeBegin);
            this.Controls.Add(this.lbnCancel);
            this.Controls.Add(this.lbtOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmboxExSendStore);
            this.Controls.Add(this.labSenStore);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchPand";
            this.Text = "查询条件";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSearchPand_KeyDown);
            this.Load += new System.EventHandler(this.frmSearchPand_Load);
            this.ResumeLayout(false);

        }

        private void datetime_valuechange(object sender, EventArgs e)
        {
            // The limits are reduced to the date alone by going through the short date string. For
            // example, an end value late in the day still lets the begin date fall on that same
            // day.
            this.dateTimeBegin.MaxDate = Convert.ToDateTime(this.dateTimeEnd.Value.ToShortDateString());
            this.dateTimeEnd.MinDate = Convert.ToDateTime(this.dateTimeBegin.Value.ToShortDateString());
        }

        private void frmSearchPand_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                // Enter confirms the dialog and Escape cancels it. KeyPreview lets the form see
                // these keys before the focused control does.
                case 13:
                    this.lbtOK_Click(null, null);
                    this.Close();
                    break;
                case 27:
                    this.lbnCancel_Click(null, null);
                    break;
                default: break;
            }
        }

        private void frmSearchPand_Load(object sender, EventArgs e)
        {
            try
            {
                //取得我方发送人资料
                if (cmboxExSendStore.SelectedIndex == -1)
                {
                    this.cmboxExSendStore.SetValueByEntity(GetOnlineShopID(2), "Storename", "StoreID");
                    this.cmboxExSendStore.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 根据暂时类型取得店仓列表
        /// </summary>
        /// <param name="shopType"></param>
        /// <returns></returns>
        private List<tc_store> GetOnlineShopID(int shopType)
        {
            List<tc_store> storeList = new List<tc_store>();
            try
            {
                OnlineQuery Onlinebll = new OnlineQuery();

                AsyncExecute.Show("店仓信息", "正在获取...", exe =>
                {
                    if (shopType == 2)
                    {
                        exe.SetMessage("正在获取店仓信息...");
                    }
                   

                    storeList = Onlinebll.GetStoreAll(Login.UserID, shopType);
                }, null, false, true);
               
                // Stores are sorted by name with the default string comparer, so the first entry,
                // which Load selects, is the first store by name.
                storeList.Sort((v1, v2) =>
                {
                    return Comparer<string>.Default.Compare(v1.Storename, v2.Storename);

                });

            }
            catch (Exception)
            {
                // Failures are reported here and an empty or partial list is returned instead of
                // throwing.
                AsyncExecute.ShowDialog("信息提示", "店仓信息获取失败，无法连接服务器！", AlarmIcon.Warning);
            }
            return storeList;
        }

        private void lbtOK_Click(object sender, EventArgs e)
        {
            BeginTime = this.dateTimeBegin.Value;
            EndTime = this.dateTimeEnd.Value;
            // An empty combo box gives SendStore an empty string rather than null.
            SendStore = this.cmboxExSendStore.SelectedValue == null ? string.Empty : this.cmboxExSendStore.SelectedValue.ToString();
            // Setting DialogResult on a modal dialog closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void lbnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        
    }

}
