/*
 * Tests the uninstaller wizard under Mono. A static constructor points Mono's registry and desktop
 * folder into a temp root for this process before anything reads them, and each test gets its own
 * install folder as Utility.StartupPath. Each test body runs on a fresh STA thread that shows
 * FrmMain, clicks buttons by invoking Control.OnClick through reflection, and pumps messages with
 * Application.DoEvents; exceptions are rethrown on the test thread. A small client executable,
 * compiled from source once, is copied in under the main exe name so that starting and killing it
 * can be observed.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Win32;
using Uninstaller;
using Uninstaller.BaseForm;
using Uninstaller.UserControls;
using Xunit;

namespace Uninstaller.Tests
{
    /// <summary>
    /// Drives the wizard's pages in the host form on an install folder made per test: files and
    /// folders with the install log, an Uninstall entry in a private Mono registry, a desktop
    /// shortcut, and the client run as users run it (mono sytabex.exe).
    /// </summary>
    public class UninstallerTests : IDisposable
    {
        /// <summary>
        /// The process id in the name keeps separate test processes from sharing a root.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "uninstaller-tests-" + Process.GetCurrentProcess().Id);
        private static readonly string Desktop = Path.Combine(Root, "Desktop");
        /// <summary>
        /// Lazy compiles the client once, and only when a test needs it.
        /// </summary>
        private static readonly Lazy<string> ClientExe = new Lazy<string>(CompileClient);
        private readonly string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every client process a test starts is recorded here so Dispose can kill it; the client
        /// would otherwise sleep for a minute.
        /// </summary>
        private readonly List<Process> started = new List<Process>();

        static UninstallerTests()
        {
            // Mono reads these when first used: the machine registry and the desktop folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            // The desktop variable decides where the shortcut is looked up, so the test shortcut
            // is created in this folder.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            Directory.CreateDirectory(Desktop);
            // The whole root is removed when the domain unloads; cleanup errors are ignored.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Root, true); } catch { } };
        }

        public UninstallerTests()
        {
            Directory.CreateDirectory(dir);
            // StartupPath is static, so each test points it at its own folder.
            Utility.StartupPath = dir;
        }

        public void Dispose()
        {
            // Handlers added to the static UnInstallerStateEvent would outlive the test, so the
            // event's backing field is cleared through reflection.
            typeof(Utility).GetField("UnInstallerStateEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (Process p in started) { try { p.Kill(); p.WaitForExit(5000); } catch { } }
            try { Directory.Delete(dir, true); } catch { }
        }

        [Fact]
        public void ChooseUpdate_StartsClientAndExits()
        {
            File.Copy(ClientExe.Value, Path.Combine(dir, Config.MainExeName));
            OnUiThread(() =>
            {
                FrmMain form = Show();
                Assert.IsType<ucChoose>(form.Controls.OfType<ucMain>().Single().Controls[0]);
                // With the default choice, Next starts the client and disposes the host form.
                Click(form, "btnNext");
                string marker = Path.Combine(dir, "client-started.txt");
                // The marker can exist before the id is written, so the wait also requires it to
                // be non-empty.
                Assert.True(Pump(() => File.Exists(marker) && new FileInfo(marker).Length > 0, 15000), "client not started");
                started.Add(Process.GetProcessById(int.Parse(File.ReadAllText(marker))));
                Assert.True(form.IsDisposed);
                Assert.True(File.Exists(Path.Combine(dir, Config.MainExeName)));
            });
        }

        [Fact]
        public void ChooseUninstall_AsksAndKillsRunningClient()
        {
            // The client runs from the install folder as users start it: mono sytabex.exe.
            string exe = Path.Combine(dir, Config.MainExeName);
            File.Copy(ClientExe.Value, exe);
            // The client runs under mono as users start it; IsHasMainExeRunning must detect it
            // within ten seconds.
            Process client = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
            started.Add(client);
            Assert.True(SpinWait.SpinUntil(Utility.IsHasMainExeRunning, 10000), "client not seen");
            OnUiThread(() =>
            {
                FrmMain form = Show();
                ucMain main = form.Controls.OfType<ucMain>().Single();
                Find<RadioButton>(form, "rdoUninstall").Checked = true;
                string asked = null;
                string answer = "btnCancel";
                // This Forms timer ticks on the UI thread even while the confirmation dialog runs
                // modally; it records the dialog's label and clicks whichever button answer names.
                System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
                answerer.Tick += (s, e) =>
                {
                    DialogForm dialog = Application.OpenForms.OfType<DialogForm>().FirstOrDefault();
                    if (dialog == null) return;
                    asked = dialog.Controls.OfType<Label>().Single().Text;
                    Click(dialog, answer);
                };
                answerer.Start();
                // Answering cancel must leave the client running and the wizard on the choose
                // page; answering OK kills the client and moves on to ucDoing.
                Click(form, "btnNext");
                Assert.Equal("卸载需要关闭正在运行的客户端,是否需要退出？", asked);
                Assert.False(client.HasExited);
                Assert.IsType<ucChoose>(main.Controls[0]);
                answer = "btnOK";
                Click(form, "btnNext");
                answerer.Stop();
                Assert.True(client.WaitForExit(5000), "client still running");
                Assert.IsType<ucDoing>(main.Controls[0]);
                form.Close();
            });
        }

        [Fact]
        public void Uninstall_RemovesEntryLoggedFilesAndShortcut()
        {
            Directory.CreateDirectory(Path.Combine(dir, "bin", "sub"));
            File.WriteAllText(Path.Combine(dir, "bin", "a.dll"), "a");
            File.WriteAllText(Path.Combine(dir, "bin", "sub", "b.dll"), "b");
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "r");
            File.WriteAllText(Path.Combine(dir, "keep.txt"), "k");
            // Each log line is a digit and a path relative to the install folder: 0 for a folder,
            // 1 for a file; the blank line must be skipped, and keep.txt is not logged, so it must
            // survive.
            File.WriteAllText(InstallerLog.InstallerLogPath, "0bin\r\n1bin\\a.dll\r\n\r\n0bin\\sub\r\n1bin\\sub\\b.dll\r\n1readme.txt\r\n");
            // The add-in uninstall tool of the install folder (run while the working folder is another).
            string tool = Path.Combine(dir, Config.SwUninstallName);
            // The script writes tool-ran.txt beside itself, which shows that it ran from the
            // install folder even though the working folder is another.
            File.WriteAllText(tool, "#!/bin/sh\necho ran > \"$(dirname \"$0\")/tool-ran.txt\"\n");
            Process.Start("chmod", "+x " + tool).WaitForExit();
            Assert.NotEqual(dir, Directory.GetCurrentDirectory());
            // The Uninstall entry must exist beforehand so its removal can be checked.
            Registry.LocalMachine.CreateSubKey(RegistryIO.UninstallKey).Close();
            string shortcut = Path.Combine(Desktop, Config.ShortName + ".lnk");
            File.WriteAllText(shortcut, "lnk");
            OnUiThread(() =>
            {
                FrmMain form = Show();
                ucMain main = form.Controls.OfType<ucMain>().Single();
                Find<RadioButton>(form, "rdoUninstall").Checked = true;
                Click(form, "btnNext");
                Assert.IsType<ucDoing>(main.Controls[0]);
                // Success can take a while, so the page is polled for up to 30 seconds; the
                // progress bar must then read 100.
                Assert.True(Pump(() => main.Controls[0] is ucSuccess, 30000), "no success page");
                Assert.Equal(100, Find<ProgressBarEx>(form, "progressBarEx1").Value);
                form.Close();
            });
            Assert.Null(Registry.LocalMachine.OpenSubKey(RegistryIO.UninstallKey));
            Assert.False(Directory.Exists(Path.Combine(dir, "bin")));
            Assert.False(File.Exists(Path.Combine(dir, "readme.txt")));
            Assert.False(File.Exists(InstallerLog.InstallerLogPath));
            Assert.True(File.Exists(Path.Combine(dir, "keep.txt")));
            Assert.False(File.Exists(shortcut));
            // The tool may finish after the success page appears, hence the spin wait.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(dir, "tool-ran.txt")), 5000), "uninstall tool not run");
        }

        [Fact]
        public void ErrorPage_ShowsMessageAndQuitClosesHost()
        {
            OnUiThread(() =>
            {
                FrmMain form = Show();
                // UnInstallerState switches pages directly, without going through the choose page.
                Utility.UnInstallerState(UnInstallState.Error, "boom");
                Assert.IsType<ucError>(form.Controls.OfType<ucMain>().Single().Controls[0]);
                Assert.Equal("boom", Find<ViewText>(form, "viewText1").Text);
                Click(form, "btnQuit");
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void Retry_AfterThrowingStepRerunsAndEndsOnceInSuccess()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(InstallerLog.InstallerLogPath, "1a.txt\r\n");
            Registry.LocalMachine.CreateSubKey(RegistryIO.UninstallKey).Close();
            OnUiThread(() =>
            {
                FrmMain form = Show();
                ucMain main = form.Controls.OfType<ucMain>().Single();
                int successes = 0;
                Utility.UnInstallerStateEvent += (state, info) => { if (state == UnInstallState.Success) successes++; };
                // The held log cannot be opened by the uninstall: that step throws.
                FileStream held = new FileStream(InstallerLog.InstallerLogPath, FileMode.Open, FileAccess.Read, FileShare.None);
                Utility.UnInstallerState(UnInstallState.Doing, "");
                Assert.True(Pump(() => main.Controls[0] is ucError, 10000), "no error page");
                Assert.Contains("install.log", Find<ViewText>(form, "viewText1").Text);
                // Pumping for another second lets any further state events arrive before the file
                // is released.
                Pump(() => false, 1000);
                held.Dispose();
                Click(form, "btnRetry");
                // The retry must end in success now that the log can be opened, and only one
                // Success event may be raised overall.
                Assert.True(Pump(() => main.Controls[0] is ucSuccess, 30000), "no success page after retry");
                Pump(() => false, 1000);
                Assert.Equal(1, successes);
                form.Close();
            });
            Assert.Null(Registry.LocalMachine.OpenSubKey(RegistryIO.UninstallKey));
            Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
        }

        [Fact]
        public void Cancel_ClosesHost()
        {
            OnUiThread(() =>
            {
                FrmMain form = Show();
                // The button's name is used exactly as it stands.
                Click(form, "btnCancle");
                Assert.True(form.IsDisposed);
            });
        }

        private static FrmMain Show()
        {
            FrmMain form = new FrmMain();
            form.Show();
            // DoEvents lets the form's load and first paint messages run before the test clicks
            // anything.
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Single throws if the name is missing or found more than once in the control tree.
            return (T)root.Controls.Find(name, true).Single();
        }

        private static void Click(Control root, string name)
        {
            Control button = root.Controls.Find(name, true).Single();
            // Calling OnClick raises Click directly, without PerformClick's check that the button
            // can be selected.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The final check is returned so a condition that becomes true at the deadline still
        /// counts.
        /// </summary>
        private static bool Pump(Func<bool> done, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Each test gets its own UI thread and message queue (Application.Exit ends a queue).
        /// </summary>
        private static void OnUiThread(Action body)
        {
            Exception error = null;
            // The body's exception is captured here because an unhandled exception on this thread
            // would not reach the test.
            Thread thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A hung UI thread fails the test after a minute instead of blocking the run.
            Assert.True(thread.Join(60000), "UI thread hung");
            // ExceptionDispatchInfo rethrows with the original stack trace kept.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The client for the tests: writes its process id next to itself, then waits.
        /// </summary>
        private static string CompileClient()
        {
            // The output carries the main exe name so copies can be dropped straight into an
            // install folder.
            string output = Path.Combine(Root, "client", Config.MainExeName);
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { "System.dll" }, output) { GenerateExecutable = true },
                "class P { static void Main() { System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, \"client-started.txt\"), System.Diagnostics.Process.GetCurrentProcess().Id.ToString()); System.Threading.Thread.Sleep(60000); } }");
            // Any compile errors are joined into the failure message.
            Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));
            return output;
        }
    }
}
