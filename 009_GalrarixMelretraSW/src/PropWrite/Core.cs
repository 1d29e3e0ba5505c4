/*
 * Handles property requests that arrive on a local channel for the document open in SolidWorks:
 * writing, clearing or reading custom and configuration properties. ReceiveChannelMsg records the
 * sender's channel name, decodes the JSON, and dispatches on MsgType to WriteProps, ClearProps or
 * ReadProps. Each of those builds a reply object with MsgType, State and Data, and sends it from a
 * finally block, so a reply goes out whether the handler succeeds, returns early or throws.
 * Replies go to whichever channel name ReceiveChannelMsg stored last.
 */
using Newtonsoft.Json;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;

namespace Galrarix.Melretra.SW.PropWrite
{
    public class Core
    {
        /// <summary>
        /// Set on every incoming message and read by both send methods, so a reply goes to the
        /// client that sent the most recent request.
        /// </summary>
        private static String ClientChannelName = "";
        /// <summary>
        /// 通讯接收数据
        /// </summary>
        /// <param name="clientChannelName"></param>
        /// <param name="msgContent"></param>
        public static void ReceiveChannelMsg(String clientChannelName, String msgContent)
        {
            ClientChannelName = clientChannelName;
            dynamic dData = JsonConvert.DeserializeObject(msgContent);
            // The numeric MsgType is turned into a string and parsed by name. A number that
            // matches no enum member still parses, then falls into the default branch, and no
            // reply is sent.
            var msgType = (WPChannelMsgType)Enum.Parse(typeof(WPChannelMsgType), ((int)dData.MsgType.Value).ToString());
            switch (msgType)
            {
                case WPChannelMsgType.WriteProp:
                    WriteProps(dData);
                    break;
                case WPChannelMsgType.ReadProp:
                    // IsLoadNow and IsAsmsSelect must be present in the JSON. Otherwise `.Value`
                    // throws here, before ReadProps can catch it.
                    ReadProps(dData.IsLoadNow.Value, dData.IsAsmsSelect.Value);
                    break;
                case WPChannelMsgType.ClearProp:
                    ClearProps();
                    break;
                default:

                    break;
            }
        }

        public static void SendMessage(dynamic msgInfo)
        {
            LocalChannel.SendMessage(ClientChannelName, msgInfo);
        }

        public static void SendMessageAsync(dynamic msgInfo)
        {
            // Same target as SendMessage, but it passes a 2000 argument and two empty callbacks.
            // Only WriteProps replies through this overload.
            LocalChannel.SendMessage(ClientChannelName, (object)msgInfo, 2000, () =>
            {
            }, () =>
            {

            });
        }

