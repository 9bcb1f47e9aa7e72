/*
 * A base screen that the constructor assembles from ScreenBars parts: a title label, a content
 * panel sized to fill the gap between the bars, and a bottom bar with two links. Derived screens
 * put their controls into PanContent and set HelpMessage. The Help and Exit links call the same
 * virtual Help and Close that F1 and Esc trigger, so an override of Help applies to both routes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Skins;

namespace Zenbenia.POS.Stock.pand
{
    /// <summary>
    /// A menu screen: title bar, the content panel PanContent and a bottom bar with Help and
    /// Exit captions. F1 shows HelpMessage, Esc closes; the screen sees every key (KeyPreview).
    /// </summary>
    public class FrmSMenu : HardForm
    {
        protected PanelEx PanContent;
        protected PanelEx PanButtom;
        protected LinkButtonEx link_Exit;
        protected LinkButtonEx link_Help;

        private LabelEx titleBar;
        private string helpMessage;

        public FrmSMenu()
        {
            KeyPreview = true;
            titleBar = ScreenBars.Title();
            PanContent = new PanelEx();
            PanContent.Location = new Point(0, ScreenBars.TitleHeight);
            // Height is the 320-pixel screen minus the title and bottom bar heights, so the panel
            // fills exactly the space between them.
            PanContent.Size = new Size(240, 320 - ScreenBars.TitleHeight - ScreenBars.BottomHeight);
            PanContent.SizeMode = PictureBoxSizeMode.StretchImage;
            PanButtom = ScreenBars.Bottom();
            link_Help = ScreenBars.Link(PanButtom, 0, "F1:帮助");
            link_Exit = ScreenBars.Link(PanButtom, 2, "R:返回");
            link_Help.Click += new EventHandler(link_Help_Click);
            link_Exit.Click += new EventHandler(link_Exit_Click);
            Controls.Add(PanContent);
            Controls.Add(PanButtom);
            Controls.Add(titleBar);
        }

        public string Title
        {
            get { return titleBar.Text; }
            set { titleBar.Text = value; }
        }

        /// <summary>The text Help() shows.</summary>
        protected string HelpMessage
        {
            get { return helpMessage; }
            set { helpMessage = value; }
        }

        protected virtual void Help()
        {
            // With a null or empty message, pressing F1 does nothing.
            if (!string.IsNullOrEmpty(helpMessage))
                AsyncExecute.ShowDialog("帮助", helpMessage, AlarmIcon.Information);
        }

        internal override void RefreshChrome(Skin skin)
        {
            // Reapplies the skin to the title bar, the bottom bar and both links.
            ScreenBars.Skin(skin, titleBar, PanButtom, link_Help, null, link_Exit);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, then F1 and Esc are acted on.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F1)
                Help();
            else if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Routes through the virtual Help, so a derived screen's override also runs on a click.
        /// </summary>
        private void link_Help_Click(object sender, EventArgs e)
        {
            Help();
        }

        private void link_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
