// Drives the host stand-in and the add-in's forms in-process: starts the host on a copy of the example model on a
// UI thread, answers message boxes and help windows, and performs queued steps (e.g. choosing in a running pick).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using InventorHost;

// The host is a singleton (HostApplication.Current) and the forms share one screen: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ShellPart.Tests
{
    static class Driver
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        public static readonly List<string> Messages = new List<string>();  // texts of the message boxes answered
        public static DialogResult Answer = DialogResult.OK;
        static readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        static readonly List<string> copies = new List<string>();  // temp folders, removed after the run

        // Copies example/Werk to a temp folder (its model folder named `folder`) and returns the model's path there;
        // `edit` may change the model's text.
        public static string CopyModel(string file = "Shell.iam", Func<string, string> edit = null, string folder = "0")
        {
            string from = Path.Combine(Repo, "example", "Werk", "0");
            string root = Path.Combine(Path.GetTempPath(), "sp" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string dir = Path.Combine(root, "Werk", folder);
            copies.Add(root);
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string model = Path.Combine(dir, file);
            if (edit != null) File.WriteAllText(model, edit(File.Exists(model) ? File.ReadAllText(model) : ""));
            return model;
        }

        // Starts the host on the model on its own UI thread, runs body there, then closes every form and the host.
        public static void Run(string model, Action<HostApplication> body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                HostApplication app = null;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                try
                {
                    Environment.CurrentDirectory = Repo;
                    Messages.Clear(); steps.Clear(); Answer = DialogResult.OK;
                    timer.Tick += (s, e) => Tick();
                    app = Program.Start(model);
                    app.MainWindow.Show();
                    // Mono runs a timer only on a thread with a message queue (made with its first window); one
                    // started before waits for a later window activation, which a run without dialogs never has.
                    timer.Start();
                    body(app);
                }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form f in Open<Form>().Where(x => !(x is MainWindow)).Reverse()) if (!f.IsDisposed) f.Close();
                    if (app != null) app.MainWindow.Close();
                    timer.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;  // a hung test must not keep the runner alive
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60))) throw new TimeoutException("Der Test hängt");
            foreach (string root in copies) Directory.Delete(root, true);
            copies.Clear();
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        // Under Mono a message box is a modal form of type MessageBox+MessageBoxForm.
        static void Tick()
        {
            foreach (Form f in Open<Form>())
                if (f.GetType().Name.Contains("MessageBox"))
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = Answer;
                }
                else if (f is frmPreview) f.DialogResult = DialogResult.OK;
            if (steps.Count > 0 && steps.Peek()()) steps.Dequeue();
        }

        // Queues a step, tried on every tick until it returns true.
        public static void Then(Func<bool> step) { steps.Enqueue(step); }

        // Queues an action on the host's main window for when a pick runs.
        public static void WhenPicking(HostApplication app, Action<MainWindow> act)
        {
            Then(() => { if (app.CommandManager.Active == null) return false; act(app.MainWindow); return true; });
        }

        // Open forms (under Mono a form closed in its Load stays disposed in OpenForms).
        public static List<T> Open<T>() { return Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed).OfType<T>().ToList(); }
        public static T Find<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }
        public static void Click(Control form, string name) { Find<Button>(form, name).PerformClick(); }
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Lets the message loop run for a while.
        public static void Pump(int ms = 200)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }
    }
}
