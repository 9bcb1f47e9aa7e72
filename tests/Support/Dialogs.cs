using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// Answers the modal boxes that open on this thread while it is in use, in order, and records
    /// their texts, so that a test never waits on a dialog. A box past the given answers is closed
    /// with Cancel/None after a short while.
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
                if (f.Modal && f.Visible && !seen.Contains(f))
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
    }
}
