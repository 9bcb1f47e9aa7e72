using System;
using System.Windows.Forms;

namespace Zenbenia.ControlEx
{
    public class AsyncExecute : Form
    {
        public static string ShowMessage { set { throw new NotImplementedException(); } }

        public static void Show(string title, string message, AsyncRunHandler run)
        {
            Show(title, message, run, null, false, true, 0f);
        }

        public static void Show(string title, string message, AsyncRunHandler run, CompletedHandler completed)
        {
            Show(title, message, run, completed, false, true, 0f);
        }

        public static void Show(string title, string message, AsyncRunHandler run, CompletedHandler completed, bool arg5, bool arg6)
        {
            Show(title, message, run, completed, arg5, arg6, 0f);
        }

        public static void Show(string title, string message, AsyncRunHandler run, CompletedHandler completed, bool arg5, bool arg6, float arg7)
        {
            throw new NotImplementedException();
        }

        public static void ShowDialog(string title, string message, AlarmIcon icon)
        {
            ShowDialog(title, message, icon, false, 0);
        }

        public static void ShowDialog(string title, string message, AlarmIcon icon, bool arg4, int arg5)
        {
            throw new NotImplementedException();
        }

        public void SetMessage(string message)
        {
            throw new NotImplementedException();
        }
    }
}
