using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.Skins;

namespace Zenbenia.ControlEx
{
    /// <summary>
    /// The work screen (240x320): a title bar, the content panel PanConent and the bottom bar
    /// PanButtom with the Help / OK / Exit captions. The keys go to the virtual handlers: F1
    /// Help, F3 HSearch, F4 HOK, Enter HAccept, Esc HExit, Home Home, the scan trigger (F20)
    /// HScan. DelayLoad runs once after the screen is first shown.
    /// </summary>
    public class BaseForm : HardForm
    {
        protected PanelEx PanConent;
        protected PanelEx PanButtom;

        private LabelEx titleBar;
        private LinkButtonEx link_Help;
        private LinkButtonEx link_OK;
        private LinkButtonEx link_Exit;
        private string okText;
        private string helpMessage;
        private bool delayLoaded;
        private bool closing;

        public BaseForm()
        {
            KeyPreview = true;
            titleBar = ScreenBars.Title();
            PanConent = new PanelEx();
            PanConent.Location = new Point(0, ScreenBars.TitleHeight);
            PanConent.Size = new Size(240, 320 - ScreenBars.TitleHeight - ScreenBars.BottomHeight);
            PanButtom = ScreenBars.Bottom();
            link_Help = ScreenBars.Link(PanButtom, 0, "F1:帮助");
            link_OK = ScreenBars.Link(PanButtom, 1, null);
            link_Exit = ScreenBars.Link(PanButtom, 2, "R:返回");
            OKText = "F4:确定";
            link_Help.Click += new EventHandler(link_Help_Click);
            link_OK.Click += new EventHandler(link_OK_Click);
            link_Exit.Click += new EventHandler(link_Exit_Click);
            Controls.Add(PanConent);
            Controls.Add(PanButtom);
            Controls.Add(titleBar);
        }

        public string Title
        {
            get { return titleBar.Text; }
            set { titleBar.Text = value; }
        }

        public string OKText
        {
            get { return okText; }
            set { okText = value; link_OK.TextMessage = value; }
        }

        public bool OKVisible
        {
            get { return link_OK.Visible; }
            set { link_OK.Visible = value; }
        }

        public string ExitText
        {
            get { return link_Exit.TextMessage; }
            set { link_Exit.TextMessage = value; }
        }

        public bool ExitVisible
        {
            get { return link_Exit.Visible; }
            set { link_Exit.Visible = value; }
        }

        public string HelpText
        {
            get { return link_Help.TextMessage; }
            set { link_Help.TextMessage = value; }
        }

        public bool HelpVisible
        {
            get { return link_Help.Visible; }
            set { link_Help.Visible = value; }
        }

        /// <summary>The text Help() shows.</summary>
        protected string HelpMessage
        {
            get { return helpMessage; }
            set { helpMessage = value; }
        }

        /// <summary>Draws the title and bottom bars with the skin.</summary>
        protected void FreshUI(Skin skin)
        {
            ScreenBars.Skin(skin, titleBar, PanButtom, link_Help, link_OK, link_Exit);
        }

        internal override void RefreshChrome(Skin skin)
        {
            FreshUI(skin);
        }

        #region 热键

        /// <summary>Shows HelpMessage.</summary>
        protected virtual void Help()
        {
            if (!string.IsNullOrEmpty(helpMessage))
                AsyncExecute.ShowDialog("帮助", helpMessage, AlarmIcon.Information);
        }

        protected virtual void HOK() { }

        /// <summary>Leaves the screen.</summary>
        protected virtual void HExit()
        {
            Close();
        }

        protected virtual void HAccept() { }
        protected virtual void HSearch() { }
        protected virtual void HScan() { }
        protected virtual void Home() { }

        /// <summary>Runs once, after the screen is first shown.</summary>
        protected virtual void DelayLoad() { }

