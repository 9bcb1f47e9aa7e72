/*
 * Shows the stocktaking menu, whose four buttons and number keys open the counting, local data
 * management, upload and online query dialogs. The constructor wires each button to the same
 * helper that OnKeyDown calls, so a click and its key share one path. On close it checks PandBLL
 * for counts not yet uploaded and lets the user cancel.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Zenbenia.Skins;
using Zenbenia.ControlEx;
using Zenbenia.Business;

namespace Zenbenia.POS.Stock.pand
{
    public partial class FrmPandMenu : FrmSMenu
    {
        public FrmPandMenu()
            : base()
        {
            InitializeComponent();

            // Each handler only forwards to the helper that its number key reaches in OnKeyDown.
            btnpand.Click += new EventHandler(pandclick);
            btnquery.Click += new EventHandler(queryclick);
            btnupload.Click += new EventHandler(uploadclick);
            btnprint.Click += new EventHandler(printclick);
        }

        protected override void RefreshForm(Skin skin)
        {
            this.PanContent.Background = skin.POS_SM_PanDian();
        }

        protected override void Help()
        {
            // The four entries follow the same order of actions as the four cases in OnKeyDown. A
            // new menu action needs a line here and a case there.
            StringBuilder helpString = new StringBuilder();
            helpString.Append("1:数字键[1]进入盘点界面\n\n");
            helpString.Append("2:数字键[2]进入本地盘点数据管理界面\n\n");
            helpString.Append("3:数字键[3]进入数据上传界面\n\n");
            helpString.Append("4:数字键[4]进入盘点在线查询界面\n\n");


            helpString.Append("R:关闭本界面,返回上一级界面\n\n");

            HelpMessage = helpString.ToString();

            base.Help();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, and then the same key is checked against the four menu
            // actions.
            base.OnKeyDown(e);

            switch (e.KeyValue)
            {
                case CommKeys.POS_KEY_49:
                    ShowPandForm();
                    break;
                case CommKeys.POS_KEY_50:
                    ShowPrint();
                    break;
                case CommKeys.POS_KEY_51:
                    ShowUpLoad();
                    break;
                case CommKeys.POS_KEY_52:
                    ShowPForm();
                    break;
               }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The close is cancelled when PandBLL reports stored counts and the user answers No.
            // POS_AsyncCloseGprs runs in either case.
            PandBLL pbll = new PandBLL();
            if (pbll.GetPandCount() > 0 && DialogResult.No == MessageBox.Show("枪上存在未上传的盘点数据，是否退出!", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                e.Cancel = true;
            }

            POS_AsyncCloseGprs();
            base.OnClosing(e);
        }

        #region 内部方法
        /// <summary>
        /// 盘点
        /// </summary>
        private void ShowPandForm()
        {
            // FrmPandOrder opens with 0 for counting here, while ShowPForm passes 1 for querying.
            // Each dialog is disposed after ShowDialog returns, because a form shown modally is
            // not disposed when it closes.
            FrmPandOrder frm = new FrmPandOrder(0);
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// 盘点查询
        /// </summary>
        private void ShowPForm()
        {
            FrmPandOrder frm = new FrmPandOrder(1);
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// 上传
        /// </summary>
        private void ShowUpLoad()
        {
            PandBLL upload = new PandBLL();
            // The upload dialog opens only when stored counts exist; with a count of 0 the user
            // gets a message instead.
            if (upload.GetPandCount() > 0)
            {
                frmPandUpLoadCondition frm = new frmPandUpLoadCondition();
                frm.ShowDialog();
                frm.Dispose();
            }
            else
            {
                MessageBox.Show("没有盘点数据，不需要上传!", "上传提示", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// 管理
        /// </summary>
        private void ShowPrint()
        {
            frmPandManage frm = new frmPandManage();
            frm.ShowDialog();
            frm.Dispose();
        }
        #endregion
        #region 菜单按钮事件


        private void pandclick(object sender, EventArgs e)
        {
            ShowPandForm();
        }

        private void queryclick(object sender, EventArgs e)
        {
            ShowPForm();
        }

        private void uploadclick(object sender, EventArgs e)
        {
            ShowUpLoad();
        }

        private void printclick(object sender, EventArgs e)
        {
            ShowPrint();
        }
        #endregion
    }
}
