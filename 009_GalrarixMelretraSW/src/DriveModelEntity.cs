/*
 * Holds a model's paths, name and save path, plus a list of dimension parameters that starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace Galrarix.Melretra.SW
{
    public class DriveModelEntity
    {
        public string ModelPath { get; set; }
        public string MainModelPath { get; set; }
        public string ModelName { get; set; }
        public string SavePath { get; set; }
        public List<DimensionParamEntity> DimensionParams { get; set; }=new  List<DimensionParamEntity>();
    }
}