        /// <summary>A tap on the OK caption; HOK unless the screen says otherwise.</summary>
        protected virtual void link_OK_Click(object sender, EventArgs e)
        {
            HOK();
        }

        private void link_Help_Click(object sender, EventArgs e)
        {
            Help();
        }

        private void link_Exit_Click(object sender, EventArgs e)
        {
            HExit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys typed into a grid's cell editor are the editor's own.
            if (e.Handled || ScreenBars.FocusedControl(this) is DataGridEx.GridEditor)
                return;
            switch (e.KeyCode)
            {
                case Keys.F1:
                    Help();
                    break;
                case Keys.F3:
                    HSearch();
                    break;
                case Keys.F4:
                    HOK();
                    break;
                case Keys.Enter:
                    HAccept();
                    break;
                case Keys.Escape:
                    // A screen's own Esc handler may have closed it already.
                    if (!closing && !IsDisposed)
                        HExit();
                    break;
                case Keys.Home:
                    Home();
                    break;
                case Keys.F20:
                    HScan();
                    break;
            }
        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (delayLoaded)
                return;
            delayLoaded = true;
            Refresh();
            DelayLoad();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            closing = !e.Cancel;
        }
    }

    /// <summary>
    /// The title bar and the bottom bar of the base screens (BaseForm, FrmSMenu).
    /// </summary>
    internal static class ScreenBars
    {
        public const int TitleHeight = 26;
        public const int BottomHeight = 28;

        public static LabelEx Title()
        {
            LabelEx title = new LabelEx();
            title.Location = new Point(0, 0);
            title.Size = new Size(240, TitleHeight);
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            title.ForeColor = Color.White;
            title.BackColor = Color.SteelBlue;
            title.SizeMode = PictureBoxSizeMode.StretchImage;
            return title;
        }

        public static PanelEx Bottom()
        {
            PanelEx bottom = new PanelEx();
            bottom.Location = new Point(0, 320 - BottomHeight);
            bottom.Size = new Size(240, BottomHeight);
            bottom.BackColor = Color.SteelBlue;
            bottom.SizeMode = PictureBoxSizeMode.StretchImage;
            return bottom;
        }

        /// <summary>A caption in the bottom bar, at place 0 (left), 1 (middle) or 2 (right).</summary>
        public static LinkButtonEx Link(PanelEx bottom, int place, string text)
        {
            LinkButtonEx link = new LinkButtonEx();
            link.Location = new Point(place * 80, 0);
            link.Size = new Size(80, BottomHeight);
            link.SizeMode = PictureBoxSizeMode.StretchImage;
            link.TextColor = Color.White;
            link.TextFont = new Font("Tahoma", 10F, FontStyle.Regular);
            link.BackColor = Color.SteelBlue;
            link.TextMessage = text;
            bottom.Controls.Add(link);
            return link;
        }

        /// <summary>Draws the bars with the skin's images; links are Help, OK (or null), Exit.</summary>
        public static void Skin(Skin skin, LabelEx title, PanelEx bottom, LinkButtonEx help, LinkButtonEx ok, LinkButtonEx exit)
        {
            Image old = title.Background;
            title.Background = skin.POS_LoginBottom();
            Free(old);
            old = bottom.Background;
            bottom.Background = skin.POS_LoginBottom();
            Free(old);
            old = help.Image;
            help.Image = skin.B_SButton1();
            Free(old);
            if (ok != null)
            {
                old = ok.Image;
                ok.Image = skin.B_MiddleBottom();
                Free(old);
            }
            old = exit.Image;
            exit.Image = skin.B_SButton2();
            Free(old);
        }

        private static void Free(Image image)
        {
            if (image != null)
                image.Dispose();
        }

        /// <summary>The control that has the keyboard focus in parent, or null.</summary>
        public static Control FocusedControl(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.ContainsFocus)
                {
                    Control inner = FocusedControl(c);
                    return inner != null ? inner : c;
                }
            }
            return null;
        }
    }
}
