/*
 * Runs md's file jobs through a browser window shown on the shared UI thread, calling them the way
 * a page would through Js, which serializes the arguments to JSON. Each test gets a fresh mdfiles
 * folder holding the three-byte abc.txt, and Dispose closes the window and deletes the folder. A
 * second class, StorgeTests, stores keyed values with and without a group, waits for
 * Storge.IsSaved, then lists a group and removes an entry by its ID.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Galrarix.WinForm.Tests
{
    /// <summary>md's local-file, clipboard, drag and proxy jobs; "/"-paths are relative to the program folder.</summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// mdfiles under this folder is what the calls name /mdfiles.
        /// </summary>
        static readonly string AppDir = Path.GetDirectoryName(typeof(BaseObject).Assembly.Location);
        readonly string dir = Path.Combine(AppDir, "mdfiles");
        readonly WindowBrowser page;

        public FileTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "abc.txt"), "abc");
            // Ui.Show creates and shows the window on the UI thread; the url is only what the
            // window reports as its page.
            page = Ui.Show(() => new WindowBrowser(url: "http://t.example/files"));
        }

        public void Dispose()
        {
            Ui.Close(page);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExistFile()
        {
            Assert.Equal(true, page.Js("md", "existFile", "/mdfiles/abc.txt"));
            // A missing file answers false rather than failing.
            Assert.Equal(false, page.Js("md", "existFile", "/mdfiles/none.txt"));
        }

        [Fact]
        public void GetFileHash()
        {
            // The expected value is the lowercase hex digest of the content "abc"; a missing file
            // gives an empty string.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", page.Js("md", "getFileHash", "/mdfiles/abc.txt"));
            Assert.Equal("", page.Js("md", "getFileHash", "/mdfiles/none.txt"));
        }

        [Fact]
        public void GetImgBase64()
        {
            File.WriteAllBytes(Path.Combine(dir, "p.png"), new byte[] { 137, 80, 78, 71 });
            // The four bytes come back base64-encoded behind an image/png data-URL header.
            Assert.Equal("data:image/png;base64,iVBORw==", page.Js("md", "getImgBase64", "/mdfiles/p.png"));
        }

        [Fact]
        public void GetFileSize()
        {
            // The size comes back as a string of the byte count: "abc" gives "3", and a missing
            // file gives "0".
            Assert.Equal("3", page.Js("md", "getFileSize", "/mdfiles/abc.txt"));
            Assert.Equal("0", page.Js("md", "getFileSize", "/mdfiles/none.txt"));
        }

        [Fact]
        public void GetFileVer()
        {
            // The version is read from the DLL in the program folder; a missing file gives an
            // empty string.
            Assert.StartsWith("1.0.0", (string)page.Js("md", "getFileVer", "/Galrarix.WinForm.dll"));
            Assert.Equal("", page.Js("md", "getFileVer", "/mdfiles/none.dll"));
        }

        [Fact]
        public void GetFileInfo()
        {
            // The answer is a JSON string with the name, the full path and the size in bytes.
            var info = JObject.Parse((string)page.Js("md", "getFileInfo", "/mdfiles/abc.txt"));
            Assert.Equal("abc.txt", (string)info["Name"]);
            Assert.Equal(Path.Combine(dir, "abc.txt"), (string)info["Path"]);
            Assert.Equal(3, (int)info["FileSize"]);
            Assert.Equal("", page.Js("md", "getFileInfo", "/mdfiles/none.txt"));
        }

        [Fact]
        public void ExtractZip()
        {
            var src = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName;
            File.WriteAllText(Path.Combine(src, "model.txt"), "m");
            // The archive is built from src, so model.txt sits at its root and lands directly in
            // out.
            ZipFile.CreateFromDirectory(src, Path.Combine(dir, "pack.zip"));

            // With these arguments the zip is extracted and then deleted; the second call finds no
            // zip and answers false.
            Assert.Equal(true, page.Js("md", "extractZip", "/mdfiles/pack.zip", "/mdfiles/out", "", true));
            Assert.Equal("m", File.ReadAllText(Path.Combine(dir, "out", "model.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "pack.zip")));
            Assert.Equal(false, page.Js("md", "extractZip", "/mdfiles/pack.zip", "/mdfiles/out"));
        }

        [Fact]
        public void CopyFilesPutsTheExistingFilesOnTheClipboard()
        {
            // The paths go as a JSON array string; none.txt does not exist and is left out, so the
            // clipboard holds only abc.txt.
            page.Js("md", "copyFiles", "[\"/mdfiles/abc.txt\",\"/mdfiles/none.txt\"]");
            var files = JArray.Parse((string)page.Js("md", "getClipboardFiles"));
            Assert.Equal(Path.Combine(dir, "abc.txt"), (string)files.Single()["Path"]);
            // FileType 1 marks a file, while the drag test shows 2 for a folder.
            Assert.Equal(1, (int)files.Single()["FileType"]);
        }

        [Fact]
        public void GetDragFilesGivesTheDroppedFilesOnce()
        {
            var file = Path.Combine(dir, "abc.txt");
            // Drop has to run on the UI thread; Run takes a Func, hence the dummy 0.
            Ui.Run(() => { page.WebBrowser.Drop(new[] { file, dir }); return 0; });
            var files = JArray.Parse((string)page.Js("md", "getDragFiles"));
            Assert.Equal(new[] { file, dir }, files.Select(f => (string)f["Path"]));
            Assert.Equal(new[] { 1, 2 }, files.Select(f => (int)f["FileType"]));
            // Reading the dropped files consumes them, so a second read gives an empty array.
            Assert.Equal("[]", page.Js("md", "getDragFiles"));
        }

        [Fact]
        public void SetProxy()
        {
            // The proxy arrives as a JSON object and ends up in the static Utility.Proxy.
            page.Js("md", "setProxy", "{\"host\":\"127.0.0.1\",\"port\":8808}");
            Assert.Equal("127.0.0.1", Utility.Proxy.host);
            Assert.Equal(8808, Utility.Proxy.port);
        }
    }
}

namespace Galrarix.WinForm.Tests
{
    public class StorgeTests
    {
        [Fact]
        public void PagesStoreReadListAndRemoveValues()
        {
            var page = Ui.Show(() => new WindowBrowser(url: "http://t.example/login.html"));
            // A GUID in the group name keeps entries left by earlier runs out of the group's
            // listing.
            var group = "logins" + Guid.NewGuid().ToString("N");
            // With no group argument the value goes to a default group and is read back by key
            // alone.
            page.Js("storge", "setValue", "login", "{\"UserID\":\"7\"}");
            page.Js("storge", "setValue", "acc1", "{\"acc\":\"a1\"}", group);
            Assert.Equal("{\"UserID\":\"7\"}", page.Js("storge", "getValue", "login"));
            Assert.Equal("{\"acc\":\"a1\"}", page.Js("storge", "getValue", "acc1", group));

            // The listing is taken only once Storge reports the values saved, so the stored entry
            // shows up.
            Helpers.WaitFor(() => Storge.IsSaved);
            var listed = JArray.Parse((string)page.Js("storge", "getValues", group)).Single();
            Assert.Equal("acc1", (string)listed["Key"]);
            // remove takes the numeric ID from the listing, not the key; afterwards the group
            // lists as an empty array.
            page.Js("storge", "remove", (int)listed["ID"]);
            Assert.Equal("[]", page.Js("storge", "getValues", group));
            Ui.Close(page);
        }
    }
}
