/*
 * A configuration dialog with four tabs: web server URL and barcode digit count, update and
 * database repair actions, skin selection with a preview, and shop phone and address. The Option
 * passed to the constructor sets the mode. Config mode starts the power watch on load and stops it
 * on closing, while Init mode disables the update and theme tabs. OnLoad fills the URL and digit
 * count from the shared Configure singleton, and HOK validates, confirms, writes them back and
 * persists the file. The skin list is filled only the first time the theme tab is selected, and
 * after that each skin choice is applied to the running UI at once.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Zenbenia.DAL.Update;
using Zenbenia.DAL;
using Zenbenia.Skins;
using Zenbenia.Entity;
using Zenbenia.ControlEx;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Config;

namespace Zenbenia.POS.Configure
{
    public class FrmConfig : Zenbenia.ControlEx.BaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tapServer;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox chk_Voice;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private Zenbenia.ControlEx.TextboxEx txtURL;
        private System.Windows.Forms.TabPage tabPage2;
        private Zenbenia.ControlEx.ButtonEx btnDown;
        private Zenbenia.ControlEx.ButtonEx btnUpdateCFG;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.PictureBox picSkin;
        private Zenbenia.ControlEx.LabelEx labelEx1;
        private Zenbenia.ControlEx.ComboboxEx comSkins;
        private Zenbenia.ControlEx.LabelEx labelEx3;
        private Zenbenia.ControlEx.TextboxEx txtKeepDeci;
        private Zenbenia.ControlEx.LabelEx labelEx4;
        private Zenbenia.ControlEx.LabelEx labelEx5;
        private Zenbenia.ControlEx.LabelEx labelEx6;
        private Zenbenia.ControlEx.ComboboxEx comAllot;
        private System.Windows.Forms.CheckBox chkMarkBlance;
        private System.Windows.Forms.TabPage tabPage4;
        private Zenbenia.ControlEx.TextboxEx txt_shopadd;
        private Zenbenia.ControlEx.LabelEx labelEx7;
        private Zenbenia.ControlEx.LabelEx labelEx8;
        private Zenbenia.ControlEx.TextboxEx txt_shoptel;
        private System.Windows.Forms.CheckBox chkLoginCheckUpdate;
        private System.Windows.Forms.ComboBox comboxPrint;
        private System.Windows.Forms.Label labPrint;
        private System.Windows.Forms.CheckBox chkStrideStoreVip;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.CheckBox chkAutoSavePand;
        private Zenbenia.ControlEx.ButtonEx buttonEx1;
        /// <summary>
        /// Stays false while comSkins is being filled so the SelectedValueChanged handler does not
        /// apply a skin during population, and is set true only after the default skin has been
        /// selected.
        /// </summary>
        private bool canchanged;
        private static AsyncRunHandler co;
        /// <summary>
        /// Shared settings object; GetParams&lt;ConfigureParam&gt;() is read on load, its
        /// properties are assigned in HOK, and SaveConfig then persists them.
        /// </summary>
        private Zenbenia.ControlEx.Configure.Configure conf = Zenbenia.ControlEx.Configure.Configure.Instance;
        /// <summary>
        /// 初始化状态
        /// </summary>
        //是否初始化
        private bool Init = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the four tab pages and their controls; several server-tab options are created
        /// with Visible set to false, and numericUpDown1 is limited to 0 through 5.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonEx1 = new Zenbenia.ControlEx.ButtonEx();
            this.btnDown = new Zenbenia.ControlEx.ButtonEx();
            this.btnUpdateCFG = new Zenbenia.ControlEx.ButtonEx();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkAutoSavePand = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.chkStrideStoreVip = new System.Windows.Forms.CheckBox();
            this.comboxPrint = new System.Windows.Forms.ComboBox();
            this.labPrint = new System.Windows.Forms.Label();
            this.chkLoginCheckUpdate = new System.Windows.Forms.CheckBox();
            this.chkMarkBlance = new System.Windows.Forms.CheckBox();
            this.comAllot = new Zenbenia.ControlEx.ComboboxEx();
            this.labelEx6 = new Zenbenia.ControlEx.LabelEx();
            this.txtKeepDeci = new Zenbenia.ControlEx.TextboxEx();
            this.labelEx4 = new Zenbenia.ControlEx.LabelEx();
            this.labelEx5 = new Zenbenia.ControlEx.LabelEx();
            this.chk_Voice = new System.Windows.Forms.CheckBox();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.txtURL = new Zenbenia.ControlEx.TextboxEx();
            this.tapServer = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.labelEx3 = new Zenbenia.ControlEx.LabelEx();
            this.picSkin = new System.Windows.Forms.PictureBox();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.comSkins = new Zenbenia.ControlEx.ComboboxEx();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.txt_shopadd = new Zenbenia.ControlEx.TextboxEx();
            this.labelEx7 = new Zenbenia.ControlEx.LabelEx();
            this.labelEx8 = new Zenbenia.ControlEx.LabelEx();
            this.txt_shoptel = new Zenbenia.ControlEx.TextboxEx();
            this.PanConent.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tapServer.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.tapServer);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage2.Controls.Add(this.buttonEx1);
            this.tabPage2.Controls.Add(this.btnDown);
            this.tabPage2.Controls.Add(this.btnUpdateCFG);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 218);
            this.tabPage2.Text = "更新";
            // 
            // buttonEx1
            // 
            this.buttonEx1.Location = new System.Drawing.Point(54, 159);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Size = new System.Drawing.Size(122, 32);
            this.buttonEx1.TabIndex = 54;
            this.buttonEx1.Text = "修复数据库";
            this.buttonEx1.Click += new System.EventHandler(this.buttonEx1_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(54, 80);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(122, 31);
            this.btnDown.TabIndex = 1;
            this.btnDown.Text = "立即检查更新";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUpdateCFG
            // 
            this.btnUpdateCFG.Location = new System.Drawing.Point(54, 37);
            this.btnUpdateCFG.Name = "btnUpdateCFG";
            this.btnUpdateCFG.Size = new System.Drawing.Size(122, 31);
            this.btnUpdateCFG.TabIndex = 0;
            this.btnUpdateCFG.Text = "更新设置...";
            this.btnUpdateCFG.Click += new System.EventHandler(this.btnUpdateCFG_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage1.Controls.Add(this.chkAutoSavePand);
            this.tabPage1.Controls.Add(this.numericUpDown1);
            this.tabPage1.Controls.Add(this.chkStrideStoreVip);
            this.tabPage1.Controls.Add(this.comboxPrint);
            this.tabPage1.Controls.Add(this.labPrint);
            this.tabPage1.Controls.Add(this.chkLoginCheckUpdate);
            this.tabPage1.Controls.Add(this.chkMarkBlance);
            this.tabPage1.Controls.Add(this.comAllot);
            this.tabPage1.Controls.Add(this.labelEx6);
            this.tabPage1.Controls.Add(this.txtKeepDeci);
            this.tabPage1.Controls.Add(this.labelEx4);
            this.tabPage1.Controls.Add(this.labelEx5);
            this.tabPage1.Controls.Add(this.chk_Voice);
            this.tabPage1.Controls.Add(this.labelEx2);
            this.tabPage1.Controls.Add(this.txtURL);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(232, 218);
            this.tabPage1.Text = "服务器配置";
            // 
            // chkAutoSavePand
            // 
            this.chkAutoSavePand.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkAutoSavePand.Location = new System.Drawing.Point(3, 122);
            this.chkAutoSavePand.Name = "chkAutoSavePand";
            this.chkAutoSavePand.Size = new System.Drawing.Size(125, 20);
            this.chkAutoSavePand.TabIndex = 47;
            this.chkAutoSavePand.Text = "启用盘点实时保存";
            this.chkAutoSavePand.Visible = false;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(132, 76);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(97, 24);
            this.numericUpDown1.TabIndex = 2;
            // 
            // chkStrideStoreVip
            // 
            this.chkStrideStoreVip.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkStrideStoreVip.Location = new System.Drawing.Point(136, 196);
            this.chkStrideStoreVip.Name = "chkStrideStoreVip";
            this.chkStrideStoreVip.Size = new System.Drawing.Size(95, 20);
            this.chkStrideStoreVip.TabIndex = 41;
            this.chkStrideStoreVip.Text = "跨门店会员";
            this.chkStrideStoreVip.Visible = false;
            // 
            // comboxPrint
            // 
            this.comboxPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.comboxPrint.Items.Add("Bravavo");
            this.comboxPrint.Items.Add("Ixsalia");
            this.comboxPrint.Items.Add("LANTAVIK");
            this.comboxPrint.Location = new System.Drawing.Point(76, 170);
            this.comboxPrint.Name = "comboxPrint";
            this.comboxPrint.Size = new System.Drawing.Size(153, 21);
            this.comboxPrint.TabIndex = 35;
            this.comboxPrint.Visible = false;
            // 
            // labPrint
            // 
            this.labPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labPrint.Location = new System.Drawing.Point(3, 171);
            this.labPrint.Name = "labPrint";
            this.labPrint.Size = new System.Drawing.Size(73, 20);
            this.labPrint.Text = "打印格式:";
            this.labPrint.Visible = false;
            // 
            // chkLoginCheckUpdate
            // 
            this.chkLoginCheckUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkLoginCheckUpdate.Location = new System.Drawing.Point(3, 194);
            this.chkLoginCheckUpdate.Name = "chkLoginCheckUpdate";
            this.chkLoginCheckUpdate.Size = new System.Drawing.Size(137, 20);
            this.chkLoginCheckUpdate.TabIndex = 29;
            this.chkLoginCheckUpdate.Text = "登陆检查资料更新";
            this.chkLoginCheckUpdate.Visible = false;
            // 
            // chkMarkBlance
            // 
            this.chkMarkBlance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkMarkBlance.Location = new System.Drawing.Point(132, 103);
            this.chkMarkBlance.Name = "chkMarkBlance";
            this.chkMarkBlance.Size = new System.Drawing.Size(117, 20);
            this.chkMarkBlance.TabIndex = 24;
            this.chkMarkBlance.Text = "启用商场结算";
            this.chkMarkBlance.Visible = false;
            // 
            // comAllot
            // 
            this.comAllot.Items.Add("最贵商品");
            this.comAllot.Items.Add("最高折扣");
            this.comAllot.Location = new System.Drawing.Point(132, 141);
            this.comAllot.Name = "comAllot";
            this.comAllot.Size = new System.Drawing.Size(100, 23);
            this.comAllot.TabIndex = 19;
            this.comAllot.Visible = false;
            // 
            // labelEx6
            // 
            this.labelEx6.Background = null;
            this.labelEx6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx6.Location = new System.Drawing.Point(-1, 145);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new System.Drawing.Size(140, 17);
            this.labelEx6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx6.Text = "四舍五入取整分摊设置";
            this.labelEx6.Visible = false;
            // 
            // txtKeepDeci
            // 
            this.txtKeepDeci.CanSelectedAll = true;
            this.txtKeepDeci.F2NotTab = false;
            this.txtKeepDeci.InputType = Zenbenia.ControlEx.InputType.Double;
            this.txtKeepDeci.Location = new System.Drawing.Point(132, 129);
            this.txtKeepDeci.Name = "txtKeepDeci";
            this.txtKeepDeci.Size = new System.Drawing.Size(97, 23);
            this.txtKeepDeci.TabIndex = 13;
            this.txtKeepDeci.Text = "0.0";
            this.txtKeepDeci.Visible = false;
            // 
            // labelEx4
            // 
            this.labelEx4.Background = null;
            this.labelEx4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx4.Location = new System.Drawing.Point(-1, 134);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(102, 17);
            this.labelEx4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx4.Text = "四舍五入小数位";
            this.labelEx4.Visible = false;
            // 
            // labelEx5
            // 
            this.labelEx5.Background = null;
            this.labelEx5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx5.Location = new System.Drawing.Point(-1, 81);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(129, 19);
            this.labelEx5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx5.Text = "扫描条码截取的位数";
            // 
            // chk_Voice
            // 
            this.chk_Voice.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chk_Voice.Location = new System.Drawing.Point(3, 103);
            this.chk_Voice.Name = "chk_Voice";
            this.chk_Voice.Size = new System.Drawing.Size(98, 20);
            this.chk_Voice.TabIndex = 1;
            this.chk_Voice.Text = "扫描声音";
            this.chk_Voice.Visible = false;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx2.Location = new System.Drawing.Point(3, 5);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(226, 17);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "Web服务器URL";
            // 
            // txtURL
            // 
            this.txtURL.CanSelectedAll = true;
            this.txtURL.F2NotTab = true;
            this.txtURL.InputType = Zenbenia.ControlEx.InputType.None;
            this.txtURL.Location = new System.Drawing.Point(3, 25);
            this.txtURL.Multiline = true;
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(226, 45);
            this.txtURL.TabIndex = 0;
            // 
            // tapServer
            // 
            this.tapServer.Controls.Add(this.tabPage1);
            this.tapServer.Controls.Add(this.tabPage2);
            this.tapServer.Controls.Add(this.tabPage3);
            this.tapServer.Controls.Add(this.tabPage4);
            this.tapServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tapServer.Location = new System.Drawing.Point(0, 0);
            this.tapServer.Name = "tapServer";
            this.tapServer.SelectedIndex = 0;
            this.tapServer.Size = new System.Drawing.Size(240, 247);
            this.tapServer.TabIndex = 3;
            this.tapServer.TabStop = false;
            this.tapServer.SelectedIndexChanged += new System.EventHandler(this.tapServer_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage3.Controls.Add(this.labelEx3);
            this.tabPage3.Controls.Add(this.picSkin);
            this.tabPage3.Controls.Add(this.labelEx1);
            this.tabPage3.Controls.Add(this.comSkins);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(232, 218);
            this.tabPage3.Text = "主题";
            // 
            // labelEx3
            // 
            this.labelEx3.Background = null;
            this.labelEx3.Location = new System.Drawing.Point(4, 15);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(36, 17);
            this.labelEx3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx3.Text = "主题";
            // 
            // picSkin
            // 
            this.picSkin.Location = new System.Drawing.Point(40, 38);
            this.picSkin.Name = "picSkin";
            this.picSkin.Size = new System.Drawing.Size(189, 177);
            this.picSkin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // labelEx1
            // 
            this.labelEx1.Background = null;
            this.labelEx1.Location = new System.Drawing.Point(4, 40);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(36, 17);
            this.labelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx1.Text = "预览";
            // 
            // comSkins
            // 
            this.comSkins.Location = new System.Drawing.Point(40, 12);
            this.comSkins.Name = "comSkins";
            this.comSkins.Size = new System.Drawing.Size(189, 23);
            this.comSkins.TabIndex = 0;
            this.comSkins.SelectedValueChanged += new System.EventHandler(this.comSkins_SelectedValueChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage4.Controls.Add(this.txt_shopadd);
            this.tabPage4.Controls.Add(this.labelEx7);
            this.tabPage4.Controls.Add(this.labelEx8);
            this.tabPage4.Controls.Add(this.txt_shoptel);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(232, 218);
            this.tabPage4.Text = "店铺";
            // 
            // txt_shopadd
            // 
            this.txt_shopadd.CanSelectedAll = true;
            this.txt_shopadd.F2NotTab = false;
            this.txt_shopadd.InputType = Zenbenia.ControlEx.InputType.None;
            this.txt_shopadd.Location = new System.Drawing.Point(54, 71);
            this.txt_shopadd.Multiline = true;
            this.txt_shopadd.Name = "txt_shopadd";
            this.txt_shopadd.Size = new System.Drawing.Size(162, 138);
            this.txt_shopadd.TabIndex = 6;
            // 
            // labelEx7
            // 
            this.labelEx7.Background = null;
            this.labelEx7.Location = new System.Drawing.Point(3, 27);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(37, 17);
            this.labelEx7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx7.Text = "电话";
            // 
            // labelEx8
            // 
            this.labelEx8.Background = null;
            this.labelEx8.Location = new System.Drawing.Point(3, 71);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new System.Drawing.Size(37, 17);
            this.labelEx8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx8.Text = "地址";
            // 
            // txt_shoptel
            // 
            this.txt_shoptel.CanSelectedAll = true;
            this.txt_shoptel.F2NotTab = false;
            this.txt_shoptel.InputType = Zenbenia.ControlEx.InputType.None;
            this.txt_shoptel.Location = new System.Drawing.Point(54, 21);
            this.txt_shoptel.Name = "txt_shoptel";
            this.txt_shoptel.Size = new System.Drawing.Size(162, 23);
            this.txt_shoptel.TabIndex = 1;
            // 
            // FrmConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitText = "R:退出";
            this.ExitVisible = true;
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "FrmConfig";
            this.OKVisible = true;
            this.Title = "配置";
            this.PanConent.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tapServer.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// 配置选项
        /// </summary>
        public enum Option
        {
            /// <summary>
            /// 程序初始化
            /// </summary>
            Init = 0,
            /// <summary>
            /// 程序正常配置
            /// </summary>
            Config = 1,
            /// <summary>
            /// 无选项
            /// </summary>
            None = 2,
        }
        

        /// <summary>
        /// Stays None when the parameterless constructor is used, so neither the power watch nor
        /// the tab disabling in OnLoad happens.
        /// </summary>
        private Option op = Option.None;


        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the mode is
        /// stored.
        /// </summary>
        public FrmConfig(Option p)
            : this()
        {
            op = p;
        }

        public FrmConfig() { InitializeComponent(); }

        protected override void Help()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("F2：控制焦点切换\n\n");
            sb.Append("F4：保存数据\n\n");
            // Explains numericUpDown1: digits are cut from the right end of the scanned code, so
            // cutting 2 from 20090731 leaves 200907.
            sb.Append("扫描条码截取的位数：从右到左的顺序截取，如20090731截取2位，截取后为200907)");
            this.HelpMessage = sb.ToString();
            base.Help();
        }
        //关闭
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Matches the POS_StartWatchPower call that OnLoad makes only in Config mode.
            if (op == Option.Config)
                this.POS_StopWatchPower();
            base.OnClosing(e);
        }
        /// <summary>
        /// 执行窗体初始化历程
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            //根据初始化状体选择禁用的项
            if (op == Option.Config)
                this.POS_StartWatchPower();
            else if (op == Option.Init)//初次初始化
            {
                // On first-time setup only the server and shop tabs stay usable.
                this.tabPage2.Enabled = false;
                this.tabPage3.Enabled = false;
            }
            base.OnLoad(e);
            // Settings are read after base.OnLoad, so they overwrite any values the controls were
            // given during layout.
            this.txtURL.Text = this.conf.GetParams<ConfigureParam>().WebURL;
            string strDelayTime=this.conf.GetParams<ConfigureParam>().DelayDay;
            // DelayDay is stored as text; an empty value shows as 0, and HOK writes it back with
            // Value.ToString(), so 3 round-trips as "3".
            this.numericUpDown1.Value = string.IsNullOrEmpty(strDelayTime) ? 0 : decimal.Parse(strDelayTime);
            this.txtURL.Focus();
        }
        /// <summary>
        /// 验证输入的合法性
        /// </summary>
        /// <returns></returns>
        private bool ValidInput()
        {
            // Trim makes a URL of only spaces count as empty.
            if (string.IsNullOrEmpty(txtURL.Text.Trim()))
            {
                MessageDialog.Instance.ShowInfoDialog("系统提示", "请设置WEB服务器URL!");
                txtURL.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 执行保存操作
        /// </summary>
        protected override void HOK()
        {
            if (ValidInput())
            {
                // Nothing is written to conf unless the user confirms.
                if (MessageDialog.Instance.ShowQuentionDialog("系统提示", "确认保存配置?") == DialogResult.Yes)
                {
                    this.conf.GetParams<ConfigureParam>().WebURL = this.txtURL.Text.Trim();
                    this.conf.GetParams<ConfigureParam>().DelayDay = this.numericUpDown1.Value.ToString();
                    //存储主题
                    if (this.comSkins.Items.Count > 0)
                        SkinRead.SetDefaultSkin(this.comSkins.SelectedValue.ToString());
                    // The skin default was already stored before this call, so it is kept even
                    // when saving the configuration fails.
                    if (this.conf.SaveConfig())
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "保存配置文件成功!");
                        // Setting DialogResult closes the form when it is shown modally and
                        // reports OK to the caller.
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // A failed save leaves DialogResult unset; the form closes only if the
                        // question dialog returns Yes.
                        if (MessageDialog.Instance.ShowQuentionDialog("系统提示", "保存配置文件失败!\n是否关闭本窗体") == DialogResult.Yes)
                            this.Close();
                    }
                }
            }
        }

        private void btnUpdateCFG_Click(object sender, EventArgs e)
        {
            // The update settings action and the immediate update check both go through
            // UpdateModule.Start; only the UpdateOption differs.
            UpdateModule.Start(UpdateOption.UpdateConfig);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
           
            // Without a GPRS connection, an AsyncExecute dialog with an empty work action is shown
            // before the update check starts.
            if (!this.POS_GPRSConnected)//无网络时重新连接
            {
                AsyncExecute.Show("更新检查", "准备检查更新...", (exe) => { }, null);
            }
            UpdateModule.Start(UpdateOption.Update);
        }

        //控制颜色变化
        private void tapServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            //主题
            if (!Init && tapServer.SelectedIndex == 2)
            {
                // The empty-list check together with the Init flag makes the skin list load only
                // once, on the first visit to tab index 2.
                if (comSkins.Items.Count == 0)
                {
                    // Items show SkinDescription and carry SkinName as their value, which is what
                    // SetDefaultSkin and CreateInstance receive.
                    comSkins.SetValueByEntity<SkinItems>(SkinOption.Instance.SkinItem(), "SkinDescription", "SkinName");
                    //显示主题图片
                    picSkin.Image = SkinOption.Instance.SkinDefault.Demo();
                    // The default skin is selected while canchanged is still false, so this
                    // selection does not rebuild or reapply the skin.
                    if (comSkins.Items.Count > 0)
                        comSkins.SelectedValue = SkinRead.DefaultSkin();
                    canchanged = true;
                    Init = true;
                }
            }
        }
        //更新风格
        private void comSkins_SelectedValueChanged(object sender, EventArgs e)
        {
            // The chosen skin is created from its name, previewed, used to refresh this form, and
            // then set and applied through SkinOption, so the change takes effect before the
            // configuration is saved.
            if (canchanged && comSkins.Items.Count > 0)
            {
                //创建主题
                Skin skin = SkinRead.CreateInstance(comSkins.SelectedValue.ToString());
                //显示主题图片
                picSkin.Image = skin.Demo();
                //转化 
                this.FreshUI(skin);
                //设置风格
                SkinOption.Instance.SetSkin(skin);
                //应用Skin
                SkinOption.Instance.Apply();
            }
        }

        /// <summary>
        /// 修复数据库
        /// </summary>
        private void buttonEx1_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageDialog.Instance.ShowQuentionDialog("系统提示", "请确认是否修复数据库。") == DialogResult.Yes)
                {
                    IDALayer dal = DalFactory.SqlCeDAL();
                    // A repair runs only when the test connection fails; a database that connects
                    // reports no damage.
                    if (dal.TestConnection() == false)
                    {
                        //备份数据库
                        string forDBFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\pos.sdf";
                        // A bak folder beside the executing assembly holds the copies and is
                        // created on first use.
                        string backDBFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\bak";
                        if (!Directory.Exists(backDBFilePath))
                        {
                            Directory.CreateDirectory(backDBFilePath);
                        }
                        // The copy name ends in the date as yyyyMMdd and overwrite is allowed, so
                        // a second repair on the same day replaces that day's backup.
                        File.Copy(forDBFilePath, backDBFilePath + @"\pos.sdf" + DateTime.Now.ToString("yyyyMMdd"), true);
                        using (SqlCeEngine engine = new SqlCeEngine(dal.GetConnectionString()))//连接
                        {
                            // The engine works on the connection string of the same data layer
                            // that failed its connection test.
                            engine.Repair(null, RepairOption.RecoverCorruptedRows);//修复
                        }
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "数据库修复成功。");
                    }
                    else
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "数据库没有损害，无需修复。");
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed backup copy before the repair, ends in the
                // same failure message.
                MessageDialog.Instance.ShowInfoDialog("系统提示", "数据库修复失败。");
            }
        }
    }
}
