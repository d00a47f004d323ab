using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TypePal;
using TypePal.Services;
using TypePal.Test;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TypePal.Tests
{
    /// <summary>
    /// Runs the program's window on its own UI thread, as Program.Main does, so that timers,
    /// workers and modal dialogs work while a test drives it from outside.
    /// </summary>
    internal static class App
    {
        private static MainForm form;
        private static readonly ManualResetEventSlim ready = new ManualResetEventSlim();

        internal static MainForm Form => form ?? Start();

        /// <summary>
        /// Where the version check finds no server: tests call no address outside this machine.
        /// </summary>
        internal const string NoServer = "http://127.0.0.1:9/typepal/version";

        /// <summary>
        /// The first start of a run begins from the default settings and an empty history. Each
        /// window that closes is followed by a new one on the same thread, as Mono's WinForms
        /// keeps its synchronization context on the first UI thread.
        /// </summary>
        private static MainForm Start()
        {
            string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            System.IO.File.WriteAllText(Path.Combine(folder, "config.db"), "versionApiUrl=" + NoServer + "\n");
            System.IO.File.Delete(Path.Combine(folder, "clipboard.db"));
            var thread = new Thread(() =>
            {
                while (true)
                {
                    Config.items = null;
                    form = new MainForm();
                    form.Shown += (s, e) => ready.Set();
                    Application.Run(form);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(ready.Wait(20000), "the window did not open");
            return form;
        }

        /// <summary>
        /// Closes the window the way the user does, so that its settings are saved, and waits for
        /// the next one, which reads them again.
        /// </summary>
        internal static MainForm Restart()
        {
            // The Debug start runs the self-test; a second start while it runs cannot start it again.
            var selfTest = (BackgroundWorker)typeof(TestMain).GetField("worker", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            WaitFor(() => !Kernel.bgw.IsBusy && !selfTest.IsBusy, "the self-test to end", 30000);
            ready.Reset();
            Ui(() => form.Close());
            Assert.True(ready.Wait(20000), "the window did not open again");
            return form;
        }

        internal static T Ui<T>(Func<T> func) => (T)Form.Invoke(func);

        internal static void Ui(System.Action action) => Form.Invoke(action);

        /// <summary>
        /// Starts an action that may open a modal dialog, without waiting for it.
        /// </summary>
        internal static void Post(System.Action action) => Form.BeginInvoke(action);

        internal static void WaitFor(Func<bool> condition, string what, int ms = 15000)
        {
            var deadline = DateTime.Now.AddMilliseconds(ms);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < deadline, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for a modal dialog, closes it with the answer and returns its caption.
        /// </summary>
        internal static string Answer(DialogResult answer)
        {
            Form dialog = null;
            WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)) != null, "a dialog");
            string caption = Ui(() => dialog.Text);
            Ui(() => dialog.DialogResult = answer);
            WaitFor(() => !dialog.Visible, "the dialog to close");
            return caption;
        }

        /// <summary>
        /// Answers Mono's open or save dialog with a path and returns the file name it proposed.
        /// </summary>
        internal static string AnswerFileDialog(string path)
        {
            Form dialog = null;
            WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)) != null, "a file dialog");
            string proposed = Ui(() =>
            {
                var controls = All(dialog).ToList();
                ComboBox name = controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                string text = name.Text;
                name.Text = path;
                controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                return text;
            });
            WaitFor(() => !dialog.Visible, "the file dialog to close");
            return proposed;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Delivers a window message as Windows would.
        /// </summary>
        internal static void Send(int msg, int wParam)
        {
            var message = Message.Create(Form.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Form, new object[] { message });
        }

        /// <summary>
        /// Selects in the editor and raises SelectionChanged, as a user's selection does (Mono
        /// raises it only for the user's).
        /// </summary>
        internal static void Select(int start, int length)
        {
            Ui(() => Form.richTextBox.Select(start, length));
            Raise(Form.richTextBox, "OnSelectionChanged", EventArgs.Empty);
        }

        /// <summary>
        /// Raises a control's event as the user's mouse or keys would, through its On... method.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            Ui(() => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e }));
        }

        /// <summary>
        /// A new unmodified document holding the text, with an empty undo history and the caret at
        /// the start.
        /// </summary>
        internal static void SetText(string text)
        {
            Ui(() =>
            {
                Files.IsModified = false;
                TypePal.Services.Action.CreateFile();
                Form.richTextBox.Text = text;
                Form.richTextBox.ClearUndo();
                Form.richTextBox.Select(0, 0);
            });
        }

        /// <summary>
        /// The editor's text with line breaks as "\n", as a Windows text box gives them.
        /// </summary>
        internal static string Text => Ui(() => Form.richTextBox.Text.Replace("\r\n", "\n"));
    }
}
