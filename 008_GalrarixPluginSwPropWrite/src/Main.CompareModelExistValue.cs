/*
 * Adds a class-wide static event to the partial Main form.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Galrarix.Plugin.SwPropWrite
{
    public partial class Main : BaseForm
    {
        /// <summary>
        /// Being static, handlers attach to the class itself, not to any Main instance, and stay
        /// referenced until removed.
        /// </summary>
        public static event EventHandler CompareModelExistValue;
    }
}
