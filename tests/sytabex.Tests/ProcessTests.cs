using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>
    /// Jobs that end or replace the process, run in tests/sytabex.Driver (the program in a process
    /// of its own, its pages answered there) or in sytabex.exe itself.
    /// </summary>
    public class ProcessTests
    {
        /// <summary>Starts the driven program with args; returns it once its chat window is up.</summary>
        internal static Process StartDriven(string log, string args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(App.Dir, "sytabex.Driver.exe") + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = App.Dir,
            };
            info.EnvironmentVariables["SYTABEX_DRIVER_LOG"] = log;
            // its own temp folder: its local channel (a Unix socket there) leaves this process's alone
            var tmp = Path.Combine(Path.GetTempPath(), "sytabex-driver");
            Directory.CreateDirectory(tmp);
            info.EnvironmentVariables["TMPDIR"] = tmp;
            var p = Process.Start(info);
            var ready = p.StandardOutput.ReadLineAsync();
            if (!ready.Wait(30000)) p.Kill();
            Assert.Equal("ready", ready.Result);
            return p;
        }

        static string[] Logins(string log) => File.Exists(log) ? File.ReadAllLines(log) : new string[0];

        static void Kill(int pid)
        {
            try { Process.GetProcessById(pid).Kill(); } catch (ArgumentException) { } catch (InvalidOperationException) { }
        }

        [Fact]
        public void TrayQuitEndsTheProcess()
        {
            var log = Path.GetTempFileName();
            using (var p = StartDriven(log, "quitter"))
            {
                p.StandardInput.WriteLine("tray 退出");
                var ended = p.WaitForExit(20000);
                if (!ended) p.Kill();
                Assert.True(ended);
            }
            File.Delete(log);
        }

        [Fact]
        public void SwitchingAccountRestartsTheProgramWithThatAccount()
        {
            // the menu lists the accounts saved before it was built: the one of the tests' own login
            App.Chat.ToString();
            App.WaitFor(() => Galrarix.WinForm.Storge.IsSaved);
            var log = Path.GetTempFileName();
            using (var p = StartDriven(log, "first"))
            {
                p.StandardInput.WriteLine("header 切换账号/tester");
                var ended = p.WaitForExit(20000);
                if (!ended) p.Kill();
                Assert.True(ended);
            }
            App.WaitFor(() => Logins(log).Length == 2, 30000);
            var second = Logins(log)[1].Split(' ');
            Kill(int.Parse(second[0]));
            Assert.EndsWith("/login.html?acc=tester", second[1]);
            File.Delete(log);
        }

        [Fact]
        public void RestartRunsTheProgramAgainWithTheArguments()
        {
            var log = Path.GetTempFileName();
            using (var p = StartDriven(log, "one"))
            {
                p.StandardInput.WriteLine("js melretra restart [\"two\"]");
                var ended = p.WaitForExit(20000);
                if (!ended) p.Kill();
                Assert.True(ended);
            }
            App.WaitFor(() => Logins(log).Length == 2, 30000);
            var second = Logins(log)[1].Split(' ');
            Kill(int.Parse(second[0]));
            Assert.EndsWith("/login.html?acc=two", second[1]);
            File.Delete(log);
        }

        /// <summary>A stand-in upgrade.exe beside the program that leaves upgrade.ran when run.</summary>
        static string FakeUpgrade()
        {
            var exe = Path.Combine(App.Dir, "upgrade.exe");
            var ran = Path.Combine(App.Dir, "upgrade.ran");
            File.Delete(ran);
            File.WriteAllText(exe, "#!/bin/sh\ntouch '" + ran + "'\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return ran;
        }

        [Fact]
        public void StartUpgradeRunsUpgradeExeAndTheProgramEnds()
        {
            var ran = FakeUpgrade();
            var log = Path.GetTempFileName();
            try
            {
                using (var p = StartDriven(log, "upgrader"))
                {
                    p.StandardInput.WriteLine("js melretra startUpgrade []");
                    var ended = p.WaitForExit(20000);
                    if (!ended) p.Kill();
                    Assert.True(ended);
                }
                App.WaitFor(() => File.Exists(ran));
            }
            finally
            {
                File.Delete(Path.Combine(App.Dir, "upgrade.exe"));
                File.Delete(ran);
                File.Delete(log);
            }
        }

        [Fact]
        public void UpgradePackagesHandOverToUpgradeExeAndTheProgramEnds()
        {
            var upgrade = Path.Combine(App.Dir, "upgrade", "melretra");
            Directory.CreateDirectory(upgrade);
            File.WriteAllText(Path.Combine(upgrade, "melretra-2.0.zip"), "zip");
            var ran = FakeUpgrade();
            try
            {
                using (var p = App.Spawn("sytabex.exe", ""))
                {
                    var ended = p.WaitForExit(30000);
                    if (!ended) p.Kill();
                    Assert.True(ended);
                }
                App.WaitFor(() => File.Exists(ran));
            }
            finally
            {
                Directory.Delete(Path.Combine(App.Dir, "upgrade"), true);
                File.Delete(Path.Combine(App.Dir, "upgrade.exe"));
                File.Delete(ran);
            }
        }
    }
}
