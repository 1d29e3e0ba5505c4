using System;

namespace Galrarix.Melretra.Library
{
    /// <summary>
    /// Message prefixes; a message is the prefix followed directly by a path or JSON payload, so
    /// the trailing colon is part of each key.
    /// </summary>
    public static class ChannelParamName
    {
        #region MelretraToSw
        /// <summary>
        /// 挂载文件模板库（接收消息的地址）
        /// MountMDFileTemplate:{路径}
        /// Fun:MoundMDFileTemplate
        /// </summary>
        public const string MountFileTemplate = "MountMDFileTemplate:";
        /// <summary>
        /// 挂载材料库（接收消息的地址）
        /// MountMDMaterialLib:{路径}
        /// Fun:MoundMDMaterialLib
        /// </summary>
        public const string MountMaterialLib = "MountMDMaterialLib:";
        /// <summary>
        ///挂载GB模型库（接收消息的地址）
        /// MountHJLKLib:{路径}
        /// </summary>
        public const string MountHJLKLib = "MountHJLKLib:";
        /// <summary>
        /// 刷新工具栏菜单（接收消息的地址）
        /// Json:{菜单栏列表数据}
        /// </summary>
        public const string RefreshMenu = "RefreshMenu:";
        /// <summary>
        /// 驱动模型（接收消息的地址）
        /// DriveModel:
        /// Json:{ model:模型路径, savePath:保存路径, dims:模型标注名称:模型标注值}
        /// </summary>
        public const string DriveModel = "DriveModel:";
        /// <summary>
        /// 驱动单步（接收消息的地址）
        /// DriveStep:
        /// Json:{ names:模型标注名称, values:模型标注值 , number：第几个参数}
        /// </summary>
        public const string DriveStep = "DriveStep:";
        /// <summary>
        /// 设置零部件的压缩状态（接收消息的地址）
        /// SetModelSuppressState:
        /// Json:{ AssemblyPath: 装配体路径, State: 压缩状态(0:激活 1:压缩), SubPaths: 受影响的子零部件, }
        /// </summary>
        public const string SetModelSuppressState = "SetModelSuppressState:";
        /// <summary>
        /// 关闭模型
        /// CloseModel:{路径}
        /// </summary>
        public const string CloseModel = "CloseModel:";
        /// <summary>
        /// 设置工程图只读状态（接收消息的地址）
        /// SetReadOnlyState:
        /// Json:{ Path: 工程图路径, ReadOnly: 只读状态(true/false) }
        /// </summary>
        public const string SetReadOnlyState = "SetReadOnlyState:";

        /// <summary>
        /// 打开模型中的工具-工具管理
        /// </summary>
        public const string OpenToolMange = "OpenModulemanage:";
        /// <summary>
        /// 打开模型中的工具-更多工具
        /// </summary>
        public const string OpenToolMore = "OpenModulemore:";
        /// <summary>
        /// 打开模型中的工具-零部件库
        /// </summary>
        public const string OpenProdLib = "OpenModuleprodlib:";
        /// <summary>
        /// 打开模型中的工具-标准件库
        /// </summary>
        public const string OpenStandardLib = "OpenModulestandardlib:";
        #endregion MelretraToSw

        #region SwToMelretra
        /// <summary>
        /// 当前页面激活
        /// ActiveBrowser:
        /// </summary>
        public const string ActiveBrowser = "ActiveBrowser:";
        /// <summary>
        /// 开始加载模型
        /// OpenDrawingStart:
        /// Json:{ Path: 模型文件名,Type: 模型类型 }
        /// </summary>
        public const string OpenDrawingStart = "OpenDrawingStart:";
        /// <summary>
        /// 加载模型完成
        /// OpenDrawingEnd:
        /// Json:{ Path: 模型文件名,Type: 模型类型 }
        /// </summary>
        public const string OpenDrawingEnd = "OpenDrawingEnd:";
        /// <summary>
        /// 检出（获取最新文件）
        /// CheckOut:
        /// Json:{第一个元素为当前模型的路径，之后是子模型的路径（json数组）}
        /// </summary>
        public const string CheckOut = "CheckOut:";
        /// <summary>
        /// 检入（保存工程）
        /// CheckIn:
        /// Json:{第一个元素为当前模型的路径，之后是子模型的路径（json数组）}
        /// </summary>
        public const string CheckIn = "CheckIn:";
        /// <summary>
        /// 初始化工作区
        /// OpenComp:
        /// Json:{ RealPath: 工作区绝对路径,Type: 0:装配体 1:工程图, Path: 模型相对路径 }
        /// </summary>
        public const string OpenComp = "OpenComp:";
        /// <summary>
        /// 初始化模型
        /// OpenProd:
        /// Json:{ RealPath: 模型绝对路径,Type: 0:装配体 1:工程图, Path: 模型相对路径 }
        /// </summary>
        public const string OpenProd = "OpenProd:";
        /// <summary>
        /// 插入特征信息模型
        /// DownFeature:
        /// Json:{ Path: 主模型路径   , savePath:保存路径 , name:配置名称, dimdata:尺寸明细数据, proplist:自定义属性数据, featureData:[{路径1：数量1}, {路径2：数量2}…]}
        /// </summary>
        public const string DownFeature = "DownFeature:";

        /// <summary>
        /// 奖赏工具
        /// RewardTool:
        /// </summary>
        public const string RewardTool = "RewardTool:";
        #endregion
    }
}
