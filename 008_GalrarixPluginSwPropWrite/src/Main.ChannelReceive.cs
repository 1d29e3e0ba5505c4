/*
 * Registers a listener on the message channel that reacts to the results of writing, reading and
 * clearing properties. Each incoming message is turned into a dynamic object, its numeric MsgType
 * selects a ChannelMsgType, and its State flag chooses between an error box showing Data and a
 * success path. Message boxes go to the form's thread through Common.RequiredInvoke. A successful
 * write either closes the form or requests the properties again, depending on
 * GlobalCheckModel.IsWritePropClose.
 */
using Galrarix.Plugin.SwPropWrite.Core;
using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Galrarix.Plugin.SwPropWrite
{
    /// <summary>
    /// 主程序, 立即执行
    /// </summary>
    public partial class Main : BaseForm
    {
        #region 消息通道接收监听
        /// <summary>
        /// 消息通道接收监听
        /// </summary>
        private void ChannelReceive()
        {
            Channel.Listen((arg) =>
            {
                // Serializing and then deserializing turns whatever object arg is into a
                // Newtonsoft dynamic token, so every field below is read the same way through
                // .Value.
                dynamic msgInfo = JsonConvert.DeserializeObject<dynamic>(JsonConvert.SerializeObject(arg));
                // MsgType is cast to int and parsed from its numeric text, so a number with no
                // named member still parses and falls through to default.
                switch ((ChannelMsgType)Enum.Parse(typeof(ChannelMsgType), ((int)msgInfo.MsgType.Value).ToString()))
                {
                    case ChannelMsgType.WriteProp:
                        //判断操作状态
                        if (!msgInfo.State.Value)
                        {
                            Common.RequiredInvoke(this, () =>
                            {
                                MessageBox.Show(this, msgInfo.Data.Value, "写属性", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                        else
                        {
                            // After the success box, the form is closed through Invoke, or
                            // SendReadModelPropMsg(false) asks for the properties again.
                            Common.RequiredInvoke(this, () =>
                            {
                                //写属性成功提示
                                MessageBox.Show(this, "属性写入成功", "写属性", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            });

                            //判断是否关闭当前启动会话
                            if (true == GlobalCheckModel.IsWritePropClose) this.Invoke(new Action(() => { this.Close(); }));//关闭当前启动会话
                            else SendReadModelPropMsg(false);//发送获取属性通道消息
                        }
                        break;
                    // A failed read shows an error only when IsLoadNow is set; a failed background
                    // read, like a successful one, goes to LoadSwMsgPropsByChannel.
                    case ChannelMsgType.ReadProp:
                        //获取属性失败且为立即加载时提示错误
                        if (!msgInfo.State.Value && msgInfo.IsLoadNow.Value)
                        {
                            Common.RequiredInvoke(this, () =>
                            {
                                MessageBox.Show(this, msgInfo.Data.Value, "获取属性", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                        else
                        {
                            LoadSwMsgPropsByChannel(msgInfo);
                        }
                        break;
                    // Clear results only report the outcome; success triggers no close or reload.
                    case ChannelMsgType.ClearProp:
                        //判断操作状态
                        if (!msgInfo.State.Value)
                        {
                            Common.RequiredInvoke(this, () =>
                            {
                                MessageBox.Show(this, msgInfo.Data.Value, "清除属性", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                        else
                        {
                            Common.RequiredInvoke(this, () =>
                            {
                                MessageBox.Show(this, "清除属性成功", "清除属性", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            });
                        }
                        break;
                    // Other message types are ignored.
                    default:
                        break;
                }
            });
        }
        #endregion
    }
}
