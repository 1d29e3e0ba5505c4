/*
 * Runs the program under test as separate processes and checks how they end: tray quit, account
 * switching and restart, which relaunch the program, and the upgrade paths, which hand over to
 * upgrade.exe. StartDriven launches sytabex.Driver.exe with a log path and a TMPDIR of its own,
 * and returns once the driver writes "ready". Tests then write commands to its standard input.
 * Relaunched reads that log, where a second line from the replacement instance gives its process
 * id and login address.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace sytabex.Tests
{
    public class ProcessTests
    {
        /// <summary>The driven program (args), once its chat window is up.</summary>
        internal static Process StartDriven(string log, string args)
        {
            // its own temp folder, where its local channel's socket is
            var tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sytabex-driver")).FullName;
            var p = App.Spawn("sytabex.Driver.exe", args, "SYTABEX_DRIVER_LOG=" + log, "TMPDIR=" + tmp);
            // If no line arrives within 30 s, the process is killed; the assertion then fails on
            // whatever line, or null, the read ends with.
            var ready = p.StandardOutput.ReadLineAsync();
            if (!ready.Wait(30000)) p.Kill();
            Assert.Equal("ready", ready.Result);
            return p;
        }

        static void Ends(Process p)
        {
            // A process that has not ended after 20 s is killed before the assertion fails, so it
            // does not outlive the test.
            var ended = p.WaitForExit(20000);
            if (!ended) p.Kill();
            Assert.True(ended);
            p.Dispose();
        }

        /// <summary>The login address of the instance that replaces the driven one after command.</summary>
        static string Relaunched(string args, string command)
        {
            var log = Path.GetTempFileName();
            var p = StartDriven(log, args);
            p.StandardInput.WriteLine(command);
            Ends(p);
            string[] lines = null;
            // Line one comes from the driven instance and line two from its replacement, for
            // example "4321 …/login.html?acc=two": second[0] is the process id and second[1] is
            // the address.
            Helpers.WaitFor(() => (lines = File.ReadAllLines(log)).Length == 2, 30000);
            var second = lines[1].Split(' ');
            // The relaunched process may already have exited; GetProcessById then throws
            // ArgumentException, which is ignored.
            try { Process.GetProcessById(int.Parse(second[0])).Kill(); } catch (ArgumentException) { }
            File.Delete(log);
            return second[1];
        }

        [Fact]
        public void TrayQuitEndsTheProcess()
        {
            var p = StartDriven(Path.GetTempPath() + "sytabex-driver.log", "quitter");
            p.StandardInput.WriteLine("tray 退出");
            Ends(p);
        }

        [Fact]
        public void SwitchingAccountRestartsTheProgramWithThatAccount()
        {
            App.Chat.ToString();
            Assert.EndsWith("/login.html?acc=earlier", Relaunched("first", "header 切换账号/earlier"));
        }

        [Fact]
        public void RestartRunsTheProgramAgainWithTheArguments()
        {
            Assert.EndsWith("/login.html?acc=two", Relaunched("one", "js melretra restart [\"two\"]"));
        }

        /// <summary>start, then the stand-in upgrade.exe beside the program runs.</summary>
        static void UpgradeRuns(Action start)
        {
            var exe = Path.Combine(App.Dir, "upgrade.exe");
            var ran = Path.Combine(App.Dir, "upgrade.ran");
            // upgrade.exe is a shell script that creates upgrade.ran, and chmod makes it
            // executable, so the marker shows the program really ran it.
            File.WriteAllText(exe, "#!/bin/sh\ntouch '" + ran + "'\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            try
            {
                start();
                Helpers.WaitFor(() => File.Exists(ran));
            }
            finally
            {
                File.Delete(exe);
                File.Delete(ran);
            }
        }

        [Fact]
        public void StartUpgradeRunsUpgradeExeAndTheProgramEnds()
        {
            UpgradeRuns(() =>
            {
                var p = StartDriven(Path.GetTempPath() + "sytabex-driver.log", "upgrader");
                p.StandardInput.WriteLine("js melretra startUpgrade []");
                Ends(p);
            });
        }

        [Fact]
        public void UpgradePackagesHandOverToUpgradeExeAndTheProgramEnds()
        {
            var upgrade = Path.Combine(App.Dir, "upgrade", "melretra");
            Directory.CreateDirectory(upgrade);
            // A package under upgrade/melretra makes a plain start of sytabex.exe hand over to
            // upgrade.exe and then end.
            File.WriteAllText(Path.Combine(upgrade, "melretra-2.0.zip"), "zip");
            try { UpgradeRuns(() => Ends(App.Spawn("sytabex.exe", ""))); }
            finally { Directory.Delete(Path.Combine(App.Dir, "upgrade"), true); }
        }
    }
}
