/*
 * Reads a SolidWorks assembly into a flat list of ComponentInfo records, renames its part and
 * assembly files on request, and reads custom properties. assemblyData walks the dependency tree
 * depth-first from the top assembly. It gives each node a sequential ID and its parent's ID, and
 * matches it to .SLDDRW drawings under the top folder that have the same base name. ModifyAssembly
 * takes that array back, moves each file marked Modify, repoints the parent assembly and the
 * drawings at the new path, and records the outcome in the array and in a ModifyInfo list. The
 * property methods open one document silently, read it and then close all documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemTreeData.Interface;
using System.IO;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using MD_SW_ConnectSW;
namespace AssemTreeData.Entity
{
	public class ComData : iComData
	{
		#region 声明

		/// <summary>
		/// 进度条
		/// </summary>
		public delegate void cdAssemBar(int imaxCnt,int iStep);
		/// <summary>
		/// Optional progress callback, called with the maximum and the current step; assemblyData
		/// calls it once with (1, 0), and ModifyAssembly calls it once per array entry before
		/// handling that entry.
		/// </summary>
		public cdAssemBar AssemBar;

		private int? _parentID = null;
		/// <summary>
		/// Last ID handed out: the top assembly gets 0 and each dependency found gets the next
		/// number, so IDs follow depth-first order.
		/// </summary>
		private int currentID = 0;
		/// <summary>
		/// Records built by the current traversal, each parent ahead of its children.
		/// </summary>
		private List<ComponentInfo> _listCom = new List<ComponentInfo>();
		/// <summary>
		/// Full paths of the drawings found for the current assembly; after assemblyData it is the
		/// same list object as fileList.
		/// </summary>
		private List<string> listPicturePic = new List<string>();
		/// <summary>
		/// Reused by every ModifyAssembly call, so the list it returns is cleared and refilled by
		/// the next call.
		/// </summary>
		private List<ModifyInfo> _modifyList = new List<ModifyInfo>();

		/// <summary>
		/// NewName may contain this separator to ask for a move into a subfolder.
		/// </summary>
		private static readonly char SPRIT = Path.DirectorySeparatorChar;
		/// <summary>
		///  最大值
		/// </summary>
		public int MaxCount{get; private set;}
		/// <summary>
		/// 当前数
		/// </summary>
		public int Step{get; private set;}

		private SldWorks _swApp;
		private ModelDoc2 _swModel;
		private ModelDocExtension _swModelEx;
		private AssemblyDoc _swAssembly;
		private IConfiguration _swConfig;
		private Component2 _swComponent;
		private Component2 _swChildCom;
		private Component2 _swRootComp;
		private ConfigurationManager _swConfigMgr;
		private ICustomPropertyManager _swCusPropMgr;

		/// <summary>
		/// Accumulator for GetFileByDir's recursion; it must be cleared before a new search, or
		/// results from the previous search remain.
		/// </summary>
		private List<string> fileList = new List<string>();
		#endregion
		/// <summary>
		/// Count of dependencies added during one traversal, not counting the top assembly; as a
		/// field it lets every recursion level add to the same total.
		/// </summary>
		private int num = 0;


		/// <summary>
		/// Called with a null parentID, it first adds the top assembly with ID currentID (0) and
		/// uses that ID as the parent of the first level. Each dependency is looked up by its file
		/// name in parentPath's folder, not at the path it reports.
		/// </summary>
		private int TraverseComponent (string parentPath,int? parentID)
		{
			int i = 1;
			// Only the odd indices of this array are read (1, 3, 5, ...), and each one is taken as
			// a dependency path.
			object[] veComponents = _swApp.GetDocumentDependencies2(parentPath, false, false, false);
			if (parentID == null) 
			{
				ComponentInfo cominfo = new ComponentInfo();
				GetComponentInfo(ref cominfo,parentPath ,partType.Component,parentID);
				_listCom.Add(cominfo);
				parentID = currentID;
				Step++;
			}
			if (veComponents != null)
			{
				while (i <= veComponents.GetUpperBound(0))
				{
					string path = veComponents[i].ToString();
					// The six characters after the last dot give the extension: "SLDASM" marks a
					// subassembly, and anything else is recorded as a part.
					string strExt = path.Substring(path.LastIndexOf(".") + 1, 6);
					string comPath = SubLastString(parentPath, SPRIT.ToString()) + path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
					// currentID is raised before the record is built, so this dependency takes the
					// new ID, and the recursive call hands that same ID to its children as their
					// ParentID.
					currentID++;
					if (strExt == "SLDASM")
					{
						ComponentInfo cominfo = new ComponentInfo();
						GetComponentInfo(ref cominfo, comPath, partType.Component, parentID);
						_listCom.Add(cominfo);
						this.TraverseComponent(comPath, currentID);
					}
					else
					{
						ComponentInfo cominfo = new ComponentInfo();
						GetComponentInfo(ref cominfo, comPath, partType.Part, parentID);
						_listCom.Add(cominfo);
					}
					i = i + 2;
					num++;
				}
			}
			// The result of each recursive call is ignored because the shared field already holds
			// the running total.
			return num;
		}

		/// <summary>
		/// 提取装配体结构数据
		/// </summary>
		/// <param name="path">装配体路径</param>
		/// <returns>返回组件信息数组</returns>
		public ComponentInfo[] assemblyData(string path)
		{
			int iTempi = 0;
			num = 0;
			ComponentInfo[] comp = null;

			// Drawings are searched for in the top assembly's folder and in all of its subfolders.
			string sPicpath = SubLastString(path,SPRIT.ToString());
			fileList.Clear();
			listPicturePic = GetFileByDir(sPicpath,".SLDDRW");
			_swApp = ConnectSW.iSwApp;
			if(_swApp==null) return null;
			_listCom.Clear();
			_parentID = null;
			currentID = 0;
			MaxCount = num+1;
			Step = 0;
			if (AssemBar != null) AssemBar(MaxCount,Step);
			num = TraverseComponent(path, null);
			// The array holds num + 1 entries: the num dependencies plus the top assembly.
			comp = new ComponentInfo[num+1];
			// ComponentInfo is a struct, so each array element is filled in place; PicturePath
			// copies a reference, so the array and _listCom share each dictionary.
			foreach (ComponentInfo iData in _listCom)
			{
				if (iTempi>num)
				{
					throw new Exception("数组大小定义错误");
				}
				comp[iTempi].ComPath = iData.ComPath;
				comp[iTempi].PicturePath = iData.PicturePath;
				comp[iTempi].ParentID = iData.ParentID;
				comp[iTempi].CurrentID = iData.CurrentID;
				comp[iTempi].psStaus = iData.psStaus;
				comp[iTempi].OldName = iData.OldName;
				comp[iTempi].IsPicture = iData.IsPicture;
				comp[iTempi].ptType = iData.ptType;
				comp[iTempi].NewName = iData.NewName;
				comp[iTempi].Remark = iData.Remark;
				comp[iTempi].bModPic = iData.bModPic;
				iTempi++;
			}
			return comp;
		}


		/// <summary>
		///查找图纸集合 
		/// </summary>
		/// <param name="directory">文件路径</param>
		/// <param name="extension">文件后缀名称</param>
		/// <returns></returns>
		public List<string> GetFileByDir(string directory,string extension)
		{
			// Each recursion level adds its matches to the shared fileList and returns that list,
			// so the caller gets one list for the whole folder tree.
			DirectoryInfo di = new DirectoryInfo(directory);
			FileInfo[] fis = di.GetFiles();
			foreach (FileInfo fi in fis)
			{
				// The comparison is exact and case-sensitive, so files ending in ".slddrw" are not
				// collected.
				if (fi.Extension == extension)
				{
					fileList.Add(fi.FullName);
				}
			}
			DirectoryInfo[] dd = di.GetDirectories();
			if (dd != null)
			{
				foreach (DirectoryInfo ddsub in dd)
				{
					GetFileByDir(ddsub.FullName, extension);
				}
			}

			return fileList;
		}

		/// <summary>
		/// 获取当前零件的数据信息
		/// </summary>
		/// <param name="comp">当前零件信息</param>
		/// <param name="sFullPath">当前零件全路径</param>
		/// <param name="ptType">零件类型</param>
		/// <param name="parentId">父组件ID</param>
		private void GetComponentInfo(ref ComponentInfo comp, string sFullPath, partType ptType, int? parentId)
		{
			comp.PicturePath = new Dictionary<List<string>, string>();
			// ComPath keeps the trailing separator, e.g. "D:\A\" for "D:\A\p1.SLDPRT".
			comp.ComPath = SubLastString(sFullPath,SPRIT.ToString());
			comp.ParentID = parentId;
			comp.CurrentID = currentID;
			comp.IsPicture = false;
			comp.psStaus = partStatus.UnAction;
			comp.ptType = ptType;
			// Name between the last separator and the last dot, e.g. "D:\A\p1.SLDPRT" gives "p1".
			comp.OldName = sFullPath.Substring(sFullPath.LastIndexOf(SPRIT) + 1, sFullPath.LastIndexOf('.') - sFullPath.LastIndexOf(SPRIT) - 1);
			comp.NewName = comp.OldName;
			comp.Remark = string.Empty;
			// With bModPic true, ModifyRefrencePicture renames the matching drawings as well as
			// repointing them.
			comp.bModPic = true;
			// A drawing belongs to this component when its base name equals OldName exactly; all
			// matches go into one list, stored as the only key of PicturePath with OldName as its
			// value.
			List<string> lisPic = new List<string>();
			for (int i = 0; i < listPicturePic.Count;i++ )
			{
				string strpic = listPicturePic[i].Substring(listPicturePic[i].LastIndexOf(SPRIT) + 1, listPicturePic[i].LastIndexOf('.') - listPicturePic[i].LastIndexOf(SPRIT) - 1);
				if (comp.OldName.Equals(strpic))
				{
					comp.IsPicture = true;
					lisPic.Add(listPicturePic[i]);
				}
			}
			if (comp.IsPicture) comp.PicturePath.Add(lisPic, comp.OldName);
		}
		#region 修改
		/// <summary>
		/// 修改装配体信息
		/// </summary>
		/// <param name="comp">装配体组件信息</param>
		/// <returns>返回修改的状态</returns>
		public  List<ModifyInfo> ModifyAssembly(ComponentInfo[] comp)
		{
			// Entries are handled in array order, and that order matters: each child looks up its
			// parent's path in the same array, and since parents come first, a renamed parent is
			// already recorded under its new name.
			bool bresult = true;//修改文件关联
			bool bFileRenameSucc = true;//文件重命名
			bool bMoved;//文件已移动
			string spathOld = null;
			string spathNew = null;
			List<string> lsOldName = new List<string>();//已修改的零件名称
			List<string> lsCurrentChildren = new List<string>();//已经关联修改的零件（名称+路径）
			List<string> lsCurrentAssem = new List<string>();//已经操作过的零件
			string sCompPath = string.Empty;
			_modifyList.Clear();
			MaxCount = comp.Length;
			Step = 0;
			for (int i = 0; i < comp.Length; i++)  //修改装配名称(装配体路径下文件修改，和其父组件修改)
			{
				// Step is reported before it is increased, so the first call reports 0.
				if (AssemBar!=null)AssemBar(MaxCount,Step++);
				comp[i].Remark = "";
				if (comp[i].psStaus == partStatus.Modify)//判断是否需要修改
				{
					ModifyInfo mInfo = new ModifyInfo();
					// A NewName ending in a separator is rejected, a single leading separator is
					// stripped, and a separator in the middle asks for a move into that subfolder.
					if (!IsExistSprit(ref comp[i]))
					{
						mInfo.MStatus = modifyStatus.fail;
						mInfo.ModifyName = comp[i].OldName;
						comp[i].NewName = comp[i].OldName;
						mInfo.MErrorInfo = "零件、图纸修改失败";
						_modifyList.Add(mInfo);
						comp[i].psStaus = partStatus.UnAction;
						comp[i].Remark = mInfo.MErrorInfo;
						continue;  //如果名字无效则跳过修改
					}
					if (comp[i].ptType==partType.Part)
					{
						// With NewName "sub\p2" and ComPath "D:\A\", spathNew is
						// "D:\A\sub\p2.SLDPRT".
						spathOld = comp[i].ComPath + comp[i].OldName + ".SLDPRT";
						spathNew = comp[i].ComPath + comp[i].NewName + ".SLDPRT";
					}
					else
					{
						spathOld = comp[i].ComPath + comp[i].OldName + ".SLDASM";
						spathNew = comp[i].ComPath + comp[i].NewName + ".SLDASM";
					}
					if (comp[i].ParentID == null && comp[i].CurrentID == 0)//父组件为空次组件为顶层位置组件
					{
						// A path already in lsOldName was moved by an earlier entry for the same
						// file, so it counts as moved; when nothing moved, the drawings are left
						// alone and bresult stays true.
						bFileRenameSucc = bMoved = lsOldName.IndexOf(spathOld) != -1 || ModifyFileName(spathOld, spathNew);
						bresult = !bMoved || ModifyRefrencePicture(comp[i], lsCurrentChildren, spathOld, spathNew);
					}
					else
					{
						// The parent's path is rebuilt from its record in comp, which already has
						// its new name if it was renamed earlier in this loop.
						sCompPath = GetParentPath(Convert.ToInt32(comp[i].ParentID), comp);//父组件的路径
						bFileRenameSucc = bMoved = lsOldName.IndexOf(spathOld) != -1 || ModifyFileName(spathOld, spathNew);
						// The parent assembly's reference is updated once per parent path and
						// name, so repeated instances of the file under the same parent skip it.
						if (bMoved && lsCurrentAssem.IndexOf(sCompPath + comp[i].OldName) == -1)
						{
							bFileRenameSucc = _swApp.ReplaceReferencedDocument(sCompPath, spathOld, spathNew);
						}
						bresult = !bMoved || ModifyRefrencePicture(comp[i], lsCurrentChildren, spathOld, spathNew);
					}

					// These lists mark work as done for later entries: drawings by old name, and
					// parent references by parent path plus old name.
					if (lsCurrentChildren.IndexOf(comp[i].OldName) == -1) lsCurrentChildren.Add(comp[i].OldName);
					if (lsCurrentAssem.IndexOf(sCompPath + comp[i].OldName) == -1) lsCurrentAssem.Add(sCompPath + comp[i].OldName);
					if (bMoved && lsOldName.IndexOf(spathOld) == -1) lsOldName.Add(spathOld);

					// Moves any subfolder part of NewName into ComPath before the outcome is
					// recorded.
					SpritNameAndPath(ref comp[i]);

					// A failed move leaves the parent and the drawings alone and reports partFail.
					if (bFileRenameSucc && bresult)
					{
						// On success OldName takes the new name, so the array describes the file
						// now on disk and can be passed straight back in.
						mInfo.MStatus = modifyStatus.succ;
						mInfo.ModifyName = comp[i].NewName;
						comp[i].OldName = mInfo.ModifyName;
						mInfo.MErrorInfo = "修改成功";
					}
					else if (!bFileRenameSucc && bresult)
					{
						mInfo.MStatus = modifyStatus.partFail;
						mInfo.ModifyName = comp[i].OldName;
						comp[i].NewName = mInfo.ModifyName;
						mInfo.MErrorInfo = "零件名称修改失败";
					}
					else if (bFileRenameSucc && !bresult)
					{
						mInfo.MStatus = modifyStatus.pictureFail;
						mInfo.ModifyName = comp[i].NewName;
						comp[i].OldName = mInfo.ModifyName;
						mInfo.MErrorInfo = "图纸名称修改失败";
					}
					else
					{
						mInfo.MStatus = modifyStatus.fail;
						mInfo.ModifyName = comp[i].OldName;
						comp[i].NewName = mInfo.ModifyName;
						mInfo.MErrorInfo = "零件、图纸修改失败";
					}
					_modifyList.Add(mInfo);
					comp[i].psStaus = partStatus.UnAction;
					comp[i].Remark = mInfo.MErrorInfo;
					
				}
			}
			return _modifyList;
		}

		/// <summary>
		/// 零件修改时修改零件名称和零件路径
		/// </summary>
		/// <param name="comp">当前零件</param>
		private void SpritNameAndPath(ref ComponentInfo comp)
		{
			// Example: ComPath "D:\A\" with NewName "sub\p2" gives sSpritStr "sub\", ComPath
			// "D:\A\sub\" and NewName "p2"; without a separator in NewName nothing changes.
			string sSpritStr = SubLastString(comp.NewName, SPRIT.ToString());
			if (sSpritStr == string.Empty) return;
			comp.ComPath = comp.ComPath + sSpritStr;
			// Directory.GetParent on a path ending in a separator returns that folder without the
			// separator, and the next line adds it back.
			DirectoryInfo direc = Directory.GetParent(comp.ComPath);
			comp.ComPath = direc.FullName + SPRIT;
			comp.NewName = comp.NewName.Replace(sSpritStr, "");
		}


		/// <summary>
		/// 是否存在非法字符判断
		/// </summary>
		/// <param name="comp"></param>
		/// <returns></returns>
		private bool IsExistSprit(ref ComponentInfo comp)
		{
			if (comp.NewName.Contains(SPRIT.ToString()))
			{
				// Returns false only for a trailing separator; LastIndexOf being 0 means the
				// leading separator is the only one, so "\p2" becomes "p2".
				if (comp.NewName.LastIndexOf(SPRIT) == comp.NewName.Length - 1)
				{
					return false;
				}
				else if (comp.NewName.LastIndexOf(SPRIT) == 0)
				{
					comp.NewName = comp.NewName.Replace(SPRIT.ToString(), "");
				}
			}
			return true;
		} 		

		/// <summary>
		///  零件修改引用的图纸
		/// </summary>
		/// <param name="lsOldName">已经修改零件的集合</param>
		/// <param name="spathOld">调用零件的原始路径</param>
		/// <param name="spathNew">调用零件的新路径</param>
		/// <param name="comp">调用的零件路径</param>
		/// <returns></returns>
		private bool ModifyRefrencePicture(ComponentInfo comp, List<string> lsOldName, string spathOld, string spathNew)
		{
			bool bresult = true;
			// comp arrives by value, but PicturePath is a reference, so the dictionary changes
			// below show up in the caller's array element.
			if (comp.IsPicture)//关联的图纸存在
			{
				// lsOldName here is the caller's lsCurrentChildren, so the drawings of a name
				// already handled are skipped.
				if (lsOldName.IndexOf(comp.OldName) == -1)
				{
					//修改图纸名称
					List<string> liPicOld = new List<string>();
					List<string> liPicNew = new List<string>();
					foreach (KeyValuePair<List<string>, string> item in comp.PicturePath)
					{
						// The dictionary is keyed by list reference, so the entry is found by its
						// value, the component's current name.
						if (item.Value.Equals(comp.OldName))		//关联的图纸
						{
							liPicOld = item.Key;
							for (int i = 0; i < liPicOld.Count; i++)
							{
								// Each drawing is first repointed from the old model path to the
								// new one, and then renamed to NewName in its own folder.
								bresult = _swApp.ReplaceReferencedDocument(liPicOld[i], spathOld, spathNew);
								// A drawing whose reference was not replaced keeps its name, and a
								// failed move keeps its old path and fails the item.
								if (bresult && comp.bModPic) bresult = ModifyFileName(liPicOld[i], SubLastString(liPicOld[i], SPRIT.ToString()) + comp.NewName + ".SLDDRW");
								if (bresult && comp.bModPic)
									{
										liPicNew.Add(SubLastString(liPicOld[i],SPRIT.ToString()) + comp.NewName + ".SLDDRW");
									}
								else
									{
										liPicNew.Add(liPicOld[i]);
									}
							}
						}
					}
					if (liPicNew.Count > 0)
					{
						// The stored value drops any subfolder part of NewName, so it matches the
						// name SpritNameAndPath leaves in the record and a later rename of this
						// component finds these drawings.
						string sSpritPath = SubLastString(comp.NewName, SPRIT.ToString());
						string sNewName = comp.NewName;
						if (sSpritPath != string.Empty)
						{
							sNewName = comp.NewName.Replace(sSpritPath, "");
						}
						comp.PicturePath.Add(liPicNew, sNewName);		//添加新的关联图纸引用
						// The old list is removed only after the loop, because the dictionary
						// cannot change while it is being enumerated.
						comp.PicturePath.Remove(liPicOld);
					}
				}
			}
			return bresult;
		}

		/// <summary>
		/// 修改零件或图纸文件
		/// </summary>
		/// <param name="oldName"></param>
		/// <param name="newName"></param>
		public  bool ModifyFileName(string oldName, string newName)
		{
			try
			{
				// Returns true only when the source exists and the move succeeds; the target
				// folder is created first so that a subfolder in the new name works, and any
				// exception, such as an existing target file, returns false.
				if (File.Exists(oldName))
				{
					CreatDirectory(SubLastString(newName, SPRIT.ToString()));
					File.Move(oldName, newName);
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 创建文件夹
		/// </summary>
		/// <param name="destDicPath"></param>
		private  void CreatDirectory(string destDicPath)
		{
			if (!Directory.Exists(destDicPath))
			{
				Directory.CreateDirectory(destDicPath);
			}
		}

		/// <summary>
		/// 根据当前组件ID获取父组件路径
		/// </summary>
		/// <param name="iD">当前组件ID</param>
		/// <returns>返回父组件路径</returns>
		public string GetParentPath(int iD, ComponentInfo[] comInfos)
		{
			// Scans every record: the last one with this ID wins, null comes back when none has
			// it, and the parent is always treated as an assembly file.
			string sPath = null;
			foreach (ComponentInfo comp  in comInfos)
			{
				if (comp.CurrentID == iD)
				{
					sPath = comp.ComPath + comp.OldName + ".SLDASM";
				}
			}
			return sPath;
		}

		#endregion

		#region 公用方法
		/// <summary>
		/// 根据分隔符截取字符串
		/// </summary>
		/// <param name="sSubStr">要截取的字符串</param>
		/// <param name="sSplitStr">分隔符</param>
		/// <returns></returns>
		public string SubLastString(string sSubStr, string sSplitStr)
		{
			// Keeps everything up to and including the last separator, e.g. "D:\A\p1.SLDPRT" gives
			// "D:\A\"; with no separator, LastIndexOf is -1 and the result is empty, which callers
			// test for as meaning no folder part.
			int i = sSubStr.LastIndexOf(sSplitStr);
			return sSubStr.Substring(0, i + 1);
		}

		#endregion

		#region 属性
		public List<string> assemblyProperty(string path, PropertyType ppType)
		{
			List<string> lsProperty = new List<string>();
			// The path is always opened as an assembly.
			GetProperty(path, ppType, partType.Component, lsProperty);
			return lsProperty;
		}
		public List<string> assemblyProperty(ComponentInfo comp, PropertyType ppType)
		{
			List<string> lsProperty = new List<string>();
			// The path is built from ComPath and OldName, so after a successful rename it names
			// the new file.
			if (comp.ptType==partType.Part)
			{
				GetProperty(comp.ComPath + comp.OldName + ".SLDPRT", ppType, comp.ptType, lsProperty);
			}
			if (comp.ptType == partType.Component)
			{
				GetProperty(comp.ComPath + comp.OldName + ".SLDASM", ppType, comp.ptType, lsProperty);
			}
			return lsProperty;
		}

		private void GetProperty(string Compath, PropertyType propType, partType compType, List<string> lsProperty)
		{
			int swDocTypeAssembly = 0;
			int swOptions = 0;
			// Connects on first use; when already connected, it makes the SolidWorks window
			// visible.
			if (_swApp == null)
			{
				_swApp = ConnectSW.iSwApp;
			}
			else 
			{
				if (!_swApp.Visible) _swApp.Visible = true;
			}
			if (compType == partType.Component)
			{
				_swModel = _swApp.OpenDoc6(Compath, (int)swDocumentTypes_e.swDocASSEMBLY, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref swDocTypeAssembly, ref swOptions);
			}
			if (compType == partType.Part)
			{
				_swModel = _swApp.OpenDoc6(Compath, (int)swDocumentTypes_e.swDocPART, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref swDocTypeAssembly, ref swOptions);
			}
			// Configure reads the custom properties of the active configuration and Define reads
			// document-level custom info; only names with a non-blank value are returned.
			if (propType == PropertyType.Configure)       //属性
			{
				string pValVal = null;
				string ResolvedValOut = null;


				_swConfig = (IConfiguration)_swModel.GetActiveConfiguration();
				_swCusPropMgr = _swConfig.CustomPropertyManager;

				object[] vPropNames = null;
				object vPropNameArry = new object();
				object vPropTypes = new object();
				object vPropVaLues = new object();
				_swCusPropMgr.GetAll(ref vPropNameArry, ref vPropTypes, ref vPropVaLues);
				vPropNames = (object[])vPropNameArry;
				int iPropCount = _swCusPropMgr.Count;
				for (int i = 0; i < iPropCount; i++)
				{
					string sPropName = vPropNames[i].ToString();
					_swCusPropMgr.Get3(sPropName, false, out pValVal, out ResolvedValOut);
					if (pValVal.Trim() != "")
				    {
						lsProperty.Add(sPropName);
				    }
				}

			}
			if (propType == PropertyType.Define)			//自定义
			{
				int iCustCnt = _swModel.GetCustomInfoCount();
				for (int i = 0; i < iCustCnt; i++)
				{
					object[] arrPropName = _swModel.GetCustomInfoNames();
					string pValout = _swModel.GetCustomInfoValue("", arrPropName[i].ToString());
					if (pValout.Trim() != "") lsProperty.Add(arrPropName[i].ToString());
				}
			}
			// Every open document is closed afterwards, so no document stays loaded between calls.
			_swApp.CloseAllDocuments(true);
		}

		public Dictionary<string, string> GetPropertyValue(ComponentInfo comp,List<string> lsProperty,PropertyType ppType)
		{
			Dictionary<string, string> dProperty = new Dictionary<string, string>();
			int swDocTypeAssembly = 0;
			int swOptions = 0;
			if (_swApp == null)
			{
				_swApp = ConnectSW.iSwApp;
			}
			else
			{
				if (!_swApp.Visible) _swApp.Visible = true;
			}
			if (comp.ptType == partType.Part)
			{
				_swModel = _swApp.OpenDoc6(comp.ComPath + comp.OldName + ".SLDPRT", (int)swDocumentTypes_e.swDocPART, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref swDocTypeAssembly, ref swOptions);
			}
			if (comp.ptType == partType.Component)
			{
				_swModel = _swApp.OpenDoc6(comp.ComPath + comp.OldName + ".SLDASM", (int)swDocumentTypes_e.swDocASSEMBLY, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref swDocTypeAssembly, ref swOptions);
			}
			if (ppType == PropertyType.Configure)       //属性
			{
				object vPropNameArry = new object();
				string pValVal = null;
				string ResolvedValOut = null;

				_swConfig = (IConfiguration)_swModel.GetActiveConfiguration();
				_swCusPropMgr = _swConfig.CustomPropertyManager;

				int iPropCount = lsProperty.Count;
				for (int i = 0; i < iPropCount; i++)
				{
					_swCusPropMgr.Get3(lsProperty[i], false, out pValVal, out ResolvedValOut);
					// Dictionary.Add throws if lsProperty holds the same name twice.
					dProperty.Add(lsProperty[i], pValVal);
				}

			}
			if (ppType == PropertyType.Define)			//自定义
			{
				int iPropCount = lsProperty.Count;
				for (int i = 0; i < iPropCount; i++)
				{
					// The empty configuration name reads the document-level value, matching the
					// names GetProperty returns for Define.
					string pValout = _swModel.GetCustomInfoValue("", lsProperty[i]);
					dProperty.Add(lsProperty[i], pValout);
				}
			}
			_swApp.CloseAllDocuments(true);
			return dProperty;
		}
		#endregion
	}
}
