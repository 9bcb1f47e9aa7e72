/*
 * Wraps MessageBox.Show with a fixed button set, icon and default button for each kind of dialog,
 * so callers pass only a title and a message, and reaches them through one shared instance that is
 * created on first use.
 */
using System.Windows.Forms;

namespace Zenbenia.POS
{
    /// <summary>
    /// 系统Message对话框类
    /// </summary>
    public class MessageDialog
    {
        private static MessageDialog _instance = null;
        /// <summary>
        /// 生成MessageDialog实例
        /// </summary>
        public static MessageDialog Instance
        {
            get
            {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new MessageDialog();
                }
                return MessageDialog._instance;
            }
        }

        /// <summary>
        /// 弹出提示信息框
        /// </summary>
        public void ShowInfoDialog(string title, string infomations)
        {
            MessageBox.Show(infomations, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 弹出询问框
        /// </summary>
        public DialogResult ShowQuentionDialog(string title, string infomations)
        {
            // Returns the pressed button, which callers compare with DialogResult.Yes or No; Yes,
            // the first button, is the default.
            return MessageBox.Show(infomations, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 弹出错误框
        /// </summary>
        public void ShowErrorsDialog(string title, string infomations)
        {
            // The Hand icon is the stop/error icon, which sets this apart from the Exclamation
            // icon of ShowInfoDialog.
            MessageBox.Show(infomations, title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// 弹出是/否/取消询问框
        /// </summary>
        public DialogResult ShowQuentionDialog2(string title, string infomations)
        {
            // Adds Cancel as a third possible result, and Yes is still the default button.
            return MessageBox.Show(infomations, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }
    }
}
