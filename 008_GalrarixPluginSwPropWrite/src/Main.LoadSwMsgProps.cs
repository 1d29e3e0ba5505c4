/*
 * Takes a dynamic message and loads it into the shared Common.GlobalModelInfo, then fills or
 * compares the property card. A false State resets the model info and hides the assembly-selection
 * menu. Otherwise the file type, names, SW values, BLCC and props are copied, and each prop keeps
 * the dropdown choice saved under its name. Control changes go through Invoke, so the method can
 * run off the UI thread. The title follows the model name, and IsLoadNow chooses between loading
 * the controls at once and raising CompareModelExistValue.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Windows.Forms;
using Microsoft.Win32;
using Galrarix.Plugin.SwPropWrite.Model;
using Galrarix.Plugin.SwPropWrite.Core;

namespace Galrarix.Plugin.SwPropWrite
{
    public partial class Main : BaseForm
    {
        /// <summary>
        /// 读取消息传递参数，实现属性带入
        /// </summary>
        /// <param name="msgInfo"></param>
        private void LoadSwMsgPropsByChannel(dynamic msgInfo)
        {
            // This list stays empty when State is false, so the reset case passes an empty list
            // on.
            List<PropInfoModel> propList = new List<PropInfoModel>();
            //消息状态为否时重置模型信息
            if (!msgInfo.State.Value)
            {
                // A fresh ModelInfo replaces the old one, so no field from the previous message
                // survives.
                Common.GlobalModelInfo = new ModelInfo();
                this.Invoke(new Action(() => { menuAsmSelect.Visible = false; }));//隐藏装配体选型菜单
            }
            else
            {
                //带入非属性字段
                Common.GlobalModelInfo.FileType = (FileType)Enum.Parse(typeof(FileType), msgInfo.Data.FileType.Value.ToString());
                Common.GlobalModelInfo.Props = new List<PropInfoModel>();//兼容早版

                // GetPropType reads the FileType set just above, so the saved props fit the new
                // model's type; for example, Prt and Asm both map to Sldasm.
                List<PropInfoModel> savedProps = PropInfo.GetPropInfos(Common.GetPropType(), true);
                //带入属性
                Common.GlobalModelInfo.Name = msgInfo.Data.ModelName;
                Common.GlobalModelInfo.FullPath = msgInfo.Data.ModelFullPath;
                Common.GlobalModelInfo.ConfigName = msgInfo.Data.ConfigName;
                // This flag also decides below whether the 选中项 menu is shown.
                Common.GlobalModelInfo.IsAsmsSelectProp = msgInfo.Data.IsAsmsSelect.Value;
                //从SW带回的属性字段
                Common.GlobalModelInfo.SWMass = msgInfo.Data.SWMass.Value.ToString();
                Common.GlobalModelInfo.SWMaterial = msgInfo.Data.SWMaterial.Value.ToString();
                Common.GlobalModelInfo.SWVolume = msgInfo.Data.SWVolume.Value.ToString();
                Common.GlobalModelInfo.SWSurfaceArea = msgInfo.Data.SWSurfaceArea.Value.ToString();
                //添加装配体选型菜单
                this.Invoke(new Action(() => { menuAsmSelect.Visible = Common.GlobalModelInfo.IsAsmsSelectProp; }));
                //重置BLCC
                Common.GlobalModelInfo.BLCC = "";
                if (msgInfo.Data.BLCC != null)
                {
                    for (int i = 0; i < msgInfo.Data.BLCC.Count; i++)
                    {
                        // Each item is followed by ×, so [100, 50, 2] builds 100×50×2× and the
                        // trim leaves 100×50×2; an absent or empty BLCC leaves it as an empty
                        // string.
                        Common.GlobalModelInfo.BLCC += msgInfo.Data.BLCC[i].ToString() + "×";
                    }
                    //去掉结尾的"×"
                    if (!string.IsNullOrEmpty(Common.GlobalModelInfo.BLCC))
                        Common.GlobalModelInfo.BLCC = Common.GlobalModelInfo.BLCC.TrimEnd('×');
                }
                //重置图纸大小
                Common.GlobalModelInfo.DwgSize = msgInfo.Data.DwgSize;
                //重置属性
                Common.GlobalModelInfo.Props = new List<PropInfoModel>();
                //带入属性联动
                if (msgInfo.Data.Props != null)
                {
                    for (int i = 0; i < msgInfo.Data.Props.Count; i++)
                    {
                        dynamic prop = msgInfo.Data.Props[i];
                        //读取下拉控件属性
                        String selectVal = "";
                        if (savedProps != null)
                        {
                            // Props are matched by exact name; with no match or an empty saved
                            // SelectVal, the dropdown value stays empty.
                            PropInfoModel savedProp = savedProps.Find(x => x.Name == prop.Name.Value);
                            if (savedProp != null && !string.IsNullOrEmpty(savedProp.SelectVal))
                            {
                                selectVal = savedProp.SelectVal;
                            }
                        }

                        // ResolveValue is taken from the message's Expression field.
                        propList.Add(new PropInfoModel()
                        {
                            Name = prop.Name.Value,
                            Value = prop.Value.Value,
                            ResolveValue = prop.Expression.Value,
                            IsWriteCustom = prop.IsWriteCustom.Value,
                            SelectVal = selectVal,
                        });
                    }
                    // Props is assigned only when the message carries Props; otherwise it stays
                    // the empty list set above.
                    Common.GlobalModelInfo.Props = propList;//兼容早版
                }
            }

            //打开窗口
            this.Invoke(new Action(() =>
            {
                // The title shows the model name, or 属性卡 when the name is empty, as it is after a
                // reset.
                if (!string.IsNullOrEmpty(Common.GlobalModelInfo.Name))
                    this.Text = Common.GlobalModelInfo.Name + " 的属性";
                else
                    this.Text = "属性卡";
            }));
            //非比较模式直接显示
            if (msgInfo.IsLoadNow.Value)
                LoadPropControl(propList);
            else
                CompareModelExistValue?.Invoke(this, EventArgs.Empty);
        }
    }
}
