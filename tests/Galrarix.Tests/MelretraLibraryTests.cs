/*
 * Tests Melretra library helpers against real files, stored settings and processes: the tool menu
 * config, plugin package install and update, model tree description, stored login info, bitmap
 * base64 conversion, and process lookup and launch. The tests use fixed shared locations (the
 * SwToolConfig paths and the Storge "login" key), so each one clears or resets what it relies on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using MelretraUtility = Galrarix.Melretra.Utility;

namespace Galrarix.Tests
{
    public class MelretraLibraryTests
    {
        /// <summary>
        /// Writes a zip holding one empty entry. Only the entry's name matters, because it shows
        /// which package version was unpacked.
        /// </summary>
        static void MakePackage(string path, string entry)
        {
            using (var zs = new ZipOutputStream(File.Create(path)))
            {
                zs.PutNextEntry(new ZipEntry(entry));
            }
        }

        [Fact]
        public void SwToolConfig_adds_edits_lists_and_removes_tools_around_the_fixed_menus()
        {
            Directory.CreateDirectory(SwToolConfig.PluginMainDirectory);
            // With no config file on disk, GetTreeMenus returns only the nine fixed menus.
            File.Delete(SwToolConfig.ConfigPath);
            var config = new SwToolConfig();
            var menus = config.GetTreeMenus();
            // The expected order puts empty SoftKey entries at indexes 2, 5 and 6. Added tools
            // later appear at index 6, which is where "tool v2" is read from.
            Assert.Equal(new[] { "checkin", "checkout", "", "prodlib", "standardlib", "", "", "more", "manage" }, menus.Select(m => m.SoftKey));

            config.WriteInConfig(new SwToolEntity { Name = "tool", SoftKey = "tool1", SoftID = 11, FilePath = "tool1.exe" });
            menus = config.GetTreeMenus();
            // Hides the new tool's toolbar entry and saves it, so the next WriteInConfig can be
            // checked for keeping that flag.
            menus[6].VisibleToolBar = false;
            config.SaveConfig(menus);
            // Writing the same SoftKey again updates the tool in place instead of adding one. Name
            // and SoftID change, while FilePath "tool1.exe" and the hidden toolbar flag survive,
            // so the count is 10, not 11.
            config.WriteInConfig(new SwToolEntity { Name = "tool v2", SoftKey = "tool1", SoftID = 12 });
            menus = config.GetTreeMenus();
            Assert.Equal(10, menus.Count);
            Assert.Equal("tool v2", menus[6].Name);
            Assert.False(menus[6].VisibleToolBar);
            var installed = config.GetInstalledTools().Single();
            // The installed list reports SoftID as the string "12", not the number.
            Assert.Equal("12", installed.SoftID);
            Assert.Equal("tool1.exe", installed.FilePath);

            config.SaveConfig(menus);
            // Saving menus that include the fixed entries still writes none of their keys, such as
            // "checkin", to the config file.
            Assert.DoesNotContain("checkin", File.ReadAllText(SwToolConfig.ConfigPath));
            // Removing by SoftKey and SoftID leaves no installed tools.
            config.WriteOutConfig("tool1", "12");
            Assert.Empty(config.GetInstalledTools());
        }

        [Fact]
        public void SwToolFile_unpacks_the_newest_package_and_drops_old_versions()
        {
            // Package files sit directly in this directory, named by version plus ".md". Deleting
            // it first removes packages and versions left by earlier runs.
            var dir = SwToolConfig.PluginDirectory("pack");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            MakePackage(dir + "5.md", "v5.txt");
            // ToolInstall unpacks 5.md into the version folder for "5".
            SwToolFile.ToolInstall("pack");
            Assert.True(File.Exists(SwToolConfig.PluginVerDirectory("pack", "5") + "v5.txt"));

            // Waits 1.1 s so the second package is written at least a second after the first.
            Thread.Sleep(1100);
            MakePackage(dir + "6.md", "v6.txt");
            // ToolUpdate must unpack 6.md and then remove both the version 5 folder and every .md
            // package in the directory.
            SwToolFile.ToolUpdate("pack");
            Assert.True(File.Exists(SwToolConfig.PluginVerDirectory("pack", "6") + "v6.txt"));
            Assert.False(Directory.Exists(SwToolConfig.PluginVerDirectory("pack", "5")));
            Assert.Empty(Directory.GetFiles(dir, "*.md"));
            // An unknown tool name must not throw. An exception here would fail the test.
            SwToolFile.ToolUpdate("absent" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void SwCheck_describes_a_model_tree()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The texts set the expected values: "assembly" is 8 bytes, giving FileSize 8, and the
            // part's FileHash is the MD5 hex of the three bytes "abc".
            File.WriteAllText(Path.Combine(dir, "Top.SLDASM"), "assembly");
            File.WriteAllText(Path.Combine(dir, "Part.SLDPRT"), "abc");
            var result = new SwCheck().CheckModel(new SwCheckModel
            {
                Path = Path.Combine(dir, "Top.SLDASM"),
                ConfigName = "Default",
                Count = 1,
                Childs = new List<SwCheckModel> { new SwCheckModel { Path = Path.Combine(dir, "Part.SLDPRT"), Count = 2 } }
            });
            // Name is the file name without its extension.
            Assert.Equal("Top", result.Name);
            Assert.Equal(8, result.FileSize);
            var part = result.Children.Single();
            Assert.Equal(".SLDPRT", part.FileExt);
            Assert.Equal(2, part.Count);
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", part.FileHash);
            // LifeToken is GetMD5Hash of the file name with the extension lower-cased, so
            // "Part.SLDPRT" is hashed as "Part.sldprt".
            Assert.Equal(WinForm.Utility.GetMD5Hash("Part.sldprt"), part.LifeToken);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetLoginInfo_is_null_until_a_user_is_stored()
        {
            // An empty stored login means no user, so GetLoginInfo returns null.
            Storge.SetValue("login", "");
            Assert.Null(MelretraUtility.GetLoginInfo());
            Storge.SetValue("login", "{\"UserID\":\"u1\",\"NickName\":\"n\"}");
            Assert.Equal("u1", MelretraUtility.GetLoginInfo().UserID);
            // Clears the value again so later tests see no user.
            Storge.SetValue("login", "");
        }

        [Fact]
        public void Bitmaps_round_trip_through_base64()
        {
            using (var bmp = new Bitmap(5, 3))
            {
                bmp.SetPixel(1, 1, Color.Red);
                var text = MelretraUtility.BmpToBase64(bmp);
                Assert.StartsWith("data:image/png;base64,", text);
                var back = (Bitmap)MelretraUtility.Base64ToBmp(text);
                Assert.Equal(new Size(5, 3), back.Size);
                // PNG is lossless, so the red pixel must keep its exact ARGB after the round trip.
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(1, 1).ToArgb());
            }
            // Text that is not an image gives null instead of an exception.
            Assert.Null(MelretraUtility.Base64ToBmp("not an image"));
        }

        [Fact]
        public void IsMdYunOpened_finds_the_client_run_as_mono_sytabex_exe()
        {
            // Copies the peer program under Common.ExeName, so a process started from it carries
            // that name.
            var exe = Path.Combine(Path.GetDirectoryName(typeof(Peer.Program).Assembly.Location), Common.ExeName);
            File.Copy(typeof(Peer.Program).Assembly.Location, exe, true);
            // "listen md_opened" makes the copied peer print "ready" and wait. The read below
            // ensures it is running before the lookup.
            using (var client = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" listen md_opened") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true }))
            {
                Assert.Equal("ready", client.StandardOutput.ReadLine());
                // The lookup returns the client's process id as a string. After the client is
                // killed and has exited, it returns "".
                Assert.Equal(client.Id.ToString(), MelretraUtility.IsMdYunOpened());
                client.Kill();
                client.WaitForExit();
            }
            Assert.Equal("", MelretraUtility.IsMdYunOpened());
        }

        [Fact]
        public void RunProcess_starts_the_program_with_its_arguments()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            MelretraUtility.RunProcess("/bin/sh", false, "-c \"echo started > " + file + "\"");
            // Polls up to 100 times at 50 ms intervals, 5 s in all, for the shell to create the
            // file.
            for (var i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(50);
            Assert.Equal("started", File.ReadAllText(file).Trim());
            File.Delete(file);
        }
    }
}
