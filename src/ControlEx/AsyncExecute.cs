using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenbenia.ControlEx
{
    /// <summary>
    /// The progress dialog. Show is modal: it shows the title and message, runs the work and then
    /// the completion on the screen's thread (the work may show message boxes of its own), and
    /// returns when both have run. An exception from either is shown as a message box, with the
    /// icon a ControlException carries, and what was left of them is skipped.
    /// </summary>
    public class AsyncExecute : Form
    {
        private static string showMessage;

        private Label lblMessage;
        private Timer startTimer;
        private AsyncRunHandler run;
        private CompletedHandler completed;
        private Exception error;

        private AsyncExecute(string title, string message, AsyncRunHandler run, CompletedHandler completed)
        {
            this.run = run;
            this.completed = completed;
            Text = title;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ClientSize = new Size(220, 90);
            BackColor = Color.WhiteSmoke;

            Label lblTitle = AsyncExecute.TitleBar(title);

            lblMessage = new Label();
            lblMessage.Text = message;
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;

            Controls.Add(lblMessage);
            Controls.Add(lblTitle);

            // The work starts once the dialog is up.
            startTimer = new Timer();
            startTimer.Interval = 10;
            startTimer.Tick += new EventHandler(StartTimer_Tick);
        }

        /// <summary>A message shown when the work has finished (set by the work or the completion).</summary>
        public static string ShowMessage
        {
            set { showMessage = value; }
        }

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

        /// <summary>
        /// Runs run and then completed under the dialog. A message set with ShowMessage is shown
        /// afterwards for seconds (at least one) or until answered. Every caller passes false,
        /// true for arg5 and arg6, which change nothing here.
        /// </summary>
        public static void Show(string title, string message, AsyncRunHandler run, CompletedHandler completed, bool arg5, bool arg6, float seconds)
        {
            showMessage = null;
            Exception error;
            using (AsyncExecute exe = new AsyncExecute(title, message, run, completed))
            {
                CenterOverScreen(exe);
                exe.ShowDialog();
                error = exe.error;
            }
            if (error != null)
            {
                ControlException ce = error as ControlException;
                ShowDialog(title, error.Message, ce != null ? ce.Icon : AlarmIcon.Error);
            }
            else if (showMessage != null)
            {
                string text = showMessage;
                showMessage = null;
                ShowDialog(title, text, AlarmIcon.Information, true, Math.Max(1, (int)Math.Ceiling(seconds)));
            }
        }

        public static void ShowDialog(string title, string message, AlarmIcon icon)
        {
            ShowDialog(title, message, icon, false, 0);
        }

        /// <summary>A message box; with autoClose it closes itself after seconds.</summary>
        public static void ShowDialog(string title, string message, AlarmIcon icon, bool autoClose, int seconds)
        {
            using (MessageForm box = new MessageForm(title, message, icon, autoClose ? seconds : 0))
            {
                CenterOverScreen(box);
                box.ShowDialog();
            }
        }

        /// <summary>Places box in the middle of the screen shown last.</summary>
        internal static void CenterOverScreen(Form box)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            foreach (Form f in Application.OpenForms)
                if (f.Visible && f != box)
                    area = f.Bounds;
            box.StartPosition = FormStartPosition.Manual;
            box.Location = new Point(area.X + (area.Width - box.Width) / 2, area.Y + (area.Height - box.Height) / 2);
        }

        /// <summary>Changes the dialog's message while the work runs.</summary>
        public void SetMessage(string message)
        {
            lblMessage.Text = message;
            lblMessage.Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            startTimer.Start();
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            startTimer.Stop();
            Refresh();
            try
            {
                if (run != null)
                    run(this);
                if (completed != null)
                    completed();
            }
            catch (Exception ex)
            {
                error = ex;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                startTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The title bar of the progress and message boxes.</summary>
        internal static Label TitleBar(string title)
        {
            Label lblTitle = new Label();
            lblTitle.Text = title;
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 24;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.BackColor = Color.SteelBlue;
            lblTitle.ForeColor = Color.White;
            return lblTitle;
        }
    }

    /// <summary>
    /// The message box of AsyncExecute.ShowDialog and of the screens' help: an icon, the text and
    /// an OK caption; Enter, Esc or a tap on OK closes it.
    /// </summary>
    internal class MessageForm : Form
    {
        private Timer closeTimer;

        public MessageForm(string title, string message, AlarmIcon icon, int seconds)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            KeyPreview = true;
            BackColor = Color.WhiteSmoke;
            int lines = message.Split('\n').Length;
            ClientSize = new Size(230, Math.Min(300, 90 + lines * 15));

            Label lblTitle = AsyncExecute.TitleBar(title);

            Label lblIcon = new Label();
            lblIcon.Location = new Point(6, 32);
            lblIcon.Size = new Size(26, 26);
            lblIcon.TextAlign = ContentAlignment.MiddleCenter;
            lblIcon.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            lblIcon.ForeColor = Color.White;
            switch (icon)
            {
                case AlarmIcon.Error:
                case AlarmIcon.Important:
                    lblIcon.Text = "!";
                    lblIcon.BackColor = Color.Firebrick;
                    break;
                case AlarmIcon.Warning:
                case AlarmIcon.Exclamation:
                    lblIcon.Text = "!";
                    lblIcon.BackColor = Color.DarkOrange;
                    break;
                default:
                    lblIcon.Text = "i";
                    lblIcon.BackColor = Color.SteelBlue;
                    break;
            }

            TextBox txtMessage = new TextBox();
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.BackColor = BackColor;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.TabStop = false;
            txtMessage.Text = message.Replace("\r\n", "\n").Replace("\n", "\r\n");
            txtMessage.Location = new Point(38, 32);
            txtMessage.Size = new Size(186, ClientSize.Height - 70);

            LinkButtonEx linkOK = new LinkButtonEx();
            linkOK.TextMessage = "OK:确定";
            linkOK.TextColor = Color.White;
            linkOK.BackColor = Color.SteelBlue;
            linkOK.Size = new Size(80, 26);
            linkOK.Location = new Point((230 - 80) / 2, ClientSize.Height - 32);
            linkOK.Click += new EventHandler(LinkOK_Click);

            Controls.Add(txtMessage);
            Controls.Add(lblIcon);
            Controls.Add(linkOK);
            Controls.Add(lblTitle);

            if (seconds > 0)
            {
                closeTimer = new Timer();
                closeTimer.Interval = seconds * 1000;
                closeTimer.Tick += new EventHandler(LinkOK_Click);
                closeTimer.Start();
            }
        }

        private void LinkOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && closeTimer != null)
                closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
