/*
 * Implements the main form's menu: persistent option toggles, reading, clearing and writing model
 * properties, and a one-time material import. Each toggle flips a flag on GlobalCheckModel, saves
 * it with GlobalCheck.SaveCheckModel, then calls LoadMenuCheck to redraw the check images, and
 * some toggles also reload properties through LoadPropOnLoad. Property reads, clears and writes go
 * out as anonymous messages on Channel, with optional success and failure callbacks. The panel of
 * ucPropInfo rows built by LoadPropControl is both what the user edits and the source that
 * menuWriteProp_Click collects values from before sending them. AddMdbMaterial imports material
 * libraries on a background task, guarded by a saved flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galrarix.Plugin.SwPropWrite.Core;
using Galrarix.Plugin.SwPropWrite.Model;
using Galrarix.Plugin.SwPropWrite.Properties;

namespace Galrarix.Plugin.SwPropWrite
{
    public partial class Main : BaseForm
    {
        /// <summary>
        /// Raised only by the material toggle, after the new value is saved and before the menu
        /// images are refreshed.
        /// </summary>
        public static event EventHandler SetMaterialChanged;

        /// <summary>
        /// 加载属性
        /// </summary>
        private void LoadPropOnLoad()
        {
            // In this branch the panel is not rebuilt here; only a read with IsLoadNow true is
            // sent, and a warning appears if the message fails. The other branch sends a read
            // without immediate load and builds the panel right away from the configured property
            // list.
            if (GlobalCheckModel.IsDefaultReadExistingProp)
                SendReadModelPropMsg(true, () =>
                {
                    // The warning is shown through RequiredInvoke with this form as the owner, the
                    // same way every failure callback in this form shows its message.
                    Core.Common.RequiredInvoke(this, () =>
                    {
                        MessageBox.Show(this, "加载属性失败，请先打开SolidWorks再操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    });
                });
            else
            {
                // The message goes out without a failure callback, so a failed send here shows
                // nothing; the panel is still built from the configured list on the next line.
                SendReadModelPropMsg(false);
                LoadPropControl(PropInfo.GetPropInfos(Core.Common.GetPropType(), true));
            }
        }

        /// <summary>
        /// 发送消息 读取模型属性
        /// </summary>
        /// <param name="IsLoadNow"></param>
        private void SendReadModelPropMsg(bool IsLoadNow, Action failedAction = null)
        {
            // IsAsmsSelect is read from a fresh GlobalCheck.GetCheckModel() rather than the
            // GlobalCheckModel field, so it reflects whatever was last saved.
            Channel.SendMessage(new
            {
                MsgType = ChannelMsgType.ReadProp,
                IsLoadNow = IsLoadNow,
                IsAsmsSelect = GlobalCheck.GetCheckModel().IsReadSldasmSelectedProp
            }, 2000, null, () =>
            {
                // failedAction defaults to null, so callers that pass none get no reaction to a
                // failure.
                failedAction?.Invoke();
            });
        }

        private void LoadPropControl(List<PropInfoModel> propInfos)
        {
            // Control.Invoke runs the rebuild on the thread that owns panelProp and waits for it,
            // so this method can be called from any thread.
            panelProp.Invoke(new Action(() =>
            {
                panelProp.Controls.Clear();
                // Rows are stacked top to bottom: each new row's Y is the number of rows already
                // added times its height, so with a height of 30 the third row lands at Y 60. An
                // empty list just leaves the panel cleared.
                propInfos.ForEach(prop => 
                {
                    // The first row takes the panel's width and every later row copies the first
                    // row's width, so all rows stay equal.
                    ucPropInfo ucPropInfo = new ucPropInfo(prop)
                    {
                        Width = panelProp.Controls.Count == 0 ? panelProp.Width : panelProp.Controls[0].Width,
                        Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right
                    };
                    ucPropInfo.Location = new Point(0, panelProp.Controls.Count * ucPropInfo.Height);
                    panelProp.Controls.Add(ucPropInfo);
                });
            }));
        }

        /// <summary>
        /// Loads the check model on first use, then shows Resources.select as a check mark on each
        /// item whose option is true.
        /// </summary>
        private void LoadMenuCheck()
        {
            if (GlobalCheckModel == null)
                GlobalCheckModel = GlobalCheck.GetCheckModel();
            menu_setMaterial.Image = GlobalCheckModel.IsSetMaterial ? Resources.select : null;
            menu_aferWriteClose.Image = GlobalCheckModel.IsWritePropClose ? Resources.select : null;
            menu_noExistLoadRecommend.Image = GlobalCheckModel.IsLoadRecommandNoExistProp ? Resources.select : null;
            menu_nullAsNoExist.Image = GlobalCheckModel.IsSetNoExistNullVal ? Resources.select : null;
            menu_saveAsNameRule.Image = GlobalCheckModel.IsUseNameRuleSave ? Resources.select : null;
            menu_readSlasmSelctedProp.Image = GlobalCheckModel.IsReadSldasmSelectedProp ? Resources.select : null;
            // The two default-read items are exclusive: exactly one of them carries the mark,
            // chosen by IsDefaultReadExistingProp.
            if (GlobalCheckModel.IsDefaultReadExistingProp)
            {
                menu_defaultReadHasProp.Image = Resources.select;
                menu_defaultReadSetListProp.Image = null;
            }
            else
            {
                menu_defaultReadHasProp.Image = null;
                menu_defaultReadSetListProp.Image = Resources.select;
            } 
        }

        private void menu_propListSet_Click(object sender, EventArgs e)
        {
            // The drop-down is closed before the settings window opens.
            CloseDropDown();
            Setting.ShowInstance();
        }

        private void menu_clearModelProp_Click(object sender, EventArgs e)
        {
            CloseDropDown();
            if (MessageBox.Show(this, "确定要清空当前文件的所有属性吗(包括当前配置属性和自定义属性)？", "删除后不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Sent only after the user answers Yes; no success callback is given, so a
                // successful clear shows nothing.
                Channel.SendMessage(new
                {
                    MsgType = ChannelMsgType.ClearProp
                }, 2000, null, () => 
                {
                    Core.Common.RequiredInvoke(this, () =>
                    {
                        MessageBox.Show(this, "操作失败，请先打开SolidWorks再操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    });
                });
            }
        }

        /// <summary>
        /// 读取模型属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_readHasAllProp_Click(object sender, EventArgs e)
        {
            CloseDropDown();
            SendReadModelPropMsg(true, () =>
            {
                Core.Common.RequiredInvoke(this, () =>
                {
                    MessageBox.Show(this, "操作失败，请先打开SolidWorks再操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                });
            });
        }

        /// <summary>
        /// 是否选材料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_setMaterial_Click(object sender, EventArgs e)
        {
            // Every toggle below follows the same order: flip the flag, save it, then redraw the
            // check marks.
            GlobalCheckModel.IsSetMaterial = !GlobalCheckModel.IsSetMaterial;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            SetMaterialChanged?.Invoke(this, e);
            LoadMenuCheck();
        }

        private void menu_aferWriteClose_Click(object sender, EventArgs e)
        {
            GlobalCheckModel.IsWritePropClose = !GlobalCheckModel.IsWritePropClose;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
        }

        private void menu_noExistLoadRecommend_Click(object sender, EventArgs e)
        {
            GlobalCheckModel.IsLoadRecommandNoExistProp = !GlobalCheckModel.IsLoadRecommandNoExistProp;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
            // Unlike the after-write-close and name-rule toggles, this one also reloads the
            // properties at once.
            LoadPropOnLoad();
        }

        private void menu_nullAsNoExist_Click(object sender, EventArgs e)
        {
            GlobalCheckModel.IsSetNoExistNullVal = !GlobalCheckModel.IsSetNoExistNullVal;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
            // The panel is reloaded with the new setting already saved.
            LoadPropOnLoad();
        }

        private void menu_saveAsNameRule_Click(object sender, EventArgs e)
        {
            GlobalCheckModel.IsUseNameRuleSave = !GlobalCheckModel.IsUseNameRuleSave;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
        }

        /// <summary>
        /// 加载模型属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_defaultReadHasProp_Click(object sender, EventArgs e)
        {
            // Selects reading the properties already on the model as the default.
            ReadPropType(true);
        }

        /// <summary>
        /// 加载属性卡属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_defaultReadSetListProp_Click(object sender, EventArgs e)
        {
            // Selects the configured property list as the default.
            ReadPropType(false);
        }

        /// <summary>
        /// 读取属性类型
        /// </summary>
        /// <param name="isReadModelProp"></param>
        private void ReadPropType(bool isReadModelProp)
        {
            // This sets the flag rather than toggling it, so choosing the already marked item
            // still saves and reloads.
            CloseDropDown();
            GlobalCheckModel.IsDefaultReadExistingProp = isReadModelProp;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
            LoadPropOnLoad();
        }

        private void menu_readSlasmSelctedProp_Click(object sender, EventArgs e)
        {
            GlobalCheckModel.IsReadSldasmSelectedProp = !GlobalCheckModel.IsReadSldasmSelectedProp;
            Core.GlobalCheck.SaveCheckModel(GlobalCheckModel);
            LoadMenuCheck();
            // Reloading right after the save sends the new IsAsmsSelect value at once, because
            // SendReadModelPropMsg reads it from the saved model.
            LoadPropOnLoad();
        }

        /// <summary>
        /// 刷新属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuRefresh_Click(object sender, EventArgs e)
        {
            LoadPropOnLoad();
        }

        /// <summary>
        /// 写入属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuWriteProp_Click(object sender, EventArgs e)
        {
            List<PropInfoModel> listProp = new List<PropInfoModel>();
            // With no rows there is nothing to write, so nothing is sent.
            if (panelProp.Controls.Count == 0)
            {
                Core.Common.RequiredInvoke(this, () =>
                {
                    MessageBox.Show(this, "未获取到可以写入的属性信息", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                });
                return;
            }

            // The cast requires every child of panelProp to be a ucPropInfo, which holds when
            // LoadPropControl is what filled the panel. Each row's current input is stored into
            // its model before the model is collected.
            panelProp.Controls.Cast<ucPropInfo>().ToList().ForEach(ucprop =>
            {
                ucprop.propInfoModel.Value = ucprop.GetValue;
                listProp.Add(ucprop.propInfoModel);
            });
            GlobalCheckModel checkModel = GlobalCheck.GetCheckModel();
            // NameRule.GetNameRule() may return null, leaving nameRule null.
            string nameRule = NameRule.GetNameRule()?.NameRule;
            string saveFullPath = "";
            if (checkModel.IsUseNameRuleSave)
            {
                // Without a model name only a warning is shown; the method goes on and still sends
                // the write with an empty SavePath.
                if (string.IsNullOrEmpty(Core.Common.GlobalModelInfo.Name))
                {
                    Core.Common.RequiredInvoke(this, () =>
                    {
                        MessageBox.Show(this, "未获取到SolidWorks打开的文件,无法进行文件另存\n\n如果已打开SolidWorks请点击刷新按钮重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    });
                }
                else
                {
                    string newFileName = nameRule;
                    if (!string.IsNullOrEmpty(nameRule))
                    {
                        // Each {Name} placeholder is replaced by that property's value; a null
                        // value removes the placeholder. Example: rule "{代号}-{$文件名}" with 代号 =
                        // "A01" and model "part.SLDPRT" first gives "A01-{$文件名}", then "A01-part",
                        // then "A01-part.SLDPRT" once the extension is added.
                        listProp.ForEach(val =>
                        {
                            newFileName = newFileName.Replace("{" + val.Name + "}", val.Value);
                        });
                        string fileName_key = "{$文件名}";
                        if (newFileName.IndexOf(fileName_key) > -1)
                        {
                            newFileName = newFileName.Replace(fileName_key, Path.GetFileNameWithoutExtension(Core.Common.GlobalModelInfo.Name));
                        }
                        // The model's extension is appended only when a rule exists, so an empty
                        // rule leaves the dialog's file name empty.
                        newFileName += Path.GetExtension(Core.Common.GlobalModelInfo.Name);
                    }
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Title = "属性卡-模型文件另存";
                    saveFileDialog.FileName = newFileName;
                    saveFileDialog.Filter = "SolidWorks文件*" + Path.GetExtension(newFileName) + "|*" + Path.GetExtension(newFileName);
                    // Cancelling the dialog leaves saveFullPath empty, and the write is still
                    // sent.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        saveFullPath = saveFileDialog.FileName;
                    }
                }
            }
            // The success callback records each written name and value through LastValue.Save; the
            // failure callback only shows a warning.
            Channel.SendMessage(new
            {
                MsgType = ChannelMsgType.WriteProp,
                Prop = listProp,
                SavePath = saveFullPath
            }, 2000, () => 
            {
                //写入成功，保存历史修改值
                var saveList = new List<LastValueModel>();
                listProp.ForEach(prop => 
                {
                    saveList.Add(new LastValueModel 
                    { 
                        Name = prop.Name,
                        Value = prop.Value
                    });
                });
                LastValue.Save(saveList);
            }, () =>
            {
                Core.Common.RequiredInvoke(this, () =>
                {
                    MessageBox.Show(this, "写入属性失败，请先打开SolidWorks再操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                });
            });
        }

        private void AddMdbMaterial() 
        {
            GlobalCheckModel checkModel = GlobalCheck.GetCheckModel();
            // The flag is taken from a freshly loaded check model, not the GlobalCheckModel field.
            if (checkModel.IsAddedMdbMaterial)
                return;
            // The flag is saved before the background import starts, so later calls return early
            // even while the import is running. A failed read of the material folder clears it
            // again, so the import is tried again on a later start.
            checkModel.IsAddedMdbMaterial = true;
            GlobalCheck.SaveCheckModel(checkModel);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    string materialPath = Core.Common.GetMaterialPath();
                    if (!string.IsNullOrEmpty(materialPath))
                    {
                        // Only *.sldmat files directly in the folder are read, each passed to
                        // Material.GetMaterialsByMaterialLib; an exception in any file skips the
                        // rest and clears the flag.
                        string[] mdbFile = Directory.GetFiles(materialPath, "*.sldmat");
                        if (mdbFile?.Length > 0)
                            mdbFile.ToList().ForEach(path =>
                            {
                                Material.GetMaterialsByMaterialLib(path);
                            });
                    }
                }
                catch (Exception)
                {
                    checkModel.IsAddedMdbMaterial = false;
                }
                finally
                {
                    // Runs whether or not the import failed, so the flag's final value is always
                    // saved.
                    GlobalCheck.SaveCheckModel(checkModel);
                }
            });
        }

        private void LblDS_Click(object sender, EventArgs e)
        {
            // Sends a fixed string message with no callbacks; the trailing false and name
            // arguments go straight to Channel.SendMessage.
            Channel.SendMessage("RewardTool:0501", 2000, null, null, false, "md_melretra_to_sw");
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, then the base form
            // finishes its own disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
