/*
 * Turns a tree of model paths into a matching tree of file descriptions. For each node it reads
 * the file's size, extension and last write time, hashes its content and builds a token from the
 * bare name plus the lower-cased extension, then handles the children in list order. CheckModel is
 * the public entry to the private recursive fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galrarix.WinForm;

namespace Galrarix.Melretra.Library
{
    public class SwCheck
    {
        public SwCheckReturnModel CheckModel(SwCheckModel model)
        {
            return FillModelInfo(model);
        }

        private SwCheckReturnModel FillModelInfo(SwCheckModel model)
        {
            // FileInfo reads the file lazily; a missing file throws when Length is read, and that
            // fails the whole check.
            FileInfo mainModelInfo = new System.IO.FileInfo(model.Path);
            string mainModelName = Path.GetFileNameWithoutExtension(mainModelInfo.FullName);
            // LifeToken depends only on the name and extension, e.g. "Part1" + ".sldprt", so files
            // with the same name in different folders get the same token.
            SwCheckReturnModel entity = new SwCheckReturnModel
            {
                FilePath = model.Path,
                ConfigName = model.ConfigName,
                Params = model.ConfigProps,
                Count = model.Count,
                Name = mainModelName,//不带扩展名的名称
                FileSize = mainModelInfo.Length,
                FileExt = mainModelInfo.Extension,
                LastModifyDate = mainModelInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"),
                FileHash = Galrarix.WinForm.Utility.GetFileHash(mainModelInfo.FullName),//本文件hash
                LifeToken = Galrarix.WinForm.Utility.GetMD5Hash(mainModelName + mainModelInfo.Extension.ToLower()),
                Children = new List<SwCheckReturnModel>()
            };
            // When Childs is null, Children stays an empty list rather than null.
            if (model.Childs != null)
            {
                foreach (var c in model.Childs)
                {
                    entity.Children.Add(FillModelInfo(c));
                }
            }
            return entity;
        }
    }
}
