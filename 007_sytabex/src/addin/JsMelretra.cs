/*
 * Exposes desktop functions to browser script under the name melretra: opening the chat window,
 * reading the app name and version, restarting, upgrading, screen capture, notification sound and
 * flashing, image preview, window shaking, hot keys, the header menu and saving base64 images to
 * disk. A screenshot request stores the script callback name and may hide the chat window. After a
 * 100 ms wait it opens a capture form on the UI thread. When that form closes, the image is read
 * from the clipboard, encoded as base64 and passed to the callback, and the chat window is
 * restored. Instance fields carry the state of one capture, while the sound player and the beep
 * setting are static and shared by all instances.
 */
using Galrarix.WinForm;
using Galrarix.Melretra;
using Galrarix.Melretra.Library;
using NetDimension.NanUI;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using NetDimension.WinForm;
using System.Reflection;
using System.Media;
using Utility = Galrarix.Melretra.Utility;

namespace sytabex.addin
{
    /// <summary>
    /// GetInstance gives each browser its own object, so the capture flags are kept per browser,
    /// while soundPlayer and isImBeep are shared by all of them.
    /// </summary>
    [JSObject(JSName="melretra")]
    public class JsMelretra : IAddin
    {
        /// <summary>
        /// Set when a capture starts and cleared when the capture form closes or fails to open.
        /// While it is set, the public screenshot call returns at once and no second capture form
        /// opens.
        /// </summary>
        private bool isInScreenShot = false;
        private bool isHide = false;

        /// <summary>
        /// Name of the script function that receives the capture. M_capture_FormClosed appends the
        /// JSON-encoded base64 string in parentheses to build the call.
        /// </summary>
        private string cutComplate;
        /// <summary>
        /// Created on the first notify call from the embedded wav resource, then reused.
        /// </summary>
        private static System.Media.SoundPlayer soundPlayer;
        /// <summary>
        /// Decides whether notify plays the sound. It is true when no stored config or no isImBeep
        /// entry exists.
        /// </summary>
        private static bool isImBeep;

        public BaseBrowser Owner { get; set; }

        public IAddin GetInstance(BaseBrowser owner)
        {
            return new JsMelretra() { Owner = owner };
        }

        [JSFunction(JSName="activeChat")]
        public void OpenChat()
        {
            if (Owner.RequireUIThread(() =>
            {
                // The chat window is created once and kept in Config.frmChat; later calls only
                // bring it forward. Several methods below read Config.frmChat directly.
                if (Config.frmChat == null)
                {
                    Config.frmChat = new Galrarix.WinForm.FrameBrowser(Url.LocalFormat("header","?type=chat"), 70)
                    {
                        Width=960,
                        Height=680,
                        MinimumSize=new Size(650,350),
                        Text="联系人",
                        StartPosition=FormStartPosition.CenterScreen
                    };
                }
                Config.frmChat.ShowActive();
            }))
            {
                return;
            }
        }

        [JSFunction(JSName="setAppName")]
        public void SetApplicationName(string appname)
        {
            Config.ApplicationName = appname;
        }

        [JSFunction(JSName="getAppName")]
        public string GetApplicationName()
        {
            return Config.ApplicationName;
        }

        [JSFunction(JSName="getAppVersion")]
        public string GetApplicationVersion()
        {
            return Application.ProductVersion;
        }

        [JSFunction(JSName="refreshConfig")]
        public void RefreshConfig()
        {
            Config.RefreshConfig();
        }

        [JSFunction(JSName = "restart")]
        public void ReStartMdYun(string args)
        {
            if (Owner.RequireUIThread(() =>
            {
                // Hides the tray icon, then launches this executable again with the given
                // arguments, passing the process name to RunProcess.
                MelretraTray.tray.Visible = false;
                Utility.RunProcess(Application.ExecutablePath, true, args, new string[] { Common.ProcessName });
            }))
            {
                return;
            }
        }
        [JSFunction(JSName="startUpgrade")]
        public void StartUpgrade()
        {
            if (Owner.RequireUIThread(() => {
                // Launches upgrade.exe from the startup folder with no arguments, passing the
                // process name to RunProcess.
                Utility.RunProcess(Application.StartupPath + "\\upgrade.exe", true, null, new string[] { Common.ProcessName });
            }))
            {
                return;
            }
        }

        [JSFunction(JSName = "screenshot")]
        public void Screenshot(string _cutComplate,bool isHideWindow=false)
        {
            // Checked before the thread switch, so a request made while a capture is active is
            // dropped.
            if (isInScreenShot) return;
            if (Owner.RequireUIThread(() =>
            {
                isInScreenShot = true;
                cutComplate = _cutComplate;
                isHide = isHideWindow;
                // Hiding uses Config.frmChat. The same flag, stored in isHide, later decides
                // whether the window is shown again.
                if(isHideWindow) Config.frmChat.Hide();

                // The 100 ms wait runs on a worker thread, which leaves the UI thread free to
                // remove the hidden window from the screen. The capture form is then opened back
                // on the UI thread.
                Task.Factory.StartNew(() => {
                    System.Threading.Thread.Sleep(100);
                    Owner.RequireUIThread(() => {
                        Screenshot();
                    });
                });
            }))
            {
                return;
            }
        }

