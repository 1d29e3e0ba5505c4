/*
 * Keeps the custom property definitions as JSON, with one file per PropType, such as
 * Sldasm_props.json, plus a Universal file that types without their own file fall back to.
 * PropsPath can seed a default list of ten properties when a file is missing. Passing false only
 * builds the path, and PropsFileExists, CopyFromUniversal and DeletePropFile rely on this so they
 * do not create the file they test, overwrite or remove.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// 自定义属性配置
    /// </summary>
    public class PropInfo
    {
        /// <summary>
        /// 获取所有属性配置文件路径
        /// </summary>
        /// <param name="autoCraeteFile">文件不存在时是否自动创建</param>
        /// <returns></returns>
        public static string PropsPath(PropType propType, bool autoCraeteFile = true)
        {

            string path = System.IO.Path.Combine(Common.ConfigFolder, propType.ToString() + "_props.json");
            if (autoCraeteFile && !System.IO.File.Exists(path))
            {
                // Where SelectVal is filled, its choices are separated by full-width commas.
                List<PropInfoModel> listPropConfig = new List<PropInfoModel> { 
                    new PropInfoModel{Name="代号",DefaultValue="$上次值+1",SelectVal=""},
                    new PropInfoModel{Name="名称",DefaultValue="$文件名中的名称",SelectVal=""},
                    new PropInfoModel{Name="物料编码",DefaultValue="",SelectVal=""},
                    new PropInfoModel{Name="材料",DefaultValue="$上次值",SelectVal="45，合金钢，电镀钢，普通碳钢，灰铸铁，可锻铸铁，铜，黄铜"},
                   
                    new PropInfoModel{Name="版本",DefaultValue="1.0",SelectVal=""},
                    new PropInfoModel{Name="数量",DefaultValue="1",SelectVal=""},
                    new PropInfoModel{Name="类别",DefaultValue="自制件",SelectVal="自制件，外购件，标准件，通用件，专用件"},
                     new PropInfoModel{Name="设计日期",DefaultValue="$短日期",SelectVal=""},
                    new PropInfoModel{Name="绘制者",DefaultValue="$上次值",SelectVal=""},
                    new PropInfoModel{Name="备注",DefaultValue="",SelectVal=""}};
                IoHelper.WriteFile(path, JsonConvert.SerializeObject(listPropConfig));
            }
            return path;
        }

        /// <summary>
        /// 获取属性名称列表
        /// </summary>
        /// <returns></returns>
        public static List<PropInfoModel> GetPropInfos(PropType propType, bool isAutoUseUniversalConfig = false)
        {
            // The existence test passes false so that checking does not create the type-specific
            // file. When that file is missing, the Universal file is read instead and is seeded if
            // needed.
            if (isAutoUseUniversalConfig)
            {
                if (!System.IO.File.Exists(PropsPath(propType, false)))
                {
                    propType = PropType.Universal;
                }
            }
            try
            {
                // Without the fallback, a missing type file is created here with the defaults. Any
                // read or parse failure gives null.
                return JsonConvert.DeserializeObject<List<PropInfoModel>>(IoHelper.ReadFile(PropsPath(propType)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 保存自定义属性名称
        /// </summary>
        /// <param name="listProp"></param>
        public static void SavePropInfos(PropType propType, List<PropInfoModel> listProp)
        {

            // PropsPath may first seed the defaults, which this write then replaces; write errors
            // are swallowed inside IoHelper.
            IoHelper.WriteFile(PropsPath(propType), JsonConvert.SerializeObject(listProp));
        }

        /// <summary>
        /// 获取是否存在属性配置文件
        /// </summary>
        /// <returns></returns>
        public static bool PropsFileExists(PropType propType)
        {
            return System.IO.File.Exists(PropsPath(propType, false));
        }


        /// <summary>
        /// 从通用属性配置 创建属性文件
        /// </summary>
        public static void CopyFromUniversal(PropType propType)
        {
            // The Universal file is seeded first if it is missing, then copied over the
            // type-specific file, overwriting any existing one.
            string path = PropsPath(PropType.Universal);
            System.IO.File.Copy(path, PropsPath(propType, false), true);
        }


        /// <summary>
        /// 删除属性文件
        /// </summary>
        /// <param name="propType"></param>
        public static void DeletePropFile(PropType propType)
        {
            // Deleting a file that does not exist does not throw, so this call also works when the
            // type has no file of its own.
            System.IO.File.Delete(PropsPath(propType, false));
        }


        /// <summary>
        /// 获取指定名称的配置详情
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public static PropInfoModel GetConfigPropInfoByName(string propName, PropType propType)
        {
            //当前保存的全部配置
            List<PropInfoModel> listProp = GetPropInfos(propType, true);
            if (listProp != null)
            {
                // Matches the name exactly and case-sensitively, giving the first match or null.
                return listProp.Find(x => x.Name ==  propName);
            }
            return null;
        }
    
    }
}
