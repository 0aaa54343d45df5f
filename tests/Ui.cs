using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MSProjectCore.Tests
{
    /// <summary>
    /// A user's action in one window: it waits until a visible window of that kind is open.
    /// </summary>
    internal class Step
    {
        public string Name;
        public Func<Form, bool> Matches;
        public Action<Form> Act;
    }

    /// <summary>
    /// Runs a job on one UI thread with its message loop, as MS Project runs the add-in, and plays
    /// the user's part in its windows from a timer on that thread.
    /// </summary>
    internal static class Ui
    {
        private static readonly Control invoker;

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        /// <summary>
        /// Texts of the message boxes the last run showed.
        /// </summary>
        public static List<string> Messages { get; } = new List<string>();

        public static T Run<T>(Func<T> job, params Step[] steps)
        {
            T result = default(T);
            Run(() => { result = job(); }, steps);
            return result;
        }

        public static void Run(Action job, params Step[] steps)
        {
            Exception error = null;
            Messages.Clear();
            invoker.Invoke((Action)(() =>
            {
                Queue<Step> pending = new Queue<Step>(steps);
                DateTime since = DateTime.Now;
                bool acting = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    if (acting || error != null)
                        return;
                    Step step = pending.Count > 0 ? pending.Peek() : null;
                    Form form = Visible().LastOrDefault(f => step != null && step.Matches(f));
                    if (form == null)
                    {
                        Form box = Visible().FirstOrDefault(IsMessageBox);
                        if (step == null && box != null)
                        {
                            error = new Exception("Unexpected message: " + Text(box));
                            Answer(box, null);
                        }
                        else if ((DateTime.Now - since).TotalSeconds > 40)
                        {
                            error = new TimeoutException("No window for: " + step?.Name
                                + "; open: " + string.Join(", ", Visible().Select(f => f.GetType().Name + " '" + f.Text + "' " + (IsMessageBox(f) ? Text(f) : ""))));
                            CloseAll();
                        }
                        return;
                    }
                    pending.Dequeue();
                    acting = true;
                    // Posted, so that a dialog the action opens runs its own loop while steps go on.
                    form.BeginInvoke((Action)(() =>
                    {
                        acting = false;
                        since = DateTime.Now;
                        try
                        {
                            step.Act(form);
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                            CloseAll();
                        }
                    }));
                };
                timer.Start();
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                finally
                {
                    timer.Stop();
                    timer.Dispose();
                }
                if (error == null && pending.Count > 0)
                    error = new Exception("Steps not reached: " + string.Join(", ", pending.Select(p => p.Name)));
            }));
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Waits for a window of the named form class and acts in it.
        /// </summary>
        public static Step Window(string formClass, Action<Form> act)
        {
            return Window(formClass, f => true, act);
        }

        /// <summary>
        /// Waits for a window of the named form class that is ready, and acts in it.
        /// </summary>
        public static Step Window(string formClass, Func<Form, bool> ready, Action<Form> act)
        {
            return new Step { Name = formClass, Matches = f => f.GetType().Name == formClass && ready(f), Act = act };
        }

        /// <summary>
        /// Waits for a message box, keeps its text and answers it with the named button.
        /// </summary>
        public static Step Message(string answer = "OK")
        {
            return new Step { Name = "message", Matches = IsMessageBox, Act = f => Answer(f, answer) };
        }

        /// <summary>
        /// Waits for an open or save dialog, types the file's path and presses the button.
        /// </summary>
        public static Step File(string path, string button)
        {
            return new Step
            {
                Name = "file dialog",
                Matches = f => f.GetType().Name == "DialogForm",
                Act = f =>
                {
                    if (path != null)
                        f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                    f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                }
            };
        }

        public static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Click(Form form, string button)
        {
            Button b = Get<Button>(form, button);
            if (!b.Enabled)
                throw new InvalidOperationException(button + " is disabled");
            b.PerformClick();
        }

        /// <summary>
        /// Selects the row or item whose text is given, as a user's click does.
        /// </summary>
        public static void Select(Form form, string list, string text)
        {
            object control = form.GetType().GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            if (control is ListView view)
                view.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
            else
            {
                ListControl box = (ListControl)control;
                IList items = box is ListBox l ? (IList)l.Items : ((ComboBox)box).Items;
                box.SelectedIndex = items.Cast<object>().Select(box.GetItemText).ToList().IndexOf(text);
            }
        }

        private static IEnumerable<Form> Visible()
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).ToList();
        }

        private static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        private static string Text(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        private static void Answer(Form box, string answer)
        {
            Messages.Add(Text(box));
            Button button = box.Controls.OfType<Button>().FirstOrDefault(b => answer == null || b.Text == answer)
                ?? throw new InvalidOperationException("No button " + answer + " for: " + Text(box));
            button.PerformClick();
        }

        private static void CloseAll()
        {
            foreach (Form form in Visible())
            {
                if (IsMessageBox(form))
                    Answer(form, null);
                else
                    form.Close();
            }
        }
    }
}
