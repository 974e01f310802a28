using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using WeekSchedulerLoader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeekSchedulerLoader.Tests
{
    /// <summary>
    /// Drives the program's forms as the window does: private handlers by reflection, modal
    /// dialogs answered from a timer that keeps ticking inside their modal loop.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Texts of the message boxes answered by the last Dialogs call.</summary>
        public static List<string> Messages = new List<string>();

        static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>
        /// Runs a test's steps on the one UI thread of the run: Mono's Windows Forms keeps its
        /// message queues per thread, and xunit moves tests between threads.
        /// </summary>
        public static void Run(Action steps)
        {
            if (uiThread == null)
            {
                uiThread = new System.Threading.Thread(() => { foreach (Action item in work.GetConsumingEnumerable()) item(); });
                uiThread.SetApartmentState(System.Threading.ApartmentState.STA);
                uiThread.IsBackground = true;
                uiThread.Start();
            }
            Exception failure = null;
            // An exception in a handler run from the message loop fails the test too.
            ThreadExceptionEventHandler onThreadException = (s, e) => failure = failure ?? e.Exception;
            Application.ThreadException += onThreadException;
            using (System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { steps(); }
                    catch (Exception ex) { failure = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            Application.ThreadException -= onThreadException;
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        static System.Threading.Thread uiThread;

        public static FormMain StartMain()
        {
            FormMain form = new FormMain();
            form.Show();
            // Mono raises Load from the message queue after Show.
            for (int i = 0; i < 100 && Get<Project>(form, "currProject") == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return form;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)FieldOf(target.GetType(), field).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            FieldOf(target.GetType(), field).SetValue(target, value);
        }

        public static void SetStatic(Type type, string field, object value)
        {
            FieldOf(type, field).SetValue(null, value);
        }

        static FieldInfo FieldOf(Type type, string field)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Any | BindingFlags.DeclaredOnly);
                if (info != null) return info;
            }
            throw new MissingFieldException(field);
        }

        static int depth;

        /// <summary>
        /// Runs action; every modal form that opens meanwhile goes to the next handler in turn.
        /// A form left over when the handlers are used up is closed and fails the test. A handler
        /// that opens a further dialog answers it with a Dialogs call of its own: under Mono a
        /// timer does not tick while its own handler runs.
        /// </summary>
        public static void Dialogs(Action action, params Action<Form>[] handlers)
        {
            if (depth == 0) Messages = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> seen = new HashSet<Form>(before);
            int next = 0;
            string unexpected = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now > deadline)
                {
                    // A dialog left open would hang the run: close what this call opened.
                    unexpected = unexpected ?? "timeout " + string.Join("|", Messages);
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f)).Reverse().ToList()) open.Close();
                    return;
                }
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !seen.Contains(f));
                if (form == null) return;
                seen.Add(form);
                if (form.GetType().Name == "MessageBoxForm") Messages.Add(Get<string>(form, "msgbox_text"));
                if (next < handlers.Length)
                {
                    handlers[next++](form);
                }
                else
                {
                    unexpected = unexpected ?? form.GetType().Name + ": " + form.Text + " " + string.Join("|", Messages);
                    form.Close();
                }
            };
            timer.Start();
            depth++;
            try
            {
                action();
                // Dialogs of work that goes on in another thread come later.
                while (next < handlers.Length && unexpected == null)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Application.DoEvents();
            }
            finally
            {
                depth--;
                timer.Stop();
                timer.Dispose();
            }
            Assert.True(unexpected == null, "unexpected dialog " + unexpected);
            Assert.Equal(handlers.Length, next);
        }

        /// <summary>Handler that presses the button of that text, in a message box or any form.</summary>
        public static Action<Form> Press(string buttonText)
        {
            return form => Find<Button>(form).First(b => b.Text == buttonText).PerformClick();
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found) yield return found;
                foreach (T inner in Find<T>(child)) yield return inner;
            }
        }

        /// <summary>Handler for an open or save file dialog: types the path and confirms it.</summary>
        public static Action<Form> ChooseFile(string path)
        {
            return form =>
            {
                object dialog = Get<object>(form, "owner");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            };
        }

        /// <summary>Handler for the folder dialog: confirms the folder the program preset.</summary>
        public static Action<Form> ConfirmFolder()
        {
            return form => Get<Button>(Get<object>(form, "owner"), "okButton").PerformClick();
        }

        /// <summary>Handler for a form of the program: runs steps on it while it is open.</summary>
        public static Action<Form> On<T>(Action<T> steps) where T : Form
        {
            return form => steps((T)form);
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wsl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes a 16-bit PCM mono WAV of the given samples (fmt chunk of 16 or 18 bytes).</summary>
        public static byte[] WriteWav(string path, int rate, short[] samples, int fmtSize = 16)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                int dataSize = samples.Length * 2;
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
                w.Write(4 + 8 + fmtSize + 8 + dataSize);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(fmtSize);
                w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
                if (fmtSize == 18) w.Write((short)0);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
                w.Write(dataSize);
                foreach (short sample in samples) w.Write(sample);
            }
            return File.ReadAllBytes(path);
        }
    }
}
