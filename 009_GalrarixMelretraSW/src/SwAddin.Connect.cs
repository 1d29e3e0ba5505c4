using SolidWorks.Interop.sldworks;
using System;

namespace Galrarix.Melretra.SW
{
    public partial class SwAddin
    {
        /// <summary>
        /// Called by the host when it loads the add-in: keeps the application and cookie, makes
        /// the CallBack_N names resolve to this object, builds menus and toolbar, starts the pipe
        /// listeners and attaches the file-open lock. Must run on the host's UI thread.
        /// </summary>
        public bool ConnectToSW(object ThisSW, int Cookie)
        {
            SwAddinGlobal.SldWorksApp = (ISldWorks)ThisSW;
            SwAddinGlobal.Cookie = Cookie;
            SwAddinGlobal.SldWorksApp.SetAddinCallbackInfo2(0, this, Cookie);
            SwAddinGlobal.cmdMgr = SwAddinGlobal.SldWorksApp.GetCommandManager(Cookie);
            try
            {
                LoadMenuConfigs();
            }
            catch (Exception)
            {
                // A missing plugin folder, logo or version file leaves the add-in without menus,
                // but it still loads.
            }
            InitLocalChannel();
            ((SldWorks)SwAddinGlobal.SldWorksApp).FileOpenPostNotify += FileOpenNotify;
            return true;
        }

        /// <summary>
        /// Removes what ConnectToSW added. The pipe listeners cannot be stopped and keep running.
        /// </summary>
        public bool DisconnectFromSW()
        {
            RemoveMenus();
            ((SldWorks)SwAddinGlobal.SldWorksApp).FileOpenPostNotify -= FileOpenNotify;
            SwAddinGlobal.SldWorksApp = null;
            SwAddinGlobal.cmdMgr = null;
            return true;
        }

        /// <summary>
        /// Answer to "RefreshMenu:": the tool list changed, so menus, toolbar and tabs are built
        /// again from the config file.
        /// </summary>
        private void RefreshMenus()
        {
            RemoveMenus();
            LoadMenuConfigs();
        }

        private void RemoveMenus()
        {
            SwAddinGlobal.cmdMgr.RemoveCommandGroup(MainGroupID);
            foreach (var docType in docTypes)
            {
                SwAddinGlobal.SldWorksApp.RemoveMenu(docType, "今日制造", "");
            }
        }
    }
}
