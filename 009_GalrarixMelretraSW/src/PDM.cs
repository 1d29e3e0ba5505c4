/*
 * Reports actions on the active drawing to another process over the md_sw_to_melretra channel as
 * "Action:payload" strings. Each message is sent in the background with no timeout. Every action
 * first checks SwUtility.IsClientOpened. If the client is not open, CheckIn and CheckOut warn the
 * user and call SwUtility.OpenClient, while CheckDrawingState does nothing.
 */
using Newtonsoft.Json;
using System.Windows.Forms;
using Galrarix.Melretra.SW;

namespace Galrarix.Melretra.SW
{
    internal class PDM
    {
        public static void CheckDrawingState()
        {
            if (SwUtility.IsClientOpened())
            {
                // The two messages go out as separate background sends that share the channel
                // lock.
                LocalChannel.SendMessage("md_sw_to_melretra", "OpenDrawingStart:success", -1);
                var drawing = SwApi.GetActiveDrawing(out var swModel,DrawingPropKind.None);
                // The document is set read-only only after the drawing has been read.
                swModel.SetReadOnlyState(true);
                LocalChannel.SendMessage("md_sw_to_melretra", "OpenDrawingEnd:" + JsonConvert.SerializeObject(drawing), -1);
            }
        }

        public static void CheckIn()
        {
            if(SwUtility.IsClientOpened() )
            {
                var drawing = SwApi.GetActiveDrawing(out var swModel, DrawingPropKind.Config);
                // A writable document is saved and then made read-only again. A document already
                // open read-only is reported without saving.
                if (!swModel.IsOpenedReadOnly())
                {
                    swModel.Save();
                    swModel.SetReadOnlyState(true);
                }
                LocalChannel.SendMessage("md_sw_to_melretra", "CheckIn:" + JsonConvert.SerializeObject(drawing), -1);
            }
            else
            {
                // Asks the user to sign in and retry, then opens the client; nothing is sent.
                MessageBox.Show("请登录“今日制造”后重试！", "检入", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SwUtility.OpenClient();
            }
        }

        public static void CheckOut()
        {
            if (SwUtility.IsClientOpened())
            {
                // Reads the drawing with DrawingPropKind.None, not CheckIn's Config, and leaves
                // the read-only state unchanged.
                var drawing = SwApi.GetActiveDrawing(DrawingPropKind.None);
                LocalChannel.SendMessage("md_sw_to_melretra", "CheckOut:" + JsonConvert.SerializeObject(drawing), -1);
            }
            else
            {
                MessageBox.Show("请登录“今日制造”后重试！", "检出后修改", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SwUtility.OpenClient();
            }
        }

    }
}