        /// <summary>
        /// 写属性
        /// </summary>
        /// <param name="msgInfo"></param>
        public static void WriteProps(dynamic msgInfo)
        {
            dynamic res = new System.Dynamic.ExpandoObject();
            res.MsgType = WPChannelMsgType.WriteProp;
            try
            {
                SldWorks swApp = (SldWorks)SwAddinGlobal.SldWorksApp;
                if (swApp == null)
                {
                    res.State = false;
                    res.Data = "操作失败:获取SldWorks失败,请重新打开SolidWorks";
                    // Returning inside the try still runs the finally block, so the client
                    // receives this failure reply.
                    return;
                }
                IModelDoc2 doc2 = swApp.IActiveDoc2;
                if (doc2 == null)
                {
                    res.State = false;
                    res.Data = "操作失败:请打开一个模型文件后再操作";
                    return;
                }
                dynamic props = msgInfo.Prop;
                // Properties are applied in the order they are sent. An exception on any item
                // stops the loop and skips the save, but writes made before it stay in the
                // document.
                for (int i = 0; i < props.Count; i++)
                {
                    dynamic item = props[i];
                    dynamic itemName = item.Name.Value;
                    dynamic propValue = item.Value.Value;
                    // ReadProps sets this flag the same way (true for custom, false for
                    // configuration), so a list it returns can be sent back unchanged.
                    Boolean isCusProp = item.IsWriteCustom.Value;//true=自定义属性
                    if (isCusProp)
                    {
                        SwHelper.AddCusProps(doc2, itemName, propValue);
                    }
                    else
                    {
                        // In a drawing, configuration-property items are silently skipped, and the
                        // overall result still reports success.
                        if (CanOperatorConfigProp(doc2))
                        {
                            SwHelper.AddAttribute(doc2, doc2.IGetActiveConfiguration().Name, itemName, propValue);
                        }
                    }
                    // Writing a property with one of these names also sets the model material,
                    // whether it went to the custom or the configuration set. A drawing has no
                    // active configuration, and SetModelMaterial skips it.
                    if (itemName == "材料" || itemName == "材质")
                    {
                        SwHelper.SetModelMaterial(doc2, propValue, doc2.IGetActiveConfiguration()?.Name);
                    }
                    if (itemName == "名称")
                    {
                        // A null value sets an empty title rather than throwing.
                        doc2.SetTitle2(propValue == null ? "" : (string)propValue);
                    }
                }
                // Success is recorded before the optional save, so a failed SaveAs overrides it
                // with a failure message.
                res.State = true;
                res.Data = "写入属性成功";
                // A missing SavePath, or an empty one, means the document is left unsaved.
                String savePath = !String.IsNullOrEmpty(msgInfo.SavePath?.Value) ? (string)msgInfo.SavePath.Value : "";
                if (!String.IsNullOrEmpty(savePath))
                {
                    try
                    {
                        // SaveAs may report failure through its return value or by throwing. Both
                        // are caught here, so a save error is not reported as a property-write
                        // error.
                        if (!doc2.SaveAs(savePath))
                        {
                            res.State = false;
                            res.Data = "文件另存失败,请重试";
                        }
                    }
                    catch (Exception ex)
                    {
                        res.State = false;
                        res.Data = "另存文件错误:" + ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                res.State = false;
                res.Data = "写入属性错误:" + ex.Message;
            }
            finally
            {
                Core.SendMessageAsync(res);
            }
        }

        /// <summary>
        /// 清除属性
        /// </summary>
        public static void ClearProps()
        {
            dynamic res = new System.Dynamic.ExpandoObject();
            res.MsgType = WPChannelMsgType.ClearProp;
            try
            {
                SldWorks swApp = (SldWorks)SwAddinGlobal.SldWorksApp;
                if (swApp == null)
                {
                    res.State = false;
                    res.Data = "操作失败:获取SldWorks失败,请重新打开SolidWorks";
                    return;
                }
                IModelDoc2 doc2 = swApp.IActiveDoc2;
                if (doc2 == null)
                {
                    res.State = false;
                    res.Data = "操作失败:请打开一个模型文件后再操作";
                    return;
                }
                //清除自定义属性
                SwHelper.ClearCustomProps(doc2, "");
                // Drawings have no configurations, so for them only the custom set is cleared.
                if (CanOperatorConfigProp(doc2))
                {
                    SwHelper.ClearConfigProps(doc2, doc2.IGetActiveConfiguration().Name, "");
                }
                res.State = true;
                res.Data = "清除属性成功";
            }
            catch (Exception ex)
            {
                res.State = false;
                res.Data = "操作失败:" + ex.Message;
            }
            finally
            {
                // Unlike WriteProps, this reply and the one from ReadProps use the plain
                // SendMessage overload.
                Core.SendMessage(res);
            }
        }

        /// <summary>
        /// 读取属性
        /// </summary>
        /// <param name="IsLoadNow"></param>
        public static void ReadProps(Boolean IsLoadNow, Boolean IsAsmsSelect)
        {
            dynamic res = new System.Dynamic.ExpandoObject();
            res.MsgType = WPChannelMsgType.ReadProp;
            // Echoed both on the reply and inside Data, so the client gets it back even on
            // failure, when Data is only an error string.
            res.IsLoadNow = IsLoadNow;
            try
            {
                SldWorks swApp = (SldWorks)SwAddinGlobal.SldWorksApp;
                if (swApp == null)
                {
                    res.State = false;
                    res.Data = "操作失败:获取SldWorks失败,请重新打开SolidWorks";
                    return;
                }
                IModelDoc2 activeModel = swApp.IActiveDoc2;
                if (activeModel == null)
                {
                    res.State = false;
                    res.Data = "操作失败:请打开一个模型文件后再操作";
                    return;
                }
                Boolean IsSelect = false;
                // Selection is only looked at when the client asks and the document is not a
                // drawing. Only the first selected component is used.
                if (IsAsmsSelect && CanOperatorConfigProp(activeModel))
                {
                    //判断是否选中模型
                    int selCount = activeModel.ISelectionManager.GetSelectedObjectCount2(-1);
                    if (selCount > 0)
                    {
                        Component2 compt2 = activeModel.ISelectionManager.GetSelectedObjectsComponent3(1, -1);
                        if (compt2 != null && compt2.IGetModelDoc() != null)
                        {
                            // From here on, all reads target the selected component's model
                            // instead of the top-level document. IsSelect tells the client which
                            // one it got.
                            activeModel = compt2.IGetModelDoc();
                            IsSelect = true;
                        }
                    }
                }
                List<dynamic> listProp = new List<dynamic>();
                // Null for a drawing. It is only used inside the CanOperatorConfigProp branch,
                // where a configuration exists.
                String configName = activeModel.IGetActiveConfiguration()?.Name;
                if (CanOperatorConfigProp(activeModel))
                {
                    //读取配置同名属性
                    SwHelper.GetAllPropName(activeModel, out List<string> propNameConfigsList, configName);
                    // Configuration properties go into the list first, then custom properties. A
                    // name present in both sets appears twice, once with each IsWriteCustom value.
                    propNameConfigsList.ForEach(name =>
                    {
                        String value = "", expression = "";
                        SwHelper.GetPropValueAndResolve(activeModel, name, out value, out expression, configName);
                        // Each entry holds both the resolved value and the raw expression as
                        // returned by GetPropValueAndResolve.
                        listProp.Add(new { Name = name, Value = value, Expression = expression, IsWriteCustom = false });
                    });
                }
                SwHelper.GetAllPropName(activeModel, out List<string> propNameList, "");
                propNameList.ForEach(name =>
                {
                    String value = "", expression = "";
                    SwHelper.GetPropValueAndResolve(activeModel, name, out value, out expression, "");
                    listProp.Add(new { Name = name, Value = value, Expression = expression, IsWriteCustom = true });
                });
                dynamic data = new System.Dynamic.ExpandoObject();
                data.Props = listProp;
                // Path, title and the measurements below are taken from activeModel, which may be
                // the selected component rather than the open document.
                data.ModelFullPath = activeModel.GetPathName();
                data.ModelName = activeModel.GetTitle();
                data.ConfigName = CanOperatorConfigProp(activeModel) ? activeModel.IGetActiveConfiguration().Name : "";
                data.BLCC = SwHelper.GetModelBox(activeModel);
                data.DwgSize = SwHelper.GetDwgSize(activeModel);
                data.IsLoadNow = IsLoadNow;
                // IModelDoc2.GetType returns the SolidWorks document type as an int, not the .NET
                // Type.
                data.FileType = activeModel.GetType();
                data.IsAsmsSelect = IsSelect;
                data.SWMass = SwHelper.GetModelMass(activeModel);//重量
                // Drawings report an empty material, because the material is read per
                // configuration.
                data.SWMaterial = CanOperatorConfigProp(activeModel) ? SwHelper.GetModelMaterial(activeModel, activeModel.IGetActiveConfiguration().Name) : "";//材质
                data.SWVolume = SwHelper.GetModelVolume(activeModel);//体积
                data.SWSurfaceArea = SwHelper.GetModelSurfaceArea(activeModel);//表面积
                res.State = true;
                res.Data = data;
            }
            catch (Exception ex)
            {
                res.State = false;
                res.Data = "操作失败:" + ex.Message;
            }
            finally
            {
                Core.SendMessage(res);
            }
        }

        /// <summary>
        /// True for any document type other than drawing. Every configuration-property read, write
        /// and clear in this class checks it first.
        /// </summary>
        private static Boolean CanOperatorConfigProp(IModelDoc2 doc2)
        {
            // The int comparison works because IModelDoc2.GetType returns the swDocumentTypes_e
            // value as a number.
            return doc2.GetType() != (int)swDocumentTypes_e.swDocDRAWING;
        }
    }
}
