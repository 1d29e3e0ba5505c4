using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Galrarix.Melretra.SW
{
    public class SwModel
    {
        public static Dictionary<string, int> ModelSuppressState = new Dictionary<string, int>();

        /// <summary>
        /// 驱动模型参数
        /// </summary>
        /// <param name="entity"></param>
        public void DriveModel(DriveModelEntity entity)
        {
            try
            {
                // On failure the main model is closed by file name so it is not left open in the
                // CAD session, and the error goes on to the caller.
                SldHelper.DriveModelFile(entity.MainModelPath, entity);
            }
            catch
            {
                SwAddinGlobal.SldWorksApp.CloseDoc(Path.GetFileName(entity.MainModelPath));
                throw;
            }
            finally
            {
                // Every file in the model's folder except .mdprt files is deleted after driving,
                // whether it succeeded or not; a file that cannot be deleted is skipped silently.
                var files = new DirectoryInfo(Path.GetDirectoryName(entity.MainModelPath)).GetFiles().Where(x => !x.Extension.ToLower().Equals(".mdprt"));
                foreach (var file in files)
                {
                    try { file.Delete(); }catch { }
                }
            }
        }

        /// <summary>
        /// 设置模型隐藏状态
        /// </summary>
        /// <param name="entity"></param>
        public void SetModelSuppressState(SuppressModelEntity entity)
        {
            IModelDoc2 modelDoc = SwApi.GetOpenedDoc(entity.AssemblyPath);
            // Passing false returns components at every level, so sub-paths can match nested
            // components.
            var components = (object[])((AssemblyDoc)modelDoc).GetComponents(false);
            var eComponents = components.Select(x => (Component2)x);
            var fcomponents = eComponents.Where(x => entity.SubPaths.Any(y => y == x.GetPathName()));

            // State 0 saves each matched component's current suppression, keyed by path, then
            // applies state 0; any other state restores the saved values and clears the store.
            if (entity.State == 0)
            {
                ModelSuppressState.Clear();
                foreach (var component in fcomponents)
                {
                    var pathName = component.GetPathName();

                    // Several instances of one file share a path, so only the first instance's
                    // state is saved and all instances get it back.
                    if (!ModelSuppressState.ContainsKey(pathName))
                    {
                        ModelSuppressState.Add(component.GetPathName(), component.GetSuppression());
                    }
                    component.SetSuppression(entity.State);
                }
            }
            else
            {
                foreach (var component in fcomponents)
                {
                    var pathName = component.GetPathName();
                    // Restoring relies on a prior call with state 0 for the same paths; a path not
                    // saved then throws KeyNotFoundException.
                    component.SetSuppression(ModelSuppressState[pathName]);
                }
                ModelSuppressState.Clear();
            }
        }
    }

    /// <summary>
    /// 抑制模型实体
    /// </summary>
    public class SuppressModelEntity
    {
        /// <summary>
        /// 装配体路径
        /// </summary>
        public string AssemblyPath { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 子路径
        /// </summary>
        public IEnumerable<string> SubPaths { get; set; }
    }

    public class PartGroup
    {
        public PartGroup(string partName)
        {
            PartName = partName;
        }

        /// <summary>
        /// 零件名称
        /// </summary>
        public string PartName { get; set; }

        /// <summary>
        /// 零件参数
        /// </summary>
        public List<DimensionParamEntity> PartParams { get; set; } = new List<DimensionParamEntity>();
    }
}
