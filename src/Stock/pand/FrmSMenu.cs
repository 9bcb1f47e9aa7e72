using System;
using System.Windows.Forms;
using Zenbenia.ControlEx;

namespace Zenbenia.POS.Stock.pand
{
    public class FrmSMenu : HardForm
    {
        protected PanelEx PanContent;
        protected PanelEx PanButtom;
        protected LinkButtonEx link_Exit;
        protected LinkButtonEx link_Help;

        public FrmSMenu()
        {
            PanContent = new PanelEx();
            PanButtom = new PanelEx();
            link_Exit = new LinkButtonEx();
            link_Help = new LinkButtonEx();
            PanButtom.Controls.Add(link_Help);
            PanButtom.Controls.Add(link_Exit);
            Controls.Add(PanContent);
            Controls.Add(PanButtom);
        }

        public string Title { set { } }
        protected string HelpMessage { set { } }
        protected virtual void Help() { }
    }
}
