using System;
using System.Windows.Forms;
using Zenbenia.Skins;

namespace Zenbenia.ControlEx
{
    public class BaseForm : HardForm
    {
        protected PanelEx PanConent;
        protected PanelEx PanButtom;

        public BaseForm()
        {
            PanConent = new PanelEx();
            PanButtom = new PanelEx();
            Controls.Add(PanConent);
            Controls.Add(PanButtom);
        }

        public string Title { set { } }
        public string OKText { get; set; }
        public bool OKVisible { set { } }
        public string ExitText { set { } }
        public bool ExitVisible { set { } }
        public string HelpText { set { } }
        public bool HelpVisible { set { } }
        protected string HelpMessage { set { } }
        protected void FreshUI(Skin skin) { }
        protected virtual void Help() { }
        protected virtual void HOK() { }
        protected virtual void HExit() { }
        protected virtual void HAccept() { }
        protected virtual void HSearch() { }
        protected virtual void HScan() { }
        protected virtual void Home() { }
        protected virtual void DelayLoad() { }
        protected virtual void link_OK_Click(object sender, EventArgs e) { }
    }
}
