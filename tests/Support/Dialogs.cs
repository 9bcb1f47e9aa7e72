using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// Answers the modal boxes that open on this thread while it is in use, in order, and records
    /// their texts, so that a test never waits on a dialog. A box past the given answers is closed
    /// with Cancel/None after a short while. AsyncExecute's progress dialog is not a box: it closes
    /// itself when its work is done.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<DialogResult> answers;
        private readonly Timer timer = new Timer();
        private readonly List<Form> seen = new List<Form>();
        public readonly List<string> Texts = new List<string>();

        private Dialogs(DialogResult[] answers)
        {
            this.answers = new Queue<DialogResult>(answers);
            foreach (Form f in Application.OpenForms)
                seen.Add(f);
            timer.Interval = 30;
            timer.Tick += new EventHandler(Tick);
            timer.Start();
        }

        public static Dialogs Answer(params DialogResult[] answers)
        {
            return new Dialogs(answers);
        }

        /// <summary>All recorded texts in one string, for Assert.Contains.</summary>
        public string All
        {
            get { return string.Join("\n", Texts.ToArray()); }
        }

        private void Tick(object sender, EventArgs e)
        {
            Form box = null;
            foreach (Form f in Application.OpenForms)
                if (f.Modal && f.Visible && !seen.Contains(f) && !(f is Zenbenia.ControlEx.AsyncExecute))
                    box = f;
            if (box == null)
                return;
            seen.Add(box);
            Texts.Add(box.Text + ": " + TextOf(box));
            DialogResult answer = answers.Count > 0 ? answers.Dequeue() : DialogResult.Cancel;
            box.DialogResult = answer;
        }

        private static string TextOf(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
                return (string)field.GetValue(box);
            List<string> parts = new List<string>();
            Collect(box, parts);
            return string.Join(" ", parts.ToArray());
        }

        private static void Collect(Control control, List<string> parts)
        {
            foreach (Control c in control.Controls)
            {
                if (c is Label || c is TextBox)
                    parts.Add(c.Text);
                Collect(c, parts);
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// Presses key on the control of form that has the focus, as the keyboard does: the
        /// message is queued to that control and goes through the screen's key preview and the
        /// control's own handling. Boxes the key opens are answered while this waits.
        /// </summary>
        public static void Press(Form form, Keys key)
        {
            Send(form, key);
            Application.DoEvents();
        }

        /// <summary>Queues key to the focused control of form, as Press does, without waiting for it.</summary>
        public static void Send(Form form, Keys key)
        {
            Control target = FocusedControl(form);
            Post(target == null ? form : target, 0x100, (int)key, 0);
            Post(target == null ? form : target, 0x101, (int)key, 0);
        }

        /// <summary>Types text (letters and digits) into the focused control of form.</summary>
        public static void Type(Form form, string text)
        {
            foreach (char c in text.ToUpperInvariant())
                Press(form, (Keys)c);
        }

        /// <summary>Taps control in its middle, as the stylus does.</summary>
        public static void Tap(Control control)
        {
            Tap(control, new Rectangle(Point.Empty, control.Size));
        }

        /// <summary>Taps control in the middle of an area of it (a grid's cell, say).</summary>
        public static void Tap(Control control, Rectangle area)
        {
            int point = (area.Y + area.Height / 2) << 16 | (area.X + area.Width / 2);
            Post(control, 0x201, 1, point);
            Post(control, 0x202, 0, point);
            Application.DoEvents();
        }

        /// <summary>Runs the message loop until condition holds; false when milliseconds pass first.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        private static Control FocusedControl(Control parent)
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

        /// <summary>Queues a window message to control through Mono's own message queue.</summary>
        private static void Post(Control control, int msg, int wParam, int lParam)
        {
            Assembly forms = typeof(Form).Assembly;
            Type msgType = forms.GetType("System.Windows.Forms.Msg");
            MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null,
                new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            post.Invoke(null, new object[] { control.Handle, Enum.ToObject(msgType, msg), (IntPtr)wParam, (IntPtr)lParam });
        }
    }
}
