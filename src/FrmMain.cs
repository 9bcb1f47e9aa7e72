/*
 * Runs the main menu of a small-screen point-of-sale form. It skins the two tab pages and their
 * buttons, keeps the battery and GPRS icons in step with status callbacks from the base form, and
 * opens modal screens from its buttons. Power watching starts in OnLoad and stops in OnClosed, so
 * the two bracket the form's life. Upload and download buttons pass a work delegate and a
 * completion delegate to AsyncExecute, and results are shared through captured locals. Closing
 * clears the shop name, user name and online flag and disposes the skin images.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Zenbenia.Config;
using Zenbenia.ControlEx;
using Zenbenia.Business;
using Zenbenia.POS.Stock;
using Zenbenia.Entity;
using Zenbenia.ControlEx.ComHandler;
using Zenbenia.ControlEx.TabControlEx;
using Zenbenia.Skins;
using Zenbenia.POS.Stock.SalesReturn;
using Zenbenia.POS.Configure;

namespace Zenbenia.POS
{
    public partial class FrmMain : HardForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // POS_StartWatchPower is matched by POS_StopWatchPower in OnClosed; this keeps the
            // base form's battery and GPRS callbacks paired with the form's lifetime.
            POS_StartWatchPower();
            tabEx1.InitFocus();
            // btnImp has TabIndex 0 on tp_stock, so initial keyboard focus lands on that page's
            // first button.
            btnImp.Focus();
        }
        /// <summary>
        /// Level-0 battery and signal images are set first, and the two status handlers at the end
        /// then overwrite them. When the current value matches no case in a handler, the level-0
        /// image stays. Only tp_stock, tp_manager and their tab buttons are skinned, matching the
        /// two pages that tabEx1 holds.
        /// </summary>
        protected override void RefreshForm(Zenbenia.Skins.Skin skin)
        {

            //电池图片
            this.picBatteries.Image = skin.B_Batter0();

            //GPRS图片
            this.picgprs.Image = skin.B_Signal0();

            //主界面背景
            this.tp_stock.Background = skin.POS_Menu_Stock();
            this.tp_manager.Background = skin.POS_Menu_Manager();
            //选项卡按钮图片
            this.tb_stock.Background = skin.POS_MenuButton_Stock();
            this.tb_stock.FocusImage = skin.POS_MenuButton_StockFocus();

            this.tb_manager.Background = skin.POS_MenuButton_Manager();
            this.tb_manager.FocusImage = skin.POS_MenuButton_ManagerFocus();

            //刷新电池和GPRS状态
            Event_BatteryChanged(POS_BatValue);
            Event_GprsConnected();
        }

        /// <summary>
        /// Each image property disposed below must be non-null, which holds once RefreshForm has
        /// run. Only the images assigned at this moment are released.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ParamClass.ShopName = String.Empty;
            ParamClass.UserName = String.Empty;
            Login.IsOnline = false;

            this.picBatteries.Image.Dispose();
            this.picgprs.Image.Dispose();
            this.tp_stock.Background.Dispose();
            this.tp_manager.Background.Dispose();
            this.tb_stock.Background.Dispose();
            this.tb_stock.FocusImage.Dispose();
            this.tb_manager.Background.Dispose();
            this.tb_manager.FocusImage.Dispose();

            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Stops the power watching started in OnLoad before the base close handling runs.
            base.POS_StopWatchPower();
            base.OnClosed(e);
        }

        //GPRS信号已连接
        protected override void Event_GprsConnected()
        {
            // Levels 1 and 2 show one bar, levels 3 to 5 two to four. Any other value leaves the
            // current image unchanged.
            switch (GprsUtility.Instance.Signal)
            {
                case GprsSignal.Level1:
                    this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal1();
                    break;
                case GprsSignal.Level2:
                    this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal1();
                    break;
                case GprsSignal.Level3:
                    this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal2();
                    break;
                case GprsSignal.Level4:
                    this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal3();
                    break;
                case GprsSignal.Level5:
                    this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal4();
                    break;
                default:
                    break;
            }
        }

        //GPRS信号已断开
        protected override void Event_GprsDisConnected()
        {
            // Disconnection always shows the level-0 signal image, whatever level was shown last.
            this.picgprs.Image = SkinOption.Instance.SkinDefault.B_Signal0();
        }

        //电池值变化
        protected override void Event_BatteryChanged(BatValueEnum batteriesValue)
        {
            // For example, BatValueEnum.Level5 and Level6 both show the full B_Batter4 image,
            // while Level2 shows B_Batter1. A value with no case leaves the icon as it was, which
            // after RefreshForm is the level-0 image.
            switch (batteriesValue)
            {
                case BatValueEnum.Level5:
                case BatValueEnum.Level6:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter4();
                    break;
                case BatValueEnum.Level4:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter3();
                    break;
                case BatValueEnum.Level3:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter2();
                    break;
                case BatValueEnum.Level2:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter1();
                    break;
                default:
                    break;
            }
        }

        //电池充电完成调用此方法
        protected override void Event_BatteryCompleted()
        {
            // Base handling runs first. The icon is then forced to full regardless of the last
            // reported level, and a notice is shown through AsyncExecute.
            base.Event_BatteryCompleted();
            this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter4();
            AsyncExecute.ShowDialog("充电", "充电完成!", AlarmIcon.Infomation, true, 2);
        }

        protected override void Event_BatteryAC(int level)
        {
            // Unlike Event_BatteryChanged, the integer level maps one to one, so 2 shows
            // B_Batter2. Values outside 1 to 4, such as 0, keep the current icon.
            switch (level)
            {
                case 1:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter1();
                    break;
                case 2:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter2();
                    break;
                case 3:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter3();
                    break;
                case 4:
                    this.picBatteries.Image = SkinOption.Instance.SkinDefault.B_Batter4();
                    break;
                default:
                    break;
            }
        }

        private void tabEx1_TabClose(object sender, EventArgs e)
        {
            // Only a Yes answer closes the form; Close then runs OnClosing and OnClosed in that
            // order.
            if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否退出系统?(Y/N)"))
                this.Close();
        }

        #region 进销存
        private void btnSales_Click(object sender, EventArgs e)
        {
        }

        private void btnVipSales_Click(object sender, EventArgs e)
        {
        }
        private void tabReturnGoods_Click(object sender, EventArgs e)
        {
        }
        private void tbSalesUpload_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 系统工具
        private void btnDown_Click(object sender, EventArgs e)
        {
            // Only an explicit No cancels; any other dialog result starts the download.
            if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", "是否下载基础数据?(Y/N)"))
                return;

            // The Download instance is created before AsyncExecute.Show and captured by the work
            // delegate.
            Download download = new Download();
            AsyncExecute.Show("数据处理", "正在准备下载。。。", exe =>
            {
                // Exceptions from DownloadDetail leave the work delegate and reach AsyncExecute.
                // The completion delegate below does nothing.
                try
                {

                    download.DownloadDetail();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }, () =>
            {
            }
            , false, true, 5);
        }
        //数据上传
        private void btnUp_Click(object sender, EventArgs e)
        {
        }

        //数据初始化
        private void btnInit_Click(object sender, EventArgs e)
        {
        }

        //配置
        private void btnConfig_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the config form closes. A form shown modally is not disposed
            // when it closes, which is why Dispose is called explicitly.
            FrmConfig form = new FrmConfig();
            form.ShowDialog();
            form.Dispose();
        }

        private void btnSystools_Click(object sender, EventArgs e)
        {
        }

        private void btnOther_Click(object sender, EventArgs e)
        {
        }

        private void tbnVipManage_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 数据查询
        //业务查询
        private void btnBusinessQry_Click_1(object sender, EventArgs e)
        {
        }

        //综合查询
        private void btnComplexQry_Click_1(object sender, EventArgs e)
        {
        }
        //在线店仓查询
        private void tb_onlineStock_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 库存管理
        /// <summary>
        /// 出库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExp_Click(object sender, EventArgs e)
        {
            // Same show-then-dispose pattern as btnConfig_Click, so the form's resources are
            // released as soon as the dialog returns.
            FrmTransferOut form = new FrmTransferOut();
            form.ShowDialog();
            form.Dispose();
        }
        /// <summary>
        /// 入库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImp_Click(object sender, EventArgs e)
        {
            // The stock-in dialog follows the same modal pattern; control returns here only after
            // it closes.
            FrmStockIn form = new FrmStockIn();
            form.ShowDialog();
            form.Dispose();
        }
        /// <summary>
        /// 销售出库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 配送出库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabUpload_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 盘点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPand_Click(object sender, EventArgs e)
        {
            // FrmPandMenu is shown modally and disposed once it returns, like the other menu
            // screens.
            Stock.pand.FrmPandMenu form = new Stock.pand.FrmPandMenu();
            form.ShowDialog();
            form.Dispose();
        }
        #endregion

        private void btnUpload_Click(object sender, EventArgs e)
        {
            LocalQuery localQuery = new LocalQuery();
            // count starts at 0 and is shared through the closure. The work delegate writes the
            // number returned by UploadTransfer, and the completion delegate reads it.
            int count = 0;
            AsyncExecute.Show("上传出库单", "正在上传数据。。。", exe =>
            {
                count = localQuery.UploadTransfer();
            }, () =>
            {
                // When UploadTransfer returns 0, the completion delegate sets
                // AsyncExecute.ShowMessage to a nothing-to-upload notice. Any other count leaves
                // that message unchanged.
                if (count == 0)
                    AsyncExecute.ShowMessage = "没有未上传的出入库单，无需上传。";
            }
            , false, true, 5);
        }

        private void btnSaleReturn_Click(object sender, EventArgs e)
        {
            // The sales-return dialog is modal and disposed on return, like the other screens
            // opened from this menu.
            FrmSaleReturn form = new FrmSaleReturn();
            form.ShowDialog();
            form.Dispose();
        }

        private void btnSaleUp_Click(object sender, EventArgs e)
        {
            // Mirrors btnUpload_Click, but counts through UploadSales and shows a sales-return
            // notice when the result is 0.
            LocalQuery localQuery = new LocalQuery();
            int count = 0;
            AsyncExecute.Show("上传销售退货单", "正在上传数据。。。", exe =>
            {
                count = localQuery.UploadSales();
            }, () =>
            {
                if (count == 0)
                    AsyncExecute.ShowMessage = "没有未上传的销售退货单，无需上传。";
            }
            , false, true, 5);
        }
    }
}