        /// <summary>
        /// Reads the saved CutImgLine setting, passes it to the capture form and shows the form
        /// non-modally; the result arrives through FormClosed. If the stored text is not numeric,
        /// Convert.ToInt32 throws, and the catch clears the flag so a later request can start.
        /// </summary>
        private void Screenshot()
        {
            try
            {
                int cutImgLine = Convert.ToInt32(Galrarix.WinForm.Storge.GetValue("CutImgLine", ""));
                var m_capture = new _SCREEN_CAPTURE.FrmCapture() { CutImgLine = cutImgLine };
                m_capture.FormClosed += M_capture_FormClosed;
                m_capture.Show();
            }
            catch {
                isInScreenShot = false;
                return;
            }
        }

        /// <summary>
        /// Saves the form's CutImgLine back to storage. On OK it takes the bitmap from the
        /// clipboard, converts it to base64 and calls the stored callback.
        /// </summary>
        private void M_capture_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                var capture = sender as _SCREEN_CAPTURE.FrmCapture;
                if (capture == null) return;
                Galrarix.WinForm.Storge.SetValue<int>("CutImgLine", capture.CutImgLine, "");
                if (capture != null && capture.DialogResult == DialogResult.OK)
                {
                    string base64 = null;
                    IDataObject data = Clipboard.GetDataObject();
                    using (Bitmap b = (Bitmap)data.GetData(typeof(Bitmap)))
                    {
                       base64 = Utility.BmpToBase64(b);
                    }
                    // JsonConvert quotes and escapes the string, so a callback named onCut
                    // receives onCut("...") as one string argument.
                    Owner.ExecuteJavascript(cutComplate+"(" + JsonConvert.SerializeObject(base64) + ")");
                }
                if (isHide)
                {
                    // The restore waits 100 ms, then runs on the UI thread. DoEvents runs before
                    // the Tab key is sent, so the reactivated chat window receives the key.
                    Task.Factory.StartNew(() => {
                        System.Threading.Thread.Sleep(100);
                        Owner.RequireUIThread(() => {
                            Config.frmChat.Show();
                            Config.frmChat.Activate();
                            Config.frmChat.Focus();
                            Application.DoEvents();
                            SendKeys.Send("{Tab}");
                        });
                    });
                }
                // Detaching the handler keeps the closed form from holding a reference to this
                // object.
                capture.FormClosed -= M_capture_FormClosed;
            }
            catch { }
            // Reached after success or after any exception in the block, so a failing close still
            // allows the next capture.
            isInScreenShot = false;
        }

        [JSFunction(JSName="notify")]
        public void NotifyTwinkle(bool isTwinkle)
        {
            try
            {
                if (soundPlayer == null)
                {
                    var asm = typeof(MelretraTray).Assembly;
                    var stream = asm.GetManifestResourceStream(typeof(MelretraTray).Namespace + ".msgVoice.wav");
                    soundPlayer = new System.Media.SoundPlayer(stream);
                    // Loads the beep setting while the player is first created, so isImBeep is set
                    // before the check below.
                    GetVoiceConfig();
                }
                if (isTwinkle) {
                    if(isImBeep) soundPlayer.Play();
                    // The window flashes only while the chat window is visible. TwinkleNotify
                    // receives the flag whether it is true or false.
                    if(Config.frmChat.Visible)MelretraTray.FlashWindow();
                }
                MelretraTray.TwinkleNotify(isTwinkle);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// A caller may pass an already parsed config. Otherwise the JSON stored under
        /// melretra_config_ plus the current user id is parsed. A stored {"isImBeep":false} turns
        /// the sound off, while an empty value or a missing key leaves isImBeep true.
        /// </summary>
        internal static void GetVoiceConfig(dynamic config=null)
        {
            if (config == null)
            {
                string newLoginConfig = Storge.GetValue("melretra_config_" + Utility.GetLoginInfo().UserID, "");
                config = string.IsNullOrEmpty(newLoginConfig) ? null : JsonConvert.DeserializeObject(newLoginConfig);
            }
            isImBeep = (bool)(config?.isImBeep ?? true);
        }

        [JSFunction(JSName="viewImg")]
        public void ViewImg(string imgSrcs,int width,int height)
        {
            // Emits preview_img with the image sources on the chat window, then opens the viewer
            // page at the requested size.
            var bo = new BaseObject(Config.frmChat);
            bo.EmitEvent("preview_img", imgSrcs,false);
            bo.OpenWindow(Url.LocalFormat("imgviewer", ""), "图片浏览", width, height, null, true);

        }

        [JSFunction(JSName="shake")]
        public void ShakeForm()
        {
            try
            {
                Config.frmChat.RequireUIThread(() =>
                {
                    if (Config.frmChat.TopLevelControl is BaseBrowser form)
                    {
                        form.Show();
                        form.Activate();
                        // Ten moves of 10 px alternate right on odd i and left on even i, so the
                        // window ends where it started. DoEvents and the 20 ms sleep make each
                        // step visible.
                        for (int i = 1; i <= 10; i++)
                        {
                            form.Left += i % 2 == 0 ? -10 : 10;
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(20);
                        }
                    }
                });
            }
            catch { }
        }

        [JSFunction(JSName="openTabInChat")]
        public void OpenTab(string tabId)
        {
            if (Owner.RequireUIThread(() =>
            {
                Config.frmChat.TriggerOpenUrl(null, null, null, tabId, false, 0, false, null, true);
            }))
            {
                return;
            }
        }

        [JSFunction(JSName="registHotKey")]
        public void RegistHotKey(string keyObjStr,string func)
        {
            if (Owner.RequireUIThread(() =>
            {
                HotKeyFunc hotkeyFunc;
                if (!Enum.TryParse(func, out hotkeyFunc)) return;
                HotKeyObj hko = JsonConvert.DeserializeObject<HotKeyObj>(keyObjStr);
                Keys key = Keys.A;
                // A single digit gets a D prefix to match the Keys names, so "5" becomes D5, and
                // letters are upper-cased, so "a" becomes A. A name that does not parse ends the
                // call without registering anything.
                if (!Enum.TryParse((hko.key.Length == 1 && char.IsDigit(hko.key[0]) ? "D" : "") + hko.key.ToUpper(), out key))
                    return;
                // The modifiers are combined bitwise, so ctrl plus shift gives Control | Shift,
                // and no modifiers gives 0.
                int flag = (hko.ctrlKey ? (int)HotkeyModifiers.Control : 0) | (hko.altKey ? (int)HotkeyModifiers.Alt : 0) | (hko.shiftKey ? (int)HotkeyModifiers.Shift : 0);
                // Each registration takes the next id from the shared counter, even when the
                // function has no action mapped.
                var addkeyid = HotKeyManage.keyid++;
                switch (hotkeyFunc)
                {
                    case HotKeyFunc.ScreenShot:
                        HotKeyManage.keyActions.Add(addkeyid, () =>
                        {
                            // This path calls the private Screenshot directly, without the
                            // isInScreenShot check or the hide step of the script-facing overload.
                            Screenshot();
                        });
                        break;
                    default: break;
                }
                // The hot key is registered against the chat window's handle, which Config.frmChat
                // must supply.
                HotKeyHelper.Regist(Config.frmChat.Handle, flag, key, addkeyid);
            }))
            {
                return;
            }
        }

        [JSFunction(JSName="openHeaderMenu")]
        public void ShowHeaderMenu()
        {
            // The query is read before the thread switch and decides which frame's menu is
            // toggled.
            var isChat = Owner.Url.Query == "?type=chat";
            if (Owner.RequireUIThread(() =>
            {
                var frame = isChat ? Config.frmChat : BrowserSetting.DefaultBrowser;
                // A call made while the menu is open closes it instead of showing it again.
                if(frame.ContextMenuStrip.Visible)
                {
                    frame.ContextMenuStrip.Close();
                    return;
                }
                int x = Owner.Location.X;
                // The menu opens at the owner's top-left corner, moved down by the height of the
                // frame's second child control, then shifted 1 px right and 2 px up.
                int y = Owner.Location.Y + frame.Controls[1].Height;
                frame.ContextMenuStrip.Show(new Point(x + 1, y - 2));
            }))
            {
                return;
            }
        }

        [JSFunction(JSName = "downloadBase64")]
        public void DownloadBase64(string base64,string filePath)
        {
            // Runs on a worker thread and returns at once; the caller gets no result and any error
            // is swallowed.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    filePath = RelativePath(filePath);
                    var bmp = Utility.Base64ToBmp(base64);

                    var extStr = System.IO.Path.GetExtension(filePath);
                    // The extension is matched case-insensitively, so a.PNG saves as PNG, and any
                    // other extension saves nothing.
                    switch (extStr.ToLower())
                    {
                        case ".jpg":
                        case ".jpeg":
                            bmp.Save(filePath, ImageFormat.Jpeg);
                            break;
                        case ".bmp":
                            bmp.Save(filePath, ImageFormat.Bmp);
                            break;
                        case ".png":
                            bmp.Save(filePath, ImageFormat.Png);
                            break;
                        case ".gif":
                            bmp.Save(filePath, ImageFormat.Gif);
                            break;
                        default:
                            return;
                    }
                }
                catch { }
            });
        }

        /// <summary>
        /// A path starting with a slash or backslash is joined to the startup folder after that
        /// folder's trailing backslash is trimmed, so C:\app\ with \img\a.png gives
        /// C:\app\img\a.png. Any other path is returned unchanged.
        /// </summary>
        private string RelativePath(string filePath)
        {
            if(filePath.StartsWith("\\") || filePath.StartsWith("/"))
                filePath = Common.StartupPath.TrimEnd('\\') + filePath; // GDI+ writes the image and does not map backslashes
            return filePath;
        }
    }
}
