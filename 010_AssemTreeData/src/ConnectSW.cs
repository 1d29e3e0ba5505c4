using SolidWorks.Interop.sldworks;

namespace MD_SW_ConnectSW
{
	/// <summary>
	/// 连接 SolidWorks：返回 SolidWorks 应用程序对象（首次使用时创建），没有时为 null
	/// </summary>
	public static class ConnectSW
	{
		private static SldWorks _swApp;

		public static SldWorks iSwApp
		{
			get
			{
				if (_swApp == null)
					_swApp = new SldWorksClass();
				return _swApp;
			}
		}
	}
}
