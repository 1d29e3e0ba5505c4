using System.Collections.Generic;
namespace AssemTreeData.Interface
{
	/// <summary>
	/// 组件类型
	/// </summary>
	public enum partType
	{
		/// <summary>
		/// Assembly; also used for the root.
		/// </summary>
		Component=0,//组件件
		Part=1,//零件

	}
	/// <summary>
	/// 零件修改状态
	/// </summary>
	public enum partStatus
	{
		/// <summary>
		/// Only entries set to Modify are processed by ModifyAssembly; each is reset to UnAction
		/// afterwards.
		/// </summary>
		UnAction=0,
		Modify=1,
	}
	/// <summary>
	/// 零件修改状态
	/// </summary>
	public enum modifyStatus
	{
		succ=0,
		fail=1,
		/// <summary>
		/// File renamed, but the drawing update failed.
		/// </summary>
		partFail=2,
		/// <summary>
		/// Drawing update failed, but the file rename succeeded.
		/// </summary>
		pictureFail=3,
	}
	public struct ComponentInfo
	{
		/// <summary>
		/// 当前组件文件路径，不包含文件名称
		/// </summary>
		public string ComPath { get; set; }
		/// <summary>
		/// 零件关联的文档路径
		/// </summary>
		public Dictionary<List<string>,string> PicturePath { get; set; }
		/// <summary>
		/// 父组件ID
		/// </summary>
		public int? ParentID { get; set; }
		/// <summary>
		/// 当前组件ID
		/// </summary>
		public int CurrentID { get; set; }
		/// <summary>
		/// 组件的状态
		/// </summary>
		public partStatus psStaus { get; set; }
		/// <summary>
		/// 组件的类型（零件、装配体）
		/// </summary>
		public partType ptType { get; set; }
		/// <summary>
		/// 零件是否是关联引用图纸
		/// </summary>
		public bool IsPicture { get; set; }
		/// <summary>
		/// 零件的原名字
		/// </summary>
		public string OldName { get; set; }
		/// <summary>
		/// 零件的新名字
		/// </summary>
		public string NewName { get; set; }
		/// <summary>
		/// 零件描述（修改失败原因）
		/// </summary>
		public string Remark { get; set; }

		/// <summary>
		/// Set to true on load; when false, drawing references are updated but drawing files keep
		/// their names.
		/// </summary>
		public bool bModPic { get; set; }
	}

	public class ModifyInfo
	{
		/// <summary>
		/// 修改后零件的名称
		/// </summary>
		public string ModifyName { get; set; }
		/// <summary>
		/// 修改状态
		/// </summary>
		public modifyStatus MStatus { get; set; }
		/// <summary>
		/// 错误描述
		/// </summary>
		public string MErrorInfo { get; set; }
	}
}
