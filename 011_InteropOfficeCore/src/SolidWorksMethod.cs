using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Interop.Office.Core
{
    /// <summary>SolidWorks helpers of the forms.</summary>
    internal class SolidWorksMethod
    {
        /// <summary>Writes a text custom property at file level of the document.</summary>
        internal void SetAtrByModel(string name, string value, ModelDoc2 doc)
        {
            CustomPropertyManager manager = doc.Extension.get_CustomPropertyManager("");
            manager.Delete(name);
            manager.Add2(name, (int)swCustomInfoType_e.swCustomInfoText, value);
        }
    }
}
