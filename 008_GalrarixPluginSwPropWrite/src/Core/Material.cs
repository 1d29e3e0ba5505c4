/*
 * Manages the material tree kept in material.json. The path getter seeds a default tree,
 * GetMaterials and SaveMaterials read and replace it, and RecoverDefault deletes the file so that
 * the getter seeds it again. GetMaterialsByMaterialLib parses a material library XML file into a
 * Class node through the recursive MakeChild, then appends that node to the saved tree.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Galrarix.Plugin.SwPropWrite.Core
{

    public class Material
    {
        private static string _MaterialPath;

        public static string MaterialPath
        {
            get
            {
                if (string.IsNullOrEmpty(_MaterialPath))
                {
                    _MaterialPath = Path.Combine(Common.ConfigFolder, "material.json");
                }
                // When the file is missing, two folders are seeded: a common-materials folder
                // holding eight material names and an empty folder for the custom right-click
                // list. Only a missing file is seeded; an existing empty file is left as it is.
                if (!File.Exists(_MaterialPath))
                {
                    //创建默认数据
                    var list = new List<MaterialModel>{
                        new MaterialModel{Name="常用材料列表",NodeType=NodeType.Folder,Childs=new List<MaterialModel>{"45","合金钢",
                            "电镀钢","普通碳钢","灰铸铁","可锻铸铁","铜","黄铜"}},
                        new MaterialModel{Name="右键菜单自定义列表",NodeType=NodeType.Folder}};
                    IoHelper.WriteFile(_MaterialPath, JsonConvert.SerializeObject(list));
                }
                return _MaterialPath;
            }
        }


        /// <summary>
        /// 解析材料库文件的所有材料
        /// </summary>
        /// <param name="filePath">材料库的文件路径</param>
        /// <returns></returns>
        public static List<MaterialModel> GetMaterialsByMaterialLib(string filePath)
        {
            try
            {
                List<MaterialModel> listMaterial = new List<MaterialModel>();
                // The library root is named after the file without its extension, so
                // "C:\lib\steel.xml" gives "steel".
                var libNode = new MaterialModel { Name =Path.GetFileNameWithoutExtension(filePath), NodeType = NodeType.Class };
                listMaterial.Add(libNode);
                //在xml的最外层还有一层<Table Layout="Standard">,在这里不处理
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    MakeChild(fs, libNode);
                }
                //添加到材料库里
                try
                {
                    //获取之前添加的
                    var savedMaterials = JsonConvert.DeserializeObject<List<MaterialModel>>(IoHelper.ReadFile(MaterialPath));
                    if(savedMaterials==null)
                    {
                        savedMaterials = new List<MaterialModel>();
                    }
                    // The node is appended each time, so loading the same library twice stores it
                    // twice. Failures in this save are swallowed, and the parsed list is still
                    // returned.
                    savedMaterials.Add(libNode);
                    IoHelper.WriteFile(MaterialPath, JsonConvert.SerializeObject(savedMaterials));
                }
                catch (Exception)
                {
                }
                return listMaterial;

            }
            catch(Exception ex)
            {
                // Errors opening or parsing the library are shown to the user, and the method then
                // returns null.
                MessageBox.Show(Common.MainForm,"加载材质库失败:" + ex.Message, "提示", MessageBoxButtons.OK,  MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// 递归解析材料库
        /// </summary>
        /// <param name="content"></param>
        private static void MakeChild(System.IO.Stream content, MaterialModel parentMaterial)
        {

            using (XmlReader reader = XmlReader.Create(content))
            {
                while (!reader.EOF)
                {
                    // Only classification and material elements are handled, and their names are
                    // compared case-insensitively. Other elements are stepped into by Read, so
                    // materials nested inside them still attach to the current parent.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name.ToLower() == "classification")
                        {
                            string className = reader.GetAttribute("name");
                            //创建材质节点
                            var classNode = new MaterialModel { Name = className, NodeType = NodeType.Class, };
                            parentMaterial.Childs.Add(classNode);
                            //递归解析材料库
                            var rcontent = "<classification1>" + reader.ReadInnerXml() + "</classification1>";

                            byte[] byteArray = Encoding.UTF8.GetBytes(rcontent);
                            using (MemoryStream stream = new MemoryStream(byteArray))
                            {
                                MakeChild(stream, classNode);
                            }
                            // The reader already stands on the node after the classification.
                            continue;
                        }
                        else if (reader.Name.ToLower() == "material")
                        {
                            //如果是材料 直接加进列表
                            parentMaterial.Childs.Add(new MaterialModel { Name = reader.GetAttribute("name"), });
                        }
                    }
                    // Advances to the next node in document order, which includes moving into an
                    // element's children.
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// 获取材料编辑列表
        /// </summary>
        /// <returns></returns>
        public static List<MaterialModel> GetMaterials()
        {
            try
            {
                return JsonConvert.DeserializeObject<List<MaterialModel>>(IoHelper.ReadFile(MaterialPath));
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 保存材料编辑列表
        /// </summary>
        /// <param name="materials"></param>
        public static void SaveMaterials(List<MaterialModel> materials=null)
        {
            try
            {
                // A null list empties the file rather than deleting it, so the path getter does
                // not reseed the defaults.
                IoHelper.WriteFile(MaterialPath, materials==null?"":JsonConvert.SerializeObject(materials));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 恢复材料库为默认数据
        /// </summary>
        public static List<MaterialModel> RecoverDefault()
        {
            try
            {
                //材料数据 
                if (File.Exists(MaterialPath))
                {
                    // Reading MaterialPath again after the delete makes the getter write the
                    // default tree, which is then read back and returned.
                    File.Delete(MaterialPath);
                }
            
                //创建默认数据 
                return JsonConvert.DeserializeObject<List<MaterialModel>>(IoHelper.ReadFile(MaterialPath));
               
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
