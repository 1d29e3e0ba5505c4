// Copy of 009's LoadConfig (same member names and defaults: the options travel as JSON), plus Instance.
using System;
using System.Collections.Generic;

namespace Galrarix.WinForm.BomTool
{
	/// <summary>
	/// Reading options; every flag defaults to false, so nothing is skipped unless the caller asks.
	/// </summary>
	public class LoadConfig
	{
		/// <summary>
		/// The options the BOM tool works with; ReShotForm ticks its boxes from Properties.
		/// </summary>
		public static Lazy<LoadConfig> Instance { get; } = new Lazy<LoadConfig>(() => new LoadConfig());
		/// <summary>
		/// 要读取的属性列表
		/// </summary>
		public List<string> Properties { get; set; } = new List<string>();
		/// <summary>
		/// 是否忽略装配体
		/// </summary>
		public bool IsIgnoreAssembly { get; set; } = false;
		/// <summary>
		/// 是否忽略镜像零件
		/// </summary>
		public bool IsIgnoreMirrorPart { get; set; } = false;
		/// <summary>
		/// 是否忽略折弯零件
		/// </summary>
		public bool IsIgnoreZipPart { get; set; } = false;
		/// <summary>
		/// 是否忽略不在材料明细表中的零件
		/// </summary>
		public bool IsIgnoreNotInDetail { get; set; } = false;
		/// <summary>
		/// 是否忽略禁用轻化零件
		/// </summary>
		public bool IsIgnoreSpeedPak { get; set; } = false;
		/// <summary>
		/// 是否忽略隐藏零件
		/// </summary>
		public bool IsIgnoreHidden { get; set; } = false;
		/// <summary>
		/// 是否忽略包容零件
		/// </summary>
		public bool IsIgnoreEnveloped { get; set; } = false;
		/// <summary>
		/// 是否忽略标准零件
		/// </summary>
		public bool IsIgnoreStandardPart { get; set; } = false;
		/// <summary>
		/// 是否列出所有配置属性
		/// </summary>
		public bool ListAllConfigProps { get; set; } = false;
		/// <summary>
		/// 是否显示编号在层级
		/// </summary>
		public bool IsShowIndexInLevel { get; set; } = false;
		/// <summary>
		/// 是否按照装配顺序编号
		/// </summary>
		public bool IsOrderByAsseble { get; set; } = false;
		/// <summary>
		/// 是否缓存
		/// </summary>
		public bool IsCached { get; set; } = false;
		/// <summary>
		/// Has no initialiser, so it holds the first value of the Unit enum.
		/// </summary>
		public Unit Unit { get; set; }
		/// <summary>
		/// X是长度
		/// </summary>
		public bool XIsLenth { get; set; } = false;
		/// <summary>
		/// 是否永远截图
		/// </summary>
		public bool IsAlwaysScreenShot { get; set; } = false;
		/// <summary>
		/// 自动调整SW视图
		/// </summary>
		public bool AutoChangeSwView { get; set; } = false;
		/// <summary>
		/// 放大模型
		/// </summary>
		public bool IsEnlargeModel { get; set; } = false;
		/// <summary>
		/// 需要添加关联
		/// </summary>
		public bool IsNeedLink { get; set; } = false;
		/// <summary>
		/// 是否保存子零件
		/// </summary>
		public bool IsSaveSubPart { get; set; } = false;
		/// <summary>
		/// 焊件截图
		/// </summary>
		public bool IsWeldPartScreenShot { get; set; } = false;
		/// <summary>
		/// 读取焊件零件属性
		/// </summary>
		public bool IsReadWedPartProp { get; set; } = false;

		/// <summary>
		/// 显示样式
		/// </summary>
		public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ShadeWithEdge;
		/// <summary>
		/// 图片尺寸
		/// </summary>
		public int ImageSize { get; set; } = 1;
		/// <summary>
		/// Defaults to reading the tree as a flat list.
		/// </summary>
		public ReadPropType ReadType { get; set; } = ReadPropType.List;
		/// <summary>
		/// 总质量属性
		/// </summary>
		public string TotalWeightProp { get; set; } = "";
		/// <summary>
		/// 单层质量属性
		/// </summary>
		public string SingleWeightProp { get; set; } = "";
		/// <summary>
		/// 数量属性
		/// </summary>
		public string CountProp { get; set; } = "";
		/// <summary>
		/// 文件路径
		/// </summary>
		public string FilePath { get; set; } = "";
	}
}
