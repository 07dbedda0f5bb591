using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    /// <summary>
    /// One message-loop thread for the whole test run: forms are made and read on it, as on a
    /// program's UI thread, while the test's own thread plays the worker.
    /// </summary>
    public static class UiThread
    {
        private static readonly Form host;

        static UiThread()
        {
            Form made = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                made = new Form { ShowInTaskbar = false };
                IntPtr handle = made.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            host = made;
        }

        /// <summary>Runs the function on the UI thread and hands back its result.</summary>
        public static T Run<T>(Func<T> func)
        {
            return (T)host.Invoke(func);
        }

        /// <summary>Runs the action on the UI thread.</summary>
        public static void Run(Action action)
        {
            host.Invoke(action);
        }

        /// <summary>Makes a form with the given controls on the UI thread and shows it.</summary>
        public static Form Show(params Control[] controls)
        {
            return Run(() =>
            {
                Form form = new Form();
                form.Controls.AddRange(controls);
                form.Show();
                return form;
            });
        }

        /// <summary>Makes a control on the UI thread, so its handle belongs there.</summary>
        public static T Make<T>(Func<T> make) where T : Control
        {
            return Run(() =>
            {
                T control = make();
                IntPtr handle = control.Handle;
                return control;
            });
        }
    }
}
