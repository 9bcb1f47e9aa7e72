/*
 * Runs the POS login screen. OnLoad applies the skin, hides the taskbar and the cursor, opens the
 * hardware and the printer port, and starts timer1; its first tick does the startup work: the
 * update marker check, reading the configuration and first-run setup. Enter in the password box,
 * Enter on the online checkbox and the OK link all lead to btnOK_Click, which validates the user,
 * saves the configuration and then shows FrmMain modally. Two flags hold shared state: logining
 * blocks re-entry during a login, and initialized gates ESC, the Close link and the post-login
 * update check. Closing the form undoes the hardware, cursor and taskbar changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.ControlEx.Configure;
using Zenbenia.ControlEx.ComHandler;
using Zenbenia.Config;
using Zenbenia.DAL;
using Zenbenia.DAL.DALayer;
using Zenbenia.DAL.Update;
using Zenbenia.Entity;
using Zenbenia.POS.Configure;
using Zenbenia.Skins;
using Zenbenia.ControlEx.Win32;

namespace Zenbenia.POS
{
    public partial class FrmLogin : HardForm
    {
        /// <summary>
        /// True for the whole of btnOK_Click, so a second Enter or OK press that arrives through
        /// Application.DoEvents returns at once.
        /// </summary>
        private bool logining = false;
        /// <summary>
        /// False until startup in timer1_Tick finishes; until then the form cannot be closed by ESC
        /// or the Close button.
        /// </summary>
        private bool initialized = false;

        public FrmLogin()
        {
            InitializeComponent();

            // Enter in the user name box moves focus to the password box, and Enter in the
            // password box submits the login.
            this.txtUserName.KeyDown += new KeyEventHandler(txtUserName_KeyDown);
            this.txtPassword.KeyDown += new KeyEventHandler(txtPassword_KeyDown);

            // Removed again in OnClosed; removing a new delegate works because delegates are
            // matched by target and method.
            SkinOption.Instance.RefreshUI += new RefreshUIHandler(RefreshUI);
        }

        protected override void OnLoad(EventArgs e)
        {
            RefreshUI(SkinOption.Instance.SkinDefault);

            SystemCE.TastBarVisible(false);

            // Hardware and the printer port are opened before startup runs; OnClosing frees them,
            // and timer1_Tick calls HardWareInit a second time.
            PosModule.HardWareInit();
            PrintModule.PrinterComInit();

            Cursor.Hide();

            // The startup work runs on the first tick, 3 ms later, after OnLoad has returned, so
            // the form is already up while lblMsg shows progress.
            this.timer1.Enabled = true;
            this.LoadVersion();
        }

        protected override void OnClosed(EventArgs e)
        {
            SkinOption.Instance.RefreshUI -= new RefreshUIHandler(RefreshUI);

            base.OnClosed(e);

            // Undoes the TastBarVisible(false) call made in OnLoad.
            SystemCE.TastBarVisible(true);
        }

        /// <summary>
        /// Called once at load and again whenever SkinOption raises RefreshUI; it swaps every
        /// skinned image on the form.
        /// </summary>
        private void RefreshUI(Skin skin)
        {
            this.PIC_Background.Image = skin.POS_Login();
            this.lblMsg.Image = skin.POS_LoginMsg();
            this.lblVersion.Image = skin.POS_LoginVersion();
            this.pnlHelp.Background = skin.POS_LoginBottom();

            this.link_Help.Image = skin.B_SButton1();
            this.link_OK.Image = skin.B_MiddleBottom();
            this.link_Exit.Image = skin.B_SButton2();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Hardware and the printer port opened in OnLoad are released on every close, also
            // when startup did not complete.
            AsyncExecute.Show("退出", string.Empty, exe =>
            {
                exe.SetMessage("正在关闭网络连接...");
                GprsUtility.Instance.Destory();

                exe.SetMessage("释放硬件控件...");
                PrintModule.PrinterComFree();
                PosModule.HardWareDeInit();

                // Undoes the Cursor.Hide call made in OnLoad.
                Cursor.Show();
            }, null);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees these keys before the focused
            // control does: 27 is ESC and 115 is F4.
            switch (e.KeyValue)
            {
                case 27: //ESC  退出
                    {
                        // 没有初始化，按ESC键无法退出程序
                        if (this.initialized)
                        {
                            this.Close();
                        }

                        // Marked handled even while the program is not initialized, so a blocked
                        // ESC still does not reach the focused control.
                        e.Handled = true;
                        break;
                    }
                case 115: //F4  配置窗口
                    {
                        this.LoadConfigure(FrmConfig.Option.Config);
                        break;
                    }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Shows FrmConfig modally and disposes it when the dialog returns; Config mode comes from
        /// F4 or the Help link, Init mode from first-run setup or database repair.
        /// </summary>
        private void LoadConfigure(FrmConfig.Option op)
        {
            using (FrmConfig config = new FrmConfig(op))
            {
                config.ShowDialog();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.logining)
                return;

            FrmMain fm = null;

            this.logining = true;
            // Pending messages are processed here; a re-entrant Enter or click that arrives now
            // returns early because logining is already true.
            Application.DoEvents();

            // Both fields are trimmed, but only an empty user name is rejected; an empty password
            // still goes to validation.
            string username = this.txtUserName.Text.Trim();
            string password = this.txtPassword.Text.Trim();

            if (string.IsNullOrEmpty(username))
            {
                AsyncExecute.ShowDialog("提示", "请输入用户名...", AlarmIcon.Important, true, 2);
                this.txtUserName.Focus();

                // Clearing the flag on this early exit keeps later login attempts possible.
                logining = false;
                return;
            }

            // Only the second callback sets success and fm; if that callback does not run, success
            // stays false and FrmMain is not shown.
            bool success = false;
            string userName = "";

            AsyncExecute.Show("登陆验证", "登陆中...", exe =>
            {
                exe.SetMessage("正在验证用户名和密码...");

                // A failed login is reported by throwing a ControlException that carries the
                // message and an error icon.
                if (!Login.OnlineValidUser(username, password, ref userName))
                {
                    throw new ControlException("用户名或密码错误!", AlarmIcon.Error);
                }
            }, () =>
            {
                fm = new FrmMain();
                
                AsyncExecute.ShowMessage = "验证 [成功]\n系统正在加载中...";
                success = true;

                // Clears the password so it is not shown when the user returns from FrmMain.
                this.txtPassword.Text = string.Empty;
                ParamClass.UserName = Login.UserName;

                Application.DoEvents();
                //记录用户登陆
                Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().RecentlyLoginedUserID = username;
                //记录配置
                Zenbenia.ControlEx.Configure.Configure.Instance.SaveConfig();

                //在线登录
                Login.IsOnline = chkboxOnline.Checked;

                // SysVersion is read from the local database; if it contains SysMergeVersion as a
                // substring, IsMerge is set. This code never sets IsMerge back to false.
                LocalQuery loquery = new LocalQuery();
                SysParm.SysVersion = loquery.GetSysParm(SysParm.SysVersionID);

                if (SysParm.SysVersion.IndexOf(SysParm.SysMergeVersion) >= 0)
                {
                    SysParm.IsMerge = true;
                }
            }, false, true);

            // The update check runs before FrmMain opens, and only after a successful login on a
            // fully initialized form.
            if (this.initialized && success)
            {
                this.CheckUpdate();
            }

            if (success)
            {
                // Blocks until the main form closes; then the flag is reset and focus returns to
                // the user name box for the next login.
                fm.ShowDialog();
                fm.Dispose();
                fm = null;
            }

            this.logining = false;

            this.txtUserName.Focus();
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                btnOK_Click(null, null);
            }
        }

        private void txtUserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                this.txtPassword.Focus();
            }
        }

        /// <summary>
        /// The checkbox is hidden in the designer; when it is shown, Enter on it also submits the
        /// login.
        /// </summary>
        private void chkboxOnline_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                btnOK_Click(null, null);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Turned off first so the startup work runs once and does not repeat on later
                // ticks.
                this.timer1.Enabled = false;

                if (!this.initialized)
                {
                    this.lblMsg.TextMessage = "检查更新...";
                    Application.DoEvents();

                    string successFile = string.Format("{0}\\update\\update.success", System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));

                    if (System.IO.File.Exists(successFile))
                    {
                        UpdateModule.Start(UpdateOption.Check);

                        this.Close();
                    }
                    else
                    {
                        this.lblMsg.TextMessage = "读取配置文件...";
                        Application.DoEvents();

                        // Must run before any GetParams call below and before btnOK_Click, which
                        // saves RecentlyLoginedUserID.
                        Zenbenia.ControlEx.Configure.Configure.Initialize(new ConfigureParam());

                        this.txtShop.Text = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().ShopName;
                        this.txtShop.Tag = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().ShopID;

                        this.txtUserName.Text = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().RecentlyLoginedUserID;

                        // When a recent user name was filled in, focus jumps straight to the
                        // password box.
                        if (this.txtUserName.Text.Length > 0)
                        {
                            this.txtPassword.Focus();
                        }

                        this.lblMsg.TextMessage = "初始化硬件...";
                        Application.DoEvents();

                        PosModule.HardWareInit();

                        this.lblMsg.TextMessage = "检测系统初始化...";
                        Application.DoEvents();

                        //检测是否第一次启动
                        if (!Login.IsInit())
                        {
                            //弹出配置初始化界面
                            this.LoadConfigure(FrmConfig.Option.Init);

                            // Runs only when Login.IsInit reports the system is not yet set up:
                            // the config form opens in Init mode, then InitializeData(false)
                            // downloads all data, with an empty completion callback.
                            Download download = new Download();

                            //【初次】下载所有数据
                            AsyncExecute.Show("初始化", "请稍后...", exe =>
                            {
                                download.InitializeData(false);
                            }, () =>
                            {
                            });
                        }
                        
                        this.lblMsg.TextMessage = string.Empty;

                        // Set only after every step above succeeds; it unlocks ESC and Close. If an
                        // exception is caught below, it stays false.
                        this.initialized = true;
                    }
                }
            }
            catch (DalyerException)
            {
                // A DalyerException is treated as a damaged database. Yes opens the config form in
                // Init mode, but initialized stays false, so ESC and Close stay blocked; No closes
                // the form.
                if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "数据库损坏是否进行修复。"))
                {
                    this.LoadConfigure(FrmConfig.Option.Init);
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Other startup errors are logged and shown, and the program closes, as setup is
                // incomplete.
                LogManage.Instance.WriterLogs("下载", ex);
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "系统初始化失败!\n" + ex.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Does nothing unless IsLoginCheckUpdate is set. Following the code's own comment, a false
        /// result from CheckWaitingUpdate means data is waiting. For example, if sys_user returns
        /// true and TDefAttribDef returns false, tc_sku is not checked and the user is asked
        /// whether to download all base data.
        /// </summary>
        private void CheckUpdate()
        { 
            bool isLoginCheckUpdate = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().IsLoginCheckUpdate;

            if (this.initialized)
            {
                if (isLoginCheckUpdate)
                {
                    bool isDownload = true;

                    string[] files = new string[] { "sys_user", "TDefAttribDef", "tc_sku" };

                    Download down = new Download();

                    AsyncExecute.Show("数据处理", "正在检测...", exe =>
                    {
                        try
                        {
                            exe.SetMessage(@"数据处理,正在检测...");

                            // The bound of 3 matches the three names in files.
                            for (int i = 0; i < 3; i++)
                            {
                                isDownload = down.CheckWaitingUpdate(files[i]);

                                if (!isDownload) break;
                            }

                            if (!isDownload)//需要下载更新 
                            {
                                if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "服务器有新的文件下载，是否现在下载所有基础数据?(Y/N)"))
                                {
                                    //下载所有基础数据
                                    down.DownloadDetail();
                                }
                            }
                            else
                            {
                                MessageDialog.Instance.ShowInfoDialog("系统提示", "没有最新的基础数据需要更新");
                            }
                        }
                        catch (Exception)
                        {
                            //连接失败
                            MessageDialog.Instance.ShowErrorsDialog("系统提示", "无法成功连接网络,无法检测是否有基础资料需要更新");
                        }
                    }, null, false, true, 3);
                }
            }
        }

        private void LoadVersion()
        {
            this.lblVersion.TextMessage
                = "版本: V " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region Click

        private void link_Help_Click(object sender, EventArgs e)
        {
            this.LoadConfigure(FrmConfig.Option.Config);
        }

        private void link_OK_Click(object sender, EventArgs e)
        {
            // Passes null sender and args; btnOK_Click does not read them.
            btnOK_Click(null, null);
        }

        private void link_Exit_Click(object sender, EventArgs e)
        {
            // Same gate as ESC: the Close link does nothing until startup has finished.
            if (this.initialized)
            {
                this.Close();
            }
        }

        #endregion
    }
}
