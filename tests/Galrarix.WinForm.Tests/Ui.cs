using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galrarix.WinForm;
using Newtonsoft.Json;

namespace Galrarix.WinForm.Tests
{
    /// <summary>
    /// One UI thread with a message loop for every window of the tests; the test thread plays the
    /// page's side and calls the JS objects the way the browser does, from outside the UI thread.
    /// </summary>
    static class Ui
    {
        static Form pump;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Form form = null;
            var thread = new Thread(() =>
            {
                form = new Form();
                var handle = form.Handle;
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            pump = form;
        }

        public static T Run<T>(Func<T> func) => (T)pump.Invoke(func);

        public static void Post(Action action) => pump.BeginInvoke(action);

        public static T Show<T>(Func<T> create) where T : Form => Run(() => { var f = create(); f.Show(); return f; });

        public static void Close(params Form[] forms) => Run(() => { foreach (var f in forms) f.Dispose(); return 0; });

        /// <summary>An open window of type T whose page is url.</summary>
        public static T Find<T>(string url) where T : BaseBrowser
        {
            T found = null;
            Helpers.WaitFor(() => (found = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Url?.ToString() == url))) != null);
            return found;
        }
    }
}
