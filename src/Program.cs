using System;
using System.Windows.Forms;

namespace Zenbenia.POS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmLogin());
        }
    }
}
